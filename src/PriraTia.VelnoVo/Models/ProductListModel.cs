/*
 * Carries the product search filter and an initially empty list of ProductModel rows; Initialize
 * sets both and returns the same instance.
 */
using System.Collections.Generic;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;

namespace PriraTia.VelnoVo.Models
{
    public class ProductListModel
    {
        public ProductSearchParameter SearchParameter { get; set; }
        public IList<ProductModel> ModelList { get; set; }

        public ProductListModel Initialize(ProductSearchParameter searchParameter, User user)
        {
            // A missing filter becomes one limited to active products.
            this.SearchParameter = searchParameter ?? new ProductSearchParameter { IsActive = true };
            this.ModelList = new List<ProductModel>();
            return this;
        }
    }
}
