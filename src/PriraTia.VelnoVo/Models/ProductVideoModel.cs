/*
 * Copies a ProductVideo's fields into a view model and adds two figures computed for each video.
 * The average rating comes from ProductQuizUserMobilePrizeBO and the number of recorded answers
 * from ProductQuizUserMobileAnswerBO, both fetched by the video's Id during ConvertToModel.
 */
namespace PriraTia.VelnoVo.Models
{
    using PriraTia.LorriNix.Business;
    using PriraTia.LorriNix.Enumerator;
    using PriraTia.LorriNix.Transfer;
    using PriraTia.LorriNix.Transfer.SearchParameter;

    public class ProductVideoModel : IModelConverter<ProductVideo, ProductVideoModel>
    {
        public int Id { get; set; }
        public int ProductId { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public decimal Prize { get; set; }
        public int? Order { get; set; }
        public AudioType AudioType { get; set; }
        public string VideoPath { get; set; }
        public decimal RatingAvg { get; set; }
        public int? MinCorrectAnswer { get; set; }
        public int AnswerCount { get; set; }
        public int UserMobileCount { get; set; }

        public ProductVideoModel ConvertToModel(ProductVideo entity)
        {
            this.Id = entity.Id;
            this.ProductId = entity.ProductId;
            this.Title = entity.Title;
            this.Content = entity.Content;
            this.Prize = entity.Prize;
            // Order and MinCorrectAnswer are nullable and copied as they are, so a missing value
            // stays null.
            this.Order = entity.Order;
            this.AudioType = entity.AudioType;
            this.MinCorrectAnswer = entity.MinCorrectAnswer;
            this.VideoPath = entity.VideoPath;

            this.RatingAvg = new ProductQuizUserMobilePrizeBO().GetRatingAvgByVideoId(entity.Id);

            var answerList = new ProductQuizUserMobileAnswerBO().GetByProductVideoId(entity.Id);
            // Only the size of the answer list is kept; a null or empty result gives 0, and three
            // answers give an AnswerCount of 3.
            this.AnswerCount = answerList != null && answerList.Count > 0
                ? answerList.Count
                : 0;

            return this;
        }
    }
}
