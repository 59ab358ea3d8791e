/*
 * Lists one mobile user's quiz answers for administrators and managers, limited to that user and
 * to active records. The GET action builds its search parameters from session, and the POST action
 * takes them from the posted form. Both actions load active menu categories into the view, fetch
 * the user, force the user id and the active filter onto the parameters, and run the inherited
 * paged search. A BusinessException does not fail the request: the view is returned with the model
 * partly filled, and an error alert is put in TempData.
 */
using System.Web.Mvc;
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using PriraTia.VelnoVo.Models;
using System.Linq;

namespace PriraTia.VelnoVo.Controllers
{
    public class ProductQuizUserMobileAnswerController : _BaseCrud<ProductQuizUserMobileAnswer, ProductQuizUserMobileAnswerModel>
    {
        [HttpGet]
        [AuthFilter(new[] { ProfileType.ADMINISTRATOR, ProfileType.MANAGER })]
        public ActionResult List(int id, int? page)
        {
            var listModel = new ProductQuizUserMobileAnswerListModel();

            // Initialize receives whatever the session holds under the base class's
            // search-parameter key, which may be null, together with the authenticated user.
            listModel = listModel.Initialize((ProductQuizUserMobileAnswerSearchParameter)Session[GetSearchParameterName()], AuthenticatedUser);

            try
            {
                var menuCategories = new MenuCategoryBO().GetAll();
                LoadListToView((menuCategories != null ? menuCategories.Where(x => x.IsActive).ToList() : menuCategories).Cast<object>().ToList(), "Id", "Name");

                listModel.UserMobile = new UserMobileBO().GetById(id);

                // These assignments come after Initialize, so the route id and the active-only
                // filter override any values restored from session.
                listModel.SearchParameter.IsActive = true;

                listModel.SearchParameter.UserMobileId = id;

                listModel.ModelList = GetBySearchParameter(listModel.SearchParameter, page);

                Session["ProductVideoUserMobileAnswerSearchParameter"] = listModel.SearchParameter;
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
        public ActionResult List(int id, ProductQuizUserMobileAnswerListModel listModel)
        {
            try
            {
                var menuCategories = new MenuCategoryBO().GetAll();
                LoadListToView((menuCategories != null ? menuCategories.Where(x => x.IsActive).ToList() : menuCategories).Cast<object>().ToList(), "Id", "Name");

                LoadEnumToView(typeof(ProfileType));

                listModel.UserMobile = new UserMobileBO().GetById(id);

                listModel.SearchParameter.UserMobileId = id;

                listModel.SearchParameter.IsActive = true;

                // The POST action always searches from page 1, so a changed filter starts on its
                // first page.
                listModel.ModelList = GetBySearchParameter(listModel.SearchParameter, 1);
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
