/*
 * Logs a quiz tracking event for the authenticated mobile user and echoes the posted form back in
 * a SUCCESS envelope, or returns ERROR with the exception message if the token check or the save
 * throws.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Transfer;
using System;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace PriraTia.VelnoVo.ControllersApi
{    
    [RoutePrefix("api/quizUserMobileTracking")]
    public class QuizUserMobileTrackingController : _BaseApiController
    {
        [HttpPost]
        [Route("track")]
        public ApiTransferData<Track> Track([FromBody] Track form)
        {
            ApiTransferData<Track> returning = new ApiTransferData<Track>();
            try
            {
                UserMobile authUser = TokenIsValid();

                ProductQuizUserMobileTrackingBO productQuizUserMobileTrackingBO = new ProductQuizUserMobileTrackingBO();
                // Builds a fresh active tracking entity on each call. QuizId maps to
                // ProductQuizId, QuestionId to ProductQuizItemId, and the event type is stored as
                // sent, with the user taken from the token.
                productQuizUserMobileTrackingBO.SaveOrUpdate(new ProductQuizUserMobileTracking { IsActive = true, ProductQuizId = form.QuizId, ProductQuizItemId = form.QuestionId, TrackingEventType = form.EventType, UserMobileId = authUser.Id });
               
                returning.ResultStatus = ResultStatus.SUCCESS.ToString();
                returning.ResultStatusMessage = "returned successfully";
                returning.ReturnData = form;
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

    #region Form
    /// <summary>
    /// Posted body of the track endpoint; EventType is bound as the TrackingEventType enum.
    /// </summary>
    public class Track
    {
        public TrackingEventType EventType { get; set; }
        public string TrackingEventValue { get; set; }
        public int QuizId { get; set; }
        public int QuestionId { get; set; }
    }
    #endregion

}
