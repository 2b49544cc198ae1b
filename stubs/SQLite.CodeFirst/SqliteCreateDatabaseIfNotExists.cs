// Stands in for SQLite.CodeFirst's SqliteCreateDatabaseIfNotExists<TContext> (not served here): creates a new SQLite database from the EF model, then seeds it.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using System.Text;

namespace SQLite.CodeFirst
{
    /// <summary>
    /// When the database file named by the context's connection does not exist yet, creates one
    /// table per entity set of the model's store schema, calls Seed and saves. An existing file is
    /// left as it is, whatever its tables.
    /// </summary>
    public class SqliteCreateDatabaseIfNotExists<TContext> : IDatabaseInitializer<TContext>
        where TContext : DbContext
    {
        private const string DataDirectoryMacro = "|DataDirectory|";

        /// <summary>
        /// The tables are read from the context's store metadata, which EF builds from this same
        /// model builder, so the builder itself is not needed afterwards.
        /// </summary>
        public SqliteCreateDatabaseIfNotExists(DbModelBuilder modelBuilder)
        {
        }

        public void InitializeDatabase(TContext context)
        {
            if (File.Exists(GetDatabasePath(context.Database.Connection)))
                return;

            context.Database.ExecuteSqlCommand(GetCreateTablesSql(context));
            Seed(context);
            context.SaveChanges();
        }

        /// <summary>
        /// Adds the rows a new database starts with; they are saved after this returns.
        /// </summary>
        protected virtual void Seed(TContext context)
        {
        }

        /// <summary>
        /// The data source with |DataDirectory| expanded the way the SQLite provider does: the
        /// AppDomain's "DataDirectory" data, or the base directory when that is not set.
        /// </summary>
        private static string GetDatabasePath(DbConnection connection)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connection.ConnectionString };
            string dataSource = (string)builder["data source"];
            if (dataSource.StartsWith(DataDirectoryMacro, StringComparison.OrdinalIgnoreCase))
            {
                string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                if (string.IsNullOrEmpty(dataDirectory))
                    dataDirectory = AppDomain.CurrentDomain.BaseDirectory;
                string rest = dataSource.Substring(DataDirectoryMacro.Length)
                    .TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                dataSource = Path.Combine(dataDirectory, rest);
            }
            return Path.GetFullPath(dataSource);
        }

        private static string GetCreateTablesSql(TContext context)
        {
            EntityContainer container = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace
                .GetItems<EntityContainer>(DataSpace.SSpace).Single();
            StringBuilder sql = new StringBuilder();
            foreach (EntitySet entitySet in container.BaseEntitySets.OfType<EntitySet>())
            {
                sql.AppendLine(GetCreateTableSql(entitySet));
            }
            return sql.ToString();
        }

        /// <summary>
        /// Columns take the provider's store type names, which the SQLite provider maps back to the
        /// CLR types when reading. A single store-generated integer key becomes the row id
        /// (INTEGER PRIMARY KEY AUTOINCREMENT); any other key is a PRIMARY KEY clause.
        /// </summary>
        private static string GetCreateTableSql(EntitySet entitySet)
        {
            EntityType entityType = entitySet.ElementType;
            List<EdmProperty> keys = entityType.KeyProperties.ToList();
            bool identityKey = keys.Count == 1
                               && keys[0].StoreGeneratedPattern == StoreGeneratedPattern.Identity
                               && IsIntegerType(keys[0]);

            List<string> definitions = new List<string>();
            foreach (EdmProperty property in entityType.Properties)
            {
                if (identityKey && property == keys[0])
                {
                    definitions.Add(Quote(property.Name) + " INTEGER PRIMARY KEY AUTOINCREMENT");
                    continue;
                }
                definitions.Add(Quote(property.Name) + " " + property.TypeName + (property.Nullable ? "" : " NOT NULL"));
            }
            if (!identityKey && keys.Count > 0)
            {
                definitions.Add("PRIMARY KEY (" + string.Join(", ", keys.Select(k => Quote(k.Name))) + ")");
            }

            string tableName = string.IsNullOrEmpty(entitySet.Table) ? entitySet.Name : entitySet.Table;
            return "CREATE TABLE " + Quote(tableName) + " (" + string.Join(", ", definitions) + ");";
        }

        private static bool IsIntegerType(EdmProperty property)
        {
            PrimitiveType storeType = (PrimitiveType)property.TypeUsage.EdmType;
            PrimitiveTypeKind kind = storeType.PrimitiveTypeKind;
            return kind == PrimitiveTypeKind.Int16 || kind == PrimitiveTypeKind.Int32 || kind == PrimitiveTypeKind.Int64
                   || kind == PrimitiveTypeKind.Byte;
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
