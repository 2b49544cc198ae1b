using System;
using System.IO;
using Domin.Entities;

namespace Tests.TestSupport
{
    /// <summary>
    /// Points |DataDirectory| at a new temp folder and creates and seeds the database there. The
    /// folder is process-wide, so classes that use it join the "Database" collection.
    /// </summary>
    public static class TestDatabase
    {
        public static string Fresh()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pm-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            // Entity Framework runs the initializer once per connection string, so a new file
            // needs it forced.
            using (var db = new PmEntities()) db.Database.Initialize(true);
            return dir;
        }
    }
}
