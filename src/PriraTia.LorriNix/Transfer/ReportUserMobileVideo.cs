/*
 * Report row of a user's result for one video. It is not a BaseEntity, its VideoId is a string,
 * and DtView may be null.
 */
using System;

namespace PriraTia.LorriNix.Transfer
{
    public class ReportUserMobileVideo
    {
        public string UserMobileName { get; set; }

        public string UserMobileEmail { get; set; }

        public string UserMobileParticipantId { get; set; }

        public DateTime? DtView { get; set; }

        public string VideoTitle { get; set; }

        public string VideoId { get; set; }

        public int UserMobileVideoAnswerCorrectCount { get; set; }

        public int UserMobileVideoAnswerWrongCount { get; set; }

        public decimal UserMobileVideoPrize { get; set; }
    }
}
