using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.ComponentModel;

namespace Obrilia.BiblePlan
{
    /// <summary>
    /// Class that stores a list of BookGroups.  BookGroups are collections 
    /// of books that are adjacent in the real biblical text.  BookLists are 
    /// therefore sorted BookGroups into order, and all the BookGroups are 
    /// exclusive of each other.
    /// </summary>
    public class BookList
    {
        /// <summary>
        /// Adjacent groups only: merging in the constructor always joins a group with its immediate
        /// neighbour, preserving order.
        /// </summary>
        private BookGroup[] bookGroups;
        private long totalScore;
        private long totalVerses;
        private int days;
        private double scorePerDay;

        /// <summary>
        /// Returns the total number of verses that this BookList contains.
        /// </summary>
        internal long TotalVerses
        {
            get { return this.totalVerses; }
        }
        /// <summary>
        /// Provides access to the books that are grouped in this BookList; 
        /// called from DevisePlan to obtain the list of maximal units.
        /// </summary>
        internal BookGroup[] BookGroups
        {
            get { return bookGroups; }
        }


        /// <summary>
        /// Provides lookup table between alias and full name for books, to 
        /// make it easier to understand how a BookList is formed in 
        /// practice.
        /// To choose a book by short name, simply use the book name.
        /// For an alias, use a strings array with the book name first, 
        /// e.g. ArrayList("Deut", "Specials")
        /// </summary>
        static SortedList namedGroups = new SortedList();
        static string[] nameList = new string[] {
            "Gen,Exod,Lev,Num,Deut,Joshua,Judg,Ruth,1Sam,2Sam"
        };


        /// <summary>
        /// Provides total score of all books included in this BookList - 
        /// much in the same way as <see cref="BookGroup.Score"/> works.
        /// </summary>
        internal long TotalScore
        {
            get { return this.totalScore; }
        }


        /// <summary>
        /// Records an alias for this BookList that the user may select to 
        /// quickly get a particular group of books synthesized together 
        /// into a plan.
        /// </summary>
        /// <param name="alias">The alias that is to be remembered by the 
        /// system</param>
        /// <param name="bookList">The list of books that this refers to; 
        /// expressed in the way that would be otherwise typed in by the 
        /// user.</param>
        internal static void SetAlias(string alias, string bookList)
        {
            // The upper-case key serves lookups; the original-case key is kept for listing, so an
            // all-upper-case alias is stored once.
            namedGroups[alias.ToUpper()] = bookList;
            namedGroups[alias] = bookList;
        }


        /// <summary>
        /// Lists the current aliases on demand.
        /// 
        /// The aliases are keyed in internally both in uppercase and in 
        /// their original case, with the substituted full list as the 
        /// value.
        /// </summary>
        /// <returns>The aliases known to the program.
        /// </returns>
        internal static SortedList GetListAliases()
        {
            return namedGroups;
        }



        /// <summary>
        /// Initialises a plan to read different books
        /// </summary>
        /// <param name="b">The bunch of books, refers to real books</param>
        /// <param name="days">The number of days that the plan is to last
        /// </param>
        private BookList(Book[] b, int days)
        {
            //  First, naively assume that the days are perfect and we can do 
            //  this...
            if (days < SettingsHelper.MinDaysToPlan)
            {
                throw new FundamentalParameterException("Cannot divise a plan for " + 
                    days + " days; the minimum is " + SettingsHelper.MinDaysToPlan);
            }
            if (b.Length == 0)
            {
                throw new FundamentalParameterException("Cannot divise a plan for no books!");
            }
            System.Console.Out.WriteLine("Number of books: " + b.Length);
            this.days = days;
            this.bookGroups = new BookGroup[b.Length];
            for (int i=0; i<b.Length; i++)
            {
                // Each book starts as its own group; the loop below merges them until every group
                // is big enough.
                bookGroups[i] = (BookGroup) b[i];
                totalScore += bookGroups[i].Score;
		totalVerses += bookGroups[i].NumberVerses;
            }
            this.scorePerDay = (double)totalScore / days;


            //  hereafter simplified algorithm to group books.
            double lowerBound = scorePerDay * SettingsHelper.MinDaysPerBook;
            bool finished = false;
            while (! finished)
            {   //  Find the smallest book group
                int min = 0;
                long minScore = bookGroups[0].Score;
                for (int i = 0; i < bookGroups.Length; i++)
                {
                    if (bookGroups[i].Score < minScore)
                    {
                        min = i;
                        minScore = bookGroups[i].Score;
                    }
                }
                // Stops when the smallest group is big enough, or when everything has become one
                // group, so the loop always ends.
                finished = ((minScore >= lowerBound) ||
                    (bookGroups.Length == 1));

                //  Grab its nearest neighbour (choose the smallest of 
                //  either of its neighbours)
                if (! finished)
                {
                    int nb;
                    if (min == 0)
                        nb = min + 1;
                    else if (min == bookGroups.Length - 1)
                        nb = min - 1;
                    else if (bookGroups[min - 1].Score < bookGroups[min + 1].Score)
                        nb = min - 1;
                    else
                        nb = min + 1;
                    // Orders the pair so min is the left one; the merge below joins min and min+1.
                    if (nb < min)
                    {
                        int temp = nb;
                        nb = min;
                        min = temp;
                    }
                
                    //  Make a new bunch of BookGroups that merges that nearest 
                    //  neighbour together by element-by-element copying.
                    BookGroup[] newBG = new BookGroup[bookGroups.Length - 1];
                    for (int i = 0; i < min; i++)
                    {
                        newBG[i] = bookGroups[i];
                    }
                    newBG[min] = bookGroups[min] + bookGroups[min + 1];
                    for (int i = min + 2; i < bookGroups.Length; i++)
                    {
                        newBG[i-1] = bookGroups[i];
                    }
                
                    //  Reiterate now that this element has been removed.
                    bookGroups = newBG;
                }
            }
        }


        /// <summary>
        /// Divises a plan for this set of Books to be read from.
        /// 
        /// Requires that <see cref="BookGroups"/> has been set up.
        /// </summary>
		/// <param name="worker">The background worker that should get 
		/// progress updates as we assemble the plan.</param>
		/// <param name="e">The argument that we should check for cancellations.</param>
		/// <returns>
        /// A list to be handed to <see cref="DateVerses(DateTime, 
        /// VerseRange[][], string)"/>; the resultant matrix is 
        /// essentially a set of VerseRanges to be read basically in 
        /// order, then potentially skipping days or adding extra reading.
        /// </returns>
        internal VerseRange[][] DevisePlan(BackgroundWorker worker, DoWorkEventArgs e)
        {
            VerseRange[][] retVal = new VerseRange[days][];
            double daysRemaining = days;
            long scoreRemaining = this.totalScore;
            for (int i = 0; i < bookGroups.Length; i++)
            {
		// Once cancelled, every remaining group is skipped and the partly filled array is still
		// returned; callers must check e.Cancel.
		if (worker.CancellationPending) {
			e.Cancel = true;
		} else {
	                // Days are shared in proportion to the group's share of the score still
	                // unplanned, so rounding error from earlier groups is absorbed by later ones.
	                // Example: a group of 2,000 of 10,000 remaining words with 50 days left gets
	                // 10 days.
	                int daysToAllocate =
	                        (int) Math.Round(((double) bookGroups[i].Score / scoreRemaining) * daysRemaining);
	                ((PlanGenerationArguments) e.Argument).OverallProgress = (int) (100 * (days - daysRemaining) / days);
	                ((PlanGenerationArguments) e.Argument).ProportionThisBookGroup = (int) (100 * daysToAllocate / (double) days);
	                ((PlanGenerationArguments) e.Argument).ProgressThroughCurrentBookGroup = 0;
					worker.ReportProgress (0, e.Argument);
	                VerseRange[][] vr = 
	                        bookGroups[i].DevisePlan(daysToAllocate, worker, e);
					if (vr != null) {
						// Each group's days are copied in at the first day not yet filled, keeping
						// groups in reading order.
						Array.Copy (vr, 0, retVal, days - (int) daysRemaining, daysToAllocate);
						daysRemaining -= daysToAllocate;
						scoreRemaining -= bookGroups[i].Score;
					}
		}
            }
            return retVal;
        }


        /// <summary>
        /// Dates a plan that <see cref="DevisePlan"/> returned, one day after 
        /// another from the start date, and works out its figures.
        /// </summary>
        /// <param name="start">The date of the first day.</param>
        /// <param name="plan">The passages of each day.</param>
        /// <param name="heading">The first line of the results.</param>
        /// <returns>The dated plan as text, with its figures.</returns>
        internal static ResultDetails DateVerses(DateTime start, VerseRange[][] plan, string heading)
        {
            ResultDetails retVal = new ResultDetails();
            string results = heading + "\r\n";
            long[] dayScores = new long[plan.Length];
            string[] passages = new string[plan.Length];
            for (int i = 0; i < plan.Length; i++)
            {
                string[] ranges = new string[plan[i].Length];
                for (int j = 0; j < plan[i].Length; j++)
                {
                    ranges[j] = plan[i][j].ToString();
                    dayScores[i] += plan[i][j].NumberWords;
                }
                passages[i] = string.Join("; ", ranges);
                results += start.AddDays(i).ToString("ddd d MMM yyyy") + "\t" + passages[i] + "\r\n";
            }
            int lightest = 0, heaviest = 0;
            double total = 0, totalSquared = 0;
            for (int i = 0; i < plan.Length; i++)
            {
                total += dayScores[i];
                totalSquared += (double)dayScores[i] * dayScores[i];
                if (dayScores[i] < dayScores[lightest])
                    lightest = i;
                if (dayScores[i] > dayScores[heaviest])
                    heaviest = i;
            }
            retVal.results = results;
            retVal.numberDays = plan.Length;
            retVal.averageScore = total / plan.Length;
            retVal.averageSquaredScore = totalSquared / plan.Length;
            retVal.minimumPercent = 100 * (retVal.averageScore - dayScores[lightest]) / retVal.averageScore;
            retVal.maximumPercent = 100 * (dayScores[heaviest] - retVal.averageScore) / retVal.averageScore;
            retVal.shortestPassage = passages[lightest];
            retVal.longestPassage = passages[heaviest];
            return retVal;
        }


        /// <summary>
        /// Forms a list of Books of the Bible with the corresponding names 
        /// presented in bookNames.
        /// </summary>
        /// <param name="bookNames">The list of book names for the Books 
        /// needed.</param>
        /// <returns>The corresponding books from the Bible, initialised 
        /// in the right order but without any names or word counts yet.
        /// </returns>
        private static BookList GetBookList(string[] bookNames, int days)
        {
            Bible b = Bible.GetBible();
            if (! b.IsAssembled)
                throw new BibleFinishedException("Cannot set up a book list until the Bible is assembled");
            if (! b.IsDivided)
                throw new BibleDividedException("Cannot set up a book list until the Bible has been divided into sections");
            return new BookList(GetBooksByName(bookNames), days);
        }


        /// <summary>
        /// Forms a list of Books of the Bible with the corresponding names 
        /// presented in bookNames.
        /// </summary>
        /// <param name="bookNames">The list of book names for the Books 
        /// needed.</param>
        /// <returns>The corresponding books from the Bible, initialised 
        /// in the right order but without any names or word counts yet.
        /// </returns>
        private static Book[] GetBooksByName(string[] bookNames)
        {
            Book[] bookList = new Book[bookNames.Length];
            Bible b = Bible.GetBible();
            for (int i = 0; i < bookNames.Length; i++)
            {
                bookList[i] = b.GetBook(bookNames[i]);
            }
            return bookList;
        }


        /// <summary>
        /// Creates a list of books from the supplied list of short or alias' 
        /// book names.
        /// </summary>
        /// <param name="name">The names of the books that the user 
        /// wants to read, possibly incorporating aliases.</param>
        /// <param name="days">The number of days to split it into.</param>
        /// <returns>A list of Books that the Bible understands as the ones 
        /// that are to be read, which can then be used to construct a 
        /// full plan.</returns>
        internal static BookList GetBookList(string name, int days)
        {   //  Check up on things first
            Bible b = Bible.GetBible();
            if (! b.IsAssembled)
                throw new BibleFinishedException("Cannot set up a book list until the Bible is assembled");
            if (! b.IsDivided)
                throw new BibleDividedException("Cannot set up a book list until the Bible has been divided into sections");
            
            //  Transform the list of books, substituting top-level aliases 
            //  first, then second-level aliases, then possible user 
            //  syntaxes.
            object bookNameList = namedGroups[name.ToUpper()];
            // A whole-input match on an alias is resolved directly and recursively, so an alias
            // may expand to a list that itself contains aliases.
            if (bookNameList != null)
            {
                return GetBookList((string) bookNameList, days);
            }
            
            //  Now let's really up the ante and do some further processing to remove any top-level aliases in the 
            //  book list.
            Regex r = 
                    new Regex(", ([\\s\\S]*?), ");
            // Doubling each separator and wrapping in ", " lets the regex match every item, since
            // consecutive matches cannot share the ", " between them.
            name = name.Replace(", ", ", , ");
            name = ", " + name + ", ";

            bool finished = false;
            while(! finished)
            {
                //  Start by assuming that a substitution has failed,
                bool replacements = false;

                //  should walk over the input 'name' and replace, as far as 
                //  possible, aliases into their actual content.
                MatchCollection mc = r.Matches(name);
                // Only the first alias found is replaced per pass; the matches are then recomputed
                // on the new string. An alias that expands to itself loops for ever.
                for (int i = 0; ((i < mc.Count) && ! replacements); i++)
                {
                    string key = mc[i].Groups[1].Value;
                    bookNameList = namedGroups[key.ToUpper()];
                    if (bookNameList != null)
                    {
                        //  Now do the real work - actually make the replacements!
                        replacements = true;
                        //  dirty formatting conditions work here - too fussy 
                        //  to fix up properly.
                        name = name.Replace(", " + key + ", ", 
                            ", " + 
                            bookNameList.ToString().Replace(", ", ", , ") + 
                            ", ");
                    }
                }
                // Repeats until a pass makes no substitution, so nested aliases expand fully.
                finished = ! replacements;
            }

            //  All aliases have been extracted out if possible, try to 
            //  process the remaining items into Books.
            MatchCollection matches = r.Matches(name);

            ArrayList al = new ArrayList();
            string failures = "";
            for (int i = 0; i < matches.Count; i++)
            {
                Match m = matches[i];
                string s = m.Groups[1].Value;
                try
                {
                    // Unknown names throw BibleFinishedException because the Bible is already
                    // assembled; they are gathered so every bad name is reported at once.
                    al.Add(b.GetBook(s.ToUpper()));
                }
                catch (BibleFinishedException)
                {
                    failures = failures + "\t" + s + "\r\n";
                }
            }
            if (failures == "")
            {
                Book[] bookList = new Book[al.Count];
                al.CopyTo(bookList);
                return new BookList(bookList, days);
            }
            else
            {
                throw new FundamentalParameterException(
                    "Failed to create list of books to process. The " +
                    "following books were requested but were not recognised by Bible Plan:" +
                    "\r\n\r\n" + failures);
            }
        }


        /// <summary>
        /// Forms a suitable textual description for this list of books
        /// </summary>
        public override string ToString()
        {
            string retVal = "Total score to plan for is " + totalScore + 
                " which means " + scorePerDay + " per day.\r\n";
            for (int i = 0; i < bookGroups.Length; i++)
            {
                BookGroup current = bookGroups[i];
                retVal = retVal + current.ToString() + " with a score of " +
                    current.Score + "\r\n";
            }
            return retVal;
        }
    }
}
