/*
 * Drives the login screens over HTTP through Site. The seeded admin logs in and out, and a wrong
 * password stays on the form. Each guarded path sends a visitor without a session to /entrar, for
 * GET and POST alike. robots.txt is served as plain text. Each test makes its own Site, so a login
 * in one test does not carry into another.
 */
using System.Net;
using Xunit;

namespace PriraTia.Tests
{
    public class AccountTests
    {
        [Fact]
        public void TheSeededAdminLogsInSeesTheHomePageAndLogsOut()
        {
            var site = new Site();
            var login = site.Post("entrar/", "email", "protected.user@backoffice.example", "password", "Admin@123");
            // A good login answers 302 Found, the redirect to the home page. The same Site then
            // sees the greeting.
            Assert.Equal(HttpStatusCode.Found, login.Status);
            Assert.Contains("Olá, Administrador", site.Get("").Body);

            // After logout, both the logout and the home page redirect to /entrar, so the
            // abandoned session no longer counts as logged in.
            Assert.Equal("/entrar", site.Get("sair/").Location);
            Assert.Equal("/entrar", site.Get("").Location);
        }

        [Fact]
        public void AWrongPasswordStaysOnTheLoginWithItsMessage()
        {
            var page = new Site().Post("entrar/", "email", "protected.user@backoffice.example", "password", "errada");
            // A failed login renders the view with 200 and does not redirect, since the POST
            // action returns View().
            Assert.Equal(HttpStatusCode.OK, page.Status);
            Assert.Contains("Email ou senha inválidos", page.Body);
        }

        [Fact]
        public void APageBehindTheFilterSendsAVisitorWithoutSessionToTheLogin()
        {
            var site = new Site();
            Assert.Equal("/entrar", site.Get("admins/").Location);
            foreach (var path in new[] { "admin/remover/1", "usuario/1/remover", "categoria/1/remover", "produto/1/remover", "produto/1/video/1/remover", "video/1/quiz/1/remover", "slider/1/remover", "permissao/1/remover" })
            {
                Assert.Equal("/entrar", site.Get(path).Location);
                Assert.Equal("/entrar", site.Post(path).Location);
            }
            // After those redirects, the login page shows the message asking to log in again.
            Assert.Contains("Favor realizar login novamente", site.Get("entrar/").Body);
        }

        [Fact]
        public void RobotsTxtIsPlainText()
        {
            var page = new Site().Get("robots.txt");
            Assert.Equal("text/plain", page.ContentType);
            Assert.Contains("Disallow: /", page.Body);
        }
    }
}
