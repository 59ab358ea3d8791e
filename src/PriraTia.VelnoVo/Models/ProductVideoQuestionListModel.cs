/*
 * Groups a question category search filter, an empty ProductVideoQuestionModel list, and Product
 * and ProductVideo properties that the caller fills separately; Initialize sets the filter and the
 * list and returns the same instance.
 */
using System.Collections.Generic;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;

namespace PriraTia.VelnoVo.Models
{
    public class ProductVideoQuestionListModel
    {
        public ProductVideoQuestionCategorySearchParameter SearchParameter { get; set; }
        public IList<ProductVideoQuestionModel> ModelList { get; set; }

        public Product Product { get; set; }

        public ProductVideo ProductVideo { get; set; }

        public ProductVideoQuestionListModel Initialize(ProductVideoQuestionCategorySearchParameter searchParameter, User user)
        {
            // A null filter becomes one that selects only active entries.
            this.SearchParameter = searchParameter ?? new ProductVideoQuestionCategorySearchParameter { IsActive = true };
            this.ModelList = new List<ProductVideoQuestionModel>();
            return this;
        }
    }
}
