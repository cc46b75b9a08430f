/*
 * Wraps one HttpClient with its own cookie container, so each Site is one browser session against
 * the running program, and every call blocks. Each request goes through Send, which loads the
 * admin page once to scrape the anti-forgery token and then posts the form. Text demands a 200
 * answer, Post parses the body as JSON, and Status and Find read the status flag or search the
 * data array. The assembly attribute runs tests one after another because they share the program's
 * data, such as the canvas parameters one test changes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Text.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DienChanV1.Tests
{
    /// <summary>A cookie-keeping HTTP client of the running program (DIENCHAN_URL, default http://127.0.0.1:8080).</summary>
    public class Site
    {
        /// <summary>
        /// Redirects are not followed, so tests can see 302 answers and their Location header.
        /// </summary>
        public readonly HttpClient Http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("DIENCHAN_URL") ?? "http://127.0.0.1:8080")
        };

        public static Site LoggedIn(string user = "admin", string password = "admin")
        {
            var site = new Site();
            Assert.True(site.Login(user, password));
            return site;
        }

        public bool Login(string user, string password, string lang = "en")
        {
            // followUserName true selects login by user name. The language id is kept with the
            // session and read back by the Nav endpoints.
            return Post("Home/GetLogin", "UserName", user, "Password", password, "followUserName", "true", "LangID", lang).GetProperty("success").GetBoolean();
        }

        /// <summary>
        /// Scraped once per Site and reused. It belongs with this client's cookies, so instances do
        /// not share it.
        /// </summary>
        private string token;

        /// <summary>Posts the form with the anti-forgery token of the admin screen.</summary>
        public HttpResponseMessage Send(string url, params string[] form)
        {
            token ??= Regex.Match(Http.GetStringAsync("Admin/admin").Result, "__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)").Groups[1].Value;
            var pairs = new List<KeyValuePair<string, string>> { new("__RequestVerificationToken", token) };
            // form holds names and values in turn; an odd count makes form[i + 1] throw.
            for (int i = 0; i < form.Length; i += 2)
            {
                pairs.Add(new KeyValuePair<string, string>(form[i], form[i + 1]));
            }
            return Http.PostAsync(url, new FormUrlEncodedContent(pairs)).Result;
        }

        public string Text(string url, params string[] form)
        {
            var response = Send(url, form);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        public JsonElement Post(string url, params string[] form)
        {
            return JsonDocument.Parse(Text(url, form)).RootElement;
        }

        public bool Status(string url, params string[] form)
        {
            return Post(url, form).GetProperty("status").GetBoolean();
        }

        /// <summary>The item of the answer's data whose key reads value, or null.</summary>
        public JsonElement? Find(string url, string key, object value)
        {
            // Posts with no form fields and returns the first item whose field, as text, equals
            // value.ToString(), so an int id matches a numeric JSON field. An item without the key
            // makes GetProperty throw.
            foreach (var item in Post(url).GetProperty("data").EnumerateArray())
            {
                if (item.GetProperty(key).ToString() == value.ToString())
                {
                    return item;
                }
            }
            return null;
        }
    }
}
