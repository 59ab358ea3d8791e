/*
 * Serves a paged report of mobile users' answers, filterable by mobile user and video, to
 * administrators and managers. The GET action rebuilds the search criteria from the session-stored
 * ReportSearchParameter plus query-string values. The POST action takes criteria bound from the
 * submitted form. Both actions load category and permission lists for the view, fetch one page of
 * rows from ReportListGoalBO, and expose it to the view as a StaticPagedList in ViewBag.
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
    public class ReportListUserMobileAnswerController : _BaseCrud<ReportUserMobileAnswer, ReportUserMobileAnswerModel>
    {
        /// <summary>
        /// Both actions share one name, so MVC chooses between them by HTTP verb.
        /// </summary>
        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult ReportListUserMobileAnswer(int? userMobileId, int? videoId, int? page)
        {
            var listModel = new ReportUserMobileAnswerListModel();
            // listModel is replaced by what Initialize returns, seeded from the session criteria
            // and the signed-in user, so the filters below are set on that result; a session value
            // of another type makes the cast throw.
            listModel = listModel.Initialize((ReportSearchParameter)Session[GetSearchParameterName()], AuthenticatedUser);
            // The query page is 1-based but CurrentPage is 0-based: a missing page gives 0, page=3
            // gives 2.
            listModel.SearchParameter.CurrentPage = (page ?? 1) - 1;

            try
            {
                var categories = new MenuCategoryBO().GetAll();
                // Only active categories are offered, with Id as the value field and Name as the
                // text field.
                LoadListToView(categories.Where(x => x.IsActive).ToList().Cast<object>().ToList(), "Id", "Name");

                var permissions = new PermissionBO().GetAll();
                // Permissions are passed unfiltered, with ChannelId as the text field.
                LoadListToView(permissions.ToList().Cast<object>().ToList(), "Id", "ChannelId");

                var manager = new ReportListGoalBO();
                var totalRecords = 0;
                // Query values overwrite any user or video filter restored from the session, and a
                // missing parameter clears it to null.
                listModel.SearchParameter.UserMobileId = userMobileId;
                listModel.SearchParameter.VideoId = videoId;

                listModel.ModelList = this.Convert(manager.GetReportListUserMobileAnswer(listModel.SearchParameter, out totalRecords));

                // StaticPagedList takes a 1-based page number, so CurrentPage is shifted back:
                // CurrentPage 2, PageSize 10 and totalRecords 45 give page 3 of 5.
                var onePageOfProducts = new PagedList.StaticPagedList<ReportUserMobileAnswerModel>(listModel.ModelList, listModel.SearchParameter.CurrentPage + 1, listModel.SearchParameter.PageSize, totalRecords);
                ViewBag.OnePageOfProducts = onePageOfProducts;
            }
            catch (BusinessException ex)
            {
                // Only BusinessException is caught; it shows a generic retry alert through
                // TempData, and the view still renders with whatever listModel holds.
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            return View(listModel);
        }

        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult ReportListUserMobileAnswer(ReportUserMobileAnswerListModel listModel)
        {
            try
            {
                var categories = new MenuCategoryBO().GetAll();
                LoadListToView(categories.Where(x => x.IsActive).ToList().Cast<object>().ToList(), "Id", "Name");

                var permissions = new PermissionBO().GetAll();
                LoadListToView(permissions.ToList().Cast<object>().ToList(), "Id", "ChannelId");

                var manager = new ReportListGoalBO();
                var totalRecords = 0;
                // No page shift is applied before the query, so the posted CurrentPage is taken as
                // already 0-based.
                listModel.ModelList = this.Convert(manager.GetReportListUserMobileAnswer(listModel.SearchParameter, out totalRecords));

                var onePageOfProducts = new PagedList.StaticPagedList<ReportUserMobileAnswerModel>(listModel.ModelList, listModel.SearchParameter.CurrentPage + 1, listModel.SearchParameter.PageSize, totalRecords);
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
