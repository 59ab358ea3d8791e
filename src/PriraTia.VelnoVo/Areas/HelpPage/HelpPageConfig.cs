/*
 * Configures help page samples so that APIs shown with the application/bson media type display a
 * fixed text sample describing binary JSON content.
 */
using System.Web.Http;
using PriraTia.VelnoVo.Areas.HelpPage.Models;
using System.Net.Http.Headers;

namespace PriraTia.VelnoVo.Areas.HelpPage
{
    public static class HelpPageConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.SetSampleForMediaType(
                new TextSample("Binary JSON content. See http://bsonspec.org for details."),
                new MediaTypeHeaderValue("application/bson"));
        }
    }
}
