/*
 * One verse, with a word count and its place in a chapter, supporting navigation and ordering
 * across chapter boundaries. Creating a verse or setting its word count calls the chapter's
 * SetTotalsDirty, so chapter and book totals are recomputed on their next read. Stepping and
 * comparison are built on the chapter operators. Equality here is reference equality, which works
 * because a chapter's indexer returns the same stored verse object each time.
 */
using System;

namespace Obrilia.BiblePlan {
    public class Verse : IComparable {
        /// <summary>
        /// After construction it changes only through NumberWords, whose setter flags the chapter.
        /// </summary>
        private long numWords;
        internal Verse(Chapter chapter, int verseNumber) {
            numWords = 0;
            Chapter = chapter;
            VerseNumber = verseNumber;
            chapter.SetTotalsDirty();
        }

        internal long NumberWords {
            get { return numWords; }
            set { 
                numWords = value; 
                Chapter.SetTotalsDirty();
            }
        }

        internal int VerseNumber { get; private set; }

        internal Chapter Chapter { get; private set; }

        internal Book Book { get { return Chapter.Book; } }

        internal Bible Bible { get { return Book.Bible; } }

        internal bool FirstInChapter {
            get { return VerseNumber == 1; }
        }

        internal bool LastInChapter {
            get { return VerseNumber == Chapter.NumberVerses; }
        }

        public override string ToString() {
            return Book.ShortName + " " + Chapter.ChapterNumber + ":" + VerseNumber;
        }

        /// <summary>
        /// At a chapter's last verse this moves to verse 1 of the next chapter. For example, the
        /// third of three verses in chapter 2 becomes chapter 3 verse 1, and that index creates the
        /// verse if chapter 3 is still empty and the Bible is unassembled. Only the last verse of
        /// the book's last chapter throws.
        /// </summary>
        public static Verse operator +(Verse v) {
            if (v.LastInChapter) {
                if (v.Chapter.LastInBook) {
                    throw new ArgumentException("Cannot have the verse after " + v.ToString() + "; this is the last verse in " + v.Book.FullName);
                }
                Chapter nextChapter = +v.Chapter;
                return nextChapter[1];
            }
            else {
                return v.Chapter[v.VerseNumber + 1];
            }
        }

        /// <summary>
        /// At verse 1 this moves to the last verse of the previous chapter, located through its
        /// NumberVerses. Only verse 1 of chapter 1 throws.
        /// </summary>
        public static Verse operator -(Verse v) {
            if (v.FirstInChapter) {
                if (v.Chapter.FirstInBook) {
                    throw new ArgumentException("Cannot have the verse before " + v.ToString() + "; this is the first verse in " + v.Book.FullName);
                }
                Chapter lastChapter = -v.Chapter;
                return lastChapter[lastChapter.NumberVerses];
            }
            else {
                return v.Chapter[v.VerseNumber - 1];
            }
        }

        /// <summary>
        /// This is false whenever the chapters are in different books, because Chapter &lt; is.
        /// </summary>
        public static bool operator <(Verse v1, Verse v2) {
            Chapter c1 = v1.Chapter;
            Chapter c2 = v2.Chapter;
            return ((c1 < c2) || ((c1 == c2) && (v1.VerseNumber < v2.VerseNumber)));
        }

        public static bool operator <=(Verse v1, Verse v2) {
            return ((v1 == v2) || (v1 < v2));
        }

        public static bool operator >(Verse v1, Verse v2) {
            Chapter c1 = v1.Chapter;
            Chapter c2 = v2.Chapter;
            return ((c1 > c2) || ((c1 == c2) && (v1.VerseNumber > v2.VerseNumber)));
        }

        public static bool operator >=(Verse v1, Verse v2) {
            return ((v1 == v2) || (v1 > v2));
        }

        /// <summary>
        /// Returns -1, 0 or 1 within one book. A null or non-Verse argument throws. Verses from
        /// different books fail all three tests and reach the final throw.
        /// </summary>
        public int CompareTo(object o) {
            if (!(o is Verse)) {
                throw new ArgumentException("Can only compare two objects of the same type. Second argument must be a Verse");
            }
            Verse v = (Verse)o;
            if (this < v) {
                return -1;
            }
            if (this == v) {
                return 0;
            }
            if (this > v) {
                return 1;
            }
            throw new ArgumentException("Verses can only be compared from the same book");
        }
    }
}
