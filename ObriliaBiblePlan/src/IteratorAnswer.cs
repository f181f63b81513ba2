namespace Obrilia.BiblePlan
{
    /// <summary>
    /// The answer of an <see cref="OptimiseIterator"/>: how the units are shared among the days.
    /// </summary>
    internal class IteratorAnswer
    {
        internal IteratorAnswer(int[] answerSectionCounts)
        {
            AnswerSectionCounts = answerSectionCounts;
        }

        /// <summary>
        /// One entry a day: how many of the units, taken in order, that day reads.
        /// </summary>
        internal int[] AnswerSectionCounts { get; private set; }
    }
}
