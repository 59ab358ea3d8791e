/*
 * Shows administrators and managers a paged goal report from ReportListGoalBO.GetReportGoal. The
 * GET action restores search parameters from session and takes the page from the query string,
 * while the POST action uses the posted parameters unchanged. Both actions load active menu
 * categories and active permissions into the view, run the report, and store the converted rows as
 * a StaticPagedList in ViewBag.OnePageOfProducts. Search parameters hold a zero-based page, and
 * the pager gets that value plus one.
 */
using System;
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
    public class ReportListGoalController : _BaseCrud<ReportListGoal, ReportListGoalModel>
    {
        [HttpGet]
        [AuthFilter(new[] { ProfileType.ADMINISTRATOR, ProfileType.MANAGER })]
        public ActionResult ReportListGoal(int? page)
        {
            var listModel = new ReportListGoalListModel();

            listModel = listModel.Initialize((ReportSearchParameter)Session[GetSearchParameterName()], AuthenticatedUser);
            // Converts the one-based page from the URL into the zero-based CurrentPage that the
            // report uses. No page or page 1 gives 0, and page 4 gives 3.
            listModel.SearchParameter.CurrentPage = (page ?? 1) - 1;

            try
            {
                var menuCategories = new MenuCategoryBO().GetAll();
                LoadListToView((menuCategories != null ? menuCategories.Where(x => x.IsActive).ToList() : menuCategories).Cast<object>().ToList(), "Id", "Name");

                var permissions = new PermissionBO().GetAll();
                // Permissions pass the same active-only filter as menu categories and are listed
                // by Id, with ChannelId as the display text.
                LoadListToView((permissions != null ? permissions.Where(x => x.IsActive).ToList() : permissions).Cast<object>().ToList(), "Id", "ChannelId");

                int totalResults = 0;
                listModel.ModelList = Convert(new ReportListGoalBO().GetReportGoal(listModel.SearchParameter, out totalResults));
                // The pager turns CurrentPage back into a one-based page and takes totalResults as
                // the item count, so its links cover every matching row rather than only this
                // page.
                var onePageOfProducts = new PagedList.StaticPagedList<ReportListGoalModel>(listModel.ModelList, listModel.SearchParameter.CurrentPage + 1, listModel.SearchParameter.PageSize, totalResults);

                ViewBag.OnePageOfProducts = onePageOfProducts;
            }
            catch (BusinessException)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            return View(listModel);
        }

        [HttpPost]
        [AuthFilter(new[] { ProfileType.ADMINISTRATOR, ProfileType.MANAGER })]
        public ActionResult ReportListGoal(ReportListGoalListModel listModel)
        {
            try
            {
                var menuCategories = new MenuCategoryBO().GetAll();
                LoadListToView((menuCategories != null ? menuCategories.Where(x => x.IsActive).ToList() : menuCategories).Cast<object>().ToList(), "Id", "Name");

                var permissions = new PermissionBO().GetAll();
                LoadListToView((permissions != null ? permissions.Where(x => x.IsActive).ToList() : permissions).Cast<object>().ToList(), "Id", "ChannelId");

                int totalResults = 0;
                // Paging here comes from the posted SearchParameter, so the page and page size are
                // whatever the form sent.
                listModel.ModelList = Convert(new ReportListGoalBO().GetReportGoal(listModel.SearchParameter, out totalResults));
                var onePageOfProducts = new PagedList.StaticPagedList<ReportListGoalModel>(listModel.ModelList, listModel.SearchParameter.CurrentPage + 1, listModel.SearchParameter.PageSize, totalResults);

                ViewBag.OnePageOfProducts = onePageOfProducts;
            }
            catch (BusinessException)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            return View(listModel);
        }
    }
}
