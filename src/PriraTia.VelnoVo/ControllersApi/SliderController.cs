/*
 * Returns the sliders that are active and whose DtBegin to DtEnd window contains the current
 * server time, after the token check.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Transfer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace PriraTia.VelnoVo.ControllersApi
{
    [RoutePrefix("api/slider")]
    public class SliderController : _BaseApiController
    {
        [HttpGet]
        [Route("get")]
        public ApiTransferData<IList<Slider>> Get()
        {
            ApiTransferData<IList<Slider>> returning = new ApiTransferData<IList<Slider>>();
            try
            {
                UserMobile authUser = TokenIsValid();

                SliderBO sliderBO = new SliderBO();
                IList<Slider> sliderList = sliderBO.GetAll();
                // Both bounds are inclusive, and DateTime.Now is read once per element. A null
                // list from GetAll passes through unchanged and comes back as null data with
                // SUCCESS.
                sliderList = sliderList == null ? sliderList : sliderList.Where(x => x.IsActive && x.DtBegin <= DateTime.Now && x.DtEnd >= DateTime.Now).ToList();
               
                returning.ResultStatus = ResultStatus.SUCCESS.ToString();
                returning.ResultStatusMessage = "returned successfully";
                returning.ReturnData = sliderList;
            }
            catch (Exception ex)
            {
                returning.ResultStatus = ResultStatus.ERROR.ToString();
                returning.ResultStatusMessage = ex.Message;
                returning.ReturnData = null;
            }

            return returning;
        }        
    }
}
