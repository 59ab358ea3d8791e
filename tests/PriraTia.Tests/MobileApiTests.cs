/*
 * Exercises the mobile API end to end through Site.Api. Authenticating with a session id returns a
 * token, and every later call sends that token. Each test checks the JSON envelope (ResultStatus,
 * ResultStatusMessage, ReturnData) and, where needed, reads the stored rows back directly through
 * the business objects. A catalog of one category, two products on different channels and two
 * videos is built once and shared. Tests that need their own state make fresh videos and
 * questions. Answers, watches, ratings and tracking events are posted as JSON bodies.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Enumerator;
using PriraTia.LorriNix.Transfer;
using Xunit;

namespace PriraTia.Tests
{
    /// <summary>
    /// The mobile API over HTTP with the Clube LG stand-in (sessions of stubs/clubelg-participants.json:
    /// ana and eva on CANAL-A, carla and fabio on CANAL-B), on a catalog the test makes.
    /// </summary>
    public class MobileApiTests
    {
        /// <summary>
        /// The catalog is static and lazy because xUnit makes a new instance of this class for each
        /// test. It is built on first use and then shared by every test that reads catalog.Value.
        /// </summary>
        private static readonly Lazy<Catalog> catalog = new Lazy<Catalog>(() => new Catalog());
        /// <summary>
        /// Each test instance gets its own Site, so cookies do not carry over from one test to the
        /// next.
        /// </summary>
        private readonly Site site = new Site();

        /// <summary>
        /// Its fields are filled in the order they are declared, so Category exists before the
        /// constructor puts products under it.
        /// </summary>
        private class Catalog
        {
            public readonly MenuCategory Category = new MenuCategoryBO().SaveOrUpdate(new MenuCategory { IsActive = true, Name = "Categoria API" });
            public readonly Product ProductA, ProductB;
            public readonly ProductVideo First, Second;

            public Catalog()
            {
                // Both products sit in the same category, so only the channel decides which user
                // sees which one; only ProductA is featured.
                ProductA = NewProduct(Category.Id, true, "CANAL-A");
                ProductB = NewProduct(Category.Id, false, "CANAL-B");
                // Both videos belong to ProductA with a 50 minimum. Only First gets questions,
                // each with one right item and one wrong item.
                First = NewVideo(ProductA.Id, 1, 50);
                Second = NewVideo(ProductA.Id, 2, 50);
                NewQuestion(First, AnswerType.SINGLE_CHOICE);
                NewQuestion(First, AnswerType.MULTIPLE_CHOICE);
            }
        }

        /// <summary>
        /// Every product gets exactly one permission, and that permission ties it to a single
        /// channel.
        /// </summary>
        private static Product NewProduct(int categoryId, bool featured, string channel)
        {
            var product = new ProductBO().SaveOrUpdate(new Product { IsActive = true, Name = "Produto " + Guid.NewGuid(), FatherMenuCategoryId = categoryId, IsFeatured = featured });
            new ProductPermissionBO().SaveOrUpdate(new ProductPermission { IsActive = true, ProductId = product.Id, ChannelId = channel }, 1);
            return product;
        }

        private static ProductVideo NewVideo(int productId, int order, int minCorrectAnswer)
        {
            return new ProductVideoBO().SaveOrUpdate(new ProductVideo { IsActive = true, ProductId = productId, Title = "Video " + order, Order = order, MinCorrectAnswer = minCorrectAnswer, Prize = 10m });
        }

        /// <summary>A question with a right item and a wrong one (none for a TEXT question).</summary>
        private static ProductVideoQuestion NewQuestion(ProductVideo video, AnswerType answerType)
        {
            var question = new ProductVideoQuestionBO().SaveOrUpdate(new ProductVideoQuestion { IsActive = true, ProductVideoId = video.Id, Question = "Pergunta", AnswerType = answerType });
            // A TEXT question is answered in free text, so it gets no items.
            if (answerType != AnswerType.TEXT)
            {
                foreach (bool right in new[] { true, false })
                {
                    new ProductVideoQuestionItemBO().SaveOrUpdate(new ProductVideoQuestionItem { IsActive = true, ProductVideoQuestionId = question.Id, AnswerOption = right ? "certa" : "errada", AnswerCorrect = right });
                }
            }
            return question;
        }

        /// <summary>
        /// Single throws unless exactly one item matches, which holds because NewQuestion makes one
        /// right item and one wrong item.
        /// </summary>
        private static int Item(ProductVideoQuestion question, bool right)
        {
            return new ProductVideoQuestionItemBO().GetByProductVideoQuestionId(question.Id).Single(x => x.AnswerCorrect == right).Id;
        }

        private JObject Authenticate(string sessionId)
        {
            // A null token sends no header, because authentication itself runs without a token.
            return site.Api("usermobile/authenticate?sessionId=" + sessionId, null);
        }

        private string Token(string sessionId)
        {
            return (string)Authenticate(sessionId)["ReturnData"]["Token"];
        }

        private static int[] Ids(JToken list)
        {
            return list.Select(x => (int)x["Id"]).ToArray();
        }

        [Fact]
        public void AKnownSessionGetsATokenAndAnUnknownOneOrNoTokenGetsAnError()
        {
            // A known session gets SUCCESS and user data, and the token it returns is accepted by
            // another endpoint.
            var known = Authenticate("sessao-ana");
            Assert.Equal("SUCCESS", (string)known["ResultStatus"]);
            Assert.Equal("ana.souza@lojas.example", (string)known["ReturnData"]["Email"]);
            Assert.Equal("SUCCESS", (string)site.Api("usermobile/getTotalPrize", (string)known["ReturnData"]["Token"])["ResultStatus"]);

            var unknown = Authenticate("sessao-nenhuma");
            Assert.Equal("ERROR", (string)unknown["ResultStatus"]);
            Assert.Equal("The user was not found in lg database", (string)unknown["ResultStatusMessage"]);
            // Both a missing token and an unknown token give ERROR.
            Assert.Equal("ERROR", (string)site.Api("slider/get", null)["ResultStatus"]);
            Assert.Equal("ERROR", (string)site.Api("slider/get", "no-such-token")["ResultStatus"]);
        }

        [Fact]
        public void CategoriesAndProductsFollowTheUsersChannel()
        {
            var data = catalog.Value;
            string ana = Token("sessao-ana");
            int father = 0;
            // The lambda reassigns father, so D1 is made at the root, D2 under D1 and D3 under D2.
            // ToArray runs the lambda at once, so father holds D3's id afterwards.
            var levels = new[] { "D1", "D2", "D3" }.Select(name => father = new MenuCategoryBO().SaveOrUpdate(new MenuCategory { IsActive = true, Name = name, FatherMenuCategoryId = father }).Id).ToArray();
            // Giving the deepest level a product on the user's channel is what the test relies on
            // for all three levels to show up in the tree.
            NewProduct(father, false, "CANAL-A");
            var tree = Ids(site.Api("menucategory/getMenuTree", ana)["ReturnData"]);
            Assert.Contains(data.Category.Id, tree);
            // All three levels must be among the ids at the top of the returned list.
            Assert.Empty(levels.Except(tree));
            var featured = site.Api("menucategory/featuredList", ana)["ReturnData"].Single(x => (int)x["MenuCategory"]["Id"] == data.Category.Id);
            // ProductB shares the category but is on the other channel, so the count for this user
            // is 1.
            Assert.Equal(1, (int)featured["ProductCount"]);

            // The same category lists ProductA for a user on one channel and ProductB for a user
            // on the other.
            Assert.Equal(new[] { data.ProductA.Id }, Ids(site.Api("product/list?menuCategoryId=" + data.Category.Id, ana)["ReturnData"]["ProductList"]));
            Assert.Equal(new[] { data.ProductB.Id }, Ids(site.Api("product/list?menuCategoryId=" + data.Category.Id, Token("sessao-carla"))["ReturnData"]["ProductList"]));
            var featuredProducts = Ids(site.Api("product/featuredList", ana)["ReturnData"]);
            Assert.Contains(data.ProductA.Id, featuredProducts);
            Assert.DoesNotContain(data.ProductB.Id, featuredProducts);
        }

        [Fact]
        public void TheProductDetailTheQuestionsOfAVideoAndTheNextVideo()
        {
            var data = catalog.Value;
            string eva = Token("sessao-eva");
            var questions = site.Api("quiz/getByVideoId?videoId=" + data.First.Id, eva)["ReturnData"];
            // First has two questions, and each lists its two items.
            Assert.Equal(2, questions.Count());
            Assert.Equal(2, questions[0]["QuestionItemList"].Count());

            // Once First is watched, the next video after it is Second, the video with order 2.
            site.Api("quizvideo/Watched", eva, new { VideoId = data.First.Id });
            Assert.Equal(data.Second.Id, (int)site.Api("quiz/getNextVideoByCurrentVideoId?videoId=" + data.First.Id, eva)["ReturnData"]["Id"]);

            var detail = site.Api("product/detail?productId=" + data.ProductA.Id, eva)["ReturnData"];
            // One of ProductA's two videos has been watched, which gives 50.
            Assert.Equal(50, (int)detail["LoggedUserCompletionPercentage"]);
            var videos = detail["Product"]["ProductVideoList"];
            Assert.Equal(new[] { data.First.Id, data.Second.Id }, Ids(videos));
            // Videos come in their Order, and only First is marked as viewed and carries
            // questions.
            Assert.True((bool)videos[0]["WasViewed"]);
            Assert.Equal(2, videos[0]["ProductVideoQuestionList"].Count());
        }

        [Fact]
        public void AnswersSentAtOnceAllSucceedAWinningSetCreditsClubeLGOnceAndALosingOneNothing()
        {
            // This video has product id 0 and is made fresh, so no earlier answers to it exist. It
            // has two questions with a minimum of 50 and a prize of 10.
            var video = NewVideo(0, 3, 50);
            var first = NewQuestion(video, AnswerType.SINGLE_CHOICE);
            var second = NewQuestion(video, AnswerType.MULTIPLE_CHOICE);
            var users = new[] { "sessao-ana", "sessao-carla", "sessao-bruno", "sessao-davi" }.Select(x => Authenticate(x)["ReturnData"]).ToArray();
            var ana = users[0];
            var carla = users[1];

            var answered = new JObject[users.Length];
            // Four users answer the same question at the same moment, and every answer must
            // succeed.
            Parallel.For(0, users.Length, i => answered[i] = site.Api("quiz/answer", (string)users[i]["Token"], new { AnswerId = Item(first, true) }));
            Assert.All(answered, x => Assert.Equal("returned successfully", (string)x["ResultStatusMessage"]));
            Assert.True((bool)answered[0]["ReturnData"]["AnswerCorrect"]);
            site.Api("quiz/answer", (string)ana["Token"], new { AnswerId = Item(second, true) });
            // A second answer to a question already answered is refused. Because of that, the
            // wrong item cannot undo the winning set or credit the prize again.
            var repeated = site.Api("quiz/answer", (string)ana["Token"], new { AnswerId = Item(second, false) });
            Assert.Equal("Answer already answered", (string)repeated["ResultStatusMessage"]);
            // Both questions are right, so the video's prize of 10 is added once. The total is
            // checked both from getTotalPrize and from a fresh authentication.
            Assert.Equal((decimal)ana["TotalPrize"] + 10m, (decimal)site.Api("usermobile/getTotalPrize", (string)ana["Token"])["ReturnData"]);
            Assert.Equal((decimal)ana["TotalPrize"] + 10m, (decimal)Authenticate("sessao-ana")["ReturnData"]["TotalPrize"]);
            Assert.Equal(10m, new ProductQuizUserMobilePrizeBO().GetByUserMobileIdAndVideoId((int)ana["Id"], video.Id).Prize);

            // After her answer to the first question was right, this user answers the second one
            // wrong. That leaves one right of two, and her total stays the same.
            Assert.False((bool)site.Api("quiz/answer", (string)carla["Token"], new { AnswerId = Item(second, false) })["ReturnData"]["AnswerCorrect"]);
            Assert.Equal((decimal)carla["TotalPrize"], (decimal)Authenticate("sessao-carla")["ReturnData"]["TotalPrize"]);
        }

        [Fact]
        public void AnOpenAnswerIsStoredAndDoesNotTurnAWrongAnswerIntoAPrize()
        {
            var video = NewVideo(0, 4, 50);
            var graded = NewQuestion(video, AnswerType.SINGLE_CHOICE);
            var question = NewQuestion(video, AnswerType.TEXT);
            var fabio = Authenticate("sessao-fabio")["ReturnData"];
            // The graded question is answered wrong before the open answer is sent.
            site.Api("quiz/answer", (string)fabio["Token"], new { AnswerId = Item(graded, false) });
            var answer = site.Api("quiz/openAnswer", (string)fabio["Token"], new { QuestionId = question.Id, OpenAnswer = "Resposta livre" });
            Assert.Equal("SUCCESS", (string)answer["ResultStatus"]);
            // The free text is stored in ProductQuizItem of the answer row.
            Assert.Equal("Resposta livre", new ProductQuizUserMobileAnswerBO().GetByQuestionId(question.Id).Single().ProductQuizItem);
            // The open answer is not graded, so the prize row for this video stays at 0.
            Assert.Equal(0m, new ProductQuizUserMobilePrizeBO().GetByUserMobileIdAndVideoId((int)fabio["Id"], video.Id).Prize);
        }

        [Fact]
        public void WatchingTwiceGivesASecondChanceAndRatingAndTrackingAreStored()
        {
            var video = NewVideo(0, 5, 50);
            var fabio = Authenticate("sessao-fabio")["ReturnData"];
            string token = (string)fabio["Token"];
            var bo = new ProductQuizUserMobilePrizeBO();

            // A first watch of the video marks a second chance; a second watch sets WasViewSecond
            // and raises AttemptCount to 2.
            site.Api("quizvideo/Watched", token, new { VideoId = video.Id });
            Assert.True(bo.GetByUserMobileIdAndVideoId((int)fabio["Id"], video.Id).HasSecondChance);
            site.Api("quizvideo/Watched", token, new { VideoId = video.Id });
            var watched = bo.GetByUserMobileIdAndVideoId((int)fabio["Id"], video.Id);
            Assert.True(watched.WasViewSecond == true && watched.AttemptCount == 2);

            // The call returns the rating it stored, and with a single rating of 5 the average is
            // 5.
            Assert.Equal(5, (int)site.Api("quizvideo/Rating", token, new { VideoId = video.Id, RatingValue = 5 })["ReturnData"]);
            Assert.Equal(5m, bo.GetRatingAvgByVideoId(video.Id));

            var track = site.Api("quizUserMobileTracking/track", token, new { EventType = TrackingEventType.PLAY, QuizId = 1, QuestionId = 1 });
            Assert.Equal("SUCCESS", (string)track["ResultStatus"]);

            // a video rated but not watched does not count as watched
            var user = DataLayerTests.NewUserMobile("9");
            // A new user with a new product of two videos rates the first video and watches the
            // second one.
            var product = NewProduct(0, false, "CANAL-A");
            site.Api("quizvideo/Rating", user.Token, new { VideoId = NewVideo(product.Id, 1, 50).Id, RatingValue = 3 });
            site.Api("quizvideo/Watched", user.Token, new { VideoId = NewVideo(product.Id, 2, 50).Id });
            // Only the watch counts, so WatchedCount is 1 and the product is 50 percent complete
            // (one of its two videos).
            Assert.Equal(1, new UserMobileBO().GetById(user.Id).WatchedCount);
            Assert.Equal(50, (int)site.Api("product/detail?productId=" + product.Id, user.Token)["ReturnData"]["LoggedUserCompletionPercentage"]);
            // Overall completion is one video out of all active videos, truncated to an int; with
            // 40 active videos that would be 100 / 40 = 2.5, so 2.
            Assert.Equal((int)(100m / new ProductVideoBO().GetAllActive().Count), (int)site.Api("usermobile/getCompletionPercentage", user.Token)["ReturnData"]);
        }

        [Fact]
        public void OnlySlidersInsideTheirDatesAreGiven()
        {
            // One slider runs from yesterday to tomorrow; the other ended two days ago.
            var current = new SliderBO().SaveOrUpdate(new Slider { IsActive = true, DtBegin = DateTime.Now.AddDays(-1), DtEnd = DateTime.Now.AddDays(1) });
            var past = new SliderBO().SaveOrUpdate(new Slider { IsActive = true, DtBegin = DateTime.Now.AddDays(-9), DtEnd = DateTime.Now.AddDays(-2) });
            var ids = Ids(site.Api("slider/get", Token("sessao-fabio"))["ReturnData"]);
            Assert.Contains(current.Id, ids);
            Assert.DoesNotContain(past.Id, ids);
        }

        [Fact]
        public void TheCampusLGReportGivesTheWatchedVideosAndTheNextOne()
        {
            var data = catalog.Value;
            // Only First is watched for this session, so Second must be missing from the report.
            site.Api("quizvideo/Watched", Token("sessao-eva"), new { VideoId = data.First.Id });

            // The report is looked up by session id alone, with no token; an unknown session gives
            // ERROR.
            var report = site.Api("campusLG/userreport?sessionId=sessao-eva", null)["ReturnData"];
            var watched = report["WatchedVideoList"].Select(x => (int)x["VideoId"]).ToList();
            Assert.Contains(data.First.Id, watched);
            Assert.DoesNotContain(data.Second.Id, watched);
            Assert.NotNull(report["NextVideo"]["VideoId"]);
            Assert.StartsWith("https://", (string)report["NextVideo"]["VideoUrlFormatted"]);
            Assert.Equal("ERROR", (string)site.Api("campusLG/userreport?sessionId=sessao-nenhuma", null)["ResultStatus"]);
        }
    }
}
