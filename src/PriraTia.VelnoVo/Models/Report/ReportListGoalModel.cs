/*
 * One report row carrying video, win, loss and prize totals. ConvertToModel copies those four
 * values from a ReportListGoal into this instance and returns it, so the call can be chained after
 * new.
 */
using PriraTia.LorriNix.Transfer;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace PriraTia.VelnoVo.Models
{
    public class ReportListGoalModel : IModelConverter<ReportListGoal, ReportListGoalModel>
    {
        public int VideoCount { get; set; }
        public int WinCount { get; set; }
        public int LostCount { get; set; }
        public decimal PrizeCount { get; set; }
        public ReportListGoalModel ConvertToModel(ReportListGoal entity)
        {
            this.VideoCount = entity.VideoCount;
            this.WinCount = entity.WinCount;
            this.LostCount = entity.LostCount;
            this.PrizeCount = entity.PrizeCount;
            return this;
        }
    }
}
