/*
 * Wraps search parameters and an initially empty list of per-user report rows. Initialize swaps a
 * null parameter for a fresh ReportSearchParameter, then returns the same instance so construction
 * and setup chain.
 */
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace PriraTia.VelnoVo.Models
{
    public class ReportListUserMobileListModel
    {
        public ReportSearchParameter SearchParameter { get; set; }
        public IList<ReportListUserMobileModel> ModelList { get; set; }


        public ReportListUserMobileListModel Initialize(ReportSearchParameter searchParameter, User user)
        {
            SearchParameter = searchParameter == null ? new ReportSearchParameter() : searchParameter;
            ModelList = new List<ReportListUserMobileModel>();
            
            return this;
        }
    }
}
