/*
 * Drives the HcAc HTML actions over HTTP through Site and checks the table rows and form fields in
 * the pages they answer. Users are made by posting the AddUser form's fields to CreateUser, and
 * each test uses a fresh Site.NewName, so tests find their own rows without depending on each
 * other. IdOf recovers a user's Id by searching the ListUsers table for its name. The empty-age
 * tests show that CreateUser and UpdateUser answer the parse error inside a normal page, not as an
 * HTTP failure.
 */
using Xunit;

namespace TestMVCMySqlProject.Tests
{
    public class HtmlJobsTests
    {
        private static string CreateThroughForm(string name, string age)
        {
            // Asserting the form's action first makes a changed form target fail here, before the
            // post below goes to a route the form no longer uses.
            Assert.Contains("action=\"/HcAc/CreateUser\"", Site.Post("HcAc/AddUser"));
            // Type 1 is the type the list shows as Administrator; the fields are name/value pairs
            // for Site.Post.
            return Site.Post("HcAc/CreateUser", "UserName", name, "UserPassword", "pw", "UserType", "1", "UserEmail", name + "@example.org", "UserAge", age, "UserGender", "M");
        }

        private static string IdOf(string name)
        {
            string list = Site.Post("HcAc/ListUsers");
            // Finds the cell holding the name, then the last "<td>" before it, which opens the Id
            // cell; this relies on Id being the column just before Name and on the name appearing
            // once.
            int cell = list.LastIndexOf("<td>", list.IndexOf("</td><td>" + name + "</td>"));
            // Skips the 4 characters of "<td>" and stops at the next "</td>", so
            // "<td>17</td><td>Tabc</td>" gives "17".
            return list.Substring(cell + 4, list.IndexOf("</td>", cell) - cell - 4);
        }

        [Fact]
        public void AddShowsTheNewUserWithItsTypeInTheList()
        {
            string name = Site.NewName();
            Assert.Contains("<td>" + name + "</td><td>Administrator</td>", CreateThroughForm(name, "25"));
        }

        [Fact]
        public void CreateWithEmptyAgeAnswersTheListWithoutTheUser()
        {
            string name = Site.NewName();
            string list = CreateThroughForm(name, "");
            // The page carries the text of the parse failure for the empty age and also the list's
            // success message, yet no row for the name, so nothing was stored.
            Assert.Contains("Input string was not in a correct format.", list);
            Assert.Contains("Users Selected successfully", list);
            Assert.DoesNotContain(name, list);
        }

        [Fact]
        public void ListUsersAndListUserTypesAnswerTheirTables()
        {
            string name = Site.NewName();
            Site.CreateUser(name);
            Assert.Contains("<td>" + name + "</td><td>User</td>", Site.Post("HcAc/ListUsers"));
            // Type 3 is expected as Guest in the types table whatever users exist.
            Assert.Contains("<td>3</td><td>Guest</td>", Site.Post("HcAc/ListUserTypes"));
        }

        [Fact]
        public void ModifyThenUpdateChangesTheUser()
        {
            string name = Site.NewName();
            CreateThroughForm(name, "25");
            string id = IdOf(name);
            Assert.Contains("name=\"UserName\" value=\"" + name + "\"", Site.Post("HcAc/ModifyUser", "UserId", id));
            string renamed = Site.NewName();
            // The same update with an empty age must fail with the parse message and leave the old
            // name, before the valid update below goes through.
            string failed = Site.Post("HcAc/UpdateUser", "UserId", id, "UserName", renamed, "UserType", "3", "UserEmail", "x@example.org", "UserAge", "", "UserGender", "M");
            Assert.Contains("Input string was not in a correct format.", failed);
            Assert.DoesNotContain(renamed, failed);
            string list = Site.Post("HcAc/UpdateUser", "UserId", id, "UserName", renamed, "UserType", "3", "UserEmail", "x@example.org", "UserAge", "52", "UserGender", "M");
            Assert.Contains("<td>" + id + "</td><td>" + renamed + "</td><td>Guest</td><td>x@example.org</td><td>52</td>", list);
        }

        [Fact]
        public void GridRowSwitchesBetweenEditAndDisplay()
        {
            string name = Site.NewName();
            CreateThroughForm(name, "25");
            string id = IdOf(name);
            string edit = Site.Post("HcAc/ModifyUserInGrid", "UserId", id);
            Assert.Contains("name=\"UserName\" value=\"" + name + "\"", edit);
            // The edit row links back to its display row by the same Id, which the GET below
            // follows.
            Assert.Contains("/HcAc/DisplayRowUserInGrid?UserId=" + id, edit);
            Assert.Contains("<td>" + name + "</td><td>Administrator</td>", Site.Get("HcAc/DisplayRowUserInGrid?UserId=" + id));
        }

        [Fact]
        public void DeleteRemovesTheUser()
        {
            string name = Site.NewName();
            CreateThroughForm(name, "25");
            // DeleteUser takes the Id under the field HcAcUser, not UserId.
            Assert.Contains("User removed successfully", Site.Post("HcAc/DeleteUser", "HcAcUser", IdOf(name)));
            Assert.DoesNotContain(name, Site.Post("HcAc/ListUsers"));
        }
    }
}
