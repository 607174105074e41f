/*
 * Sends every test request to the local site through one shared HttpClient and blocks on each
 * task's Result, so tests run synchronously. Post turns alternating name/value arguments into a
 * url-encoded form and throws on a non-success status; Json parses that answer as an object. Sql
 * skips the site and runs one statement with the mariadb client, waiting for it to finish.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace TestMVCMySqlProject.Tests
{
    // The site that ./run.sh serves.
    public static class Site
    {
        private static readonly HttpClient Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };

        public static string Get(string path)
        {
            return Client.GetStringAsync(path).Result;
        }

        public static string Post(string path, params string[] fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Arguments pair up as name, value; an odd count makes fields[i + 1] throw, and a
            // repeated name keeps its last value.
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            HttpResponseMessage response = Client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            response.EnsureSuccessStatusCode();
            return response.Content.ReadAsStringAsync().Result;
        }

        public static JObject Json(string path, params string[] fields)
        {
            return JObject.Parse(Post(path, fields));
        }

        public static string NewName()
        {
            // "T" plus 12 hex digits of a new GUID gives a 13-character name unlikely to clash, so
            // a test can search whole pages for it.
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        // A statement run straight on the database that ./run.sh serves.
        public static void Sql(string statement)
        {
            // Waiting for exit means the row is in the database before the test's next request
            // reads it.
            Process.Start("mariadb", new[] { "-h", "127.0.0.1", "-uhcapp", "-phcapp", "hcdb", "-e", statement }).WaitForExit();
        }

        // A user made through GetJsonUserAfterCreate: its type 2, age 30, password its name + "pw".
        public static JObject CreateUser(string name)
        {
            return Json("HcAc/GetJsonUserAfterCreate", "UserName", name, "UserPassword", name + "pw", "UserType", "2", "UserEmail", name + "@example.org", "UserAge", "30", "UserGender", "F");
        }
    }
}
