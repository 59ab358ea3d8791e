/*
 * Serves the administrator and manager pages that list, search, create, edit and delete menu
 * categories. Both list actions and both create actions first load the active categories into view
 * data. They do this before their main work, so the view still has its dropdown data when an error
 * is caught. The GET list restores the last search parameter from session and pages by the
 * requested page, while the POST list forces an active-only search from page 1. Failures become a
 * TempData alert instead of an error page, except for non-business exceptions in the list actions,
 * which propagate.
 */
using PriraTia.LorriNix;
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using PriraTia.LorriNix.Util;
using PriraTia.VelnoVo.Models;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using PagedList;
using System;
using System.Linq;
using System.Web.Configuration;

namespace PriraTia.VelnoVo.Controllers
{
	public class MenuCategoryController : _BaseCrud<MenuCategory, MenuCategoryModel>
    {
		#region ACTIONS
		[HttpGet]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(int? page)
        {
            /**
             * Criação do objeto ListModel que ira conter as informações necessárias para apresentar a interface
             * */
            MenuCategoryListModel listModel = new MenuCategoryListModel();
            // The session value stored under the inherited search-parameter name is cast here,
            // outside the try block, so a value of any other type in that slot throws
            // InvalidCastException that no catch in this action handles.
            listModel = listModel.Initialize((MenuCategorySearchParameter)this.Session[GetSearchParameterName()], AuthenticatedUser);

            try
            {
                /**
                 * Carregando os dados da DropDownList de MenuCategory
                 * */
                IList<MenuCategory> combo = new MenuCategoryBO().GetAll();
				// The null check only guards the Where call; the dropdown keeps just the active
				// categories.
				if (combo != null) combo = combo.Where(x => x.IsActive).ToList();
                // "Id" and "Name" are the property names the inherited helper uses for each
                // option's value and text.
                this.LoadListToView(combo.Cast<object>().ToList(), "Id", "Name");
                this.LoadEnumToView(typeof(ProfileType));
                
                // The page number is passed through as received, including null when the query
                // string has none.
                listModel.ModelList = this.GetBySearchParameter(listModel.SearchParameter, page);

            }
            catch (BusinessException ex)
            {
                // Only BusinessException is caught here, and the view is still rendered with the
                // list model, whose ModelList may be left unset.
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            return View(listModel);
        }

        [HttpPost]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(MenuCategoryListModel listModel)
        {
            try
            {
                /**
                * Carregando os dados da DropDownList de MenuCategory
                * */
                IList<MenuCategory> combo = new MenuCategoryBO().GetAll();
                if (combo != null) combo = combo.Where(x => x.IsActive).ToList();
                this.LoadListToView(combo.Cast<object>().ToList(), "Id", "Name");
                this.LoadEnumToView(typeof(ProfileType));

                // Overrides whatever the form posted for IsActive, so every search from this form
                // runs with IsActive set to true.
                listModel.SearchParameter.IsActive = true;
                
                // A new search always starts on page 1, whatever page the user was on.
                listModel.ModelList = this.GetBySearchParameter(listModel.SearchParameter, 1);

            }
            catch (BusinessException ex)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            return View(listModel);
        }
        
        
        /// <summary>
		/// Exibe o formulário de criação ou edição de uma categoria de menu
		/// </summary>
		/// <param name="id">Id da categoria a ser editada, Caso seja criação o id deve ser vazio</param>
		/// <returns></returns>
		[HttpGet]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Create(int? id)
        {
		    // Starts as an active, unsaved category; this is what the form shows for a create, and
		    // also when loading an existing one fails.
		    MenuCategory menuCategory = new MenuCategory() { IsActive = true };

            try
            {
                /**
                 * Carregando os dados da DropDownList de MenuCategory
                 * */
                IList<MenuCategory> combo = new MenuCategoryBO().GetAll();
				if (combo != null) combo = combo.Where(x => x.IsActive).ToList();
                this.LoadListToView(combo.Cast<object>().ToList(), "Id", "Name");
                // Active permissions use Id as the option value and ChannelId as the displayed
                // text.
                this.ViewData["PermissionList"] = new SelectList(new PermissionBO().GetAllActive(), "Id", "ChannelId");

                // With an id the stored category replaces the default; if GetById throws, the
                // catch below leaves the default, so the form opens empty.
                menuCategory = (id.HasValue) ? new MenuCategoryBO().GetById(id.Value) : menuCategory;
            }
            catch (Exception ex)
            {
                // Unlike the list actions, any exception is caught here and turned into the error
                // alert.
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }
            return View(menuCategory);
        }

        /// <summary>
		/// Cria ou atualiza uma categoria de menu
		/// </summary>
		/// <param name="model">Categoria de menu a ser salva</param>
		/// <returns></returns>
		[HttpPost]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Create(MenuCategory model, FormCollection form, HttpPostedFileBase contentFile)
        {
            try
            {
                // The dropdown is reloaded before validation, so the re-rendered form at the end
                // still has it after a failure.
                IList<MenuCategory> combo = new MenuCategoryBO().GetAll();
                if (combo != null) combo = combo.Where(x => x.IsActive).ToList();
                this.LoadListToView(combo.Cast<object>().ToList(), "Id", "Name");
                
                if (IsFormValid(model))
                {
                    // Upload receives the posted file, a folder path and the current PhotoPath;
                    // its return value becomes the stored path before the save.
                    model.PhotoPath = Upload(contentFile, "braretia/menucategory", model.PhotoPath);
                    this.SaveOrUpdate(model);
                    TempData["RedirectReason"] = model.Name + " salvo com sucesso";
                    TempData["RedirectReasonType"] = AlertMessageType.Success;
                    // Redirecting after a successful save keeps the success message, because
                    // TempData survives exactly one redirect.
                    return RedirectToRoute("MenuCategoryList");
                }
            }
            catch (Exception ex)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }
            // Reached after an invalid form or a caught error, and re-renders the form with the
            // posted values.
            return View(model);
        }

        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Delete(int id)
        {
            try
            {
                // The category is read before deletion so its name is still available for the
                // message afterwards.
                MenuCategory menuCategory = this.GetById(id);
                base.Delete(id);

                TempData["RedirectReason"] = string.Format("O usuário {0} foi removido com sucesso", menuCategory.Name);
                TempData["RedirectReasonType"] = AlertMessageType.Success;
            }
            catch
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            // Returns to the referring page, or to the named list route when the request has no
            // Referer header.
            return Redirect(HttpContext.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("MenuCategoryList"));
        }

        /// <summary>
        /// Same behaviour as the GET delete; the unused FormCollection parameter only makes the two
        /// signatures differ.
        /// </summary>
        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Delete(int id, FormCollection collection)
        {
            try
            {
                MenuCategory menuCategory = this.GetById(id);
                base.Delete(id);

                TempData["RedirectReason"] = string.Format("O usuário {0} foi removido com sucesso", menuCategory.Name);
                TempData["RedirectReasonType"] = AlertMessageType.Success;
            }
            catch
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            return Redirect(HttpContext.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("MenuCategoryList"));
        }
        #endregion

        #region VALIDATIONS

		/// <summary>
		/// Valida o formulário da categoria de menu para inserção e alteração
		/// </summary>
		/// <param name="menuCategory"></param>
		/// <returns></returns>
		private bool IsFormValid(MenuCategory menuCategory)
        {
            return true;
        }
		#endregion
	}
}
