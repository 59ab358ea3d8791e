/*
 * Carries search parameters and an empty list of video rows for a report page. Initialize
 * substitutes a new ReportSearchParameter when given null and returns this instance for chaining.
 */
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace PriraTia.VelnoVo.Models
{
    public class ReportUserMobileVideoListModel
    {
        public ReportSearchParameter SearchParameter { get; set; }
        public IList<ReportUserMobileVideoModel> ModelList { get; set; }


        public ReportUserMobileVideoListModel Initialize(ReportSearchParameter searchParameter, User user)
        {
            SearchParameter = searchParameter == null ? new ReportSearchParameter() : searchParameter;
            ModelList = new List<ReportUserMobileVideoModel>();
            
            return this;
        }
    }
}
