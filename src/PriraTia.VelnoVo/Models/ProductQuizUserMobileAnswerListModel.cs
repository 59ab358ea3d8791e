/*
 * Bundles a quiz answer search filter, an empty list for converted answer rows and a UserMobile
 * property; Initialize prepares the first two, leaves UserMobile untouched and returns this.
 */
using System.Collections.Generic;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;

namespace PriraTia.VelnoVo.Models
{
    public class ProductQuizUserMobileAnswerListModel
    {
        public ProductQuizUserMobileAnswerSearchParameter SearchParameter { get; set; }
        public IList<ProductQuizUserMobileAnswerModel> ModelList { get; set; }

        public UserMobile UserMobile { get; set; }

        public ProductQuizUserMobileAnswerListModel Initialize(ProductQuizUserMobileAnswerSearchParameter searchParameter, User user)
        {
            // A null filter defaults to active answers only.
            this.SearchParameter = searchParameter ?? new ProductQuizUserMobileAnswerSearchParameter { IsActive = true };
            this.ModelList = new List<ProductQuizUserMobileAnswerModel>();
            return this;
        }
    }
}
