using System.Runtime.InteropServices;
using Xunit;

namespace Tests.TestSupport
{
    /// <summary>
    /// A fact that needs the database: skipped where the process isn't x64, since
    /// System.Data.SQLite.Core ships its native SQLite.Interop library for x64 only.
    /// </summary>
    public sealed class DatabaseFactAttribute : FactAttribute
    {
        public DatabaseFactAttribute()
        {
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
                Skip = "System.Data.SQLite.Core ships its native SQLite.Interop.dll for x64 only, not for "
                    + RuntimeInformation.ProcessArchitecture;
        }
    }
}
