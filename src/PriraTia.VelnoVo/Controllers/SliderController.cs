/*
 * Provides administrator and manager pages to list, create, edit and delete slider entries through
 * the generic `_BaseCrud` base. Every action loads the active menu categories for the view, and
 * list actions also load the profile types. Failures are caught and reported through TempData
 * rather than thrown. Saving always passes the posted file through the upload helper to set the
 * photo path before calling `SaveOrUpdate`. A successful save and both delete actions end in a
 * redirect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PriraTia.LorriNix;
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using PriraTia.VelnoVo.Models;
using Newtonsoft.Json;

namespace PriraTia.VelnoVo.Controllers
{
	public class SliderController
		: _BaseCrud<Slider, SliderModel>
	{
		[HttpGet]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
		public ActionResult List(int? page)
		{
			var listModel = new SliderListModel();
			// The list starts from the search parameter stored in session for this controller, so
			// filters persist between GET requests.
			listModel = listModel.Initialize((SliderSearchParameter)this.Session[GetSearchParameterName()], this.AuthenticatedUser);
			try
			{
				var menuCategories = new MenuCategoryBO().GetAll()?.Where(x => x.IsActive).ToList();
				this.LoadListToView(menuCategories.Cast<object>().ToList(), "Id", "Name");
				this.LoadEnumToView(typeof(ProfileType));

				// The page may be null; it is passed to the base search unchanged.
				listModel.ModelList = this.GetBySearchParameter(listModel.SearchParameter, page, null);
			}
			catch (BusinessException)
			{
				this.TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
				this.TempData["RedirectReasonType"] = AlertMessageType.Error;
			}
			return View(listModel);
		}

		[HttpPost]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
		public ActionResult List(SliderListModel listModel)
		{
			try
			{
				var menuCategories = new MenuCategoryBO().GetAll()?.Where(x => x.IsActive).ToList();
				this.LoadListToView(menuCategories.Cast<object>().ToList(), "Id", "Name");
				this.LoadEnumToView(typeof(ProfileType));
				// A posted search forces active-only results and goes back to page 1.
				listModel.SearchParameter.IsActive = true;
				listModel.ModelList = this.GetBySearchParameter(listModel.SearchParameter, 1, null);

			}
			catch (BusinessException)
			{
				this.TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
				this.TempData["RedirectReasonType"] = AlertMessageType.Error;
			}
			return View(listModel);
		}

		[HttpGet]
		[ValidateInput(false)]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
		public ActionResult Create(int? id)
		{
			// Example: a new slider opened now gets DtBegin equal to the current time, DtEnd
			// twelve months later, Order 1, and is active.
			Slider model = new Slider {IsActive = true, DtBegin = DateTime.Now, DtEnd = DateTime.Now.AddMonths(12), Order = 1};
			try
			{
				var menuCategories = new MenuCategoryBO().GetAll()?.Where(x => x.IsActive).ToList();
				this.LoadListToView(menuCategories.Cast<object>().ToList(), "Id", "Name");
				// With an id, the stored slider replaces these defaults entirely.
				model = id.HasValue
					? new SliderBO().GetById(id.Value)
					: model;

			}
			catch (Exception)
			{
				// Any exception keeps the defaults model and still renders the form, with an error
				// message.
				this.TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
				this.TempData["RedirectReasonType"] = AlertMessageType.Error;
			}

			return View(model);
		}

		[HttpPost]
		[ValidateInput(false)]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
		public ActionResult Create(Slider model, HttpPostedFileBase contentFile)
		{

			try
			{
				var menuCategories = new MenuCategoryBO().GetAll()?.Where(x=>x.IsActive).ToList();
				this.LoadListToView(menuCategories.Cast<object>().ToList(), "Id", "Name");
				if (this.IsFormValid(model))
				{
					// Unlike videos, there is no source choice: the photo path always comes from
					// the upload helper, with the "braretia/slider" folder and the current
					// PhotoPath.
					model.PhotoPath = this.Upload(contentFile, "braretia/slider", model.PhotoPath);

					this.SaveOrUpdate(model);

					TempData["RedirectReason"] = "Slider salvo com sucesso";
					TempData["RedirectReasonType"] = AlertMessageType.Success;
					// Only a successful save redirects to the list; a failure falls through and
					// shows the form again.
					return this.RedirectToRoute("SliderList");
				}
			}
			catch (Exception)
			{
				TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
				TempData["RedirectReasonType"] = AlertMessageType.Error;
			}
			return View(model);
		}

		[HttpGet]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
		public ActionResult Delete(int id)
		{
			try
			{
				// Looking up the id first means any failure in the lookup or in the delete is
				// reported through the same error message.
				this.GetById(id);
				base.Delete(id);
				TempData["RedirectReason"] = "Removido com sucesso";
				TempData["RedirectReasonType"] = AlertMessageType.Success;
			}
			catch
			{
				TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
				TempData["RedirectReasonType"] = AlertMessageType.Error;
			}
			// Falls back to the slider list route when the request has no referrer.
			return Redirect(HttpContext.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("SliderList"));
		}

		[HttpPost]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
		public ActionResult Delete(int id, FormCollection collection)
		{
			try
			{
				this.GetById(id);
				// The POST variant repeats the GET delete; the form collection is not read.
				base.Delete(id);
				TempData["RedirectReason"] = "Removido com sucesso";
				TempData["RedirectReasonType"] = AlertMessageType.Success;
			}
			catch
			{
				TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
				TempData["RedirectReasonType"] = AlertMessageType.Error;
			}
			return Redirect(HttpContext.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("SliderList"));
		}

		private bool IsFormValid(Slider model)
		{
			return true;
		}
	}
}
