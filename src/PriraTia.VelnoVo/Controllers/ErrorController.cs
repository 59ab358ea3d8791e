/*
 * Serves the error pages for HTTP 401, 403, 404 and 500. Each action sets a TempData flag named
 * DisableMenu, sets the matching response status code, and renders the view of the same name.
 */
using System.Web;
using System.Web.Mvc;

namespace PriraTia.VelnoVo.Controllers
{
    public class ErrorController : Controller
    {
        public ActionResult Http403()
        {
            // TempData is used here instead of ViewBag, so the flag is also readable by anything
            // that checks TempData during this request.
            TempData["DisableMenu"] = true;
            Response.StatusCode = 403;
            return View();
        }

        public ActionResult Http404()
        {
            TempData["DisableMenu"] = true;
            Response.StatusCode = 404;
            return View();
        }

        public ActionResult Http500()
        {
            TempData["DisableMenu"] = true;
            Response.StatusCode = 500;
            return View();
        }

        public ActionResult Http401()
        {
            TempData["DisableMenu"] = true;
            Response.StatusCode = 401;
            return View();
        }
    }
}
