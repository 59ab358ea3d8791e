using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// The tests share one running app and database, whose TransactionScopes are serializable: PostgreSQL refuses
// one of two overlapping ones (40001), so the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PriraTia.Tests
{
    /// <summary>
    /// A visitor of the running web app (the "VelnoVoUrl" setting) keeping its cookies, redirects not followed.
    /// </summary>
    public class Site
    {
        /// <summary>
        /// The cookie container carries a LogIn session into later requests. With redirects not
        /// followed, a redirect's status and Location can be asserted.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
        {
            BaseAddress = new Uri(ConfigurationManager.AppSettings["VelnoVoUrl"])
        };

        public Page Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, path));
        }

        /// <summary>Posts the form fields given as name, value, name, value...</summary>
        public Page Post(string path, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            // Fields go in name, value pairs. An odd count throws on the last name.
            for (int i = 0; i < fields.Length; i += 2)
            {
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            }
            return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = new FormUrlEncodedContent(form) });
        }

        /// <summary>Posts a multipart form: one file under fileField, then the fields given as name, value...</summary>
        public Page PostFile(string path, string fileField, byte[] file, params string[] fields)
        {
            var form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(file), fileField, "arquivo.png");
            for (int i = 0; i < fields.Length; i += 2)
            {
                form.Add(new StringContent(fields[i + 1]), fields[i]);
            }
            return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = form });
        }

        public Page Send(HttpRequestMessage request)
        {
            // Every request carries a Referer, which is the base address unless one is already
            // set.
            request.Headers.Referrer = request.Headers.Referrer ?? client.BaseAddress;
            HttpResponseMessage response = client.SendAsync(request).Result;
            return new Page
            {
                Status = response.StatusCode,
                Location = response.Headers.Location == null ? null : response.Headers.Location.ToString(),
                ContentType = response.Content.Headers.ContentType == null ? null : response.Content.Headers.ContentType.MediaType,
                Body = WebUtility.HtmlDecode(response.Content.ReadAsStringAsync().Result)
            };
        }

        /// <summary>Calls the mobile API with the token header (when given); a body makes it a JSON POST.</summary>
        public JObject Api(string path, string token, object body = null)
        {
            // Every path is put under "api/", and a body turns the GET into a POST.
            var request = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, "api/" + path);
            if (token != null) request.Headers.Add("token", token);
            if (body != null) request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            // Parsing throws if the response is not a JSON object.
            return JObject.Parse(client.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
        }

        public Site LogIn()
        {
            // Logs in as the seeded administrator whose record DataLayerTests checks.
            Post("entrar/", "email", "protected.user@backoffice.example", "password", "Admin@123");
            return this;
        }
    }

    public class Page
    {
        public HttpStatusCode Status { get; set; }

        public string Location { get; set; }

        public string ContentType { get; set; }

        public string Body { get; set; }
    }
}
