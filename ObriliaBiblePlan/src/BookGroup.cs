using System;
using System.Collections;
using System.Linq;

namespace Obrilia.BiblePlan
{
    /// <summary>
    /// Holder for a group of adjacent books that are going to be mapped onto a 
    /// sequence of days.
    /// </summary>
    public class BookGroup
    {
        /// <summary>
        /// Books are kept in the order given; merging with + appends, so the array order is the
        /// reading order used by DevisePlan.
        /// </summary>
        private Book[] books;
        private long score;
        private long numberVerses;
        private long numberWords;
        private long numberChapters;

        /// <summary>
        /// Creates a holder for a set of books.
        /// </summary>
        /// <param name="books">The set of books that are to be combined</param>
        internal BookGroup(Book[] books)
        {
            this.books = books;
        }

        /// <summary>
        /// Returns the number of books in this book group.
        /// </summary>
        internal int NumberOfBooks
        {
            get { return books.Length; }
        }


        /// <summary>
        /// Return, calculating if necessary, the score for the total set of 
        /// books in this BookGroup.
        /// </summary>
        internal long Score
        {
            get
            {
                // Zero doubles as "not yet computed", so a group whose books total zero words
                // re-sums on every read; the result is still zero.
                if (score == 0)
                {
                    for (int i = 0; i < books.Length; i++)
                    {
                        // Score is the word count, the same total as NumberWords, summed
                        // separately into its own cache.
                        score += books[i].NumberWords;
                    }
                }
                return this.score;
            }
        }
        internal long NumberVerses
        {
            get
            {
                if (numberVerses == 0)
                {
                    for (int i = 0; i < books.Length; i++)
                    {
                        numberVerses += books[i].NumberVerses;
                    }
                }
                return this.numberVerses;
            }
        }
        internal long NumberChapters
        {
            get
            {
                if (numberChapters == 0)
                {
                    for (int i = 0; i < books.Length; i++)
                    {
                        numberChapters += books[i].NumberChapters;
                    }
                }
                return this.numberChapters;
            }
        }
        internal long NumberWords
        {
            get
            {
                if (numberWords == 0)
                {
                    for (int i = 0; i < books.Length; i++)
                    {
                        numberWords += books[i].NumberWords;
                    }
                }
                return this.numberWords;
            }
        }


        /// <summary>
        /// Constructor used for the summation of different BookGroups and 
        /// for casting single books up to BookGroups.
        /// </summary>
        private BookGroup()
        {
        }


        /// <summary>
        /// Calculates the set of dates needed going through this set of 
        /// books, ready to be combined with the other BookGroups into an 
        /// overall plan.
        /// </summary>
        /// <param name="days">
        /// The number of days that this set of books are to be spread out. 
        /// Note that although the 
        /// caller <see cref="BookList.DevisePlan"/> should 
        /// remove BookGroups with 0 days assigned, it is actually treated 
        /// quite well within this method.
        /// </param>
        /// <returns>
        /// A list to be inserted into the overall plan. Many of the 
        /// entries are arrays themselves, being the list of (one or more) 
        /// contiguous VerseRanges that are going to the same day.
        /// </returns>
        internal VerseRange[][] DevisePlan(int days, 
            System.ComponentModel.BackgroundWorker worker, 
            System.ComponentModel.DoWorkEventArgs e)
        {
            //  First of all, need to divide the books into maximal units, 
            //  i.e. the set of contiguous VerseRanges that will not be 
            //  broken up even if that means that a very particular day 
            //  receives more reading than others.  But also incorporating 
            //  the case where a single day should get a lot more reading 
            //  than others, if clear-cut divisions between reading 
            //  (particularly at the beginning or end of a book) allows us 
            //  to do so.  Hence the self-referential algorithm to obtain 
            //  the maximal units in a satisfactory way.
            VerseRange[] units = getUnitsForPlan(days);

            //  Mark the worker that we are currently processing this book 
            //  group.  Sending it the worker's argument, cast up, just 
            //  means that we are choosing to erase earlier worker 
            //  messages.
            ((PlanGenerationArguments)e.Argument).CurrentBookGroup = this;
            // Progress value 0 is passed; the real percentages travel in the
            // PlanGenerationArguments object given as user state.
            worker.ReportProgress (0, e.Argument);

            //  Set up the data in a form that the iterator can deal with.
            //  Namely, into a long[] with the size of each maximal unit, 
            //  the algorithm does not need to know any more than that.
            long[] scores = new long[units.Length];
            for (int i = 0; i < units.Length; i++)
            {
                scores[i] = units[i].NumberWords;
            }

            //  Create the class that can do the optimisation itself, and 
            //  then get the answer from it.
            OptimiseIterator oi = new OptimiseIterator(scores, days, ToString());
			// A cancelled run may hand back a partial answer, so cancellation is checked before
			// the answer is used.
			IteratorAnswer answer = oi.Optimise(0, 0d, worker, e);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return null;
            }

            //  Get the optimised boundaries into our VerseRange[][]
            VerseRange[][] retVal = new VerseRange[days][];
            // Index into units that runs across all days; each day consumes
            // AnswerSectionCounts[dayNo] units in order.
            int next = 0;
            for (int dayNo = 0; dayNo < answer.AnswerSectionCounts.Length; dayNo++)
            {
                //  Want to choose up to the maximum number of verses to put 
                //  into each day
                ArrayList al = new ArrayList();
                // Seeded with the first unit of the day so that unit is merged with itself on the
                // first pass only if the book matches; the loop then re-reads units[next] from the
                // same index.
                VerseRange vr = units[next];
                for (int i = 0; i < answer.AnswerSectionCounts[dayNo]; i++)
                {
                    VerseRange vrBuddy = units[next];
                    // Neighbouring units from the same book are joined into one range; a change of
                    // book starts a new entry for the day, so a day spanning two books gets two
                    // ranges.
                    if (vr.Book == vrBuddy.Book)
                    {
                        vr = vr + vrBuddy;
                    }
                    else
                    {
                        al.Add(vr);
                        vr = vrBuddy;
                    }
                    next++;
                }
                // Adds the final range even when the day took zero units, so every day holds at
                // least one entry.
                al.Add(vr); // Don't forget the last item of this day! :-)
                retVal[dayNo] = new VerseRange[al.Count];
                al.CopyTo(retVal[dayNo]);
            }
            return retVal;
        }

        private string subDivisionsNeeded;
        /// <summary>
        /// Creates a matrix of verse ranges from all the books in this 
        /// BookGroup; i.e. the atomic units used later on in the full 
        /// Bible planning process.
        /// </summary>
        /// <param name="days">The total number of days to partition 
        /// the books into</param>
        /// <returns>An array of verse ranges that cover this book group.
        /// </returns>
        private VerseRange[] getUnitsForPlan(int days)
        {
            subDivisionsNeeded = "";
            // Example: a group of 30,000 words over 10 days gives 3,000 per day; with
            // MaxDaysPerUnit of 2 any unit under 6,000 words stays whole.
            double averageScorePerDay = (double)Score / days;
            double maxScorePerUnit = 
                SettingsHelper.MaxDaysPerUnit * averageScorePerDay;
            ArrayList al = new ArrayList();
            // Whole chapters are only used when there are more chapters than days, otherwise some
            // days would be left with nothing to read.
            bool chaptersValid = (NumberChapters > days);
            foreach (Book b in books)
            {
                // With the OnlyChapters setting and enough chapters, each chapter becomes a unit
                // regardless of its size.
                if (Properties.Settings.Default.OnlyChapters && 
                    chaptersValid)
                {
                    for (int i = 1; i <= b.NumberChapters; i++)
                    {
                        al.Add(b[i].Range);
                    }
                }
                else if (b.NumberWords < maxScorePerUnit)
                {	//	Small book, can just be allocated a day on its own
                    al.Add(b.Range);
                }
                else
                {	//	For larger books, divide each section into samples of
                    //	suitable sizes, (assume sections are pre-divided for 
                    //	maxScorePerUnit)
                    //	and add this list to our overall assembly:
                    foreach (VerseRange section in b.Sections)
                    {
                        // The cast assumes sections produced by Bible.DivideBooks are always
                        // SimpleVerseRange instances; any other kind throws InvalidCastException.
                        SimpleVerseRange svr = (SimpleVerseRange)section;
                        if (svr.NumberWords < maxScorePerUnit)
                        {	//	Short sections can go in as they are.
                            al.Add(svr);
                        }
                        else
                        {	//	Long sections are preferably subdivided into 
                            //	paragraphs; if this is not enough then
                            //	each paragraph should be subdivided into
                            //	verses.
                            subDivisionsNeeded = subDivisionsNeeded +
                                svr.ToString() + "; ";
                            al.AddRange(subDivideSection(svr, 
                                maxScorePerUnit));
                        }
                    }
                }
            }
            
            VerseRange[] retVal = new VerseRange[al.Count];
            al.CopyTo(retVal);
            return retVal;
        }


        /// <summary>
        /// Forms the division of a self-defined section of scripture into 
        /// SimpleVerseRanges that score less than a particular maximum.
        /// </summary>
        /// <param name="vr">
        /// The section of scripture that is to be subdivided.
        /// </param>
        /// <param name="maxScorePerUnit">
        /// The maximum score allowable for each resultant section. Note 
        /// that this can be higher than the achievable; for example in 
        /// dividing the verse range that is only one verse long; it is 
        /// then not possible to divide it any more.
        /// </param>
        /// <returns>An ArrayList of items, each of which is a 
        /// SimpleVerseRange, allowing contiguous ranges between 
        /// paragraphs.  Contains all of the verses of the source vr, but 
        /// if there are no verse segments in the original SimpleVerseRange 
        /// (like a paragraph marker) then it may not be represented.</returns>
        private static ArrayList subDivideSection(SimpleVerseRange vr, 
            double maxScorePerUnit)
        {
            ArrayList al = new ArrayList();

            //  Want to add all paragraph markers onto the start or end of the 
            //  sections that have been already demarcated.
            //  The result of this algorithm is a list of sections that 
            //  either start and end at paragraphs, or else are sub-divided 
            //  by paragraph markers in some way.
            //  This algorithm has a correctness directive to make sure that every 
            //  verse in the source verse range to be divided is inside one of the 
            //  resultant subdivisions; therefore if there is no verse segment in 
            //  the VerseRange (because it really is just a paragraph marker) then 
            //  the Verse can elegantly be forgotten.
            Verse[] paragraphMarkers = vr.Book.ParagraphMarkers;
            SortedList boundaries = new SortedList();
            for (int i = 0; i < paragraphMarkers.Length; i++)
            {
                // Only markers strictly inside the range become boundaries; markers at the very
                // start or end are covered by adding Start and End.
                if ((vr.Start < paragraphMarkers[i]) && (vr.End > paragraphMarkers[i]))
                    boundaries[paragraphMarkers[i]] = paragraphMarkers[i];
            }
            boundaries[vr.Start] = vr.Start;
            boundaries[vr.End] = vr.End;

            //  Next, simply add a verse range for each possible pair of end points 
            //  in the resulting SortedList, whilst not going over the maximum.
            for (int i = 0; i < boundaries.Count - 1; i++)
            {
                Verse a = (Verse)boundaries.GetByIndex(i);	//	Start inclusive
                Verse b = (Verse)boundaries.GetByIndex(i + 1);	//	End exclusive
                // Every interior boundary is the first verse of the next piece, so it is stepped
                // back one verse to keep pieces from overlapping; the last piece keeps End
                // inclusive.
                if (b != vr.End) //  This includes the last VerseRange
                    b = -b; //  b = the last verse in the currently 
                            //  demarcated unit by assigning its opposite.

                //  Create the section that lies between the current 
                //  paragraph boundaries marked in the vr that we are 
                //  currently considering.  This is in a way the opposite 
                //  of "merging adjacent verse ranges" which is what we 
                //  usually do.
                SimpleVerseRange boundaried = new SimpleVerseRange(a, b);
                if (boundaried.NumberWords < maxScorePerUnit)
                {   //  Great - no further adjustments for this paragraph
                    al.Add(boundaried);
                }
                else
                {   //  This paragraph is much too long - iterate over its 
                    //  verses and add maxScorePerUnit'd segments until we have 
                    //  to go over.
                    //  Baseline assumption is that there will be twice the
                    //  number of chunks that we minimally need; because
                    //  when undecided it is better to break earlier than later.
                    //  Budget on that exact amount of 'chunking' up front
                    int baseline = 2 * (int)Math.Ceiling(
                        boundaried.NumberWords / maxScorePerUnit);
                    int breakPoint = (int)Math.Ceiling(
                        (double)boundaried.NumberVerses / baseline);

                    //  Now accumulate verses into chunks of breakPoint verses, 
                    //  which should get through all the verses over 'baseline' chunks.
                    Verse chunkA = boundaried.Start;
                    Verse chunkB = boundaried.End;
                    Verse x = boundaried.Start;
                    for (int counter = 0; (counter < baseline) && (x <= chunkB); counter++)
                    {
                        // Advances x by breakPoint-1 verses (unary + moves to the next verse),
                        // stopping at chunkB, so each chunk holds up to breakPoint verses.
                        for (int j = 0; ((j < breakPoint-1) && (x < chunkB)); x = +x, j++)
                        { }
                        al.Add(new SimpleVerseRange(chunkA, x));
                        if (x < chunkB)
                        {
                            // Step past the end of the chunk just added so the next chunk starts
                            // on a fresh verse.
                            x = +x;
                            chunkA = x;
                        }
                        else   //  End this loop in absolutely the right way!
                            counter = baseline;
                    }
                }
            }

            return al;
        }


        /// <summary>
        /// Calls ToString for each Book in the list to produce a simple 
        /// semicolon-delimited output for the list of books.
        /// </summary>
        /// <returns>The list of books</returns>
        public override string ToString()
        {
            string retVal = "";
            // Every book except the last is followed by "; "; an empty group yields an empty
            // string.
            for (int i = 0; i < books.Length - 1; i++)
            {
                retVal = retVal + books[i].ToString() + "; ";
            }
            if (books.Length > 0)
            {
                retVal += books[books.Length - 1];
            }
            return retVal;
        }


        /// <summary>
        /// Adds two BookGroups together to make a new one, by concatenating 
        /// the Book lists.
        /// </summary>
        /// <param name="bg1">The first bunch of books</param>
        /// <param name="bg2">The second bunch of books; which will 
        /// logically come after the first</param>
        /// <returns>A new BookGroup with the books in the right order.
        /// </returns>
        public static BookGroup operator +(BookGroup bg1, BookGroup bg2)
        {
            // The result shares Book objects with both operands but not their arrays; cached
            // totals start at zero and are recomputed on demand.
            BookGroup retVal = new BookGroup();
            retVal.books = new Book[bg1.NumberOfBooks + bg2.NumberOfBooks];
            bg1.books.CopyTo(retVal.books, 0);
            bg2.books.CopyTo(retVal.books, bg1.NumberOfBooks);
            return retVal;
        }

        /// <summary>
        /// Makes explicit casts from single books up to BookGroups with a 
        /// single member.
        /// </summary>
        /// <param name="b">The book to cast up with</param>
        public static explicit operator BookGroup(Book b)
        {
            BookGroup retVal = new BookGroup();
            retVal.books = new Book[1] { b };
            return retVal;
        }
    }
}
