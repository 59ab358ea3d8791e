/*
 * Lists mobile users with a paged search and exports the current search as a semicolon-separated
 * CSV. Both list actions and the export use _BaseCrud.GetBySearchParameter. The export reads the
 * search parameter that the list stored in Session, so it reproduces the last listed filter.
 */
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Exception;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using PriraTia.LorriNix.Util;
using PriraTia.VelnoVo.Models;
using System;
using System.Text;
using System.Web.Mvc;

namespace PriraTia.VelnoVo.Controllers
{
    public class UserMobileController : _BaseCrud<UserMobile, UserMobileModel>
    {
        [HttpGet]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(int? page)
        {
            var controllerModel = new UserMobileListModel();
            controllerModel = controllerModel.Initialize((UserMobileSearchParameter)Session[this.GetSearchParameterName()], AuthenticatedUser);

            try
            {
                controllerModel.ModelList = GetBySearchParameter(controllerModel.SearchParameter, page);
            }
            catch (BusinessException)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            return View(controllerModel);
        }

        [HttpPost]
        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public ActionResult List(UserMobileListModel listModel)
        {
            try
            {
                // A posted search always filters on IsActive = true and restarts at page 1.
                listModel.SearchParameter.IsActive = true;
                listModel.ModelList = GetBySearchParameter(listModel.SearchParameter, 1);
            }
            catch (BusinessException)
            {
                TempData["RedirectReason"] = "Ocorreu um erro, favor tente novamente em alguns minutos";
                TempData["RedirectReasonType"] = AlertMessageType.Danger;
            }

            return View(listModel);
        }

        [AuthFilter(ProfileType.ADMINISTRATOR, ProfileType.MANAGER)]
        public FileContentResult Export()
        {
            var model = new UserMobileListModel();
            // If no list has been viewed in this session, Initialize receives null.
            model = model.Initialize((UserMobileSearchParameter)Session[this.GetSearchParameterName()], AuthenticatedUser);

            var txt = new StringBuilder();

            txt.AppendLine("Nome; Email; Id. Rede; Rede; Id. Canal; Pontuação; Qtd. Treinamentos; Qtd. Respostas; Tx. de Conclusão");

            // The export takes one page of up to 100000 rows. This call also stores that page size
            // and page 0 back into Session; the next GET List resets them because it passes no
            // page size.
            var modelList = GetBySearchParameter(model.SearchParameter, 1, 100000);

            foreach (var item in modelList)
            {
                txt.AppendLine(string.Format("{0}; {1}; {2}; {3}; {4}; {5}; {6}; {7}; {8}", item.Name, item.Email, item.NetworkId, item.NetworkName, item.ChannelId, item.TotalPrize, item.VideoViewCount, item.AnswerCount,
                    item.VideoPerc));
            }

            // Accents are stripped from the whole text, header included, before encoding.
            txt = new StringBuilder(TextHelper.RemoveAccents(txt.ToString()));

            // The file name stamps the server's local time as day, month, four-digit year, hour,
            // minute and second with no separators.
            return File(new UTF8Encoding().GetBytes(txt.ToString()), "text/csv", "relatorio-usuarios-" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".csv");
        }
    }
}
