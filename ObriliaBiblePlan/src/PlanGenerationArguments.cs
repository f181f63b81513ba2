namespace Obrilia.BiblePlan
{
    /// <summary>
    /// Holds onto the arguments for triggering plan generation.
    /// 
    /// I decided on this structure for simplicity's sake.  Internal, only meant
    /// for communication between Bible Plan and the GUI in Bible Plan Frontend 
    /// (which has a close affinity and therefore is not problematic) but not 
    /// PublicInterface in BiblePlan, which would be too confusing.
    /// </summary>
    internal class PlanGenerationArguments
    {
        /// <summary>
        /// Initialises by providing the bare-minimum info.
        /// </summary>
        /// <param name="bookList">Initial value of BookList</param>
        /// <param name="days">Initial value of Days</param>
        internal PlanGenerationArguments(string bookList, int days)
        {
            // Days and BookList are fixed at construction; the remaining properties are progress
            // state updated by the planner during the run.
            this.Days = days; this.BookList = bookList;
        }

        internal int Days { get; private set; }
        internal string BookList { get; private set; }
        internal string Message { get; set; }
        /// <summary>
        /// Set by BookGroup.DevisePlan so progress reports can name the group being planned.
        /// </summary>
        internal BookGroup CurrentBookGroup { get; set; }
        internal int ProgressThroughCurrentBookGroup { get; set; }
        internal int OverallProgress { get; set; }
        internal int ProportionThisBookGroup { get; set; }
    }
}
