/*
 * Provides back-office CRUD for User records on top of _BaseCrud. The list actions page results
 * through GetBySearchParameter, which stores the search in Session so the GET list can restore the
 * last search. Create loads a blank or existing user; its POST validates with IsFormValid, either
 * hashes a new password or keeps the stored one, and then saves. Delete deactivates the user
 * through the base class but skips one protected email. Each outcome is reported through the
 * TempData keys RedirectReason and RedirectReasonType.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Mechanism;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using PriraTia.VelnoVo.Models;
using System;
using System.Web;
using System.Web.Mvc;

namespace PriraTia.VelnoVo.Controllers
{
    public class UserController : _BaseCrud<User, UserModel>
    {
        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(int? page)
        {
            var controllerModel = new UserListModel();
            // The session entry is null when no search has run yet in this session; the cast
            // passes that null to Initialize.
            controllerModel = controllerModel.Initialize((UserSearchParameter)Session[this.GetSearchParameterName()], AuthenticatedUser);

            try
            {
                // This fills ViewData["ProfileTypeList"] so the view can offer the profile filter.
                LoadEnumToView(typeof(ProfileType));
                // A null page becomes page 1 inside GetBySearchParameter, which also sets
                // ViewBag.OnePageOfProducts for the pager.
                controllerModel.ModelList = GetBySearchParameter(controllerModel.SearchParameter, page);
            }
            catch (BusinessException)
            {
                // Only BusinessException is caught here; any other exception propagates out of the
                // action.
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            return View(controllerModel);
        }

        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(UserListModel listModel)
        {
            try
            {
                LoadEnumToView(typeof(ProfileType));
                // A posted search always filters on IsActive = true and restarts at page 1,
                // whatever page was shown before.
                listModel.SearchParameter.IsActive = true;
                listModel.ModelList = GetBySearchParameter(listModel.SearchParameter, 1);
            }
            catch (BusinessException)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            return View(listModel);
        }

        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Create(int? id)
        {
            // The blank form starts active; it is replaced when an id is given.
            User dto = new User { IsActive = true };

            try
            {
                // If loading fails, the catch keeps the blank active user, so the view shows an
                // empty form together with the error message.
                dto = id.HasValue ? new UserBO().GetUserById(id.Value) : dto;
                LoadEnumToView(typeof(ProfileType));
            }
            catch (Exception)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            return View(dto);
        }

        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Create(User user, HttpPostedFileBase contentFile)
        {
            try
            {
                // The profile list is loaded before validation so the form can be re-rendered with
                // its dropdown if validation fails.
                LoadEnumToView(typeof(ProfileType));

                if (IsFormValid(user))
                {
                    // An empty password means "keep the current one", so the stored hash is
                    // re-read by Id. New users (Id 0) with no password are already rejected by
                    // IsFormValid, so this fallback applies only to existing users.
                    user.Password = !string.IsNullOrEmpty(user.Password) ? SecurityManager.CalculateMD5Hash(user.Password) : new UserBO().GetUserById(user.Id).Password;

                    var bo = new UserBO();
                    // Saving through this form always marks the user active, which also
                    // reactivates a previously deleted user.
                    user.IsActive = true;
                    user = bo.SaveOrUpdate(user, this.AuthenticatedUser.Id);
                    TempData["RedirectReason"] = user.Name + " salvo com sucesso";
                    TempData["RedirectReasonType"] = AlertMessageType.Success;
                    // TempData survives this redirect, so the success message appears on the list
                    // page.
                    return RedirectToRoute("UserList");
                }
            }
            catch (Exception)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            // This is reached when validation fails, with the message already set by IsFormValid,
            // or after an exception. The posted user is shown again.
            return View(user);
        }

        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Delete(int id)
        {
            try
            {
                var user = this.GetById(id);

                // The account with this fixed email is never deactivated; both Delete actions
                // apply the same check.
                if (user.Email != "protected.user@backoffice.example")
                {
                    // base.Delete does not remove the row. It sets IsActive to false and saves,
                    // recording the current user's Id.
                    base.Delete(id);
                    TempData["RedirectReason"] = string.Format("O usuário {0} foi removido com sucesso", user.Name);
                    TempData["RedirectReasonType"] = AlertMessageType.Success;
                }
                else
                {
                    TempData["RedirectReason"] = "Este usuário não pode ser removido";
                    TempData["RedirectReasonType"] = AlertMessageType.Warning;
                }
            }
            catch
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            // Returns to the page that linked here, or to the UserList route when no Referer
            // header was sent.
            return Redirect(HttpContext.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("UserList"));
        }

        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Delete(int id, FormCollection collection)
        {
            try
            {
                var user = this.GetById(id);

                if (user.Email != "protected.user@backoffice.example")
                {
                    base.Delete(id);
                    TempData["RedirectReason"] = string.Format("O usuário {0} foi removido com sucesso", user.Name);
                    TempData["RedirectReasonType"] = AlertMessageType.Success;
                }
                else
                {
                    TempData["RedirectReason"] = "Este usuário não pode ser removido";
                    TempData["RedirectReasonType"] = AlertMessageType.Warning;
                }
            }
            catch
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            return Redirect(HttpContext.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("UserList"));
        }

        /// <summary>
        /// Checks run in order and stop at the first failure. Each failure writes its message to
        /// TempData and returns false.
        /// </summary>
        private bool IsFormValid(User user)
        {
            if (string.IsNullOrEmpty(user.Name))
            {
                TempData["RedirectReason"] = "O campo 'Nome' é obrigatório";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
                return false;
            }

            if (string.IsNullOrEmpty(user.Email))
            {
                TempData["RedirectReason"] = "O campo 'Email' é obrigatório";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
                return false;
            }

            // Email must be unique across users. For example, when editing user 7, an email owned
            // by user 7 passes, while one owned by user 9 is rejected.
            var userBd = new UserBO().GetUserByEmail(user.Email);

            if (userBd != null && userBd.Id != user.Id)
            {
                TempData["RedirectReason"] = "Email já existente";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
                return false;
            }

            // Id 0 marks a new user, which must supply a password because there is no stored hash
            // to fall back on.
            if (user.Id == 0 && string.IsNullOrEmpty(user.Password))
            {
                TempData["RedirectReason"] = "O campo 'Senha' deve ser preenchido para novos usuários";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
                return false;
            }
            
            return true;
        }
    }
}
