/*
 * Base class for controllers that need the signed-in user, which it reads from and writes to
 * Session under the AuthenticatedUser key.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using PriraTia.LorriNix.Transfer;

namespace PriraTia.VelnoVo.Controllers
{
    public abstract class _BaseController : Controller
    {
        public static string AUTHENTICATED_USER = "AuthenticatedUser";

        public User AuthenticatedUser 
        {
            get { return (User)Session[AUTHENTICATED_USER]; }
            set { Session[AUTHENTICATED_USER] = value; }
        }
    }
}
