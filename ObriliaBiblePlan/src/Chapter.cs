/*
 * A chapter of a book, holding a 1-based list of verses that grows when needed and a cached word
 * total. The indexer creates missing verses until the owning Bible is assembled. After that,
 * asking past the end throws. Any change to a verse calls SetTotalsDirty, which flags this chapter
 * and its book, and NumberWords recomputes the sum only while flagged. Unary plus and minus step
 * to the neighbouring chapters, and the comparisons order chapters only within one book.
 */
using System;
using System.Collections;

namespace Obrilia.BiblePlan {
    public class Chapter {
        private bool isDirty;
        private ArrayList verses;

        /// <summary>
        /// Book is set before SetTotalsDirty because that call forwards to Book. The initial flag
        /// makes the first NumberWords read compute the sum.
        /// </summary>
        internal Chapter(Book book, int chapterNumber) {
            Book = book;
            ChapterNumber = chapterNumber;
            verses = new ArrayList();
            SetTotalsDirty();
        }

        internal int NumberVerses {
            get { return verses.Count; }
        }

        internal Book Book { get; private set; }
        internal int ChapterNumber { get; private set; }

        internal Bible Bible { get { return Book.Bible; } }

        internal bool FirstInBook { 
            get { return ChapterNumber == 1; } 
        }

        internal bool LastInBook {
            get { return ChapterNumber == Book.NumberChapters; }
        }

        /// <summary>
        /// Arguments run left to right. On an empty, unassembled chapter, this[1] creates verse 1
        /// first, so the range is verse 1 to verse 1.
        /// </summary>
        public SimpleVerseRange Range {
            get { return new SimpleVerseRange(this[1], this[NumberVerses]); }
        }

        public override string ToString() {
            return Book.ShortName + " " + ChapterNumber;
        }

        public static Chapter operator +(Chapter c) {
            if (c.LastInBook) {
                throw new ArgumentException("Cannot have the chapter after " + c.ToString() + "; it is the last in " + c.Book.FullName);
            }
            return c.Book[c.ChapterNumber + 1];
        }

        public static Chapter operator -(Chapter c) {
            if (c.FirstInBook) {
                throw new ArgumentException("Cannot have the chapter before " + c.ToString() + "; it is the first in " + c.Book.FullName);
            }
            return c.Book[c.ChapterNumber - 1];
        }

        /// <summary>
        /// Chapters from different books compare false both ways, so neither &lt; nor &gt; orders
        /// them.
        /// </summary>
        public static bool operator <(Chapter c1, Chapter c2) {
            if (c1.Book != c2.Book) {
                return false;
            }
            return c1.ChapterNumber < c2.ChapterNumber;
        }

        public static bool operator >(Chapter c1, Chapter c2) {
            if (c1.Book != c2.Book) {
                return false;
            }
            return c1.ChapterNumber > c2.ChapterNumber;
        }

        /// <summary>
        /// The index is 1-based. Example: with 3 verses, this[5] appends verses 4 and 5 and returns
        /// verse 5. An index below 1 reaches the ArrayList, which throws its out-of-range
        /// exception.
        /// </summary>
        public Verse this[int i] {
            get {
                if (i > NumberVerses) {
                    if (Book.Bible.IsAssembled) {
                        throw new BibleFinishedException("Cannot add verse " + i + " to " + ToString() + " once Bible is finished. This chapter only has " + NumberVerses + " verses.");
                    }
                    for (int v = NumberVerses + 1; v < i + 1; v++) {
                        verses.Add(new Verse(this, v));
                    }
                }
                return (Verse)verses[i - 1];
            }
        }

        private long numberWords;

        public long NumberWords {
            get {
                if (isDirty) {
                    assembleTotals();
                }
                return numberWords;
            }
        }

        /// <summary>
        /// Sums each verse's stored count and clears the flag, so later reads return the cached
        /// value until something marks the chapter dirty again.
        /// </summary>
        private void assembleTotals() {
            numberWords = 0;
            foreach (Verse v in verses) {
                numberWords += v.NumberWords;
            }
            isDirty = false;
        }

        /// <summary>
        /// Marking propagates upward so the book also recomputes its totals on its next read.
        /// </summary>
        internal void SetTotalsDirty() {
            isDirty = true;
            Book.SetTotalsDirty();
        }
    }
}
