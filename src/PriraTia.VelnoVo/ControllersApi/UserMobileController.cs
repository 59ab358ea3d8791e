/*
 * Handles mobile user sign-in and progress queries. Authenticate exchanges an external session id
 * through ClubeLGManager and creates or refreshes the local user from the returned profile. It
 * then issues a new token valid for 30 days and saves the user. The other actions identify the
 * caller by that token through the base controller. Prize and completion values come back as
 * decimals, with zero on error.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Mechanism;
using PriraTia.LorriNix.Transfer;
using System.Linq;

namespace PriraTia.VelnoVo.ControllersApi
{
    [RoutePrefix("api/usermobile")]
    public class UserMobileController : _BaseApiController
    {
        public class Recovery
        {
            public int? DeviceType { get; set; }
            public string Email { get; set; }
            public int? GenderType { get; set; }
        }

        [HttpGet]
        [Route("authenticate")]
        public ApiTransferData<UserMobile> Authenticate(string sessionId)
        {
            ApiTransferData<UserMobile> apiData = new ApiTransferData<UserMobile>();

            try
            {
                // A null or empty session id fails at once with an ERROR result.
                if (!string.IsNullOrEmpty(sessionId))
                {
                    var auth = ClubeLGManager.Authenticate(sessionId);

                    if (auth != null)
                    {
                        // Users are matched by the email from the external profile. When none
                        // exists a new one is built, and the field copies below fill both cases.
                        UserMobile user = new UserMobileBO().GetUserByEmail(auth.Email);
                        if (user == null)
                            user = new UserMobile();

                        user.IsActive = true;
                        user.Email = auth.Email;
                        user.Name = auth.Name;
                        user.SessionId = sessionId;

                        user.NetworkId = auth.NetworkId;
                        user.NetworkName = auth.NetworkName;
                        user.ChannelId = auth.ChannelId;
                        user.TotalPrize = auth.TotalPrize;
                        user.PhotoUrl = auth.PhotoUrl;
                        user.ParticipantId = auth.ParticipantId.ToString();

                        // Each successful call issues a fresh token that expires 30 days from the
                        // local server time; TokenIsValid rejects it once that moment passes.
                        user.Token = SecurityManager.GenerateToken();
                        user.DtTokenExpiration = DateTime.Now.AddDays(30);

                        // Atualizar a data do último acesso...
                        user.DtLastAccess = DateTime.Now;

                        // The client receives the saved user, including its new token.
                        user = new UserMobileBO().SaveOrUpdate(user, 1);

                        apiData.ResultStatus = ResultStatus.SUCCESS.ToString();
                        apiData.ResultStatusMessage = "User was authenticated";
                        apiData.ReturnData = user;
                    }
                    else
                    {
                        throw new Exception("The user was not found in lg database");
                    }
                }
                else
                {
                    throw new Exception("The fields 'sessionId' is necessary");
                }
            }
            catch (Exception ex)
            {
                apiData.ResultStatus = ResultStatus.ERROR.ToString();
                apiData.ResultStatusMessage = ex.Message;
                apiData.ReturnData = null;
            }

            return apiData;
        }

        [HttpGet]
        [Route("getTotalPrize")]
        public ApiTransferData<decimal> GetTotalPrize()
        {
            ApiTransferData<decimal> apiData = new ApiTransferData<decimal>();

            try
            {
                var user = TokenIsValid();

                // TokenIsValid throws rather than returning null, so token failures reach the
                // catch with their own message.
                if (user != null)
                {
                    apiData.ResultStatus = ResultStatus.SUCCESS.ToString();
                    apiData.ResultStatusMessage = "Prize was returned";
                    apiData.ReturnData = user.TotalPrize;
                }
                else { throw new Exception("User not found"); }
            }
            catch (Exception ex)
            {
                apiData.ResultStatus = ResultStatus.ERROR.ToString();
                apiData.ResultStatusMessage = ex.Message;
                apiData.ReturnData = 0;
            }

            return apiData;
        }

        [HttpGet]
        [Route("getCompletionPercentage")]
        public ApiTransferData<decimal> GetCompletionPercentage()
        {
            ApiTransferData<decimal> apiData = new ApiTransferData<decimal>();

            try
            {
                var user = TokenIsValid();

                // Only prize records whose WasView is true count as viewed; a null WasView counts
                // as not viewed.
                var userVideos = new ProductQuizUserMobilePrizeBO().GetByUserMobileId(user.Id);
                if (userVideos != null && userVideos.Count > 0)
                {
                    userVideos = userVideos.Where(x => { return x.WasView.HasValue ? x.WasView.Value : false; }).ToList();
                }

                var videos = new ProductVideoBO().GetAllActive();

                apiData.ResultStatus = ResultStatus.SUCCESS.ToString();
                apiData.ResultStatusMessage = "User total percentage view";
                // The share is the viewed-record count over all active videos, truncated to a
                // whole number: 3 viewed of 8 active gives 3/8*100 = 37.5, returned as 37. An
                // empty video list gives 0 instead of dividing by zero, as does a null record
                // list.
                apiData.ReturnData = userVideos == null || videos.Count == 0 ? 0 : (int)((decimal)userVideos.Count / videos.Count * 100);
            }
            catch (Exception ex)
            {
                apiData.ResultStatus = ResultStatus.ERROR.ToString();
                apiData.ResultStatusMessage = ex.Message;
                apiData.ReturnData = 0;
            }

            return apiData;
        }
    }
}
