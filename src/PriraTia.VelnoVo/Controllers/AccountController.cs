/*
 * Runs the back-office login. The GET action shows the form. The POST action checks the email and
 * password against the stored user; on success it stores the user as the authenticated user and
 * redirects to Index of Home. Each failure puts a message in TempData RedirectReason, with its
 * level in RedirectReasonType, and renders the login view again. Logout abandons the session and
 * redirects to the login route.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Mechanism;
using PriraTia.LorriNix.Transfer;
using System.Web.Mvc;

namespace PriraTia.VelnoVo.Controllers
{
    public class AccountController : _BaseController
    {
        [HttpGet]
        public ActionResult Login()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Login(string email, string password)
        {
            try
            {
                if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
                {
                    TempData["RedirectReason"] = "Informe o email e a senha";
                    TempData["RedirectReasonType"] = AlertMessageType.Warning;
                    return View();
                }

                User user = new UserBO().GetUserByEmail(email);

                // The typed password is hashed with MD5 and compared with the stored value. A
                // missing, inactive or mismatched user all give the same message.
                if (user == null || !user.IsActive || user.Password != SecurityManager.CalculateMD5Hash(password))
                {
                    TempData["RedirectReason"] = "Email ou senha inválidos";
                    TempData["RedirectReasonType"] = AlertMessageType.Danger;
                    return View();
                }

                this.AuthenticatedUser = user;
                return RedirectToAction("Index", "Home");
            }
            catch (BusinessException)
            {
                // Only BusinessException is caught here. Any other exception leaves the action.
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            return View();
        }

        public ActionResult Logout()
        {
            Session.Abandon();
            return RedirectToRoute("AccountLogin");
        }
    }
}
