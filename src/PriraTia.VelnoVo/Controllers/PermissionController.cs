/*
 * Serves the admin pages for permission records, which users see by their ChannelId: a paged list,
 * a combined create-and-edit form, and deletion. Every action is limited by AuthFilter to
 * administrators and managers. Each action reports its outcome through the TempData keys
 * RedirectReason and RedirectReasonType, which TempData keeps for the following request. Business
 * objects are created fresh on each call, while searching, saving and deleting by id go through
 * the _BaseCrud base. Deleting a permission first removes the product links that carry its id,
 * inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

using System.Web;
using System.Web.Mvc;
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using PriraTia.VelnoVo.Models;

namespace PriraTia.VelnoVo.Controllers
{
    public class PermissionController : _BaseCrud<Permission, PermissionModel>
    {                       
        /// <summary>
        /// Return data for list  
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(int? page)
        {
            var listModel = new PermissionListModel();
            // The search parameter is read from Session under this controller's key, so filters
            // persist between visits. When nothing is stored, the cast yields null.
            listModel = listModel.Initialize((PermissionSearchParameter)this.Session[this.GetSearchParameterName()], this.AuthenticatedUser);
            
            try
            {
                var listPermission = new PermissionBO().GetAll();
                // Only active permissions feed the dropdown loaded with Id as value and Name as
                // text.
                listPermission = listPermission == null ? listPermission : listPermission.Where(x => x.IsActive).ToList();                                
                this.LoadListToView(listPermission.Cast<object>().ToList(), "Id", "Name");

                LoadEnumToView(typeof(ProfileType));
                                
                // A null page is passed through unchanged to the base search.
                listModel.ModelList = this.GetBySearchParameter(listModel.SearchParameter, page);
            }
            catch (BusinessException)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }
            
            return View(listModel);
        }

        /// <summary>
        /// Return data for list when submit page
        /// </summary>
        /// <param name="listModel"></param>
        /// <returns></returns>
        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(PermissionListModel listModel)
        {
            try
            {
                var listPermission = new PermissionBO().GetAll();
                listPermission = listPermission == null ? listPermission : listPermission.Where(x => x.IsActive).ToList();
                this.LoadListToView(listPermission.Cast<object>().ToList(), "Id", "Name");

                // A submitted search is forced to active records and always restarts at page 1,
                // whatever page was shown before.
                listModel.SearchParameter.IsActive = true;
                listModel.ModelList = this.GetBySearchParameter(listModel.SearchParameter, 1);
            }
            catch (BusinessException)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            return View(listModel);
        }

        /// <summary>
        /// Create a new Permission
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Create(int? id)
        {
            // A new record starts active. When an id is given, the stored record replaces it; if
            // that load throws, the blank active record is shown along with the error alert.
            var model = new Permission { IsActive = true };
            
            try
            {
                model = id == null ? model : new PermissionBO().GetById(id.Value);                
            }
            catch (Exception)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }
            
            return View(model);
        }

        /// <summary>
        /// Post to create a new Permission
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Create(Permission model, HttpPostedFileBase contentFile)
        {
            try
            {
                // When validation fails, no alert is set and control falls through to redisplay
                // the form with the posted values.
                if (this.IsFormValid(model))
                {
                    this.SaveOrUpdate(model);

                    TempData["RedirectReason"] = model.ChannelId + " salvo com sucesso";
                    TempData["RedirectReasonType"] = AlertMessageType.Success;

                    return RedirectToRoute("PermissionList");
                }
            }
            catch (Exception)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            return View(model);
        }

        /// <summary>
        /// Remove a Permission
        /// </summary>
        /// <param name="id"></param>
        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Delete(int id)
        {
            try
            {
                // The record is fetched before deletion so its ChannelId is still available for
                // the success message. If this lookup throws, nothing is deleted.
                var permission = this.GetById(id);

                // Both deletes share one TransactionScope. If either throws, Complete is never
                // reached, and disposing the scope rolls back the ambient transaction. The links
                // that carry this permission id are removed before the permission itself.
                using (var transaction = new TransactionScope())
                {
                    new ProductPermissionBO().DeleteByPermissionId(id);
                    base.Delete(id);

                    transaction.Complete();
                }

                // This line runs only after the transaction has been completed and disposed.
                TempData["RedirectReason"] = string.Format("O permissão {0} foi removido com sucesso", permission.ChannelId);
                TempData["RedirectReasonType"] = AlertMessageType.Success;
            }
            catch
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            // The user returns to the referring page, or to the PermissionList route when the
            // request has no Referer header.
            return Redirect(System.Web.HttpContext.Current.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("PermissionList"));
        }

        /// <summary>
        /// Remove a Permission
        /// </summary>
        /// <param name="id"></param>
        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Delete(int id, FormCollection collection)
        {
            try
            {
                var permission = this.GetById(id);

                using (var transaction = new TransactionScope())
                {
                    new ProductPermissionBO().DeleteByPermissionId(id);
                    base.Delete(id);

                    transaction.Complete();
                }                

                TempData["RedirectReason"] = string.Format("O permissão {0} foi removido com sucesso", permission.ChannelId);
                TempData["RedirectReasonType"] = AlertMessageType.Success;
            }
            catch
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }
                        
            return Redirect(System.Web.HttpContext.Current.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("PermissionList"));
        }

        /// <summary>
        /// Validate if form is ok for post
        /// </summary>
        /// <param name="permission"></param>
        /// <returns></returns>
        private bool IsFormValid(Permission permission)
        {
            var channelIdPermission = new PermissionBO().GetByChannelId(permission.ChannelId);

            if (channelIdPermission != null)
            {
                if ((channelIdPermission.Id > 0 && permission != null && permission.Id != channelIdPermission.Id) || (channelIdPermission.Id == 0 && permission != null))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
