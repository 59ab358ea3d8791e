/*
 * Pairs a permission search filter with an empty list of PermissionModel rows, which the caller
 * fills after Initialize returns this instance for chaining.
 */
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using System.Collections.Generic;

namespace PriraTia.VelnoVo.Models
{
    public class PermissionListModel
    {
        public PermissionSearchParameter SearchParameter { get; set; }
        public IList<PermissionModel> ModelList { get; set; }

        public PermissionListModel Initialize(PermissionSearchParameter searchParameter, User user)
        {
            // Without a filter, only active permissions are selected.
            SearchParameter = searchParameter ?? new PermissionSearchParameter { IsActive = true };
            ModelList = new List<PermissionModel>();
            return this;
        }
    }
}
