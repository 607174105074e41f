/*
 * Checks the JSON actions of HcAc through Site, parsing each answer with Newtonsoft's JObject and
 * reading its Success, Message and payload fields. Users are made by Site.CreateUser, whose fixed
 * type 2, age 30 and name-derived password let tests compare stored values field by field. The
 * update and delete tests show that a GET to those actions gives a failing status, so Site.Get
 * throws and nothing changes, while a POST does the work. Failures such as an empty age come back
 * as Success false with the exception's message rather than as an HTTP error.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TestMVCMySqlProject.Tests
{
    public class JsonJobsTests
    {
        [Fact]
        public void ManagePageIsTitledManageUsers()
        {
            Assert.Contains("<title>ManageUsers</title>", Site.Get("/"));
        }

        [Fact]
        public void UserTypesListTheSeededTypes()
        {
            JObject types = Site.Json("HcAc/GetJsonUserTypes");
            Assert.True((bool)types["Success"]);
            Assert.Contains(types["HcAcUserTypeList"], t => (int)t["Id"] == 2 && (string)t["Name"] == "User");
        }

        [Fact]
        public void CreateAnswersTheStoredUserWithItsType()
        {
            string name = Site.NewName();
            JObject created = Site.CreateUser(name);
            Assert.True((bool)created["Success"]);
            JToken user = created["HcAcUser"];
            // The Id is read as a long here; other tests cast the same integer token to string to
            // get its digits for URLs and form fields.
            Assert.True((long)user["Id"] > 0);
            // Values follow Site.CreateUser's fields in order, and type 2 is expected to carry the
            // name User.
            Assert.Equal(new object[] { name, name + "pw", 2, 30, "F", "User" },
                new object[] { (string)user["Name"], (string)user["Password"], (int)user["TypeId"], (int)user["Age"], (string)user["Gender"], (string)user["hcusertype"]["Name"] });
        }

        [Fact]
        public void CreateWithEmptyAgeFailsAndStoresNothing()
        {
            string name = Site.NewName();
            JObject created = Site.Json("HcAc/GetJsonUserAfterCreate", "UserName", name, "UserType", "2", "UserEmail", "e@example.org", "UserAge", "", "UserGender", "F");
            Assert.False((bool)created["Success"]);
            // The message of the failed integer parse of the empty age contains "format".
            Assert.Contains("format", (string)created["Message"]);
            Assert.DoesNotContain(name, Site.Get("HcAc/GetJsonUsers"));
        }

        [Fact]
        public void UsersListEveryUserWithItsType()
        {
            long first = (long)Site.CreateUser(Site.NewName())["HcAcUser"]["Id"];
            string typeless = Site.NewName();
            // A row inserted straight into hcuser with only a Name gets whatever TypeId the
            // table's default gives; the list must still include it with a null hcusertype.
            Site.Sql("INSERT INTO hcuser (Name) VALUES ('" + typeless + "')");
            long second = (long)Site.CreateUser(Site.NewName())["HcAcUser"]["Id"];
            JObject users = JObject.Parse(Site.Get("HcAc/GetJsonUsers"));
            Assert.True((bool)users["Success"]);
            Assert.Equal("Users Selected successfully", (string)users["Message"]);
            Assert.Contains(users["HcAcUserList"], u => (string)u["Name"] == typeless && u["hcusertype"].Type == JTokenType.Null);
            // Filters to the two users made around the typeless row, so rows from other tests do
            // not affect the count of 2.
            JToken[] mine = users["HcAcUserList"].Where(u => (long)u["Id"] == first || (long)u["Id"] == second).ToArray();
            Assert.Equal(2, mine.Length);
            Assert.All(mine, u => Assert.Equal("User", (string)u["hcusertype"]["Name"]));
        }

        [Fact]
        public void UpdateAnswersTheChangedUser()
        {
            string id = (string)Site.CreateUser(Site.NewName())["HcAcUser"]["Id"];
            string name = Site.NewName();
            // GetStringAsync throws on the failing status, which Result wraps in an
            // AggregateException, hence ThrowsAny.
            Assert.ThrowsAny<System.Exception>(() => Site.Get("HcAc/GetJsonUserAfterUpdate?UserId=" + id + "&UserName=" + name + "&UserType=3&UserEmail=u@example.org&UserAge=41&UserGender=M"));
            Assert.DoesNotContain(name, Site.Get("HcAc/GetJsonUsers"));
            JObject updated = Site.Json("HcAc/GetJsonUserAfterUpdate", "UserId", id, "UserName", name, "UserType", "3", "UserEmail", "u@example.org", "UserAge", "41", "UserGender", "M");
            Assert.True((bool)updated["Success"]);
            Assert.Equal(name, (string)updated["HcAcUser"]["Name"]);
            Assert.Equal("Guest", (string)updated["HcAcUser"]["hcusertype"]["Name"]);
            Assert.Contains(name, Site.Get("HcAc/GetJsonUsers"));
        }

        [Fact]
        public void DeleteRemovesTheUserOnceThenAnswersEfsMessage()
        {
            string id = (string)Site.CreateUser(Site.NewName())["HcAcUser"]["Id"];
            Assert.ThrowsAny<System.Exception>(() => Site.Get("HcAc/GetJsonUserAfterDelete?UserId=" + id));
            // Matches the serialized Id property followed by further fields, proving the failed
            // GET left the user in place.
            Assert.Contains("\"Id\":" + id + ",", Site.Get("HcAc/GetJsonUsers"));
            JObject deleted = Site.Json("HcAc/GetJsonUserAfterDelete", "UserId", id);
            Assert.True((bool)deleted["Success"]);
            Assert.Equal("User removed successfully", (string)deleted["Message"]);
            JObject again = Site.Json("HcAc/GetJsonUserAfterDelete", "UserId", id);
            Assert.False((bool)again["Success"]);
            // The second delete finds no row; the message is that of the InvalidOperationException
            // LINQ's First or Single throws on an empty sequence.
            Assert.Equal("Sequence contains no elements", (string)again["Message"]);
        }

        [Fact]
        public void GridPropertiesAnswerTheColumnsOfHcuser()
        {
            JObject grid = JObject.Parse(Site.Get("HcAc/GetJsonUserGridProperties"));
            Assert.Equal(8, (int)grid["Count"]);
            // The order matters: Assert.Equal compares the sequences element by element, and the
            // last column is the navigation property to the user's type.
            Assert.Equal(new[] { "Id", "Name", "Password", "TypeId", "Email", "Gender", "Age", "hcusertype" }, grid["Columns"].Select(c => (string)c["Name"]));
        }
    }
}
