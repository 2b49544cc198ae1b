using System;
using Services.Concrete;
using Tests.TestSupport;
using Xunit;

namespace Tests.Services
{
    [Collection("Database")]
    public class UserStoreTests
    {
        [Fact]
        public void OnlyASeededAccountWithItsPasswordLogsIn()
        {
            var container = TestContainer.Ensure();
            TestDatabase.Fresh();
            var store = new UserStore(container);
            int changed = 0;
            store.UserChanged += (s, e) => changed++;

            Assert.Equal("User", store.GetCurrentUser().UserName);
            Assert.Equal(new[] { "User", "PowerUser", "Admin" }, store.GetUsersName());
            Assert.Throws<Exception>(() => store.SetCurrentUser("Admin", "admin"));
            Assert.Equal(("User", 0), (store.GetCurrentUser().UserName, changed));
            store.SetCurrentUser("Admin", "must");
            Assert.Equal(("Admin", 1), (store.GetCurrentUser().UserName, changed));
        }
    }
}
