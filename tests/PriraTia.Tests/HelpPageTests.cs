/*
 * Checks that the help index lists the authenticate route, and that the route's own page shows its
 * heading, the sessionId parameter and a response sample.
 */
using Xunit;

namespace PriraTia.Tests
{
    public class HelpPageTests
    {
        [Fact]
        public void TheHelpListsTheApiAndShowsOneActionWithItsParameterAndSample()
        {
            var site = new Site();
            Assert.Contains("GET api/UserMobile/Authenticate?sessionId={sessionId}", site.Get("Help").Body);

            // In this address, dashes take the place of the route's slashes and an underscore
            // comes before its query parameter.
            var page = site.Get("Help/Api/GET-api-UserMobile-Authenticate_sessionId").Body;
            Assert.Contains("<h1>GET api/UserMobile/Authenticate", page);
            Assert.Contains("<td>sessionId</td>", page);
            Assert.Contains("Binary JSON content", page);
        }
    }
}
