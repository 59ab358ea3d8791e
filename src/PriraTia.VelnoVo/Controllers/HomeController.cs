/*
 * Home page for administrators and managers, which passes the session's signed-in user to the
 * view, plus a robots action rendered as plain text.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using System.Web.Mvc;

namespace PriraTia.VelnoVo.Controllers
{
    public class HomeController : _BaseController
    {
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Index()
        {
            return View(this.AuthenticatedUser);
        }

        public ActionResult Robots()
        {
            // This is set before the view renders, so the robots output is sent as text/plain
            // instead of HTML.
            Response.ContentType = "text/plain";

            return View();
        }
    }
}
