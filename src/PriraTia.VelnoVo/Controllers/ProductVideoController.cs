/*
 * Provides administrator and manager pages to list, create, edit and delete the videos attached to
 * one product, on top of the generic `_BaseCrud` base, which supplies search paging, lookup, save
 * and delete. Each action first loads the active menu categories and the needed enum lists into
 * the view, then works on the video records. Errors are caught and turned into a TempData message
 * and message type instead of being thrown. On save, the stored video path comes from an uploaded
 * file for manual sources and from the YouTube link otherwise; editing copies it back for YouTube
 * videos.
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
	public class ProductVideoController
		: _BaseCrud<ProductVideo, ProductVideoModel>
	{
		[HttpGet]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
		public ActionResult List(int productId, int? page)
		{
			var listModel = new ProductVideoListModel();
			// The list model is seeded from the search parameter kept in session under
			// `GetSearchParameterName()`, plus the signed-in user, so earlier filters carry over
			// to a plain GET.
			listModel = listModel.Initialize((ProductQuizSearchParameter)this.Session[GetSearchParameterName()], this.AuthenticatedUser);
			try
			{
				var menuCategories = new MenuCategoryBO().GetAll()?.Where(x => x.IsActive).ToList();
				this.LoadListToView(menuCategories.Cast<object>().ToList(), "Id", "Name");
				this.LoadEnumToView(typeof(ProfileType));

				listModel.Product = new Product() { Id = productId };

				// The route's productId overrides any product in the stored filter, so the list
				// stays scoped to this product's videos.
				listModel.SearchParameter.ProductId = productId;

				listModel.ModelList = this.GetBySearchParameter(listModel.SearchParameter, page, null);
			}
			catch (BusinessException)
			{
				// Only BusinessException is caught here; any other exception leaves the action
				// unhandled.
				this.TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
				this.TempData["RedirectReasonType"] = AlertMessageType.Error;
			}
			return View(listModel);
		}

		[HttpPost]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
		public ActionResult List(int productId, ProductVideoListModel listModel)
		{
			try
			{
				var menuCategories = new MenuCategoryBO().GetAll()?.Where(x => x.IsActive).ToList();
				this.LoadListToView(menuCategories.Cast<object>().ToList(), "Id", "Name");
				this.LoadEnumToView(typeof(ProfileType));
				// A posted search always filters to active videos and restarts at page 1, so a
				// narrower filter cannot land on a page past the end.
				listModel.SearchParameter.IsActive = true;
				listModel.SearchParameter.ProductId = productId;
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
		public ActionResult Create(int productId, int? id)
		{
			// These defaults only survive when no id is given; editing replaces the whole object.
			ProductVideo model = new ProductVideo {IsActive = true, ProductId = productId, MinCorrectAnswer = 75};
			try
			{
				this.LoadEnumToView(typeof(ProfileType));
				this.LoadEnumToView(typeof(AudioType));
				this.LoadEnumToView(typeof(VideoSourceType));

				var menuCategories = new MenuCategoryBO().GetAll()?.Where(x => x.IsActive).ToList();
				this.LoadListToView(menuCategories.Cast<object>().ToList(), "Id", "Name");

				// When editing, the loaded record's own ProductId is used and the productId
				// argument is not applied.
				model = id.HasValue
					? new ProductVideoBO().GetById(id.Value)
					: model;

				// YoutubeURL is filled from VideoPath only for YouTube sources, so the edit form
				// shows the link; for other sources it stays null.
				model.YoutubeURL = model.VideoSourceType == VideoSourceType.YOUTUBE ? model.VideoPath : null;
				
			}
			catch (Exception)
			{
				// On failure the view still renders, with the defaults or whatever model was
				// already loaded.
				this.TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
				this.TempData["RedirectReasonType"] = AlertMessageType.Error;
			}

			return View(model);
		}

		[HttpPost]
		[ValidateInput(false)]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
		public ActionResult Create(ProductVideo model, HttpPostedFileBase contentFile)
		{

			try
			{
				this.LoadEnumToView(typeof (ProfileType));
				this.LoadEnumToView(typeof (AudioType));
				this.LoadEnumToView(typeof(VideoSourceType));

				var menuCategories = new MenuCategoryBO().GetAll()?.Where(x=>x.IsActive).ToList();
				this.LoadListToView(menuCategories.Cast<object>().ToList(), "Id", "Name");
				if (this.IsFormValid(model))
				{
					// Example: a MANUAL video stores the result of uploading contentFile under the
					// "braretia/productquiz" folder, with the current path passed along; any other
					// source stores the posted YouTube URL.
					model.VideoPath = model.VideoSourceType == VideoSourceType.MANUAL
						? this.Upload(contentFile, "braretia/productquiz", model.VideoPath)
						: model.YoutubeURL;

					this.SaveOrUpdate(model);

					TempData["RedirectReason"] = model.Title + " salvo com sucesso";
					TempData["RedirectReasonType"] = AlertMessageType.Success;
					// Redirect happens only after a successful save; otherwise the posted model is
					// shown again with the lists loaded above.
					return this.RedirectToRoute("ProductVideoList");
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
				// The lookup runs before deletion, so any exception from it or from `base.Delete`
				// goes to the catch and produces the error message.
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
			// Returns to the referring page when the browser sent one, else to the list route.
			return Redirect(HttpContext.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("ProductVideoList"));
		}

		[HttpPost]
		[AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
		public ActionResult Delete(int id, FormCollection collection)
		{
			try
			{
				// Same steps as the GET delete, for form posts.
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
			return Redirect(HttpContext.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("ProductVideoList"));
		}

		private bool IsFormValid(ProductVideo model)
		{
			return true;
		}
	}
}
