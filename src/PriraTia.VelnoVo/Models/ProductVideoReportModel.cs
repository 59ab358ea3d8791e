/*
 * Builds a report row for a quiz answer the same way ProductVideoQuestionReportModel does, and
 * adds the average rating of the answer's video. The mobile user and the rating come from two
 * business-object calls that are made on every conversion.
 */
namespace PriraTia.VelnoVo.Models
{
    using PriraTia.LorriNix.Transfer;
    using PriraTia.LorriNix.Transfer.SearchParameter;
    using PriraTia.LorriNix.Business;

    public class ProductVideoReportModel : IModelConverter<ProductQuizUserMobileAnswer, ProductVideoReportModel>
    {
        public int Id { get; set; }
        public int UserMobileId { get; set; }
        public int ProductQuizId { get; set; }
        public int ProductQuizItemId { get; set; }
        public string AnswerCorrect { get; set; }

        public string ProductQuiz { get; set; }

        public string ProductQuizItem { get; set; }

        public string DtUpdate { get; set; }

        public decimal RatingAvg { get; set; }

        public UserMobile UserMobile { get; set; }

        public ProductVideoReportModel ConvertToModel(ProductQuizUserMobileAnswer entity)
        {
            this.Id = entity.Id;

            this.UserMobile = new UserMobileBO().GetUserById(entity.UserMobileId);

            this.ProductQuizItemId = entity.ProductQuizItemId;
            this.ProductQuizItem = entity.ProductQuizItem;

            this.ProductQuiz = entity.ProductQuiz;
            this.ProductQuizId = entity.ProductQuizId;

            this.AnswerCorrect = entity.AnswerCorrect ? "Sim" : "Não";
            // Formatted with the day first and 24-hour time to the minute.
            this.DtUpdate = entity.DtUpdate.ToString("dd/MM/yyyy HH:mm");

            // The average is looked up by the answer's ProductVideoId, so answers to the same
            // video all trigger the same lookup.
            this.RatingAvg = new ProductQuizUserMobilePrizeBO().GetRatingAvgByVideoId(entity.ProductVideoId);

            return this;
        }
    }
}
