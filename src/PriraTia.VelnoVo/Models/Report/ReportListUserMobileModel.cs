/*
 * Flattens a ReportListUserMobile into display-ready fields: the answer time becomes formatted
 * text and the prize outcome becomes a yes/no string. ConvertToModel fills this instance and
 * returns it.
 */
using PriraTia.LorriNix.Transfer;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace PriraTia.VelnoVo.Models
{
    public class ReportListUserMobileModel : IModelConverter<ReportListUserMobile, ReportListUserMobileModel>
    {
        public int UserMobileId { get; set; }
        public string UserMobileName { get; set; }
        public string UserMobileEmail { get; set; }
        public string DtAnswer { get; set; }
        public int AnswerCorrectCount { get; set; }
        public int AnswerWrongCount { get; set; }
        public string VideoTitle { get; set; }
        public int VideoId { get; set; }
        public string IsWinPrize { get; set; }

        public ReportListUserMobileModel ConvertToModel(ReportListUserMobile entity)
        {
            this.UserMobileId = entity.UserMobileId;
            this.UserMobileName = entity.UserMobileName;
            this.UserMobileEmail = entity.UserMobileEmail;
            // In a custom format string, "/" and ":" are culture-sensitive separators, and HH
            // gives a 24-hour clock.
            this.DtAnswer = entity.DtAnswer.ToString("dd/MM/yyyy HH:mm");
            this.AnswerCorrectCount = entity.AnswerCorrectCount;
            this.AnswerWrongCount = entity.AnswerWrongCount;
            this.VideoTitle = entity.VideoTitle;
            this.VideoId = entity.VideoId;
            // The comparison is strict, so 70 against a minimum of 70 gives "Não" and 71 gives
            // "Sim".
            this.IsWinPrize = entity.VideoMinToWinAnswerPercentage > entity.VideoMinToWinPercentage ? "Sim" : "Não";

            return this;
        }
    }
}
