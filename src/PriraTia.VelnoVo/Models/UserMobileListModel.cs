/*
 * Holds the mobile user search filter and an empty UserMobileModel list, both set by Initialize,
 * which then returns this.
 */
using System.Collections.Generic;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;

namespace PriraTia.VelnoVo.Models
{
    public class UserMobileListModel
    {
        public UserMobileSearchParameter SearchParameter { get; set; }
        public IList<UserMobileModel> ModelList { get; set; }

        public UserMobileListModel Initialize(UserMobileSearchParameter searchParameter, User user)
        {
            // A null filter is replaced by one that selects only active users.
            this.SearchParameter = searchParameter ?? new UserMobileSearchParameter { IsActive = true };
            this.ModelList = new List<UserMobileModel>();

            return this;
        }
    }
}
