/*
 * Holds the search parameters and result rows for a report view. Initialize replaces a null
 * parameter with a new ReportSearchParameter and starts an empty row list for the caller to fill,
 * returning the same instance.
 */
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace PriraTia.VelnoVo.Models
{
    public class ReportListGoalListModel
    {
        public ReportSearchParameter SearchParameter { get; set; }
        public IList<ReportListGoalModel> ModelList { get; set; }


        public ReportListGoalListModel Initialize(ReportSearchParameter searchParameter, User user)
        {
            SearchParameter = searchParameter == null ? new ReportSearchParameter() : searchParameter;
            ModelList = new List<ReportListGoalModel>();
            
            return this;
        }
    }
}
