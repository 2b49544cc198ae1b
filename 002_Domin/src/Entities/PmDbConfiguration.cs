using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace Domin.Entities
{
    /// <summary>
    /// Entity Framework picks this up because it sits in the assembly of PmEntities. It registers
    /// the SQLite provider in code, as .NET reads no provider list from the configuration file.
    /// The connection string "PmEntities" still comes from the configuration file.
    /// </summary>
    public class PmDbConfiguration : DbConfiguration
    {
        public PmDbConfiguration()
        {
            var services = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", services);
            SetProviderServices("System.Data.SQLite.EF6", services);
        }
    }
}
