using System;
using System.Collections;
using System.Collections.Generic;

namespace Obrilia.BiblePlan {
    /// <summary>
    /// Class to represent a Book in the Bible
    /// </summary>
    public class Book : IComparable {
        string fullName;
        long numberWords;
        long numberVerses;
        bool isDirty;
        SortedList divisions;
        VerseRange[] sections;
        SortedList paragraphs;

        // used to track which book comes next in the chronological order of creation
        static int nextToBeCreated = 0;

        private ArrayList chapters;

        internal Book(Bible bible, string shortName) {
            // The static counter is incremented and its new value assigned, so the first Book gets
            // CreatedOrder 1. CompareTo orders books by this value.
            CreatedOrder = nextToBeCreated = nextToBeCreated + 1;

            this.ShortName = shortName;
            fullName = "";
            this.Bible = bible;

            chapters = new ArrayList();

            divisions = new SortedList();
            paragraphs = new SortedList();

            SetTotalsDirty();
        }

        internal int CreatedOrder { get; private set; }
        internal string ShortName { get; private set; }
        internal Bible Bible { get; private set; }

        /// <summary>
        /// Full name of Book, e.g. "Jonah"
        /// Can be used once Bible is assembled only
        /// </summary>
        internal string FullName {
            get { return fullName; }
            set {
                if (!this.Bible.IsAssembled) {
                    throw new BibleFinishedException("Can't set full name for " + ShortName + " until Bible is finished");
                }
                fullName = value;
            }
        }

        /// <summary>
        /// This book, rendered as a Verse Range: from the first verse to the last.
        /// This can then be used to extract parts of the book sensibly.
        /// </summary>
        internal SimpleVerseRange Range {
            // The range runs from chapter 1 verse 1 to the last verse of the last chapter. Since
            // the Bible must be assembled, the indexer does not create chapters here.
            get { return new SimpleVerseRange(this[1][1], this[this.NumberChapters][this[this.NumberChapters].NumberVerses]); }
        }

        /// <summary>
        /// Provides access to individual chapters, numbered 1...n
        /// If this chapter does not exist yet, it is created along with
        /// any intervening chapters
        /// If the chapter is greater than the number of chapters and the Bible
        /// has already been assmbled, a BibleFinishedException will be thrown
        /// </summary>
        /// <param name="i">Chapter number</param>
        /// <returns>Reference to specified chapter</returns>
        internal Chapter this[int i] {
            get {
                // Before assembly, reading a chapter number beyond the current count adds every
                // missing chapter up to it. After assembly the same read throws instead.
                if (i > NumberChapters) {
                    // if the Bible has been finished, exception
                    if (this.Bible.IsAssembled) {
                        throw new BibleFinishedException("Cannot add chapter " + i + " to " + ToString() +
                            " once Bible is finished. This book only has " + NumberChapters + " chapters.");
                    }
                    // otherwise fill in intervening chapter numbers if necessary
                    for (int newChapter = NumberChapters + 1; newChapter < i + 1; newChapter++) {
                        chapters.Add(new Chapter(this, newChapter));
                    }
                }
                // Chapters are numbered from 1, so chapter i is stored at index i - 1. Zero or a
                // negative number throws from the ArrayList.
                return (Chapter)chapters[i - 1];
            }
        }

        /// <summary>
        /// How many chapters in this book
        /// </summary>
        internal int NumberChapters {
            get {
                return chapters.Count;
            }
        }

        /// <summary>
        /// Word total in this book, including chapters & verses
        /// </summary>
        internal long NumberWords {
            get {
                // Totals are recalculated lazily from the chapters only after SetTotalsDirty has
                // been called.
                if (isDirty) {
                    assembleTotals();
                }
                return numberWords;
            }
        }

        /// <summary>
        /// Verse total in this book, including chapters
        /// </summary>
        internal long NumberVerses {
            get {
                if (isDirty) {
                    assembleTotals();
                }
                return numberVerses;
            }
        }

        /// <summary>
        /// Calculate verse & word totals
        /// </summary>
        private void assembleTotals() {
            numberWords = 0;
            numberVerses = 0;
            foreach (Chapter c in chapters) {
                numberWords += c.NumberWords;
                numberVerses += c.NumberVerses;
            }
            isDirty = false;
        }

        /// <summary>
        /// set flag to say that we need to calculate totals
        /// </summary>
        internal void SetTotalsDirty() {
            isDirty = true;
            // The Bible's totals depend on this book's totals, so the dirty flag is passed up to
            // the Bible as well.
            this.Bible.SetTotalsDirty();
        }
        
        /// <summary>
        /// To String method returns the full name of the book
        /// </summary>
        /// <returns>Full name of book</returns>
        public override string ToString() {
            return FullName;
        }

        /// <summary>
        /// Add a section division at this verse
        /// </summary>
        /// <param name="v">Verse represented by this section division</param>
        internal void AddDivision(Verse v) {
            if (!this.Bible.IsAssembled) {
                throw new BibleFinishedException("Cannot set section divisions until Bible is fully assembled");
            }

            if (this.Bible.IsDivided) {
                throw new BibleDividedException("Bible has already been divided into sections; cannot add a new section division ( " + v.ToString() + ") after this");
            }
            
            if (v.Book != this) {
                throw new ArgumentException("Cannot set a section division in book " + FullName + " to be " + v.ToString());
            }

            // Divisions are keyed by verse, so adding the same verse twice keeps a single
            // division.
            divisions[v] = v;
        }

        internal void AddParagraph(Verse v) {
            if (!this.Bible.IsAssembled) {
                throw new BibleFinishedException("Cannot set paragraph on divisions until Bible is fully assembled");
            }

            if (this.Bible.IsDivided) {
                throw new BibleDividedException("Bible has already been divided into paragraph; cannot add a new paragraph  division ( " + v.ToString() + ") after this");
            }

            if (v.Book != this) {
                throw new ArgumentException("Cannot set a paragraph division in book " + FullName + " to be " + v.ToString());
            }

            paragraphs[v] = v;
        }

        /// <summary>
        /// Divide this book into sections (on the basis of section divisions already set)
        /// Enumerating the sections of the book will then be starting at the first verse of the first chapter
        /// of the book, and assume that each section is contiguous with the previous section
        /// </summary>
        internal void DivideBook() {
            if (!this.Bible.IsAssembled) {
                throw new BibleFinishedException("Cannot divide book into sections until Bible is fully assembled");
            }

            if (this.Bible.IsDivided) {
                throw new BibleDividedException("Bible has already been divided into sections; cannot do this twice with book " + ToString());
            }

            // The book's first verse is always a division, so the first section starts at 1:1. If
            // it was already added, this call has no further effect.
            AddDivision(this[1][1]);

            // Every section except the last runs from its own division to the verse before the
            // next division; unary - gives that previous verse. For example, divisions 1:1 and 3:5
            // give the sections 1:1-3:4 and 3:5 to the end of the book.
            sections = new VerseRange[divisions.Count];
            for (int i = 0; i < divisions.Count - 1; i++) {
                Verse v1 = (Verse)divisions.GetByIndex(i);
                Verse v2 = (Verse)divisions.GetByIndex(i + 1);
                sections[i] = new SimpleVerseRange(v1,-v2);
            }
            int last = divisions.Count - 1;
            Verse first = (Verse)divisions.GetByIndex(last);
            Verse finalVerse = this[this.NumberChapters][this[this.NumberChapters].NumberVerses];
            // The last section runs to the final verse of the final chapter, so the sections
            // together cover the whole book without gaps.
            sections[last] = new SimpleVerseRange(first, finalVerse);
        }

        /// <summary>
        /// Read-only access to the sections in the book. These are already in order, and
        /// each section is a verse range. Copies are provided to protect the
        /// internal structures from being corrupted
        /// </summary>
        internal VerseRange[] Sections {
            get {
                // The clone is shallow. It protects the array, and the ranges it holds are
                // immutable. Reading this property before DivideBook has been called throws a
                // NullReferenceException.
                return (VerseRange[])sections.Clone();
            }
        }

        internal Verse[] ParagraphMarkers {
            get {
                Verse[] outArray = new Verse[paragraphs.Count];
                for (int i = 0; i < paragraphs.Count; i++) {
                    // The paragraph markers come back in sorted verse order.
                    outArray[i] = (Verse)paragraphs.GetByIndex(i);
                }
                return outArray;
            }
        }

        public int CompareTo(object o) {
            if (!(o is Book)) {
                throw new ArgumentException("Can only compare two objects of the same type. Second argument must be a Book");
            }
            Book b = (Book)o;
            if (this.CreatedOrder < b.CreatedOrder) {
                return -1;
            }
            if (this.CreatedOrder > b.CreatedOrder) {
                return 1;
            }
            return 0;
        }
    } // end Book
}
