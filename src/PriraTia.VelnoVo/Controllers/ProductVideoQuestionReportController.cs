/*
 * Serves administrators and managers a report of mobile users' quiz answers for one video
 * question. Both List actions fill view lists with active menu categories and the ProfileType
 * enum, load the question, pin the search to that question and to active records, and render one
 * page of answers. Export reads a search parameter from session under a fixed key, or uses a new
 * one if none is stored, and returns every match as a semicolon-separated CSV download.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Web;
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

    public class ProductVideoQuestionReportController : _BaseCrud<ProductQuizUserMobileAnswer, ProductVideoQuestionReportModel>
    {

        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(int questionId, int? page)
        {
            var itemModel = new ProductVideoQuestionReportListModel();
            // Initialize gets whatever search parameter the session holds under this controller's
            // search-parameter name; if nothing is stored, the cast yields null.
            itemModel = itemModel.Initialize((ProductQuizUserMobileAnswerSearchParameter)Session[GetSearchParameterName()], AuthenticatedUser);
            try
            {
                // Only active categories reach the view list, keyed by Id and labelled by Name.
                var categories = new MenuCategoryBO().GetAll();
                if (categories != null)
                    categories = categories.Where(x => x.IsActive).ToList();
                LoadListToView(categories.Cast<object>().ToList(), "Id", "Name");

                LoadEnumToView(typeof(ProfileType));

                itemModel.Question = new ProductVideoQuestionBO().GetById(questionId);

                // QuestionId and IsActive are written after Initialize, so a search parameter
                // restored from session cannot widen the list to another question or to inactive
                // answers.
                itemModel.SearchParameter.QuestionId = questionId;
                itemModel.SearchParameter.IsActive = true;
                itemModel.ModelList = GetBySearchParameter(itemModel.SearchParameter, page);
                
            }
            catch (BusinessException ex)
            {
                // The BusinessException is only turned into a failure alert in TempData, and the
                // view is still rendered with whatever the model already holds.
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Failure;
            }
            return View(itemModel);
        }

        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(int questionId, ProductVideoQuestionReportListModel listModel)
        {
            try
            {
                var categories = new MenuCategoryBO().GetAll();
                if (categories != null)
                    categories = categories.Where(x => x.IsActive).ToList();
                LoadListToView(categories.Cast<object>().ToList(), "Id", "Name");

                LoadEnumToView(typeof(ProfileType));

                listModel.Question = new ProductVideoQuestionBO().GetById(questionId);

                listModel.SearchParameter.QuestionId = questionId;
                listModel.SearchParameter.IsActive = true;
                // The posted filter is always run from page 1, because the page number from before
                // the filter changed no longer applies.
                listModel.ModelList = GetBySearchParameter(listModel.SearchParameter, 1);
            }
            catch (BusinessException ex)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Failure;
            }
            return View(listModel);
        }

        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public FileContentResult Export()
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendLine("Nome; Email; Produto; Video; Pergunta; Resposta; Resp. Correta; D/H Resp.;");

            // With no stored search parameter, the export uses a default parameter, so none of the
            // List filters apply.
            ProductQuizUserMobileAnswerSearchParameter searchParameter = (ProductQuizUserMobileAnswerSearchParameter)Session["ProductQuizUserMobileAnswerSearchParameter"] ?? new ProductQuizUserMobileAnswerSearchParameter();
            // A page size of 10,000,000 at page 0 fetches all matching rows in one call;
            // totalCount is filled but not used.
            searchParameter.PageSize = 10000000;
            searchParameter.CurrentPage = 0;
            int totalCount = 0;

            var productQuizUserMobileAnswerBO = new ProductQuizUserMobileAnswerBO();

            foreach (var productQuizUserAnswer in productQuizUserMobileAnswerBO.GetBySearchParameter(searchParameter, out totalCount))
            {
                // ProductVideo has to be loaded before LoadProduct is called on it, because the
                // row reads the user, the video and the product through these navigation
                // properties.
                productQuizUserAnswer.LoadUserMobile();
                productQuizUserAnswer.LoadProductVideo();
                productQuizUserAnswer.ProductVideo.LoadProduct();

                strBuilder.AppendLine(
                    String.Format("{0}; {1}; {2}; {3}; {4}; {5}; {6}; {7}",
                        productQuizUserAnswer.UserMobile.Name,
                        productQuizUserAnswer.UserMobile.Email,
                        productQuizUserAnswer.ProductVideo.Product.Name,
                        productQuizUserAnswer.ProductVideo.Title,
                        productQuizUserAnswer.ProductQuiz,
                        productQuizUserAnswer.ProductQuizItem,
                        productQuizUserAnswer.AnswerCorrect,
                        productQuizUserAnswer.DtInsert.ToString("dd/MM/yyyy HH:mm")
                        )
                );
            }

            // Accents are removed from the whole text, header included, before it is encoded. new
            // UTF8Encoding().GetBytes writes no byte-order mark.
            strBuilder = new StringBuilder(TextHelper.RemoveAccents(strBuilder.ToString()));
            // The file name carries the server's local time in ddMMyyyyHHmmss form, so each export
            // gets a distinct name down to the second.
            return File(new UTF8Encoding().GetBytes(strBuilder.ToString()), "text/csv", "relatorio-respostas-" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".csv");

        }

    }
}
