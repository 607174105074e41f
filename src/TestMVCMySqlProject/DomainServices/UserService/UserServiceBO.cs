/*
 * Performs create, read, update and delete of user rows, and reads of user types, through a new
 * Entity Framework context for each call. Each method takes a model wrapper and reads the user or
 * list from it. It then writes the result, a Success flag and a Message back into that same object
 * instead of returning a value or throwing. Exceptions are caught and their message is stored.
 * Except in GetUsers, a failure leaves Success as it was. GetUsers calls GetUserTypes to attach
 * each user's type after the user list loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Reflection;
using TestMvcMySqlProject.DomainServices.DomainHelper;

namespace TestMvcMySqlProject.DomainServices.HcAc
{
    public class UserServiceBO
    {
        /// <summary>
        /// Looks up the row by the Id inside the wrapped user and deletes it. First throws when no
        /// row has that Id, so a missing user ends in the catch with the exception message and
        /// nothing is removed.
        /// </summary>
        public void RemoveUser(HcAcUserModel HcAcUser)
        {
            using (hcdbEntities _Entities = new hcdbEntities())
            {
                try
                {
                    var HcAcUserToRemove = _Entities.hcusers.First(i => i.Id == HcAcUser.HcAcUser.Id);
                    _Entities.hcusers.Remove(HcAcUserToRemove);
                    _Entities.SaveChanges();
                    HcAcUser.Success = true;
                    HcAcUser.Message = "User removed successfully";
                }
                catch (Exception ex)
                {
                    HcAcUser.Message = ex.Message;
                }
            }
        }

        /// <summary>
        /// Loads the stored row and overwrites six scalar fields from the wrapped user, so neither
        /// Id nor the hcusertype navigation property is copied. An unknown Id fails in First and is
        /// reported through Message.
        /// </summary>
        public void ModifyUser(HcAcUserModel HcAcUser)
        {
            using (hcdbEntities _Entities = new hcdbEntities())
            {
                try
                {
                    var HcAcUserToModify = _Entities.hcusers.First(i => i.Id == HcAcUser.HcAcUser.Id);
                    HcAcUserToModify.Name = HcAcUser.HcAcUser.Name;
                    HcAcUserToModify.Password = HcAcUser.HcAcUser.Password;
                    HcAcUserToModify.TypeId = HcAcUser.HcAcUser.TypeId;
                    HcAcUserToModify.Email = HcAcUser.HcAcUser.Email;
                    HcAcUserToModify.Age = HcAcUser.HcAcUser.Age;
                    HcAcUserToModify.Gender = HcAcUser.HcAcUser.Gender;
                    _Entities.SaveChanges();
                    HcAcUser.Success = true;
                    HcAcUser.Message = "User updated successfully";
                }
                catch (Exception ex)
                {
                    HcAcUser.Message = ex.Message;
                }
            }
        }

        /// <summary>
        /// Adds the wrapped user instance itself as a new row. Any error raised by Add or
        /// SaveChanges ends up in Message.
        /// </summary>
        public void AddUser(HcAcUserModel HcAcUser)
        {
            using (hcdbEntities _Entities = new hcdbEntities())
            {
                try
                {
                    _Entities.hcusers.Add(HcAcUser.HcAcUser);
                    _Entities.SaveChanges();
                    HcAcUser.Success = true;
                    HcAcUser.Message = "User created successfully";
                }
                catch (Exception ex)
                {
                    HcAcUser.Message = ex.Message;
                }
            }
        }

        /// <summary>
        /// Replaces the wrapped user with the stored row whose Id matches, so any other values the
        /// caller had set on it are discarded.
        /// </summary>
        public void GetUser(HcAcUserModel HcAcUser)
        {
            using (hcdbEntities _Entities = new hcdbEntities())
            {
                try
                {
                    HcAcUser.HcAcUser = _Entities.hcusers
                        .First(i => i.Id == HcAcUser.HcAcUser.Id);
                    HcAcUser.HcAcUser.hcusertype = HcAcUser.HcAcUser.hcusertype;
                    HcAcUser.Success = true;
                    HcAcUser.Message = "User Selected successfully";
                }
                catch (Exception ex)
                {
                    HcAcUser.Message = ex.Message;
                }
            }
        }

        /// <summary>
        /// Lists the public property names of the user entity by reflection, without touching the
        /// database. The list holds the seven scalar columns and also the navigation property
        /// hcusertype.
        /// </summary>
        public List<String> GetUserColumns()
        {
            List<String> lstReturn = new List<string>();
            PropertyInfo[] properties = typeof(hcuser).GetProperties();
            foreach (PropertyInfo item in properties)
            {
                lstReturn.Add(item.Name);
            }
            return lstReturn;
        }

        /// <summary>
        /// Finds a row equal to the wrapped user on every field except Id, so a caller can get the
        /// stored row, with its Id, for values it has just added. If several rows share all those
        /// values, First takes whichever one the query returns first.
        /// </summary>
        public void GetUserJustCreated(HcAcUserModel HcAcUser)
        {
            using (hcdbEntities _Entities = new hcdbEntities())
            {
                try
                {
                    HcAcUser.HcAcUser = _Entities.hcusers
                        .First(i => i.Name == HcAcUser.HcAcUser.Name &&
                                    i.TypeId == HcAcUser.HcAcUser.TypeId &&
                                    i.Email == HcAcUser.HcAcUser.Email &&
                                    i.Age == HcAcUser.HcAcUser.Age &&
                                    i.Gender == HcAcUser.HcAcUser.Gender &&
                                    i.Password == HcAcUser.HcAcUser.Password);

                    HcAcUser.HcAcUser.hcusertype = HcAcUser.HcAcUser.hcusertype;
                    HcAcUser.Success = true;
                    HcAcUser.Message = "User Selected successfully";
                }
                catch (Exception ex)
                {
                    HcAcUser.Message = ex.Message;
                }
            }
        }

        public void GetUsers(HcAcUserModelList HcAcUserList)
        {
            try
            {
                // Success and Message are set only when the helper returns a non-null list. A null
                // result leaves both as they were.
                HcAcUserList.HcAcUserList = HelperService.GetGenericList<hcuser>();
                if (HcAcUserList.HcAcUserList != null)
                {
                    HcAcUserList.Success = true;
                    HcAcUserList.Message = "Users Selected successfully";
                    HcAcUserTypeModelList hcAcUserTypeList = new HcAcUserTypeModelList();
                    this.GetUserTypes(hcAcUserTypeList);
                    // Joins each user to its type in memory. A user with TypeId 2 gets the type
                    // whose Id is 2, while a null TypeId or an Id missing from the list yields
                    // null. If the type list came back null, FirstOrDefault throws and the catch
                    // sets Success to false, even though it was set true above.
                    foreach (hcuser item in HcAcUserList.HcAcUserList)
                    {
                        item.hcusertype = hcAcUserTypeList.HcAcUserTypeList.FirstOrDefault(i => i.Id == item.TypeId);
                    }
                }
            }
            catch (Exception ex)
            {
                HcAcUserList.Message = ex.Message;
                HcAcUserList.Success = false;
            }
        }

        public void GetUserTypes(HcAcUserTypeModelList HcAcUserTypeList)
        {
            try
            {
                // Follows the same pattern as GetUsers but without the join. On an exception only
                // Message is set.
                HcAcUserTypeList.HcAcUserTypeList = HelperService.GetGenericList<hcusertype>();
                if (HcAcUserTypeList.HcAcUserTypeList != null)
                {
                    HcAcUserTypeList.Success = true;
                    HcAcUserTypeList.Message = "UserTypes Selected successfully";
                }
            }
            catch (Exception ex)
            {
                HcAcUserTypeList.Message = ex.Message;
            }
        }
    }
}
