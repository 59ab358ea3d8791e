using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Web.Http.Description;

namespace PriraTia.VelnoVo.Areas.HelpPage.Models
{
    /// <summary>
    /// One API action on its help page: its description and the samples by media type
    /// </summary>
    public class HelpPageApiModel
    {
        public ApiDescription ApiDescription { get; set; }

        /// <summary>
        /// Samples keyed by media type, taken from the configuration-wide dictionary.
        /// </summary>
        public IDictionary<MediaTypeHeaderValue, object> SampleRequests { get; set; }
    }
}
