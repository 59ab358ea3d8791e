/*
 * Each test posts form fields as flat name/value pairs through a Site that is already logged in.
 * It then checks both the redirect the screen answers with and what the BOs read back from the
 * database, so a screen that redirects without saving still fails. Names come from
 * DataLayerTests.Unique, which stops rows left by earlier runs on the same database from matching.
 * NewProduct joins the two sides: it posts the product form, then looks the product up by its
 * unique name.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using PriraTia.LorriNix.Business;
using PriraTia.LorriNix.Transfer;
using PriraTia.LorriNix.Transfer.SearchParameter;
using Xunit;

namespace PriraTia.Tests
{
    /// <summary>
    /// Categories, products, videos, quiz questions, sliders and channel permissions through the screens, logged in as the seeded admin.
    /// </summary>
    public class BackOfficeCatalogTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test logs in afresh.
        /// </summary>
        private readonly Site site = new Site().LogIn();

        /// <summary>
        /// Single throws unless exactly one active product comes back for the name search, which is
        /// why callers pass a unique name.
        /// </summary>
        private static Product FindProduct(string name)
        {
            int total;
            return new ProductBO().GetBySearchParameter(new ProductSearchParameter { IsActive = true, Name = name }, out total).Single();
        }

        /// <summary>
        /// Each channel adds one more ProductPermissionList[] pair. For example,
        /// NewProduct("CANAL-A", "CANAL-B") appends "ProductPermissionList[]", "CANAL-A",
        /// "ProductPermissionList[]", "CANAL-B" to the eight base values. Id 0 posts a new product.
        /// </summary>
        private Product NewProduct(params string[] channels)
        {
            string name = DataLayerTests.Unique("Produto ");
            var fields = new[] { "Id", "0", "IsActive", "true", "Name", name, "FatherMenuCategoryId", "0" }
                .Concat(channels.SelectMany(x => new[] { "ProductPermissionList[]", x })).ToArray();
            Assert.Equal("/produtos", site.Post("produto", fields).Location);
            return FindProduct(name);
        }

        [Fact]
        public void ACategoryIsCreatedWithItsPhotoFoundEditedAndRemoved()
        {
            string name = DataLayerTests.Unique("Categoria ");
            byte[] photo = Encoding.ASCII.GetBytes("foto " + name);
            // PostFile sends the photo bytes as contentFile together with the form fields.
            var saved = site.PostFile("categoria", "contentFile", photo, "Id", "0", "IsActive", "true", "Name", name, "Description", "TVs", "FatherMenuCategoryId", "0");
            Assert.Equal("/categorias", saved.Location);

            var list = site.Post("categorias/", "SearchParameter.Name", name).Body;
            // Splitting on angle brackets cuts the page into tags and text runs. Exactly one run
            // must be the photo URL under the menucategory folder.
            string photoUrl = list.Split('<', '>').Single(x => x.StartsWith("https://s3-us-west-2.amazonaws.com/braretia/menucategory/"));
            // Only the URL's path is kept and fetched from the configured S3Url endpoint. The
            // bytes there must equal the bytes that were uploaded.
            var stored = new HttpClient().GetAsync(ConfigurationManager.AppSettings["S3Url"] + new Uri(photoUrl).AbsolutePath).Result;
            Assert.Equal(photo, stored.Content.ReadAsByteArrayAsync().Result);

            int id = new MenuCategoryBO().GetAll().Single(x => x.Name == name).Id;
            // The edit posts the existing URL as PhotoPath and sends no file.
            site.Post("categoria/" + id, "Id", id.ToString(), "IsActive", "true", "Name", name + " editada", "PhotoPath", photoUrl, "FatherMenuCategoryId", "0");
            Assert.Contains(name + " editada", site.Post("categorias/", "SearchParameter.Name", name).Body);

            // Removal is a GET. The check uses "<td>" + name, which also catches the edited name,
            // because the edited name starts with it.
            site.Get("categoria/" + id + "/remover");
            Assert.DoesNotContain("<td>" + name, site.Post("categorias/", "SearchParameter.Name", name).Body);
        }

        [Fact]
        public void AProductKeepsItsChannelPermissions()
        {
            var product = NewProduct("CANAL-A", "CANAL-B");
            // Assert.Equal on sequences also checks order, so permissions come back in the order
            // they were posted.
            Assert.Equal(new[] { "CANAL-A", "CANAL-B" }, new ProductPermissionBO().GetByProductId(product.Id).Select(x => x.ChannelId));

            // Saving again without any ProductPermissionList[] field leaves no permissions, so the
            // form replaces the stored list and does not add to it.
            site.Post("produto/" + product.Id, "Id", product.Id.ToString(), "IsActive", "true", "Name", product.Name, "FatherMenuCategoryId", "0");
            Assert.Empty(new ProductPermissionBO().GetByProductId(product.Id));
        }

        [Fact]
        public void AVideoByYoutubeUrlAndAQuizQuestionWithFourItemsOneRight()
        {
            var product = NewProduct();
            string title = DataLayerTests.Unique("Video ");
            Assert.Equal("/produto/" + product.Id + "/videos", site.Post("produto/" + product.Id + "/video", "Id", "0", "IsActive", "true", "Title", title,
                "Prize", "10", "MinCorrectAnswer", "50", "AudioType", "DUBBED", "VideoSourceType", "YOUTUBE", "YoutubeURL", "https://youtu.be/x1").Location);
            Assert.Contains(title, site.Get("produto/" + product.Id + "/videos").Body);
            var video = new ProductVideoBO().GetByProductId(product.Id).Single();
            // With the YOUTUBE source type, the URL posted as YoutubeURL is what ends up in
            // VideoPath.
            Assert.Equal("https://youtu.be/x1", video.VideoPath);

            var fields = new[] { "Id", "0", "Question", "Qual a resolução?", "Showtime", "00:30", "AnswerType", "SINGLE_CHOICE" }.ToList();
            foreach (var option in new[] { "4K", "HD", "8K", "SD" })
            {
                // i counts the AnswerOption names already added, so the four options get indices 0
                // to 3. Only 4K is marked correct.
                int i = fields.Count(x => x.EndsWith(".AnswerOption"));
                fields.AddRange(new[] { "QuestionItemList[" + i + "].AnswerOption", option, "QuestionItemList[" + i + "].AnswerCorrect", option == "4K" ? "true" : "false" });
            }
            Assert.Equal("/video/" + video.Id + "/quizzes", site.Post("video/" + video.Id + "/quiz", fields.ToArray()).Location);
            Assert.Contains("Qual a resolução?", site.Get("video/" + video.Id + "/quizzes").Body);

            var question = new ProductVideoQuestionBO().GetByProductVideoId(video.Id).Single();
            var items = new ProductVideoQuestionItemBO().GetByProductVideoQuestionId(question.Id);
            Assert.Equal(4, items.Count);
            Assert.Equal("4K", items.Single(x => x.AnswerCorrect).AnswerOption);
        }

        [Fact]
        public void ASliderIsCreatedAndListed()
        {
            // The slider image goes up as contentFile. The list then shows a URL under the slider
            // folder.
            var saved = site.PostFile("slider", "contentFile", Encoding.ASCII.GetBytes("slide"), "Id", "0", "IsActive", "true", "DtBegin", "2026-01-01", "DtEnd", "2030-12-31", "Order", "7");
            Assert.Equal("/sliders", saved.Location);
            Assert.Contains("https://s3-us-west-2.amazonaws.com/braretia/slider/", site.Get("sliders/").Body);
        }

        [Fact]
        public void AChannelIdIsUniqueAndRemovingAPermissionRemovesItsProductPermissions()
        {
            string channel = DataLayerTests.Unique("CANAL-");
            Assert.Equal("/permissoes", site.Post("permissao", "Id", "0", "IsActive", "true", "ChannelId", channel, "Description", "um").Location);
            var refused = site.Post("permissao", "Id", "0", "IsActive", "true", "ChannelId", channel, "Description", "dois");
            // The duplicate ChannelId is refused: the form comes back with 200 instead of a
            // redirect.
            Assert.Equal(HttpStatusCode.OK, refused.Status);
            // Splitting on the cell text gives one more piece than there are matches, hence the
            // minus one. The channel must be listed once.
            Assert.Equal(1, site.Post("permissoes/", "SearchParameter.ChannelId", channel).Body.Split(new[] { "<td>" + channel + "</td>" }, StringSplitOptions.None).Length - 1);

            var product = NewProduct(channel, "CANAL-A");
            var permission = new PermissionBO().GetByChannelId(channel);
            // Removing the permission through the screen makes GetByChannelId return null. It also
            // drops that channel from the product's permissions, leaving only CANAL-A.
            site.Get("permissao/" + permission.Id + "/remover");
            Assert.Null(new PermissionBO().GetByChannelId(channel));
            Assert.Equal(new[] { "CANAL-A" }, new ProductPermissionBO().GetByProductId(product.Id).Select(x => x.ChannelId));
        }
    }
}
