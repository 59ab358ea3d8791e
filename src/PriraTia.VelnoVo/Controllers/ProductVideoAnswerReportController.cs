/*
 * Reports every mobile user's answers to product video quizzes for administrators and managers, as
 * a paged list and as a CSV download. Both actions call GetReportListUserMobileAnswer on
 * ReportListGoalBO and map the rows with the inherited Convert. The list action passes a
 * zero-based page to the query and a one-based page to StaticPagedList. The export requests a
 * single very large page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using PriraTia.LorriNix.Util;
using PriraTia.VelnoVo.Models;

namespace PriraTia.VelnoVo.Controllers
{
    public class ProductVideoAnswerReportController : _BaseCrud<ReportUserMobileAnswer, ReportUserMobileAnswerModel>
    {
        [HttpGet]
        [AuthFilter(new[] { ProfileType.ADMINISTRATOR, ProfileType.MANAGER })]
        public ActionResult List(int? page)
        {
            var listModel = new ReportUserMobileAnswerListModel();

            listModel = listModel.Initialize((ReportSearchParameter)Session[GetSearchParameterName()], AuthenticatedUser);

            try
            {
                var menuCategories = new MenuCategoryBO().GetAll();
                LoadListToView((menuCategories != null ? menuCategories.Where(x => x.IsActive).ToList() : menuCategories).Cast<object>().ToList(), "Id", "Name");

                LoadEnumToView(typeof(ProfileType));

                int totalResults = 0;
                // StaticPagedList takes a one-based page, while the query below takes a zero-based
                // CurrentPage. For example, page 3 gives pageNumber 3 and CurrentPage 2, and no
                // page gives 1 and 0.
                Int32 pageNumber = page ?? 1;
                Int32 defaultPageSize = BaseSearchParameter.DefaultPageSize;

                // The query gets a new ReportSearchParameter that carries only the page, not
                // listModel.SearchParameter. totalResults comes back as the row count the pager
                // uses.
                var answers = new ReportListGoalBO().GetReportListUserMobileAnswer(new ReportSearchParameter() { CurrentPage = page.HasValue ? page.Value - 1 : 0 }, out totalResults);
                listModel.ModelList = Convert(answers);
                var onePageOfProducts = new PagedList.StaticPagedList<ReportUserMobileAnswerModel>(listModel.ModelList, pageNumber, defaultPageSize, totalResults);

                ViewBag.OnePageOfProducts = onePageOfProducts;

                Session["ReportUserMobileAnswerSearchParameter"] = listModel.SearchParameter;
            }
            catch (BusinessException)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Error;
            }

            return View(listModel);
        }

        [AuthFilter(new[] { ProfileType.ADMINISTRATOR, ProfileType.MANAGER })]
        public FileContentResult Export()
        {
            var csv = new StringBuilder();

            csv.AppendLine("Nome; Email; Produto; Video; Pergunta; Resposta; Resp. Correta; D/H Resp.;");

            int count = 0;
            // A PageSize of 10000000 with the default page makes the query return up to that many
            // rows at once.
            foreach (var item in Convert(new ReportListGoalBO().GetReportListUserMobileAnswer(new ReportSearchParameter() { PageSize = 10000000 }, out count)))
            {
                csv.AppendLine(String.Format("{0}; {1}; {2}; {3}; {4}; {5}; {6}; {7}",
                    item.UserMobileName, item.UserMobileEmail, item.ProductName, item.VideoTitle,
                    item.QuizTitle, item.UserMobileAnswer, item.IsAnswerCorrect, item.DtAnswer));
            }

            // Accents are removed from the whole text, header included, only after every row is
            // built and before the UTF-8 encoding.
            csv = new StringBuilder(TextHelper.RemoveAccents(csv.ToString()));

            return File(new UTF8Encoding().GetBytes(csv.ToString()), "text/csv", "relatorio-respostas-" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".csv");
        }
    }
}
