/*
 * Web API endpoint that reports a mobile user's training video progress from an external session
 * id. ClubeLGManager checks the session, UserMobileBO finds the user by the returned email and the
 * same session id, and LastVideoClubeLGBO supplies that user's videos. Videos with a view date
 * count as watched, newest first; the first one without a date becomes the next video. Every
 * outcome, including exceptions, is returned inside ApiTransferData with a status string and
 * message rather than as an HTTP error status.
 */
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Mechanism;
using PriraTia.LorriNix.Transfer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace PriraTia.VelnoVo.ControllersApi
{
    [RoutePrefix("api/campusLG")]
    public class CampusLGController : _BaseApiController
    {
        [HttpGet]
        [Route("userreport")]
        public ApiTransferData<UserReport> UserReport(string sessionId)
        {
            var dataReturn = new ApiTransferData<UserReport>();

            try
            {
                var auth = ClubeLGManager.Authenticate(sessionId);

                if (auth != null)
                {
                    var dtoUserMobile = new UserMobileBO().Authenticate(auth.Email, sessionId);

                    if (dtoUserMobile != null)
                    {
                        // A null result becomes an empty list, so the LINQ below works on it and
                        // both counts come out zero.
                        var dtoLastVideo = new LastVideoClubeLGBO().GetAllVideo(dtoUserMobile.Id, dtoUserMobile.ChannelId) ?? new List<LastVideoClubeLG>();

                        if (dtoLastVideo != null && dtoLastVideo.Count > 0)
                        {
                            foreach (var item in dtoLastVideo)
                            {
                                // Each video gets a link to its product page carrying the video id
                                // and the video's own session id.
                                item.VideoUrlFormatted = "https://www.training-portal.example" + string.Format("/produto/{0}?video={1}&sessao={2}", item.ProductId, item.VideoId, item.UserMobileSessionId);
                            }
                        }

                        dataReturn.ResultStatus = ResultStatus.SUCCESS.ToString();
                        dataReturn.ResultStatusMessage = "returned successfully";
                        // NextVideo is the first unviewed video in the order the BO returned. For
                        // example, five videos with two viewed give WatchedVideoCount 2 and
                        // NextVideoCount 3.
                        dataReturn.ReturnData = new UserReport
                            {
                                NextVideo = dtoLastVideo.FirstOrDefault(x => !x.UserMobileDtVideoView.HasValue),
                                WatchedVideoList = dtoLastVideo.Where(x => x.UserMobileDtVideoView.HasValue).OrderByDescending(x => x.UserMobileDtVideoView).ToList(),
                                NextVideoCount = dtoLastVideo.Count(x => !x.UserMobileDtVideoView.HasValue),
                                WatchedVideoCount = dtoLastVideo.Count(x => x.UserMobileDtVideoView.HasValue)
                            };
                    }
                    else
                    {
                        dataReturn.ResultStatus = ResultStatus.ERROR.ToString();
                        dataReturn.ResultStatusMessage = "user not found";
                        dataReturn.ReturnData = new UserReport();
                    }
                }
                else
                {
                    dataReturn.ResultStatus = ResultStatus.ERROR.ToString();
                    dataReturn.ResultStatusMessage = "session not found";
                    dataReturn.ReturnData = new UserReport();
                }
            }
            catch (Exception e)
            {
                dataReturn.ResultStatus = ResultStatus.ERROR.ToString();
                dataReturn.ResultStatusMessage = e.Message;
                // Unlike the not-found branches, which return an empty UserReport, an exception
                // yields null ReturnData and the exception's message.
                dataReturn.ReturnData = null;
            }

            return dataReturn;
        }
    }

    /// <summary>
    /// Shape of ReturnData: the next video to watch, the watched list, and the counts of each.
    /// </summary>
    public class UserReport
    {
        public LastVideoClubeLG NextVideo { get; set; }
        public IList<LastVideoClubeLG> WatchedVideoList { get; set; }
        public int WatchedVideoCount { get; set; }
        public int NextVideoCount { get; set; }
    }
}
