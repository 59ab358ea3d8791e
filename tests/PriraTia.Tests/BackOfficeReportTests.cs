/*
 * Builds the fixture in the constructor, which xUnit runs once for every test. Each test therefore
 * starts from two new mobile users, a category, a product and a video, two questions, four answers
 * and one prize row per user, all written through the BOs. The screens are read back as HTML or
 * CSV text, and Count tallies how often a piece of text appears. The paging cases add rows until a
 * second page has to exist.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Transfer;
using Xunit;

namespace PriraTia.Tests
{
    /// <summary>
    /// Admin users, mobile users, answer reports and their CSV exports through the screens, logged in as the seeded admin,
    /// on answers the test makes: user A answers both questions of a video right and wins (its prize was 7.50 then), user B gets one wrong.
    /// </summary>
    public class BackOfficeReportTests
    {
        private readonly Site site = new Site().LogIn();
        private readonly UserMobile userA = DataLayerTests.NewUserMobile("9"), userB = DataLayerTests.NewUserMobile("9");
        private readonly MenuCategory category = new MenuCategoryBO().SaveOrUpdate(new MenuCategory { IsActive = true, Name = "Categoria relatorio" });
        private readonly ProductVideo video;
        private readonly ProductVideoQuestion first, second;

        /// <summary>
        /// The video needs 75 and pays 10. The prize rows, however, are written directly with 7.50
        /// for A and 0 for B, so the goal report's amount comes from these rows, not from the
        /// video.
        /// </summary>
        public BackOfficeReportTests()
        {
            var product = new ProductBO().SaveOrUpdate(new Product { IsActive = true, Name = "Produto relatorio", FatherMenuCategoryId = category.Id });
            video = new ProductVideoBO().SaveOrUpdate(new ProductVideo { IsActive = true, ProductId = product.Id, Title = "Video relatorio", MinCorrectAnswer = 75, Prize = 10m });
            first = DataLayerTests.NewQuestion(video, "Primeira pergunta");
            second = DataLayerTests.NewQuestion(video, "Segunda pergunta");
            DataLayerTests.Answer(userA, first, true);
            DataLayerTests.Answer(userA, second, true);
            DataLayerTests.Answer(userB, first, true);
            DataLayerTests.Answer(userB, second, false);
            foreach (var user in new[] { userA, userB })
            {
                new ProductQuizUserMobilePrizeBO().SaveOrUpdate(new ProductQuizUserMobilePrize { IsActive = true, UserMobileId = user.Id, ProductVideoId = video.Id, HasWon = user == userA, Prize = user == userA ? 7.5m : 0m });
            }
        }

        /// <summary>
        /// Regex.Escape makes the part match literally, so dots in emails count only as dots.
        /// Matches do not overlap.
        /// </summary>
        private static int Count(string text, string part)
        {
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }

        /// <summary>
        /// Nine new users answer right. With the fixture's two answers, that makes eleven answers
        /// on the question, one more than fits the first page in the paging asserts.
        /// </summary>
        private static void NineMoreAnswer(ProductVideoQuestion question)
        {
            for (int i = 0; i < 9; i++)
            {
                DataLayerTests.Answer(DataLayerTests.NewUserMobile("9"), question, true);
            }
        }

        [Fact]
        public void AdminUsersAreCreatedCheckedEditedAndRemovedButNotTheProtectedOne()
        {
            // A random address keeps the email unique from run to run.
            string email = "a" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@backoffice.example";
            Assert.Equal("/admins", site.Post("admin/", "Id", "0", "Name", "Maria", "Email", email, "Password", "Senha1", "ProfileType", "MANAGER").Location);
            Assert.Contains("Email já existente", site.Post("admin/", "Id", "0", "Name", "Outra", "Email", email, "Password", "x", "ProfileType", "MANAGER").Body);
            // An empty password is refused when creating an admin.
            Assert.Contains("O campo 'Senha' deve ser preenchido", site.Post("admin/", "Id", "0", "Name", "Sem", "Email", "x" + email, "Password", "", "ProfileType", "MANAGER").Body);

            var user = new UserBO().GetUserByEmail(email);
            // On an edit, an empty password keeps Senha1, as the later login under the new email
            // shows.
            site.Post("admin/" + user.Id, "Id", user.Id.ToString(), "Name", "Maria Editada", "Email", "b" + email, "Password", "", "ProfileType", "MANAGER");
            Assert.Contains("Maria Editada", site.Post("admins/", "SearchParameter.Name", "Maria Editada").Body);
            // A new Site has no session. A good login there redirects to /.
            Assert.Equal("/", new Site().Post("entrar/", "email", "b" + email, "password", "Senha1").Location);
            // Moving an admin onto the seeded admin's email is refused as a duplicate.
            Assert.Contains("Email já existente", site.Post("admin/" + user.Id, "Id", user.Id.ToString(), "Name", "Maria", "Email", "protected.user@backoffice.example", "Password", "", "ProfileType", "MANAGER").Body);

            site.Get("admin/remover/" + user.Id);
            // Removal is soft: the row stays and IsActive turns false.
            Assert.False(new UserBO().GetUserById(user.Id).IsActive);
            // Removing id 1 is refused with a message, and that user stays active.
            site.Get("admin/remover/1");
            Assert.Contains("Este usuário não pode ser removido", site.Get("admins/").Body);
            Assert.True(new UserBO().GetUserById(1).IsActive);
        }

        [Fact]
        public void MobileUsersAreListedPageByPageAndExportedAsSearchedAndRemoved()
        {
            string name = DataLayerTests.Unique("Busca ");
            // Eleven users sharing one searched name fill two pages.
            for (int i = 0; i < 11; i++)
            {
                var user = DataLayerTests.NewUserMobile("9");
                user.Name = name;
                new UserMobileBO().SaveOrUpdate(user);
            }
            Assert.Contains("Página 1 de 2", site.Post("usuarios/", "SearchParameter.Name", name).Body);
            // The GET for page 2 keeps the posted name search on the same Site, so only the
            // eleventh named user is there.
            Assert.Equal(1, Count(site.Get("usuarios/?page=2").Body, "<td>" + name + "</td>"));
            var csv = site.Get("usuarios/exportar");
            Assert.Equal("text/csv", csv.ContentType);
            Assert.StartsWith("Nome; Email; Id. Rede; Rede; Id. Canal; Pontuacao;", csv.Body);
            Assert.Equal(11, Count(csv.Body, name + "; "));
            // The export follows the last search: all eleven named users and not user A.
            Assert.Equal(0, Count(csv.Body, userA.Email));

            Assert.Contains(userA.Email, site.Post("usuarios/", "SearchParameter.Email", userA.Email).Body);

            site.Get("usuario/" + userA.Id + "/remover");
            Assert.DoesNotContain("<td>" + userA.Email + "</td>", site.Post("usuarios/", "SearchParameter.Email", userA.Email).Body);
        }

        [Fact]
        public void AUsersAnswers()
        {
            // User B's report shows the question text and the recorded item, errada for the wrong
            // answer.
            var page = site.Get("usuario/" + userB.Id + "/relatorio").Body;
            Assert.Contains("<td>Primeira pergunta</td>", page);
            Assert.Contains("<td>errada</td>", page);
        }

        [Fact]
        public void AQuestionsAnswersPageByPageAndTheirExport()
        {
            NineMoreAnswer(second);
            var page = site.Get("ProductVideoQuestionReport/List?questionId=" + second.Id).Body;
            Assert.Contains(userB.Email, page);
            // The pager's page-2 link is taken from its href. It must carry questionId as well as
            // page=2, and following it reaches user A's row.
            string next = Regex.Match(page, @"href=""(\?[^""]*)"">2<").Groups[1].Value;
            Assert.Equal("?questionId=" + second.Id + "&page=2", next);
            Assert.Contains(userA.Email, site.Get("ProductVideoQuestionReport/List" + next).Body);
            // Right after that list, the export covers only the second question: eleven rows, with
            // the wrong one shown as errada; False, and none for the first question.
            var csv = site.Get("ProductVideoQuestionReport/Export").Body;
            Assert.Equal(11, Count(csv, "; Segunda pergunta; "));
            Assert.Equal(1, Count(csv, userB.Email + "; Produto relatorio; Video relatorio; Segunda pergunta; errada; False"));
            Assert.Equal(0, Count(csv, "Primeira pergunta"));
        }

        [Fact]
        public void AVideosAnswersPageByPageAndTheirExport()
        {
            NineMoreAnswer(second);
            // Thirteen answers on the video, four from the fixture and nine added, spill onto page
            // 2. Both of user A's rows are there.
            var page = site.Get("video/" + video.Id + "/relatorio?page=2").Body;
            Assert.Equal(2, Count(page, "<td>" + userA.Email + "</td>"));
            var csv = site.Get("ProductVideoReport/Export").Body;
            Assert.Equal(13, Count(csv, "; Video relatorio; "));
            Assert.Equal(2, Count(csv, userA.Email));
            Assert.Equal(2, Count(csv, userB.Email));

            // Posting a search for video 0 changes what the next export covers, leaving no rows
            // for this video.
            site.Post("video/0/relatorio", "SearchParameter.IsActive", "true");
            Assert.Equal(0, Count(site.Get("ProductVideoReport/Export").Body, "; Video relatorio; "));
        }

        [Fact]
        public void AllAnswersAndTheirExport()
        {
            Assert.Contains("<th>Pergunta</th>", site.Get("respostas/relatorio").Body);
            var csv = site.Get("ProductVideoAnswerReport/Export").Body;
            // This export shows the correct flag as Nao, where the question export writes False.
            Assert.Equal(1, Count(csv, userB.Email + "; Produto relatorio; Video relatorio; Segunda pergunta; errada; Nao;"));
        }

        [Fact]
        public void TheGoalReportCountsWinsLossesAndPrizes()
        {
            var page = site.Post("relatorio", "SearchParameter.VideoId", video.Id.ToString()).Body;
            // The row shows 2, 1, 1 and 7.50. The amount is the 7.50 in the prize rows, not the
            // video's 10.
            Assert.Contains("<tr><td>2</td><td>1</td><td>1</td><td>7.50</td></tr>", page);

            // Ten more prize rows for user A on new videos push the report onto a second page.
            for (int i = 0; i < 10; i++)
            {
                var other = new ProductVideoBO().SaveOrUpdate(new ProductVideo { IsActive = true, Title = "Outro video" });
                new ProductQuizUserMobilePrizeBO().SaveOrUpdate(new ProductQuizUserMobilePrize { IsActive = true, UserMobileId = userA.Id, ProductVideoId = other.Id });
            }
            Assert.Contains("Página 2 de", site.Get("relatorio?page=2").Body);
        }

        [Fact]
        public void TheUserReportOfACategoryCountsRightAndWrongAnswersAndSaysWonWhenMakePrizePays()
        {
            // At a minimum of 50, A's two of two (100%) is above it and says Sim. B's one of two
            // (50%) is not above it and says Não. Whitespace is stripped so that a row's cells can
            // be matched as one string.
            video.MinCorrectAnswer = 50;
            new ProductVideoBO().SaveOrUpdate(video);
            var page = Regex.Replace(site.Get("relatorio/" + category.Id + "/respostas").Body, @"\s+", "");
            Assert.Contains("<td>" + userA.Email + "</td><td>Videorelatorio</td><td>2</td><td>0</td><td>Sim</td>", page);
            Assert.Contains("<td>" + userB.Email + "</td><td>Videorelatorio</td><td>1</td><td>1</td><td>Não</td>", page);

            // A's 2 right answers are 67% of the video's 3 graded questions: not above 75
            DataLayerTests.NewQuestion(video, "Terceira pergunta");
            video.MinCorrectAnswer = 75;
            new ProductVideoBO().SaveOrUpdate(video);
            page = Regex.Replace(site.Get("relatorio/" + category.Id + "/respostas").Body, @"\s+", "");
            Assert.Contains("<td>" + userA.Email + "</td><td>Videorelatorio</td><td>2</td><td>0</td><td>Não</td>", page);

            // Nine more answering users make eleven rows in the category report, so it needs two
            // pages.
            NineMoreAnswer(second);
            Assert.Contains("Página 2 de 2", site.Get("relatorio/" + category.Id + "/respostas?page=2").Body);
        }

        [Fact]
        public void OneUsersAnswersToOneVideo()
        {
            // The detail page lists only user B's two answers to this video.
            var page = site.Get("relatorio/" + userB.Id + "/detalhe/" + video.Id).Body;
            Assert.Equal(2, Count(page, "<td>" + userB.Email + "</td>"));
            Assert.Equal(0, Count(page, userA.Email));

            // Nine more questions answered by B give eleven rows and a second page.
            for (int i = 0; i < 9; i++)
            {
                DataLayerTests.Answer(userB, DataLayerTests.NewQuestion(video), true);
            }
            Assert.Contains("Página 2 de 2", site.Get("relatorio/" + userB.Id + "/detalhe/" + video.Id + "?page=2").Body);
        }
    }
}
