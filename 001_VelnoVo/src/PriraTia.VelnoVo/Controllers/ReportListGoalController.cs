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
            listModel.SearchParameter.CurrentPage = (page ?? 1) - 1;

            try
            {
                var results = new MenuCategoryBO().GetAll();
                LoadListToView((results != null ? results.Where(x => x.IsActive).ToList() : results).Cast<object>().ToList(), "Id", "Name");

                var getPermissionAll = new PermissionBO().GetAll();
                LoadListToView((getPermissionAll != null ? getPermissionAll.Where(x => x.IsActive).ToList() : getPermissionAll).Cast<object>().ToList(), "Id", "ChannelId");

                int totalResults = 0;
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

        [HttpPost]
        [AuthFilter(new[] { ProfileType.ADMINISTRATOR, ProfileType.MANAGER })]
        public ActionResult ReportListGoal(ReportListGoalListModel listModel)
        {
            try
            {
                var results = new MenuCategoryBO().GetAll();
                LoadListToView((results != null ? results.Where(x => x.IsActive).ToList() : results).Cast<object>().ToList(), "Id", "Name");

                var getPermissionAll = new PermissionBO().GetAll();
                LoadListToView((getPermissionAll != null ? getPermissionAll.Where(x => x.IsActive).ToList() : getPermissionAll).Cast<object>().ToList(), "Id", "ChannelId");

                int totalResults = 0;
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
