/*
 * Copies a precomputed per-user video report record into a view model field by field, with no
 * lookups or formatting. The view time stays a nullable DateTime, the correct and wrong answer
 * counts stay integers and the prize stays a decimal; ConvertToModel fills this instance and
 * returns it.
 */
namespace PriraTia.VelnoVo.Models
{
    using LorriNix.Transfer;
    using PriraTia.LorriNix.Transfer.SearchParameter;
    using System;
    using System.Web;

    public class ReportUserMobileVideoModel : IModelConverter<ReportUserMobileVideo, ReportUserMobileVideoModel>
    {
        public string UserMobileName { get; set; }
        public string UserMobileEmail { get; set; }
        public string UserMobileParticipantId { get; set; }
        /// <summary>
        /// Because this is nullable, a record with no view time keeps null here instead of a
        /// default date.
        /// </summary>
        public DateTime? DtView { get; set; }
        public string VideoTitle { get; set; }
        public string VideoId { get; set; }
        public int UserMobileVideoAnswerCorrectCount { get; set; }
        public int UserMobileVideoAnswerWrongCount { get; set; }
        public decimal UserMobileVideoPrize { get; set; }

        public ReportUserMobileVideoModel ConvertToModel(ReportUserMobileVideo entity)
        {
            this.UserMobileName = entity.UserMobileName;
            this.UserMobileEmail = entity.UserMobileEmail;
            this.UserMobileParticipantId = entity.UserMobileParticipantId;
            this.DtView = entity.DtView;
            this.VideoTitle = entity.VideoTitle;
            // VideoId is text on both sides and is copied without parsing.
            this.VideoId = entity.VideoId;
            this.UserMobileVideoAnswerCorrectCount = entity.UserMobileVideoAnswerCorrectCount;
            this.UserMobileVideoAnswerWrongCount = entity.UserMobileVideoAnswerWrongCount;
            this.UserMobileVideoPrize = entity.UserMobileVideoPrize;
            return this;
        }
    }
}
