/*
 * Maps a precomputed answer report record into display strings. The user identity, the product,
 * video and quiz titles and the chosen answer are copied unchanged, while the correctness flag
 * becomes Portuguese yes/no text and the answer time becomes a formatted string. No lookups are
 * made, so the result depends only on the entity.
 */
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using System.Web;

namespace PriraTia.VelnoVo.Models
{
    public class ReportUserMobileAnswerModel : IModelConverter<ReportUserMobileAnswer, ReportUserMobileAnswerModel>
    {
        public string UserMobileName { get; set; }
        public string UserMobileEmail { get; set; }
        public string UserMobileParticipantId { get; set; }
        public string ProductName { get; set; }
        public string VideoTitle { get; set; }
        public string QuizTitle { get; set; }
        public string UserMobileAnswer { get; set; }
        public string IsAnswerCorrect { get; set; }
        public string DtAnswer { get; set; }

        public ReportUserMobileAnswerModel ConvertToModel(ReportUserMobileAnswer entity)
        {
            this.UserMobileName = entity.UserMobileName;
            this.UserMobileEmail = entity.UserMobileEmail;
            this.UserMobileParticipantId = entity.UserMobileParticipantId;
            this.ProductName = entity.ProductName;
            this.VideoTitle = entity.VideoTitle;
            this.QuizTitle = entity.QuizTitle;
            this.UserMobileAnswer = entity.UserMobileAnswer;
            this.IsAnswerCorrect = entity.IsAnswerCorrect ? "Sim" : "Não";
            // This format includes seconds, unlike the minute-precision formats in the other
            // answer models; the "/" follows the current culture.
            this.DtAnswer = entity.DtAnswer.ToString("dd/MM/yyyy HH:mm:ss");
            return this;
        }
    }
}
