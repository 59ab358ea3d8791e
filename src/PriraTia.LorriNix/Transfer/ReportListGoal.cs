/*
 * Report row of video, win and loss counts, with a decimal prize total.
 */
namespace PriraTia.LorriNix.Transfer
{
    public class ReportListGoal : BaseEntity
    {
        public int VideoCount { get; set; }

        public int WinCount { get; set; }

        public int LostCount { get; set; }

        public decimal PrizeCount { get; set; }
    }
}
