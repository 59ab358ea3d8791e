/*
 * Serves the admin pages for the questions attached to one product video: listing them, creating
 * or editing a question with its answer items, deleting one, listing the answer report and
 * exporting answers as CSV. Each page first fills view lists (active menu categories and an enum)
 * and then calls the business objects. Failures are shown as TempData alert messages rather than
 * error pages. List and Report restore their search filters from Session, and Export reads the
 * same session key that Report uses. Saving a question writes the question, its items and a view
 * reset inside one transaction.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using PriraTia.LorriNix.Util;
using PriraTia.VelnoVo.Models;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Transactions;
using System.Web;
using System.Web.Mvc;

namespace PriraTia.VelnoVo.Controllers
{
    /// <summary>
    /// The generic base supplies the CRUD helpers used here (SaveOrUpdate, GetBySearchParameter,
    /// GetById, Delete, GetSearchParameterName) for ProductVideoQuestion entities and their model
    /// type.
    /// </summary>
    public class ProductVideoQuestionController : _BaseCrud<ProductVideoQuestion, ProductVideoQuestionModel>
    {
        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(int productVideoId, int? page)
        {
            ProductVideoQuestionListModel listModel = new ProductVideoQuestionListModel();
            // Initialize receives the search parameter stored in Session, and the `as`-free cast
            // yields null when nothing has been stored yet, so Initialize has to cope with a
            // missing filter.
            listModel = listModel.Initialize((ProductVideoQuestionCategorySearchParameter)Session[GetSearchParameterName()], AuthenticatedUser);
            try
            {
                LoadListToView(new MenuCategoryBO().GetAll()?.Where(x => x.IsActive)?.ToList()
                    .Cast<object>()?.ToList(), "Id", "Name");
                LoadEnumToView(typeof(ProfileType));
                ProductVideoBO productVideoBO = new ProductVideoBO();
                listModel.ProductVideo = productVideoBO.GetById(productVideoId);
                listModel.Product = new Product { Id = productVideoId };

                // The route's productVideoId overrides any video id restored from Session, so the
                // list always shows questions of the video in the URL.
                listModel.SearchParameter.ProductVideoId = productVideoId;
                listModel.ModelList = this.GetBySearchParameter(listModel.SearchParameter, page);
            }
            catch (BusinessException)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            return View(listModel);
        }

        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(int productVideoId, ProductVideoQuestionListModel listModel)
        {
            try
            {
                LoadListToView(new MenuCategoryBO().GetAll()?.Where(x => x.IsActive)?.ToList()
                    .Cast<object>().ToList(), "Id", "Name");
                LoadEnumToView(typeof(ProfileType));
                // A posted search always starts at page 1 and is limited to active questions,
                // whatever the form sent for those fields.
                listModel.SearchParameter.IsActive = true;
                listModel.SearchParameter.ProductVideoId = productVideoId;
                listModel.ModelList = this.GetBySearchParameter(listModel.SearchParameter, 1);
            }
            catch (BusinessException)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            return View(listModel);
        }

        [HttpGet]
        [ValidateInput(false)]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Create(int productVideoId, int? id)
        {
            ProductVideoQuestion model = new ProductVideoQuestion { IsActive = true, ProductVideoId = productVideoId };

            try
            {
                LoadListToView(new MenuCategoryBO().GetAll()?.Where(x => x.IsActive)?.ToList().Cast<object>().ToList(), "Id", "Name");
                LoadEnumToView(typeof(AnswerType));

                // With an id the stored question is edited; without one the new model keeps the
                // productVideoId and IsActive defaults set above.
                model = id.HasValue ? new ProductVideoQuestionBO().GetById(id.Value) : model;
                // The editor always gets at least four answer slots; for example, a question with
                // two stored items gets two blank items appended.
                model.QuestionItemList = QuestionItemFactory(model.Id, 4);
            }
            catch (Exception)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            return View(model);
        }

        [HttpPost]
        [ValidateInput(false)]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Create(ProductVideoQuestion model, HttpPostedFileBase contentFile)
        {
            try
            {
                LoadListToView(new MenuCategoryBO().GetAll()?.Where(x => x.IsActive)?.ToList()
                    .Cast<object>().ToList(), "Id", "Name");
                LoadEnumToView(typeof(AnswerType));

                if (IsFormValid(model))
                {
                    // Everything up to t.Complete() commits together; if any save or the reset
                    // throws, disposing the scope without Complete rolls all of it back and the
                    // catch below shows the error alert.
                    using (TransactionScope t = new TransactionScope())
                    {
                        model.IsActive = true;
                        // The question is saved first because its items are linked through
                        // model.Id, read right after this call.
                        SaveOrUpdate(model);

                        // Text answers have no options, so items are written only for other answer
                        // types; blank slots from the editor are saved along with filled ones.
                        if (model.AnswerType != AnswerType.TEXT)
                        {
                            var productVideoQuestionItemBO = new ProductVideoQuestionItemBO();
                            foreach (var item in model.QuestionItemList)
                            {
                                item.IsActive = true;
                                item.ProductVideoQuestionId = model.Id;
                                productVideoQuestionItemBO.SaveOrUpdate(item, AuthenticatedUser.Id);
                            }
                        }

                        // Runs on every save, new or edited, for the question's video.
                        new ProductQuizUserMobilePrizeBO().ResetView(model.ProductVideoId);

                        TempData["RedirectReason"] = "Salvo com sucesso";
                        TempData["RedirectReasonType"] = AlertMessageType.Success;

                        t.Complete();

                        // Returning inside the using disposes the scope after Complete, which
                        // commits before the redirect is sent.
                        return RedirectToRoute("ProductVideoQuestionList");
                    }
                }
            }
            catch (Exception)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            // Reached on an exception, and also if the form check fails; the form is re-rendered
            // with the posted model.
            return View(model);
        }

        #region Listagem de Resposta

        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Report(int productVideoId, int? page)
        {
            ProductVideoQuestionListModel listModel = new ProductVideoQuestionListModel();
            // The filter is read from a fixed session key, the same one Export uses, so the CSV
            // follows the last report filter.
            listModel = listModel.Initialize((ProductVideoQuestionCategorySearchParameter)Session["ProductVideoQuestionCategorySearchParameter"], AuthenticatedUser);
            try
            {
                LoadListToView(new MenuCategoryBO().GetAll()?.Where(x => x.IsActive)?.ToList()
                    .Cast<object>()?.ToList(), "Id", "Name");
                LoadEnumToView(typeof(ProfileType));

                listModel.Product = new Product { Id = productVideoId };

                listModel.SearchParameter.ProductVideoId = productVideoId;
                listModel.ModelList = this.GetBySearchParameter(listModel.SearchParameter, page);
            }
            catch (BusinessException)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            return View(listModel);
        }

        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Report(int productVideoId, ProductVideoQuestionListModel listModel)
        {
            try
            {
                LoadListToView(new MenuCategoryBO().GetAll()?.Where(x => x.IsActive)?.ToList()
                    .Cast<object>().ToList(), "Id", "Name");
                LoadEnumToView(typeof(ProfileType));
                // As in the List post, page 1 and active-only are forced on each posted search.
                listModel.SearchParameter.IsActive = true;
                listModel.SearchParameter.ProductVideoId = productVideoId;
                listModel.ModelList = this.GetBySearchParameter(listModel.SearchParameter, 1);
            }
            catch (BusinessException)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            return View(listModel);
        }

        #endregion

        #region Delete

        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Delete(int id)
        {
            try
            {
                // The entity is fetched before the delete, so an id that cannot be loaded can end
                // up in the catch and show the error alert instead.
                GetById(id);
                base.Delete(id);
                TempData["RedirectReason"] = "Removido com sucesso";
                TempData["RedirectReasonType"] = AlertMessageType.Success;
            }
            catch
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            // Returns the user to the page they came from, or to the question list when the
            // browser sent no referrer.
            return Redirect(HttpContext.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("ProductVideoQuestionList"));
        }

        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult Delete(int id, FormCollection collection)
        {
            try
            {
                GetById(id);
                base.Delete(id);
                TempData["RedirectReason"] = "Removido com sucesso";
                TempData["RedirectReasonType"] = AlertMessageType.Success;
            }
            catch
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            return Redirect(HttpContext.Request.UrlReferrer?.ToString() ?? Url.RouteUrl("ProductVideoQuestionList"));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the stored items of a question and pads the list with new active items until it
        /// holds answerCount entries; a list already at or above answerCount is returned unchanged,
        /// and a null result is treated as an empty list.
        /// </summary>
        private IList<ProductVideoQuestionItem> QuestionItemFactory(int questionId, int answerCount)
        {
            IList<ProductVideoQuestionItem> items = new ProductVideoQuestionItemBO().GetByProductVideoQuestionId(questionId) ?? new List<ProductVideoQuestionItem>();

            while (items.Count < answerCount)
                items.Add(new ProductVideoQuestionItem { ProductVideoQuestionId = questionId, IsActive = true });

            return items;
        }

        private bool IsFormValid(ProductVideoQuestion model)
        {
            return true;
        }

        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public FileContentResult Export()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Nome; Email; Produto; Video; Pergunta; Resposta; Resp. Correta; D/H Resp.;");

            // Without a stored report filter a default parameter is used, so the export covers
            // whatever that default matches.
            var searchParameter = (ProductVideoQuestionCategorySearchParameter)Session["ProductVideoQuestionCategorySearchParameter"] ?? new ProductVideoQuestionCategorySearchParameter();
            // A page size this large with page 0 makes the single page hold the whole result set,
            // so the export is not truncated to one screen of results.
            searchParameter.PageSize = 10000000;
            searchParameter.CurrentPage = 0;

            int totalRecord = 0;
            foreach (var item in new ProductQuizUserMobileAnswerBO().GetBySearchParameter(searchParameter, out totalRecord))
            {
                // The user, video and product are loaded explicitly for each row before their
                // properties are read below.
                item.LoadUserMobile();
                item.LoadProductVideo();
                item.ProductVideo.LoadProduct();

                builder.AppendLine(String.Format("{0}; {1}; {2}; {3}; {4}; {5}; {6}; {7}",
                    item.UserMobile.Name,
                    item.UserMobile.Email,
                    item.ProductVideo.Product.Name,
                    item.ProductVideo.Title,
                    item.ProductQuiz,
                    item.ProductQuizItem,
                    item.AnswerCorrect,
                    item.DtInsert.ToString("dd/MM/yyyy HH:mm")));
            }

            // Accents are stripped from the whole text, header included, before it is encoded.
            builder = new StringBuilder(TextHelper.RemoveAccents(builder.ToString()));

            // The file name gets a timestamp of day, month, year, hour, minute and second with no
            // separators, so exports made in different seconds get different names.
            return File(new UTF8Encoding().GetBytes(builder.ToString()), "text/csv", ("relatorio-respostas-" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".csv"));
        }

        #endregion

    }
}
