/*
 * Serves a paged report of mobile users, filterable by menu category, to administrators and
 * managers. The GET action restores the search criteria from the session and overrides the
 * category and page from the query string. The POST action relies entirely on the form-bound
 * model. Each request reloads the category and permission lists that the view needs, asks
 * ReportListGoalBO for one page plus a total count, and wraps the page in a StaticPagedList for
 * the pager.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using PriraTia.VelnoVo.Models;
using PagedList;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Mvc;

namespace PriraTia.VelnoVo.Controllers
{
    public class ReportListUserMobileController : _BaseCrud<ReportListUserMobile, ReportListUserMobileModel>
    {
        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult ReportListUserMobile(int? categoryId, int? page)
        {
            var listModel = new ReportListUserMobileListModel();
            // The cast yields null when the session holds nothing and throws if it holds another
            // type; the settings below must follow this reassignment to land on the returned
            // model.
            listModel = listModel.Initialize((ReportSearchParameter)Session[GetSearchParameterName()], AuthenticatedUser);
            // A missing categoryId sets MenuCategoryId to null, dropping any category filter
            // restored from the session.
            listModel.SearchParameter.MenuCategoryId = categoryId;
            // Converts the 1-based page from the URL to the 0-based CurrentPage, for example
            // page=1 to 0.
            listModel.SearchParameter.CurrentPage = (page ?? 1) - 1;

            try
            {
                var categories = new MenuCategoryBO().GetAll();
                LoadListToView(categories.Where(x => x.IsActive).ToList().Cast<object>().ToList(), "Id", "Name");

                var permissions = new PermissionBO().GetAll();
                // Unlike categories, permissions go through their own IsActive filter before
                // reaching the view.
                LoadListToView(permissions.Where(x => x.IsActive).ToList().Cast<object>().ToList(), "Id", "ChannelId");

                var totalRecords = 0;
                var manager = new ReportListGoalBO();

                // totalRecords is filled through the out parameter and later serves as the pager's
                // total item count.
                listModel.ModelList = this.Convert(manager.GetReportListUserMobile(listModel.SearchParameter, out totalRecords));

                // CurrentPage + 1 restores the 1-based number the pager expects: CurrentPage 0,
                // PageSize 20 and 50 records give page 1 of 3.
                var onePageOfProducts = new PagedList.StaticPagedList<ReportListUserMobileModel>(listModel.ModelList, listModel.SearchParameter.CurrentPage + 1, listModel.SearchParameter.PageSize, totalRecords);
                ViewBag.OnePageOfProducts = onePageOfProducts;
            }
            catch (BusinessException ex)
            {
                // A BusinessException leaves ViewBag.OnePageOfProducts unset and reports a generic
                // retry alert through TempData; other exceptions propagate.
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            return View(listModel);
        }

        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult ReportListUserMobile(ReportListUserMobileListModel listModel)
        {
            try
            {
                var categories = new MenuCategoryBO().GetAll();
                LoadListToView(categories.Where(x => x.IsActive).ToList().Cast<object>().ToList(), "Id", "Name");

                var permissions = new PermissionBO().GetAll();
                LoadListToView(permissions.Where(x => x.IsActive).ToList().Cast<object>().ToList(), "Id", "ChannelId");

                var totalRecords = 0;
                var manager = new ReportListGoalBO();

                listModel.ModelList = this.Convert(manager.GetReportListUserMobile(listModel.SearchParameter, out totalRecords));

                var onePageOfProducts = new PagedList.StaticPagedList<ReportListUserMobileModel>(listModel.ModelList, listModel.SearchParameter.CurrentPage + 1, listModel.SearchParameter.PageSize, totalRecords);
                ViewBag.OnePageOfProducts = onePageOfProducts;
            }
            catch (BusinessException ex)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            return View(listModel);
        }
    }
}
