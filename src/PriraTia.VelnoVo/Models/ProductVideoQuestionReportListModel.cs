/*
 * Pairs an answer search filter with an empty list of per-answer report rows and a
 * ProductVideoQuestion property that the caller sets separately; Initialize sets the filter and
 * the list and returns this.
 */
using System.Collections.Generic;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;

namespace PriraTia.VelnoVo.Models
{
    public class ProductVideoQuestionReportListModel
    {
        public ProductQuizUserMobileAnswerSearchParameter SearchParameter { get; set; }
        public IList<ProductVideoQuestionReportModel> ModelList { get; set; }

        public ProductVideoQuestion Question { get; set; }

        public ProductVideoQuestionReportListModel Initialize(ProductQuizUserMobileAnswerSearchParameter searchParameter, User user)
        {
            // A null filter defaults to active answers only.
            this.SearchParameter = searchParameter ?? new ProductQuizUserMobileAnswerSearchParameter { IsActive = true };
            this.ModelList = new List<ProductVideoQuestionReportModel>();
            return this;
        }
    }
}
