using System;
using System.Collections;
using System.Collections.Generic;

namespace Obrilia.BiblePlan {
    /// <summary>
    /// Base class from which SimpleVerseRange and CompundVerseRange are derived
    /// A Verse Range must be associated with one and only one book in the Bible
    /// If it can be appropriately described as a range of verses in a single chapter,
    /// or successive chapters, or the whole book, then it should be defined as a SimpleVerseRange
    /// If it is defined as spanning discontinuous sections of a single book, it should be
    /// defined as a CompoundVerseRange, consisting of disjoint SimpleVerseRanges
    /// Intersecting ranges are not permitted, and only one range may be associated with
    /// any given verse
    /// </summary>
    public abstract class VerseRange {
        /// <summary>
        /// catch-all abstract ToString() that must be overridden in derived classes
        /// </summary>
        /// <returns>verse range rendered as String</returns>
        public abstract override string ToString();

        /// <summary>
        /// returns the number of verse in the range
        /// should only be used by SimpleVerseRange or CompoundVerseRange class
        /// </summary>
        abstract internal long NumberVerses { get; }

        /// <summary>
        /// returns the number of words in the range
        /// should only be used by SimpleVerseRange or CompoundVerseRange class
        /// </summary>
        abstract internal long NumberWords { get; }

        public Book Book {
            get { return this.book; }
        }

        /// <summary>
        /// All verse ranges must have been defined with knowledge of the Bible they are in
        /// and must be linked to a particular book of that Bible
        /// </summary>
        protected Book book;

        /// <summary>
        /// Operator to combine verse ranges - they must be from the same book
        /// </summary>
        /// <param name="vr1"></param>
        /// <param name="vr2"></param>
        /// <returns>Final verse range</returns>
        static public VerseRange operator +(VerseRange vr1, VerseRange vr2) {
            // The verse ranges must be from the same book or we can't (meaningfully) combine them
            if (vr1.Book != vr2.Book) {
                // Both operands are dereferenced here, so a null operand fails with a
                // NullReferenceException rather than this ArgumentException.
                throw new ArgumentException("Can only add together verse ranges from the same book");
            }
            
            // List of simple verse ranges
            // Key is starting verse in each case
            // Only one simple verse range allowed to start at each verse in the book.
            // If this occurs, we keep only the biggest range
            SortedList verseList = new SortedList();

            // Compound operands are flattened into their simple parts. Where two ranges start at
            // the same verse only the one ending later is kept, so the list never holds two keys
            // for one verse.
            AddVerseRangeToList(verseList, vr1);
            AddVerseRangeToList(verseList, vr2);

            // verseList is sorted in order of starting verse, so all intersections must be
            // pairs of adjacent simple verse ranges
            // keep merging until we are left with a set of disjoint simple verse ranges

            bool isFinished = false;
            // Each pass merges at most one overlapping or touching pair and then rescans from the
            // start. A merge can make the new range meet the one after it, so the loop repeats
            // until a full pass finds nothing to merge.
            while (!isFinished) {
                // loop through verse range list until we find a pair of intersecting ranges
                int index = 0;
                bool foundPair = false;
                // This is assumed true at the start of each pass and only cleared when a pair is
                // merged. A pass with no merges therefore ends the outer loop.
                isFinished = true;
                // With zero or one entries the inner loop never runs, and the outer loop stops
                // after a single pass.
                while (index < verseList.Count - 1 && !foundPair) {
                    SimpleVerseRange svr1 = (SimpleVerseRange)verseList.GetByIndex(index);
                    SimpleVerseRange svr2 = (SimpleVerseRange)verseList.GetByIndex(index + 1);
                    index++;
                    // Touching ranges count as not disjoint, so 1:1-1:5 and 1:6-1:9 merge into
                    // 1:1-1:9.
                    if (!SimpleVerseRange.IsDisjoint(svr1, svr2)) {
                        foundPair = true;
                        isFinished = false;
                        // remove the old simple verse ranges
                        verseList.Remove(svr1.Start);
                        // Both keys have to go before the merged range is added. The merged range
                        // reuses the earlier start as its key, and the old key would otherwise
                        // keep pointing at svr1.
                        verseList.Remove(svr2.Start);
                        // construct the deep sum (combined range) and put it in the list
                        Verse v1 = (svr1.Start <=  svr2.Start) ? svr1.Start : svr2.Start;
                        Verse v2 = (svr1.End >= svr2.End) ? svr1.End : svr2.End;
                        // Because the list is ordered by start, v1 is always svr1.Start. The end
                        // is the later of the two ends, since one range can lie wholly inside the
                        // other.
                        verseList[v1] = new SimpleVerseRange(v1, v2);
                    }
                } // end while loop
            } // end while !finished

            // The sum is either a simple verse range if the above process left only one ranges in the verseList
            // or a compound verse range if it left more than 1
            if (verseList.Count == 1) {
                // A single merged range is returned as a SimpleVerseRange. This is also the case
                // when one operand contained the other.
                return ((SimpleVerseRange)verseList.GetByIndex(0));
            } else {
                // dump the simple verse ranges in the list into an array and pass that to a new CV Range
                SimpleVerseRange[] svrArray = new SimpleVerseRange[verseList.Count];
                verseList.Values.CopyTo(svrArray, 0);
                // Values come out in key order, so the array is sorted by start verse. The
                // CompoundVerseRange constructor also needs at least two disjoint ranges, which
                // the merge loop guarantees.
                return new CompoundVerseRange(svrArray);
            }
        } // end operator +

        /// <summary>
        /// utility function to decompose other types of verse ranges and add to
        /// a SortedList of SimpleVerseRanges
        /// </summary>
        /// <param name="sl">A sorted list in which the key is the starting Verse and the value is the SimpleVerseRange itself
        /// Only one simple range may be added starting at any verse
        /// If this occurs, the longer range should be kept and the shorter discarded
        /// </param>
        /// <param name="vr">The range that is to be decomposed and added to the list</param>
        private static void AddVerseRangeToList(SortedList sl, VerseRange vr) {
            if (vr is SimpleVerseRange) {
                // A SortedList indexer returns null for a missing key, so null here means no range
                // starts at this verse yet.
                if (sl[((SimpleVerseRange)vr).Start] == null) {
                    sl[((SimpleVerseRange)vr).Start] = vr;
                } else {
                    Verse end = ((SimpleVerseRange)sl[((SimpleVerseRange)vr).Start]).End;
                    // On a tie in end verse the range already in the list is kept.
                    if (((SimpleVerseRange)vr).End > end) {
                        sl[((SimpleVerseRange)vr).Start] = vr;
                    }
                }
            } else {
                // Any VerseRange that is not simple is assumed to be compound. Any other subclass
                // would fail this cast.
                CompoundVerseRange cvr = (CompoundVerseRange)vr;
                SimpleVerseRange[] svrArray = cvr.ConstituentArray;
                for (int i = 0; i < svrArray.Length; i++) {
                    AddVerseRangeToList(sl, svrArray[i]);
                }
            }
        }
    } // end VerseRange

    /// <summary>
    /// A verse range that can be expressed as a compound set of other verse
    /// ranges. That is:
    /// This can be defined by starting verse and ending verse as in SimpleVerseRange
    /// but the book must be broken up into sections
    /// </summary>
    public class CompoundVerseRange : VerseRange {
        private long numberVerses;
        private long numberWords;
        private SimpleVerseRange[] svr; // the constituent verse ranges

        /// <summary>
        /// The arguments are checked in this order: same book, then disjoint, then count. An empty
        /// array passes the first two checks and is rejected only by the length check.
        /// </summary>
        internal CompoundVerseRange(SimpleVerseRange[] simpleRanges) {
            if (!SimpleVerseRange.SameBook(simpleRanges)) {
                throw new System.ArgumentException("Compound Verse Range can only be constructed from one book at a time");
            }
            if (!SimpleVerseRange.IsDisjoint(simpleRanges)) {
                throw new System.ArgumentException("Compound Verse Range can only be constructed from disjoint simple ranges");
            }
            if (simpleRanges.Length < 2) {
                throw new System.ArgumentException("Compound Verse Ranges can only be constructed from at least 2 simple ranges");
            }

            // construct a sorted list of the ranges, and take the ranges
            // out of this to put them into an array in the correct order

            SortedList orderedList = new SortedList();
            for (int i = 0; i < simpleRanges.Length; i++) {
                // Starts are unique because the ranges are disjoint, so no entry is overwritten
                // and the sorted array has the same length as the input.
                orderedList[simpleRanges[i].Start] = simpleRanges[i];
            }

            this.svr = new SimpleVerseRange[simpleRanges.Length];
            for (int i = 0; i < simpleRanges.Length; i++) {
                svr[i] = (SimpleVerseRange)orderedList.GetByIndex(i);
            }

            // set the books
            this.book = svr[0].Book;

            // calculate verse totals
            SetUpTotals();
        }

        /// <summary>
        /// return a human-readable short string of the verse range
        /// e.g. "Jn 1:15; 2:10-25; 5:14-6:7"
        /// Includes the book's short name once, at the start
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // A constituent that covers the whole book would render as an empty string here. That
            // cannot happen in a compound range, because such a range could not be disjoint from
            // any other range.
            string retVal = book.ShortName + " " + svr[0].NoBookToString();
            for (int i = 1; i < svr.Length; i++) {
                retVal += "; " + svr[i].NoBookToString();
            }
            return retVal;
        }

        /// <summary>
        /// Read-only access to the constituent array members
        /// </summary>
        internal SimpleVerseRange[] ConstituentArray {
            get {
                // This returns the internal array itself rather than a copy, so callers must not
                // modify it.
                return svr;
            }
        }

        internal override long NumberVerses {
            get {
                return numberVerses;
            }
        }

        internal override long NumberWords {
            get {
                return numberWords;
            }
        }

        /// <summary>
        /// set up the verse and word totals for this range
        /// </summary>
        void SetUpTotals() {
            for (int i = 0; i < svr.Length; i++) {
                // The totals are computed once when the range is built. The constituent ranges are
                // immutable, so the cached totals stay valid.
                numberVerses += svr[i].NumberVerses;
                numberWords += svr[i].NumberWords;
            }
        }
    } // end CompoundVerseRange

    /// <summary>
    /// Verse Range from starting Verse to ending Verse
    /// </summary>
    public class SimpleVerseRange : VerseRange {
        private Verse start;
        private Verse end;

        private bool singleChapter = false;
        private bool wholeChapters = false;
        private bool wholeBook = false;

        private long numberVerses = 0;
        private long numberWords = 0;

        internal SimpleVerseRange(Verse start, Verse end) {
            // The assembled check runs before the book check, so it is applied to start's Bible
            // only.
            if (!start.Chapter.Book.Bible.IsAssembled) {
                throw new BibleFinishedException("Can only define verse range once the Bible is assembled");
            }
            if (start.Chapter.Book != end.Chapter.Book) {
                throw new ArgumentException("A simple verse range must come from one book");
            }

            // allow either order
            if (start > end) {
                this.start = end;
                this.end = start;
            } else {
                this.start = start;
                this.end = end;
            }

            // This reads the parameter start rather than the field. Both verses belong to the same
            // book, so the result is the same either way.
            book = start.Book;

            SetChapterProperties();
            CreateVerses();
        }

        /// <summary>
        /// Set various boolean properties about the number of chapters
        /// this range contains
        /// </summary>
        private void SetChapterProperties() {
            singleChapter = (start.Chapter == end.Chapter);

            // The range covers whole chapters when it begins on a chapter's first verse and ends
            // on a chapter's last verse. Chapters in between are covered implicitly because the
            // range is contiguous.
            wholeChapters = ((start.FirstInChapter) && (end.LastInChapter));
            wholeBook = ((wholeChapters) && ((start.Chapter.FirstInBook) && (end.Chapter.LastInBook)));
        }

        /// <summary>
        /// Tally the total number of verses in this Range, by
        /// incrementing the current Verse until it reaches
        /// the ending Verse
        /// </summary>
        private void CreateVerses() {
            Verse v = start;
            // The range is walked one verse at a time, using unary + to step to the next verse.
            // The cost is linear in the length of the range. The end verse is left out of the loop
            // and added afterwards, so a one-verse range counts 1.
            while (v < end) {
                this.numberVerses++;
                numberWords += v.NumberWords;
                v = +v;
            }

            // Add the End verse to the list of verses as well
            this.numberVerses++;
            this.numberWords += end.NumberWords;
        }

        /// <summary>
        /// Is this verse range contained in exactly one Chapter?
        /// </summary>
        internal bool IsSingleChapter {
            get { return singleChapter; }
        }

        /// <summary>
        /// Does this verse range consist of whole chapters only?
        /// If IsSingleChapter and IsWholeChapter are both true, then
        /// all the verse range consists of one whole chapter
        /// </summary>
        internal bool IsWholeChapter {
            get { return wholeChapters; }
        }

        /// <summary>
        /// Does this Verse Range contain all the verses in the book?
        /// </summary>
        internal bool IsWholeBook {
            get { return wholeBook; }
        }

        /// <summary>
        /// Beginning Verse in the Range
        /// </summary>
        internal Verse Start {
            get { return start; }
        }

        /// <summary>
        /// Ending Verse in the Range
        /// </summary>
        internal Verse End {
            get { return end; }
        }

        internal override long NumberVerses {
            get { return numberVerses; }
        }

        internal override long NumberWords {
            get { return numberWords; }
        }

        /// <summary>
        /// Render this simple verse range as a string, but without
        /// the book
        /// The result will be something like:
        /// 1:1   if start = end
        /// 2   if the range is exactly one entire chapter
        /// 2:4-9   if the range is within one chapter
        /// 2-4   if the range spans two or more entire chapters
        /// 8:1-9:45  if the range spans two or more chapters (containing only part of the chapters)
        /// If the result is the entire book, will return an empty string
        /// </summary>
        /// <returns>Verse Range string value, as above, without the book name</returns>
        internal string NoBookToString() {
            // A single verse is checked first, so a one-verse book or chapter renders as "1:1"
            // instead of "" or "1".
            if (start == end) {
                return start.Chapter.ChapterNumber + ":" + start.VerseNumber;
            }

            // An empty string is returned so that ToString prints just the book name with no
            // trailing space.
            if (this.IsWholeBook) {
                return "";
            }

            if (singleChapter && wholeChapters) {
                return this.start.Chapter.ChapterNumber.ToString();
            }

            if (singleChapter && !wholeChapters) {
                return start.Chapter.ChapterNumber + ":" + start.VerseNumber + "-" + end.VerseNumber;
            }

            // For example, chapters 2 through 4 in full render as "2-4".
            if (!singleChapter && wholeChapters) {
                return start.Chapter.ChapterNumber + "-" + end.Chapter.ChapterNumber;
            }

            return start.Chapter.ChapterNumber + ":" + start.VerseNumber + "-" + end.Chapter.ChapterNumber + ":" + end.VerseNumber;
        }

        /// <summary>
        /// Render this simple verse range as a string
        /// The result will be something like:
        /// John 1:1   if start = end
        /// John 2:4-9   if the range is within one chapter
        /// John 8:1-9:45  if the range spans two or more chapters
        /// </summary>
        /// <returns>Verse Range string value, as above</returns>
        public override string ToString() {
            // For a whole book the space is left out, because NoBookToString returns an empty
            // string in that case.
            return (this.IsWholeBook ? Book.ShortName : Book.ShortName + " ") + NoBookToString();
        }

        /// <summary>
        /// Tests whether an array of verse ranges is disjoint (no intersections)
        /// Must all be from the same book - ArgumentException if not
        /// </summary>
        /// <param name="svr">Array of Simple Verse Ranges</param>
        /// <returns>true iff no verse ranges intersect</returns>
        internal static bool IsDisjoint(SimpleVerseRange[] svr) {
            // no flitting about between different books
            if (!SameBook(svr)) {
                throw new ArgumentException("Cannot compare verse ranges from different books for disjoint status");
            }

            // put the verse ranges in a sorted list (in the correct verse order)
            // can't have more than one range starting in a particular verse
            // so check for this
            SortedList sl = new SortedList();
            bool retVal = true;

            for (int i = 0; i < svr.Length; i++) {
                // A repeated start verse means two ranges intersect, so the method returns false
                // before sorting is complete.
                if (sl[svr[i].Start] != null) {
                    return false;
                }
                sl[svr[i].Start] = svr[i];
            }

            // we need only check to see if each verse range intersects with the one following
            // if none touch each other or overlap, they must all be disjoint
            for (int i = 0; i < sl.Count - 1; i++) {
                if (!IsDisjoint((SimpleVerseRange)sl.GetByIndex(i), (SimpleVerseRange)sl.GetByIndex(i + 1))) {
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Test two verse ranges to see if they are disjoint (no intersections)
        /// </summary>
        /// <param name="svr1"></param>
        /// <param name="svr2"></param>
        /// <returns>true iff no intersection</returns>
        internal static bool IsDisjoint(SimpleVerseRange svr1, SimpleVerseRange svr2) {
            SimpleVerseRange first;
            SimpleVerseRange second;
            if (svr1.Start <= svr2.Start) {
                first = svr1;
                second = svr2;
            } else {
                first = svr2;
                second = svr1;
            }
            // can't start on the same verse, so if they start on the same verse...
            if (first.Start == second.Start) {
                return false;
            }
            // if they just intersect, return false
            if (first.End >= second.Start) {
                return false;
            }
            // if they are just-touching non-overlaps, they also have an intersection as far as a verse range goes
            Verse v = +(first.End);
            if (v >= second.Start) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A simple verse range must all be from the same book. Check that this is the case for
        /// all the verse ranges in the passed array.
        /// </summary>
        /// <param name="svr">Array of simple verse ranges</param>
        /// <returns>true iff all from the same book</returns>
        internal static bool SameBook(SimpleVerseRange[] svr) {
            // An empty array is reported as being from the same book, so IsDisjoint also returns
            // true for it.
            if (svr.Length == 0) {
                return true;
            }
            Book testBook = svr[0].Book;
            for (int i = 1; i < svr.Length; i++) {
                if (svr[i].Book != testBook) {
                    return false;
                }
            }
            return true;
        }

    } // end SimpleVerseRange class


    /// <summary>
    /// Exception to be thrown if attempt is made to amend simple verse range once
    /// the Bible has been finished (which is what the Verses need to be to create verse ranges)
    /// </summary>
    public class BibleFinishedException : ApplicationException {
        public BibleFinishedException(string s)
            : base(s) {
            // do nothing
        }
    }

} // end namespace
