/*
 * Tests the BOs straight against the database, and also holds the helpers that the screen tests
 * reuse. The helpers write rows through the BOs and return what SaveOrUpdate returned, so callers
 * get stored ids. Unique keeps names apart from rows left by earlier runs. The prize tests read a
 * Clube LG balance before and after MakePrize to see whether anything was credited, and whether it
 * was credited only once.
 */
using System;
using System.Linq;
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Mechanism;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using Xunit;

namespace PriraTia.Tests
{
    /// <summary>
    /// The library's rules through its BOs and DAOs, on the PostgreSQL database and the Clube LG stand-in that scripts/test.sh starts.
    /// </summary>
    public class DataLayerTests
    {
        /// <summary>
        /// Guid format "N" is 32 hex digits without dashes; the first ten are kept. For example,
        /// Unique("u") gives "u" followed by ten hex digits.
        /// </summary>
        internal static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        internal static UserMobile NewUserMobile(string participantId)
        {
            // Email and token come from Unique so that each user is distinct. The token expires a
            // day from now, and the channel is always CANAL-A.
            return new UserMobileBO().SaveOrUpdate(new UserMobile
            {
                IsActive = true, Name = "Teste", Email = Unique("u") + "@lojas.example", ChannelId = "CANAL-A",
                ParticipantId = participantId, Token = Unique("t"), DtTokenExpiration = DateTime.Now.AddDays(1), DtLastAccess = DateTime.Now
            });
        }

        private static ProductVideo NewVideo(int productId, int minCorrectAnswer, decimal prize)
        {
            // The minimum and the prize are the threshold MakePrize compares against and the
            // amount it pays.
            return new ProductVideoBO().SaveOrUpdate(new ProductVideo { IsActive = true, ProductId = productId, Title = Unique("v"), MinCorrectAnswer = minCorrectAnswer, Prize = prize });
        }

        internal static ProductVideoQuestion NewQuestion(ProductVideo video, string text = "Qual?")
        {
            return new ProductVideoQuestionBO().SaveOrUpdate(new ProductVideoQuestion { IsActive = true, ProductVideoId = video.Id, Question = text, AnswerType = AnswerType.SINGLE_CHOICE });
        }

        internal static void Answer(UserMobile user, ProductVideoQuestion question, bool right)
        {
            // Writes the answer row directly, copying the video, question id and question text
            // from the question. right picks the item text, certa or errada, and sets
            // AnswerCorrect. The reports show both.
            new ProductQuizUserMobileAnswerBO().SaveOrUpdate(new ProductQuizUserMobileAnswer
            {
                IsActive = true, UserMobileId = user.Id, ProductVideoId = question.ProductVideoId, ProductQuizId = question.Id,
                ProductQuiz = question.Question, ProductQuizItem = right ? "certa" : "errada", AnswerCorrect = right, AnswerType = question.AnswerType
            });
        }

        private static ProductQuizUserMobilePrize View(UserMobile user, ProductVideo video, bool? wasView, int? rating)
        {
            // Writes a prize row with only the view flag and the rating set, for the view and
            // rating tests.
            return new ProductQuizUserMobilePrizeBO().SaveOrUpdate(new ProductQuizUserMobilePrize { IsActive = true, UserMobileId = user.Id, ProductVideoId = video.Id, WasView = wasView, Rating = rating });
        }

        [Fact]
        public void SaveOrUpdateInsertsThenUpdatesAndASoftDeleteKeepsTheRow()
        {
            var bo = new PermissionBO();
            // Saving with no Id inserts the row and returns it with its new Id.
            var permission = bo.SaveOrUpdate(new Permission { IsActive = true, ChannelId = Unique("C"), Description = "primeira" }, 1);
            Assert.True(permission.Id > 0);

            permission.Description = "segunda";
            bo.SaveOrUpdate(permission, 1);
            Assert.Equal("segunda", bo.GetById(permission.Id).Description);
            Assert.Equal(permission.Id, bo.GetByChannelId(permission.ChannelId).Id);

            // Saving with IsActive false keeps the row readable by GetById, but GetByChannelId
            // stops finding it.
            permission.IsActive = false;
            bo.SaveOrUpdate(permission, 1);
            Assert.False(bo.GetById(permission.Id).IsActive);
            Assert.Null(bo.GetByChannelId(permission.ChannelId));
        }

        [Fact]
        public void ASearchReturnsOnePageAndTheFullCount()
        {
            string prefix = Unique("P");
            for (int i = 0; i < 3; i++)
            {
                new PermissionBO().SaveOrUpdate(new Permission { IsActive = true, ChannelId = prefix + i }, 1);
            }

            int total;
            // PageSize 2 without CurrentPage returns the first two rows, and total counts all
            // three matches.
            var page = new PermissionBO().GetBySearchParameter(new PermissionSearchParameter { IsActive = true, ChannelId = prefix, PageSize = 2 }, out total);
            Assert.Equal(3, total);
            Assert.Equal(new[] { prefix + 0, prefix + 1 }, page.Select(x => x.ChannelId));

            // CurrentPage 1 returns the third row, so pages count from 0 at this layer.
            page = new PermissionBO().GetBySearchParameter(new PermissionSearchParameter { IsActive = true, ChannelId = prefix, PageSize = 2, CurrentPage = 1 }, out total);
            Assert.Equal(new[] { prefix + 2 }, page.Select(x => x.ChannelId));
        }

        [Fact]
        public void MakePrizeWinsAboveTheMinimumAndCreditsClubeLGOnce()
        {
            var user = NewUserMobile("1002");
            // Two right answers out of two is 100%, above the minimum of 50. MakePrize then
            // returns true, records 12.5 as won and integrated, and credits 12.5.
            var video = NewVideo(0, 50, 12.5m);
            Answer(user, NewQuestion(video), true);
            Answer(user, NewQuestion(video), true);
            decimal before = ClubeLGManager.Authenticate("sessao-bruno").TotalPrize;

            var bo = new ProductQuizUserMobilePrizeBO();
            Assert.True(bo.MakePrize(user.Id, video.Id));
            var prize = bo.GetByUserMobileIdAndVideoId(user.Id, video.Id);
            Assert.Equal(12.5m, prize.Prize);
            Assert.True(prize.HasWon && prize.WasIntegrated);
            Assert.Equal(2, prize.CorrectAnsweredQuestionCount);
            Assert.Equal(before + 12.5m, ClubeLGManager.Authenticate("sessao-bruno").TotalPrize);

            // A second call must not credit again, so the balance stays at before + 12.5.
            bo.MakePrize(user.Id, video.Id);
            Assert.Equal(before + 12.5m, ClubeLGManager.Authenticate("sessao-bruno").TotalPrize);
        }

        [Fact]
        public void MakePrizeLosesAtOrBelowTheMinimumAndCreditsNothing()
        {
            var user = NewUserMobile("1004");
            // One right answer out of two is 50%, not above 75. So MakePrize returns false, the
            // row is marked as not won, and the balance does not move.
            var video = NewVideo(0, 75, 8m);
            Answer(user, NewQuestion(video), true);
            Answer(user, NewQuestion(video), false);
            decimal before = ClubeLGManager.Authenticate("sessao-davi").TotalPrize;

            Assert.False(new ProductQuizUserMobilePrizeBO().MakePrize(user.Id, video.Id));
            Assert.False(new ProductQuizUserMobilePrizeBO().GetByUserMobileIdAndVideoId(user.Id, video.Id).HasWon);
            Assert.Equal(before, ClubeLGManager.Authenticate("sessao-davi").TotalPrize);
        }

        [Fact]
        public void ViewsAndRatingsGiveTheModulePercentageAndTheRatingAverageAndResetViewClearsThem()
        {
            var product = new ProductBO().SaveOrUpdate(new Product { IsActive = true, Name = Unique("p") });
            var first = NewVideo(product.Id, 50, 1m);
            var second = NewVideo(product.Id, 50, 1m);
            var user = NewUserMobile("1002");
            // The user viewed the first of the product's two videos and not the second, giving
            // 50%. Ratings 4 and 2 on the first video average 3.
            View(user, first, true, 4);
            View(user, second, false, null);
            View(NewUserMobile("1002"), first, null, 2);

            var bo = new ProductQuizUserMobilePrizeBO();
            Assert.Equal(50m, bo.GetModulePercentage(user.Id, product.Id));
            Assert.Equal(3m, bo.GetRatingAvgByVideoId(first.Id));

            // ResetView clears the video's views and ratings. With no ratings left, the average
            // reads 0, not null.
            bo.ResetView(first.Id);
            var reset = bo.GetByUserMobileIdAndVideoId(user.Id, first.Id);
            Assert.Null(reset.WasView);
            Assert.Null(reset.Rating);
            Assert.Equal(0m, bo.GetRatingAvgByVideoId(first.Id));
        }

        [Fact]
        public void WasNotAnsweredYetHoldsUntilTheUserAnswers()
        {
            var user = NewUserMobile("1002");
            var question = NewQuestion(NewVideo(0, 50, 1m));
            var bo = new ProductQuizUserMobileAnswerBO();
            // WasNotAnsweredYet is true before any answer, false once this user answers, and still
            // true for another user, so the check is per user and question.
            Assert.True(bo.WasNotAnsweredYet(user.Id, question.Id));

            Answer(user, question, true);
            Assert.False(bo.WasNotAnsweredYet(user.Id, question.Id));
            Assert.True(bo.WasNotAnsweredYet(NewUserMobile("1002").Id, question.Id));
        }

        [Fact]
        public void UsersAreFoundByTokenAndByEmail()
        {
            var user = NewUserMobile("1002");
            Assert.Equal(user.Id, new UserMobileBO().GetUserByToken(user.Token).Id);
            // An unknown token gives null instead of throwing, as does an unknown email for UserBO
            // below.
            Assert.Null(new UserMobileBO().GetUserByToken("no-such-token"));
            Assert.Equal(user.Id, new UserMobileBO().GetUserByEmail(user.Email).Id);

            var admin = new UserBO().GetUserByEmail("protected.user@backoffice.example");
            Assert.Equal(ProfileType.ADMINISTRATOR, admin.ProfileType);
            // The seeded admin's password is stored as the SecurityManager MD5 hash, the same form
            // the login compares against.
            Assert.Equal(SecurityManager.CalculateMD5Hash("Admin@123"), admin.Password);
            Assert.Null(new UserBO().GetUserByEmail("nobody@backoffice.example"));
        }
    }
}
