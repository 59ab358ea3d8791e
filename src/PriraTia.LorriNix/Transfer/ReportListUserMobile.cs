/*
 * Report row of one user's answers for one video: the answer time, correct and wrong counts, and
 * the video's two minimum-to-win percentages as decimals.
 */
using System;

namespace PriraTia.LorriNix.Transfer
{
    public class ReportListUserMobile : BaseEntity
    {
        public int UserMobileId { get; set; }

        public string UserMobileName { get; set; }

        public string UserMobileEmail { get; set; }

        public DateTime DtAnswer { get; set; }

        public int AnswerCorrectCount { get; set; }

        public int AnswerWrongCount { get; set; }

        public int VideoId { get; set; }

        public string VideoTitle { get; set; }

        public decimal VideoMinToWinPercentage { get; set; }

        public decimal VideoMinToWinAnswerPercentage { get; set; }
    }
}
