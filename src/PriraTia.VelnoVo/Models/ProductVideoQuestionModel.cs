/*
 * Converts a ProductVideoQuestion into a display model by copying its identity, showtime, text and
 * answer type, then counting the answers stored for that question through
 * ProductQuizUserMobileAnswerBO.
 */
namespace PriraTia.VelnoVo.Models
{
    using PriraTia.LorriNix.Enumerator;
    using PriraTia.LorriNix.Transfer;
    using PriraTia.LorriNix.Business;
    using System.Collections.Generic;
    using System.Web;
    using PriraTia.LorriNix.Transfer.SearchParameter;

    public class ProductVideoQuestionModel : IModelConverter<ProductVideoQuestion, ProductVideoQuestionModel>
    {
        public int Id { get; set; }
        public int ProductVideoId { get; set; }
        public string Showtime { get; set; }
        public string Question { get; set; }
        public AnswerType AnswerType { get; set; }
        public IList<ProductVideoQuestionItem> QuestionItemList { get; set; }
        public int AnswerCount { get; set; }

        public ProductVideoQuestionModel ConvertToModel(ProductVideoQuestion entity)
        {
            this.Id = entity.Id;
            this.ProductVideoId = entity.ProductVideoId;
            // Showtime is kept as text exactly as it is stored.
            this.Showtime = entity.Showtime;
            this.Question = entity.Question;
            this.AnswerType = entity.AnswerType;

            // Answers are fetched by the question's Id and only their count is kept; a null or
            // empty list gives 0, and five answers give 5.
            var answerList = new ProductQuizUserMobileAnswerBO().GetByQuestionId(entity.Id);
            this.AnswerCount = answerList != null && answerList.Count > 0
                ? answerList.Count
                : 0;

            return this;
        }
    }
}
