/*
 * Has the same shape as the question report list: an answer search filter, an empty list of
 * ProductVideoReportModel rows and a Question property. Initialize sets the filter and the list
 * and returns this.
 */
using System.Collections.Generic;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;

namespace PriraTia.VelnoVo.Models
{
    public class ProductVideoReportListModel
    {
        public ProductQuizUserMobileAnswerSearchParameter SearchParameter { get; set; }
        public IList<ProductVideoReportModel> ModelList { get; set; }

        public ProductVideoQuestion Question { get; set; }

        public ProductVideoReportListModel Initialize(ProductQuizUserMobileAnswerSearchParameter searchParameter, User user)
        {
            // A missing filter means only active answers are selected.
            this.SearchParameter = searchParameter ?? new ProductQuizUserMobileAnswerSearchParameter { IsActive = true };
            this.ModelList = new List<ProductVideoReportModel>();
            return this;
        }
    }
}
