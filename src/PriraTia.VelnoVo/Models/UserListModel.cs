/*
 * Holds the user search filter and an empty list of UserModel rows; Initialize sets both and
 * returns the same instance.
 */
using System.Collections.Generic;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;

namespace PriraTia.VelnoVo.Models
{
    public class UserListModel
    {
        public UserSearchParameter SearchParameter { get; set; }
        public IList<UserModel> ModelList { get; set; }

        public UserListModel Initialize(UserSearchParameter searchParameter, User user)
        {
            // Without a filter, only active users are selected.
            this.SearchParameter = searchParameter ?? new UserSearchParameter { IsActive = true };
            this.ModelList = new List<UserModel>();
            return this;
        }
    }
}
