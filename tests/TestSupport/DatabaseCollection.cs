using Xunit;

namespace Tests.TestSupport
{
    /// <summary>
    /// Test classes that use TestDatabase run one at a time, apart from all others.
    /// </summary>
    [CollectionDefinition("Database", DisableParallelization = true)]
    public class DatabaseCollection
    {
    }
}
