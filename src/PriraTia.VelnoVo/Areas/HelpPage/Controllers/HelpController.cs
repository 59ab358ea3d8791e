/*
 * MVC controller for the Web API help pages. It reads the API explorer of the global Web API
 * configuration on every request.
 */
using System;
using System.Linq;
using System.Web.Http;
using System.Web.Mvc;
using PriraTia.VelnoVo.Areas.HelpPage.Models;

namespace PriraTia.VelnoVo.Areas.HelpPage.Controllers
{
    /// <summary>
    /// The help pages of the Web API: the list of its actions, and one action's page
    /// </summary>
    public class HelpController : Controller
    {
        public ActionResult Index()
        {
            return View(GlobalConfiguration.Configuration.Services.GetApiExplorer().ApiDescriptions);
        }

        public ActionResult Api(string apiId)
        {
            var configuration = GlobalConfiguration.Configuration;
            var apiDescriptions = configuration.Services.GetApiExplorer().ApiDescriptions;
            // Ids are compared ignoring case, and the first match wins.
            var apiDescription = apiDescriptions.FirstOrDefault(x => string.Equals(x.GetFriendlyId(), apiId, StringComparison.OrdinalIgnoreCase));

            if (apiDescription == null)
            {
                // An unknown id shows the index view with the full list instead of an error page.
                return View("Index", apiDescriptions);
            }

            // The samples come from the same configuration in which the description was found.
            return View(new HelpPageApiModel { ApiDescription = apiDescription, SampleRequests = configuration.GetSamplesByMediaType() });
        }
    }
}
