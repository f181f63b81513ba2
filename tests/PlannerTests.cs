/*
 * Tests plan building, the splitter that divides per-unit scores into days, the loaded Bible data
 * and book-name parsing. The Bible is loaded before each test, and the assembly attribute runs
 * tests one at a time. RunWorker runs each piece of plan work on a BackgroundWorker with the
 * arguments "Gen, Exod" over 30 days and hands back its completion arguments. The optimiser tests
 * compare the splitter's answer with the least penalty found by trying every possible split.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Obrilia.BiblePlan;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obrilia.Tests
{
    public class PlannerTests
    {
        public PlannerTests()
        {
            // xUnit builds a new instance for every test, so this load runs before each one.
            BibleLoader.Load();
        }

        /// <summary>
        /// Runs DoWork on a BackgroundWorker set up as the main window sets up its own, and 
        /// waits for it to complete.
        /// </summary>
        private static RunWorkerCompletedEventArgs RunWorker(DoWorkEventHandler doWork)
        {
            // Cancellation support is needed for the CancelAsync call in the cancel test, which
            // the worker would otherwise refuse.
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            RunWorkerCompletedEventArgs completed = null;
            ManualResetEvent done = new ManualResetEvent(false);
            worker.DoWork += doWork;
            // The handler stores the arguments before setting the event, so completed is filled
            // once the wait below returns true.
            worker.RunWorkerCompleted += (o, args) => { completed = args; done.Set(); };
            worker.RunWorkerAsync(new PlanGenerationArguments("Gen, Exod", 30));
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(120)));
            // Any exception thrown inside DoWork, including a failed Assert there, lands in Error
            // and fails the test here.
            Assert.Null(completed.Error);
            return completed;
        }

        private static IEnumerable<SimpleVerseRange> Simple(VerseRange vr)
        {
            // A simple range yields itself; any other range is cast to a compound range and yields
            // its parts.
            return vr is SimpleVerseRange ? new[] { (SimpleVerseRange)vr } : ((CompoundVerseRange)vr).ConstituentArray;
        }

        [Fact]
        public void PlanReadsEveryVerseOnceInOrderOverDatedDays()
        {
            // A fixed start date keeps the expected date text independent of today.
            DateTime start = new DateTime(2027, 1, 1);
            VerseRange[][] plan = null;
            RunWorkerCompletedEventArgs completed = RunWorker((o, e) =>
            {
                PlanGenerationArguments args = (PlanGenerationArguments)e.Argument;
                plan = BookList.GetBookList(args.BookList, args.Days).DevisePlan((BackgroundWorker)o, e);
                e.Result = BookList.DateVerses(start, plan, args.BookList);
            });
            ResultDetails result = (ResultDetails)completed.Result;

            string[] lines = result.results.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("Gen, Exod", lines[0]);
            // One heading line plus 30 day lines.
            Assert.Equal(31, lines.Length);
            for (int day = 0; day < 30; day++)
                Assert.StartsWith(start.AddDays(day).ToString("ddd d MMM yyyy") + "\t", lines[day + 1]);

            Bible bible = Bible.GetBible();
            Book gen = bible.GetBook("Gen"), exod = bible.GetBook("Exod");
            Verse expected = gen[1][1];
            long words = 0;
            // Walks every simple range in plan order; each must start at the very verse object
            // after the previous end, so no verse is skipped or read twice.
            foreach (SimpleVerseRange range in plan.SelectMany(day => day).SelectMany(Simple))
            {
                Assert.Same(expected, range.Start);
                words += range.NumberWords;
                // After Genesis's last verse the next expected start is Exodus 1:1; after Exodus's
                // last verse nothing may follow; otherwise it is the verse the unary + gives for
                // this end.
                expected = range.End == gen.Range.End ? exod[1][1] : (range.End == exod.Range.End ? null : +range.End);
            }
            // Still null here means the last range ended exactly at the end of Exodus.
            Assert.Null(expected);
            Assert.Equal(gen.NumberWords + exod.NumberWords, words);
            Assert.Equal(30, result.numberDays);
            // The average score must equal the words read divided by the 30 days, to six decimal
            // places.
            Assert.Equal(words / 30.0, result.averageScore, 6);
        }

        [Fact]
        public void CancelledRunEndsWithCancelAndNoPlan()
        {
            VerseRange[][] plan = null;
            RunWorkerCompletedEventArgs completed = RunWorker((o, e) =>
            {
                ((BackgroundWorker)o).CancelAsync();
                PlanGenerationArguments args = (PlanGenerationArguments)e.Argument;
                plan = BookList.GetBookList(args.BookList, args.Days).DevisePlan((BackgroundWorker)o, e);
            });
            Assert.True(completed.Cancelled);
            // The plan array itself comes back, with every day's entry left null.
            Assert.All(plan, day => Assert.Null(day));
        }

        private static double Penalty(long[] scores, int[] counts)
        {
            // The average is the total score over the number of days; the penalty sums each day's
            // squared distance from it. For example, scores 5,1,1,1,9,2,7,3 in runs 4,2,2 give
            // days 8, 11 and 10 against an average of 9.667, so the penalty is 2.778 + 1.778 +
            // 0.111 = 4.667.
            double average = scores.Sum() / (double)counts.Length, penalty = 0;
            int next = 0;
            foreach (int count in counts)
            {
                long day = scores.Skip(next).Take(count).Sum();
                next += count;
                penalty += (day - average) * (day - average);
            }
            // The counts must cover every score exactly once.
            Assert.Equal(scores.Length, next);
            return penalty;
        }

        /// <summary>
        /// Every way of cutting the scores into the given number of non-empty runs.
        /// </summary>
        private static IEnumerable<int[]> AllSplits(int units, int days)
        {
            if (days == 1)
                return new[] { new[] { units } };
            // The first run takes between 1 and units − days + 1 scores, so each later day still
            // gets at least one; AllSplits(4, 2) yields {1,3}, {2,2} and {3,1}.
            return Enumerable.Range(1, units - days + 1).SelectMany(
                first => AllSplits(units - first, days - 1).Select(rest => new[] { first }.Concat(rest).ToArray()));
        }

        [Theory]
        [InlineData(new long[] { 5, 1, 1, 1, 9, 2, 7, 3 }, 3)]
        [InlineData(new long[] { 1, 100, 1, 1, 1, 100, 50 }, 4)]
        [InlineData(new long[] { 30, 2, 2, 2, 2, 2, 2, 2, 2, 30, 8 }, 5)]
        [InlineData(new long[] { 7, 7, 7 }, 3)]
        public void OptimiseFindsTheLeastPenalty(long[] scores, int days)
        {
            RunWorker((o, e) =>
            {
                // The count array is the splitter's answer: the number of consecutive scores in
                // each day.
                int[] counts = new OptimiseIterator(scores, days, "test").Optimise(0, 0d, (BackgroundWorker)o, e).AnswerSectionCounts;
                Assert.Equal(days, counts.Length);
                Assert.All(counts, count => Assert.True(count >= 1));
                double best = AllSplits(scores.Length, days).Min(split => Penalty(scores, split));
                // Penalties rather than counts are compared, because several splits can tie for
                // the least penalty.
                Assert.Equal(best, Penalty(scores, counts), 6);
            });
        }

        [Fact]
        public void OptimiseWithFewerUnitsThanDaysKeepsAUnitForTheLastDay()
        {
            RunWorker((o, e) =>
            {
                // Zero days gives an empty answer.
                Assert.Empty(new OptimiseIterator(new long[] { 4, 5 }, 0, "none").Optimise(0, 0d, (BackgroundWorker)o, e).AnswerSectionCounts);
                int[] counts = new OptimiseIterator(new long[] { 4, 5 }, 4, "few").Optimise(0, 0d, (BackgroundWorker)o, e).AnswerSectionCounts;
                Assert.Equal(2, counts.Sum());
                // Four days over two units must leave some days empty, but the last day still gets
                // a unit.
                Assert.True(counts[3] >= 1);
            });
        }

        [Fact]
        public void LoadedBibleHasAllBooksChaptersAndVerses()
        {
            Bible bible = Bible.GetBible();
            // The 66-book canon has 1189 chapters and 31102 verses.
            Assert.Equal(66, bible.Books.Length);
            Assert.Equal(1189, bible.NumberChapters);
            Assert.Equal(31102, bible.NumberVerses);
        }

        private static string BooksOf(string names, int days)
        {
            // Each book group's ToString, joined with "; ".
            return string.Join("; ", BookList.GetBookList(names, days).BookGroups.Select(g => g.ToString()));
        }

        [Fact]
        public void NamedGroupsAndNamesResolveToBooksInOrder()
        {
            // "NT" expands to 27 books, Matthew first and Revelation last.
            string[] nt = BooksOf("NT", 3).Split(new[] { "; " }, StringSplitOptions.None);
            Assert.Equal(27, nt.Length);
            Assert.Equal("Matthew", nt[0]);
            Assert.Equal("Revelation", nt[26]);
            string[] all = BooksOf("Bible", 365).Split(new[] { "; " }, StringSplitOptions.None);
            // "Bible" gives every book, in the Bible's own order, by full name.
            Assert.Equal(Bible.GetBible().Books.Select(b => b.FullName), all);
            // A full name and a differently cased abbreviation both resolve.
            Assert.Equal("Genesis; Exodus", BooksOf("Genesis, exod", 30));
        }

        [Fact]
        public void WrongBooksOrTooFewDaysAreRefused()
        {
            // An unknown name is refused, and the message names it.
            FundamentalParameterException wrong = Assert.Throws<FundamentalParameterException>(() => BookList.GetBookList("Gen, Exodd", 30));
            Assert.Contains("Exodd", wrong.Message);
            Assert.Throws<FundamentalParameterException>(() => BookList.GetBookList("Gen", 2));
        }

        [Fact]
        public void BookAliasesAreListedAndAClashIsRefusedHoweverCased()
        {
            Bible bible = Bible.GetBible();
            // An alias already held by another book is refused whatever its case.
            Assert.Throws<ArgumentException>(() => bible.SetBookAlias("Exod", "Genesis"));
            Assert.Throws<ArgumentException>(() => bible.SetBookAlias("Exod", "GENESIS"));
            Assert.Throws<ArgumentException>(() => bible.SetBookAlias("Exod", "gn"));
            // Aliases maps a book to an ArrayList of its names, the full name among them.
            Assert.Contains("Genesis", ((System.Collections.ArrayList)bible.Aliases[bible.GetBook("Gen")]).Cast<string>());
        }
    }
}
