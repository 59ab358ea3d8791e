/*
 * Holds a quiz search filter, an empty list for video rows and a Product property that the caller
 * sets separately; Initialize sets the filter and the list and returns this.
 */
using System.Collections.Generic;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;

namespace PriraTia.VelnoVo.Models
{
    public class ProductVideoListModel
    {
        public ProductQuizSearchParameter SearchParameter { get; set; }
        public IList<ProductVideoModel> ModelList { get; set; }

        public Product Product { get; set; }

        public ProductVideoListModel Initialize(ProductQuizSearchParameter searchParameter, User user)
        {
            // With no filter, only active entries are selected.
            this.SearchParameter = searchParameter ?? new ProductQuizSearchParameter { IsActive = true };
            this.ModelList = new List<ProductVideoModel>();
            return this;
        }
    }
}
