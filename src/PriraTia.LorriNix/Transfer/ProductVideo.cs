/*
 * Video of a product, with its prize and quiz settings. It has on-demand loaders for its Product
 * and for the questions a given user has not answered yet, both reading through the BOs.
 */
using System.Collections.Generic;
using System.Linq;
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;

namespace PriraTia.LorriNix.Transfer
{
    public class ProductVideo : BaseEntity
    {
        public int ProductId { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        public decimal Prize { get; set; }

        public int? Order { get; set; }

        public AudioType AudioType { get; set; }

        public VideoSourceType VideoSourceType { get; set; }

        public string VideoPath { get; set; }

        public string YoutubeURL { get; set; }

        public int? MinCorrectAnswer { get; set; }

        public bool? WasViewed { get; set; }

        public Product Product { get; set; }

        public IList<ProductVideoQuestion> ProductVideoQuestionList { get; set; }

        public void LoadProduct()
        {
            this.Product = new ProductBO().GetById(this.ProductId);
        }

        public void LoadProductVideoQuestionFullNotViewed(int userMobileId)
        {
            var answerBO = new ProductQuizUserMobileAnswerBO();
            var itemBO = new ProductVideoQuestionItemBO();

            // Each question costs one WasNotAnsweredYet query, and ToList runs the filter once.
            // For example, 5 questions with 2 already answered leave 3 in the list.
            this.ProductVideoQuestionList = new ProductVideoQuestionBO().GetByProductVideoId(this.Id)
                .Where(x => answerBO.WasNotAnsweredYet(userMobileId, x.Id)).ToList();

            foreach (var question in this.ProductVideoQuestionList)
            {
                // Each kept question needs one more query to fill its options, so the 5-question
                // example makes 5 answer checks and 3 item reads.
                question.QuestionItemList = itemBO.GetByProductVideoQuestionId(question.Id);
            }
        }
    }
}
