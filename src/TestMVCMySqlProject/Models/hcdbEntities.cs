/*
 * Entity Framework context that exposes the user and user type tables. It takes its connection
 * from the configuration entry named hcdbEntities.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace TestMvcMySqlProject
{
    public class hcdbEntities : DbContext
    {
        public hcdbEntities()
            : base("name=hcdbEntities")
        {
        }

        /// <summary>
        /// Throwing here stops Entity Framework from building the model from these classes, so the
        /// mapping must come from the model metadata that the connection string references.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        public DbSet<hcuser> hcusers { get; set; }
        public DbSet<hcusertype> hcusertypes { get; set; }
    }
}
