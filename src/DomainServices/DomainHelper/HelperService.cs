/*
 * Loads every row of entity type T from a new hcdbEntities context into a list, and disposes the
 * context once the list is built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace TestMvcMySqlProject.DomainServices.DomainHelper
{
    public static class HelperService
    {
        public static List<T> GetGenericList<T>() where T : class
        {
            using (hcdbEntities dbHcdbEntities = new hcdbEntities())
            {
                return dbHcdbEntities.Set<T>().ToList();
            }
        }
    }
}
