/*
 * Calls the Clube LG service over HTTP. Authenticate fetches a session's participant data as JSON.
 * EarnPoint posts points for a video and then records them locally on the user and the prize.
 * Every request uses a fresh UTF-8 WebClient and a URL built from the ClubeLGUrl appSetting.
 */
using System;
using System.Configuration;
using System.Net;
using System.Text;

using Newtonsoft.Json;

using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Transfer;

namespace PriraTia.LorriNix.Mechanism
{
    /// <summary>
    /// Talks to the Clube LG loyalty service, whose base URL is the appSetting "ClubeLGUrl"
    /// </summary>
    public class ClubeLGManager
    {
        public static ClubeLGAuthentication Authenticate(string sessionId)
        {
            try
            {
                using (WebClient client = NewClient())
                {
                    // The session id is escaped as a single path segment, so a slash inside it
                    // cannot add segments. A null id throws before any request is made.
                    string json = client.DownloadString(Url("sessions/" + Uri.EscapeDataString(sessionId)));
                    return JsonConvert.DeserializeObject<ClubeLGAuthentication>(json);
                }
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                // Only a 404 means "no such session" and yields null. Any other failure, including
                // one with no HTTP response at all, is rethrown with its stack kept.
                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw;
            }
        }

        public static void EarnPoint(UserMobile userMobile, ProductVideo video, ProductQuizUserMobilePrize prize)
        {
            using (WebClient client = NewClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.UploadString(Url("points"), JsonConvert.SerializeObject(new { userMobile.ParticipantId, Points = video.Prize, Description = video.Title }));
            }

            // The remote POST comes first, so if it throws, neither the user nor the prize
            // changes. For example, a TotalPrize of 40 and a video Prize of 10 give 50.
            userMobile.TotalPrize += video.Prize;
            new UserMobileBO().SaveOrUpdate(userMobile, 1);

            prize.WasIntegrated = true;
            prize.HasWon = true;
            new ProductQuizUserMobilePrizeBO().SaveOrUpdate(prize, 1);
        }

        private static WebClient NewClient()
        {
            return new WebClient { Encoding = Encoding.UTF8 };
        }

        private static string Url(string path)
        {
            // Trailing slashes on the setting are dropped before joining, so a base ending in
            // "api/" or in "api" both give "api/points". A missing setting throws
            // NullReferenceException.
            return ConfigurationManager.AppSettings["ClubeLGUrl"].TrimEnd('/') + "/" + path;
        }
    }
}
