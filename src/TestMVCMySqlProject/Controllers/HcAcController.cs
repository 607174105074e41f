/*
 * Serves the user-management pages and their AJAX calls: the HTML actions render partial views,
 * while the GetJson actions return Newtonsoft-serialized models as application/json. Each action
 * builds a model or list object, fills it from request parameters through GetParameterValue, and
 * hands it to a new UserServiceBO, which reads or writes user records through that same object.
 * Failures inside the try blocks are either swallowed, copied into ViewBag.Message, or returned in
 * the JSON as Message with Success false. Many actions use the model field as their working
 * object.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using TestMvcMySqlProject.DomainServices.HcAc;
using TestMvcMySqlProject.ApplicationServices.Controls.ControlProperties;
using TestMvcMySqlProject.ApplicationServices.Controls.Grid;
using Newtonsoft.Json;

namespace TestMvcMySqlProject.Controllers
{
    public class HcAcController : Controller
    {
        /// <summary>
        /// Entry page and default route target; renders the ManageHcUsers view with no model.
        /// </summary>
        public ActionResult ManageUser()
        {
            ViewBag.Title = "ManageUsers";
            return View("ManageHcUsers");
        }

        /// <summary>
        /// Takes the key from the form field HcAcUser, not from id; any parse or removal error is
        /// swallowed, and the ManageUser view is rendered with the model either way.
        /// </summary>
        [HttpPost()]
        public ActionResult DeleteUser(string id, FormCollection collection)
        {
            if (model == null)
                model = new HcAcUserModel();

            model.HcAcUser = new hcuser();
            try
            {
                string strPrimaryKey = collection.Get("HcAcUser");
                model.HcAcUser.Id = int.Parse(strPrimaryKey);
                UserServiceBO u = new UserServiceBO();
                u.RemoveUser(model);
            }
            catch
            {
            }
            return View("ManageUser", model);
        }

        /// <summary>
        /// Loads one user by the UserId parameter for the edit partial; if UserId is absent,
        /// int.Parse("") throws, the error is swallowed, and the partial gets an hcuser with Id
        /// unset.
        /// </summary>
        [HttpPost()]
        public ActionResult ModifyUser()
        {
            model = new HcAcUserModel();

            model.HcAcUser = new hcuser();
            try
            {
                model.HcAcUser.Id = int.Parse(GetParameterValue("UserId"));
                UserServiceBO u = new UserServiceBO();
                u.GetUser(model);
            }
            catch
            {
            }
            return PartialView("UpdateUserPartial", model);
        }

        /// <summary>
        /// Same load as ModifyUser, rendered as an editable grid row.
        /// </summary>
        [HttpPost()]
        public ActionResult ModifyUserInGrid()
        {
            model = new HcAcUserModel();

            model.HcAcUser = new hcuser();
            try
            {
                model.HcAcUser.Id = int.Parse(GetParameterValue("UserId"));
                UserServiceBO u = new UserServiceBO();
                u.GetUser(model);
            }
            catch
            {
            }
            return PartialView("GenHcAcUserEditGridRowPartial", model);
        }
        /// <summary>
        /// Same load again, rendered as a read-only grid row; it has no HttpPost attribute, so it
        /// also answers other verbs such as GET.
        /// </summary>
        public ActionResult DisplayRowUserInGrid()
        {
            model = new HcAcUserModel();
            model.HcAcUser = new hcuser();
            try
            {
                model.HcAcUser.Id = int.Parse(GetParameterValue("UserId"));
                UserServiceBO u = new UserServiceBO();
                u.GetUser(model);
            }
            catch
            {
            }
            return PartialView("GenHcAcUserDisplayGridRowPartial", model);
        }

        /// <summary>
        /// Reads the stored user first, then FillHcAcUserModel overwrites Name, TypeId, Email, Age
        /// and Gender, so Password and other fields keep whatever GetUser put in the model before
        /// ModifyUser writes it.
        /// </summary>
        [HttpPost()]
        public ActionResult UpdateUser()
        {
            model = new HcAcUserModel();

            model.HcAcUser = new hcuser();
            try
            {
                model.HcAcUser.Id = int.Parse(GetParameterValue("UserId"));
                UserServiceBO u = new UserServiceBO();
                u.GetUser(model);

                FillHcAcUserModel(model);
                u.ModifyUser(model);
            }
            catch (Exception ex)
            {
                model.Message = ex.Message;
            }
            // The list is re-read after the try block, so a failed update still returns the
            // current list, and errors from GetUsers itself are not caught.
            ViewBag.Message = model.Message;
            return PartialView("ListUsersPartial", GetUsers());
        }

        [HttpPost()]
        public ActionResult AddUser()
        {
            return PartialView("AddUserPartial", model);
        }

        [HttpPost()]
        public ActionResult CreateUser()
        {
            model = new HcAcUserModel();

            model.HcAcUser = new hcuser();
            try
            {
                model.HcAcUser.Name = GetParameterValue("UserName");
                model.HcAcUser.Password = GetParameterValue("UserPassword");
                // TypeId is parsed as a byte (0 to 255) and Age as an sbyte (-128 to 127); an age
                // of "200" throws OverflowException, so AddUser is never called and the message
                // reaches ViewBag.Message.
                model.HcAcUser.TypeId = byte.Parse(GetParameterValue("UserType"));
                model.HcAcUser.Email = GetParameterValue("UserEmail");
                model.HcAcUser.Age = sbyte.Parse(GetParameterValue("UserAge"));
                model.HcAcUser.Gender = GetParameterValue("UserGender");
                UserServiceBO u = new UserServiceBO();
                u.AddUser(model);
            }
            catch (Exception ex)
            {
                model.Message = ex.Message;
            }
            ViewBag.Message = model.Message;
            return PartialView("ListUsersPartial", GetUsers());
        }

        [HttpPost()]
        public ActionResult ListUsers()
        {
            return PartialView("ListUsersPartial", GetUsers());
        }

        [HttpPost()]
        public ActionResult ListUserTypes()
        {
            return PartialView("ListUserTypesPartial", GetUserTypes());
        }

        /// <summary>
        /// Runs the same steps as UpdateUser and likewise returns the HTML list partial.
        /// </summary>
        [HttpPost()]
        public ActionResult UpdateJsonUser()
        {
            model = new HcAcUserModel();
            model.HcAcUser = new hcuser();
            try
            {
                model.HcAcUser.Id = int.Parse(GetParameterValue("UserId"));
                UserServiceBO u = new UserServiceBO();
                u.GetUser(model);

                FillHcAcUserModel(model);
                u.ModifyUser(model);
            }
            catch (Exception ex)
            {
                model.Message = ex.Message;
            }
            ViewBag.Message = model.Message;
            return PartialView("ListUsersPartial", GetUsers());
        }

        /// <summary>
        /// Request.Params merges query string, form, cookies and server variables; a missing name
        /// yields an empty string, so the callers' int.Parse or byte.Parse fail with
        /// FormatException instead of ArgumentNullException.
        /// </summary>
        private string GetParameterValue(string ParameterName)
        {
            if (Request.Params[ParameterName] != null)
                return Request.Params[ParameterName];
            else 
                return string.Empty;
        }

        /// <summary>
        /// Lets a new UserServiceBO fill a fresh list object; exceptions propagate to the caller.
        /// </summary>
        private HcAcUserModelList GetUsers()
        {
            HcAcUserModelList HcAcUserList = new HcAcUserModelList();
            UserServiceBO u = new UserServiceBO();
            u.GetUsers(HcAcUserList);
            return HcAcUserList;
        }

        private HcAcUserTypeModelList GetUserTypes()
        {
            HcAcUserTypeModelList HcAcUserTypeList = new HcAcUserTypeModelList();
            UserServiceBO u = new UserServiceBO();
            u.GetUserTypes(HcAcUserTypeList);
            return HcAcUserTypeList;
        }

        /// <summary>
        /// Fields are set in order, so a bad UserType leaves Name already overwritten and Email,
        /// Age and Gender untouched when byte.Parse throws; Password and Id are never set here.
        /// </summary>
        private void FillHcAcUserModel(HcAcUserModel model)
        {
            model.HcAcUser.Name = GetParameterValue("UserName");
            model.HcAcUser.TypeId = byte.Parse(GetParameterValue("UserType"));
            model.HcAcUser.Email = GetParameterValue("UserEmail");
            model.HcAcUser.Age = sbyte.Parse(GetParameterValue("UserAge"));
            model.HcAcUser.Gender = GetParameterValue("UserGender");
        }

        /// <summary>
        /// Serialized with Newtonsoft so the OptIn and JsonProperty attributes on the model apply;
        /// on failure it returns the fresh empty object with Message set, Success false and its
        /// list null.
        /// </summary>
        public ContentResult GetJsonUsers()
        {
            HcAcUserModelList HcAcUserList = new HcAcUserModelList();
            try
            {
                HcAcUserList = GetUsers();
            }
            catch (Exception ex)
            {
                HcAcUserList.Message = ex.Message;
                HcAcUserList.Success = false;
            }

            return new ContentResult { Content = Newtonsoft.Json.JsonConvert.SerializeObject(HcAcUserList), ContentType = "application/json" };
        }

        /// <summary>
        /// Same pattern for user types.
        /// </summary>
        public ContentResult GetJsonUserTypes()
        {
            HcAcUserTypeModelList HcAcUserTypeList = new HcAcUserTypeModelList();
            try
            {
                HcAcUserTypeList = GetUserTypes();
            }
            catch (Exception ex)
            {
                HcAcUserTypeList.Message = ex.Message;
                HcAcUserTypeList.Success = false;
            }
            return new ContentResult { Content = Newtonsoft.Json.JsonConvert.SerializeObject(HcAcUserTypeList), ContentType = "application/json" };
        }

        /// <summary>
        /// Uses a local model, not the field; the second GetUser after ModifyUser reads the record
        /// again, so the response holds the values GetUser returns after the write.
        /// </summary>
        [HttpPost()]
        public ContentResult GetJsonUserAfterUpdate()
        {
            HcAcUserModel HcAcUser = new HcAcUserModel();
            HcAcUser.HcAcUser = new hcuser();
            try
            {
                HcAcUser.HcAcUser.Id = int.Parse(GetParameterValue("UserId"));
                UserServiceBO u = new UserServiceBO();
                u.GetUser(HcAcUser);

                FillHcAcUserModel(HcAcUser);
                u.ModifyUser(HcAcUser);

                u.GetUser(HcAcUser);
            }
            catch (Exception ex)
            {
                HcAcUser.Message = ex.Message;
                HcAcUser.Success = false;
            }
            return new ContentResult { Content = Newtonsoft.Json.JsonConvert.SerializeObject(HcAcUser), ContentType = "application/json" };
        }

        /// <summary>
        /// No UserId is read; Password is set separately because FillHcAcUserModel skips it, and
        /// GetUserJustCreated is called on the same model after AddUser.
        /// </summary>
        public ContentResult GetJsonUserAfterCreate()
        {
            HcAcUserModel HcAcUser = new HcAcUserModel();
            HcAcUser.HcAcUser = new hcuser();
            try
            {
                UserServiceBO u = new UserServiceBO();
                FillHcAcUserModel(HcAcUser);
                HcAcUser.HcAcUser.Password = GetParameterValue("UserPassword");
                u.AddUser(HcAcUser);
                u.GetUserJustCreated(HcAcUser);
            }
            catch (Exception ex)
            {
                HcAcUser.Message = ex.Message;
                HcAcUser.Success = false;
            }
            return new ContentResult { Content = Newtonsoft.Json.JsonConvert.SerializeObject(HcAcUser), ContentType = "application/json" };
        }

        /// <summary>
        /// The response carries the model with the parsed Id; on success the controller sets
        /// neither Success nor Message, so they hold whatever RemoveUser left.
        /// </summary>
        [HttpPost()]
        public ContentResult GetJsonUserAfterDelete()
        {
            if (model == null)
                model = new HcAcUserModel();
            model.HcAcUser = new hcuser();
            try
            {
                model.HcAcUser.Id = int.Parse(GetParameterValue("UserId"));
                UserServiceBO u = new UserServiceBO();
                u.RemoveUser(model);
            }
            catch (Exception ex)
            {
                model.Message = ex.Message;
                model.Success = false;
            }
            return new ContentResult { Content = Newtonsoft.Json.JsonConvert.SerializeObject(model), ContentType = "application/json" };
        }

        /// <summary>
        /// Example: columns Id and Name give
        /// {"Count":2,"Columns":[{"Name":"Id","SortDirection":"Asc"},{"Name":"Name","SortDirection":"Asc"}]}.
        /// </summary>
        public ContentResult GetJsonUserGridProperties()
        {
            GridProperties GridProperties = new GridProperties();
            try
            {
                UserServiceBO u = new UserServiceBO();
                List<string> _lstColumns = u.GetUserColumns();
                GridProperties.NoOfColumns = _lstColumns.Count;
                GridProperties.Columns = new List<ColumnProperties>();
                foreach (var _ColumnName in _lstColumns)
                {
                    ColumnProperties _ColumnProperties = new ColumnProperties();
                    _ColumnProperties.Name = _ColumnName;
                    GridProperties.Columns.Add(_ColumnProperties);
                }
            }
            catch (Exception ex)
            {
                // On failure the response switches shape to an HcAcUserModel with HcAcUser null,
                // so clients must tell the two apart by their fields.
                model = new HcAcUserModel();
                model.Message = ex.Message;
                model.Success = false;
                return new ContentResult { Content = Newtonsoft.Json.JsonConvert.SerializeObject(model), ContentType = "application/json" };
            }
            return new ContentResult { Content = Newtonsoft.Json.JsonConvert.SerializeObject(GridProperties), ContentType = "application/json" };
        }

        /// <summary>
        /// Working model used by most actions; it starts null, and the actions that fill it either
        /// assign a new instance or create one when it is null.
        /// </summary>
        HcAcUserModel model = null;
    }
}
