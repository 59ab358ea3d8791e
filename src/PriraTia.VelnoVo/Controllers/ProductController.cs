/*
 * Serves the admin pages for products: a paged list, a combined create-and-edit form with photo
 * and PDF uploads, and deletion. Access is limited by AuthFilter to administrators and managers.
 * Outcomes are reported through the TempData keys RedirectReason and RedirectReasonType. The form
 * also manages a product's permission links: saving the product replaces its whole set of
 * ProductPermission rows with the channel ids posted in the form. Active menu categories and
 * active permissions are loaded into view data so that dropdowns exist whenever a form or list is
 * rendered.
 */
using System;
using System.Collections.Generic;
using System.Linq;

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
    public class ProductController : _BaseCrud<Product, ProductModel>
    {                       
        /// <summary>
        /// Return data for list  
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(int? page)
        {
            var listModel = new ProductListModel();
            // The search parameter is read from Session under this controller's key, so filters
            // persist between visits.
            listModel = listModel.Initialize((ProductSearchParameter)this.Session[this.GetSearchParameterName()], this.AuthenticatedUser);
            
            try
            {
                var listMenuCategory = new MenuCategoryBO().GetAll();
                // Only active menu categories feed the dropdown, with Id as value and Name as
                // text.
                listMenuCategory = listMenuCategory == null ? listMenuCategory : listMenuCategory.Where(x => x.IsActive).ToList();
                this.LoadListToView(listMenuCategory.Cast<object>().ToList(), "Id", "Name");

                LoadEnumToView(typeof(ProfileType));
                                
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
        public ActionResult List(ProductListModel listModel)
        {
            try
            {
                var listMenuCategory = new MenuCategoryBO().GetAll();
                listMenuCategory = listMenuCategory == null ? listMenuCategory : listMenuCategory.Where(x => x.IsActive).ToList();
                this.LoadListToView(listMenuCategory.Cast<object>().ToList(), "Id", "Name");

                LoadEnumToView(typeof(ProfileType));

                // A submitted search is forced to active products and always restarts at page 1.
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
        /// Create a new Product
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [ValidateInput(false)]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Create(int? id)
        {
            var model = new Product { IsActive = true };            
            try
            {
                // Lookups are loaded before the product, so the dropdowns are filled even if
                // loading the product fails.
                var listMenuCategory = new MenuCategoryBO().GetAll();
                listMenuCategory = listMenuCategory == null ? listMenuCategory : listMenuCategory.Where(x => x.IsActive).ToList();
                this.LoadListToView(listMenuCategory.Cast<object>().ToList(), "Id", "Name");

                // In the permission picker, the option value is the permission Id and the visible
                // text is its ChannelId.
                ViewData["PermissionList"] = new SelectList(new PermissionBO().GetAllActive(), "Id", "ChannelId");
                                
                model = id == null ? model : new ProductBO().GetById(id.Value);

                // Existing links are read by model.Id. When no id was passed, this uses the Id of
                // the blank new product.
                model.ProductPermissionList = new ProductPermissionBO().GetByProductId(model.Id);
            }
            catch (Exception)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }
            
            return View(model);
        }

        /// <summary>
        /// Post to create a new Product
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateInput(false)]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Create(Product model, HttpPostedFileBase contentFile, HttpPostedFileBase contentPdfFile, FormCollection form)
        {
            try
            {
                var listMenuCategory = new MenuCategoryBO().GetAll();
                listMenuCategory = listMenuCategory == null ? listMenuCategory : listMenuCategory.Where(x => x.IsActive).ToList();
                this.LoadListToView(listMenuCategory.Cast<object>().ToList(), "Id", "Name");

                // The lookups are reloaded on post so that redisplaying the form after a failure
                // still has its dropdowns.
                var listAllPermission = new PermissionBO().GetAllActive();
                this.LoadListToView(listAllPermission.Cast<object>().ToList(), "Id", "ChannelId");

                if (this.IsFormValid(model))
                {
                    // The current path is passed to Upload along with each file, and the returned
                    // path replaces it. Photo and PDF go to the same folder.
                    model.PhotoPath = this.Upload(contentFile, "braretia/product", model.PhotoPath);
                    model.PDFPath = this.Upload(contentPdfFile, "braretia/product", model.PDFPath);

                    // The product is saved before its links are written, and model.Id is read
                    // afterwards to attach them.
                    this.SaveOrUpdate(model);

                    // Selected values arrive as one comma-joined string. For example, "A,B"
                    // produces two active ProductPermission rows, with ChannelId "A" and ChannelId
                    // "B".
                    var productPermissions = form["ProductPermissionList[]"];
                    var productPermissionBO = new ProductPermissionBO();
                    // All existing links are deleted first, so the posted selection replaces the
                    // old set rather than adding to it. An empty or absent field leaves the
                    // product with no links.
                    productPermissionBO.DeleteByProductId(model.Id);
                    if (!string.IsNullOrEmpty(productPermissions))
                    {
                        foreach (var permissionChannelId in productPermissions.Split(','))
                        {
                            // Each link is stamped with the signed-in user's id.
                            productPermissionBO.SaveOrUpdate(new ProductPermission {IsActive = true, ProductId = model.Id, ChannelId = permissionChannelId }, AuthenticatedUser.Id);
                        }
                    }
                    
                    TempData["RedirectReason"] = model.Name + " salvo com sucesso";
                    TempData["RedirectReasonType"] = AlertMessageType.Success;

                    // Redirecting only on success means any exception falls through to redisplay
                    // the form with the posted model.
                    return RedirectToRoute("ProductList");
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
        /// Remove a Product
        /// </summary>
        /// <param name="id"></param>
        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Delete(int id)
        {
            try
            {
                // The product is fetched first so its Name can be used in the message after
                // removal. If this lookup throws, nothing is deleted.
                var product = this.GetById(id);

                base.Delete(id);

                TempData["RedirectReason"] = string.Format("O usuário {0} foi removido com sucesso", product.Name);
                TempData["RedirectReasonType"] = AlertMessageType.Success;
            }
            catch
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            // The user returns to the referring page, or to the ProductList route when the request
            // has no Referer header.
            return Redirect(System.Web.HttpContext.Current.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("ProductList"));
        }

        /// <summary>
        /// Remove a Product
        /// </summary>
        /// <param name="id"></param>
        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Delete(int id, FormCollection collection)
        {
            try
            {
                var product = this.GetById(id);

                base.Delete(id);

                TempData["RedirectReason"] = string.Format("O usuário {0} foi removido com sucesso", product.Name);
                TempData["RedirectReasonType"] = AlertMessageType.Success;
            }
            catch
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }
                        
            return Redirect(System.Web.HttpContext.Current.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("ProductList"));
        }

        /// <summary>
        /// Validate if form is ok for post
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool IsFormValid(Product model)
        {
            return true;
        }
    }
}
