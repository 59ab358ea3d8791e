/*
 * Holds the filter and result list for a menu category listing; Initialize fills both before the
 * caller adds converted MenuCategoryModel entries.
 */
using System.Collections.Generic;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;

namespace PriraTia.VelnoVo.Models
{
    public class MenuCategoryListModel
    {
        public MenuCategorySearchParameter SearchParameter { get; set; }
        public IList<MenuCategoryModel> ModelList { get; set; }

        public MenuCategoryListModel Initialize(MenuCategorySearchParameter searchParameter, User user)
        {
            // A null filter is replaced by one that selects only active entries.
            this.SearchParameter = searchParameter ?? new MenuCategorySearchParameter { IsActive = true };
            this.ModelList = new List<MenuCategoryModel>();
            return this;
        }
    }
}
