using System;

namespace Obrilia.BiblePlan
{
    /// <summary>
    /// Stores the details of the plan that has just been completed - can 
    /// be sent to the A Plan, a frontend etc.
    /// </summary>
    internal class ResultDetails
    {
        /// <summary>
        /// Stores and obtains the minimum percentage away from average 
        /// that any day in this plan will get.
        /// </summary>
        internal double minimumPercent { get; set;  }
        /// <summary>
        /// Stores or obtains the maximum percentage away from average 
        /// that any day in this plan will get.
        /// </summary>
        internal double maximumPercent { get; set;  }
        /// <summary>
        /// Stores or obtains the passage that will end up being the shortest, 
        /// expressed as a string.
        /// </summary>
        internal string shortestPassage { get; set;  }
        /// <summary>
        /// Stores or obtains the passage that will end up being the longest, 
        /// expressed as a string.
        /// </summary>
        internal string longestPassage { get; set;  }
        /// <summary>
        /// Stores or obtains the time it took to calculate the plan - in 
        /// seconds.
        /// </summary>
        internal TimeSpan calcTime { get; set;  }

        /// <summary>
        /// Holds the plan result as text.
        /// </summary>
        internal string results { get; set; }

        /// <summary>
        /// Stores or obtains the average score for each of the days in 
        /// this plan.
        /// </summary>
        internal double averageScore { get; set;  }
        /// <summary>
        /// Stores the square of the average score for each of the days in 
        /// this plan.
        /// </summary>
        internal double averageSquaredScore { get; set;  }

        /// <summary>
        /// Number of days in the finished plan.
        /// </summary>
        internal int numberDays { get; set; }
    }
}
