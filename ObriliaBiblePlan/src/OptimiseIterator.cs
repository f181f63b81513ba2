using System;
using System.ComponentModel;

namespace Obrilia.BiblePlan
{
    /// <summary>
    /// Splits a list of scored units into a number of consecutive runs, one a day, so that the 
    /// sum over the days of (day's score - average day's score) squared is the least possible.
    /// </summary>
    internal class OptimiseIterator
    {
        private long[] scores;
        private int days;
        private string name;

        /// <param name="scores">The units' scores (word counts) in reading order.</param>
        /// <param name="days">The number of days to split them into.</param>
        /// <param name="name">The name of what is being split, for progress messages.</param>
        internal OptimiseIterator(long[] scores, int days, string name)
        {
            this.scores = scores;
            this.days = days;
            this.name = name;
        }

        /// <summary>
        /// Finds the optimal split by dynamic programming over (first unit still to place, 
        /// days left).
        /// </summary>
        /// <param name="first">The first unit still to place; the units before it are 
        /// already placed.</param>
        /// <param name="penalty">The penalty of the days already placed; it is the same for 
        /// every split of the rest, so it does not change which split is best.</param>
        /// <param name="worker">Gets progress reports, and is checked for cancellation.</param>
        /// <param name="e">Its argument is the <see cref="PlanGenerationArguments"/> that 
        /// carries the progress.</param>
        /// <returns>The counts of units a day; on cancellation, null.</returns>
        internal IteratorAnswer Optimise(int first, double penalty, BackgroundWorker worker, DoWorkEventArgs e)
        {
            if (days == 0)
                return new IteratorAnswer(new int[0]);
            int n = scores.Length - first;
            long[] sums = new long[n + 1];
            for (int i = 0; i < n; i++)
                sums[i + 1] = sums[i] + scores[first + i];
            double average = (double)sums[n] / days;
            //  Each day reads at least one unit, unless there are fewer units than days; even 
            //  then the last day keeps one, so that no day is left pointing past the end.
            int least = (n >= days) ? 1 : 0;

            //  best[k, i]: the least penalty of reading units i.. in k days; 
            //  next[k, i]: where the next day starts in that case.
            double[,] best = new double[days + 1, n + 1];
            int[,] next = new int[days + 1, n + 1];
            PlanGenerationArguments args = (PlanGenerationArguments)e.Argument;
            int reported = -1;
            for (int k = 1; k <= days; k++)
            {
                if (worker.CancellationPending)
                    return null;
                int percent = 100 * k / days;
                if (percent != reported)
                {
                    reported = percent;
                    args.ProgressThroughCurrentBookGroup = percent;
                    args.Message = "Optimising " + name + ": " + k + " of " + days + " days";
                    worker.ReportProgress(0, e.Argument);
                }
                for (int i = 0; i <= n; i++)
                {
                    if (k == 1)
                    {
                        best[k, i] = square(sums[n] - sums[i] - average);
                        next[k, i] = n;
                        continue;
                    }
                    best[k, i] = double.MaxValue;
                    int last = n - Math.Max(least * (k - 1), 1);
                    for (int j = i + least; j <= last; j++)
                    {
                        double p = square(sums[j] - sums[i] - average) + best[k - 1, j];
                        if (p < best[k, i])
                        {
                            best[k, i] = p;
                            next[k, i] = j;
                        }
                    }
                }
            }

            int[] counts = new int[days];
            int at = 0;
            for (int k = days; k >= 1; k--)
            {
                counts[days - k] = next[k, at] - at;
                at = next[k, at];
            }
            return new IteratorAnswer(counts);
        }

        private static double square(double x)
        {
            return x * x;
        }
    }
}
