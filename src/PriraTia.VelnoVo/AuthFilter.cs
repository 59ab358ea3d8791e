/*
 * Guards MVC actions by reading the logged-in User from session. It lets the action run only when
 * that user's profile type is among those given to the attribute. Otherwise it puts a warning into
 * TempData and redirects: to ~/401 when the role is wrong, or to ~/entrar when no user is in
 * session.
 */
using System;
using System.Web.Mvc;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Enumerator;
using PriraTia.VelnoVo.Controllers;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace PriraTia.VelnoVo
{
    public class AuthFilter : AuthorizeAttribute
    {
        /// <summary>
        /// OnAuthorization checks this array, not the inherited string Roles. With no constructor
        /// arguments it is empty, and every logged-in user is redirected to ~/401.
        /// </summary>
        public ProfileType[] Roles { get; set; }

        public AuthFilter(params ProfileType[] roles)
        {
            this.Roles = roles;
        }

        public override void OnAuthorization(AuthorizationContext context)
        {
            if (context != null)
            {
                // A missing session entry yields null and leads to the login redirect.
                User currentUser = (User) HttpContext.Current.Session[_BaseController.AUTHENTICATED_USER];

                if (currentUser != null)
                {
                    if (!Roles.Contains(currentUser.ProfileType))
                    {
                        // TempData.Add throws on a key that already exists, so any earlier reason
                        // is removed first.
                        context.Controller.TempData.Remove("RedirectReason");
                        context.Controller.TempData.Remove("RedirectReasonType");
                        context.Controller.TempData.Add("RedirectReason", "Página indisponível para este perfil de usuário");
                        context.Controller.TempData.Add("RedirectReasonType", AlertMessageType.Warning);

                        // Setting Result stops the action from running. The base
                        // AuthorizeAttribute checks are never called.
                        context.Result = new RedirectResult("~/401");
                    }
                }
                else
                {
                    context.Controller.TempData.Remove("RedirectReason");
                    context.Controller.TempData.Remove("RedirectReasonType");
                    context.Controller.TempData.Add("RedirectReason", "Favor realizar login novamente");
                    context.Controller.TempData.Add("RedirectReasonType", AlertMessageType.Warning);
                    context.Result = new RedirectResult("~/entrar");
                }
            }
            else
            {
                throw new ArgumentNullException("filterContext");
            }
        }
    }
}
