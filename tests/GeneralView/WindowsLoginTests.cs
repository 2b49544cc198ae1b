/*
 * Logs in through LoginVm's confirm command against a UserStore registered in the test container.
 * It tries a wrong password first and then the right one. It counts UserChanged events to show
 * that the current user switches only when the password is accepted.
 */
using Domin.Abstract;
using GeneralView.ViewModels;
using Prism.Ioc;
using Services.Concrete;
using Tests.TestSupport;
using Xunit;

namespace Tests.GeneralView
{
    /// <summary>
    /// The login window logs in the user its view model was given, with the password typed.
    /// </summary>
    [Collection("Database")]
    public class WindowsLoginTests
    {
        [DatabaseFact]
        public void AWrongPasswordShowsTheErrorAndKeepsTheUser()
        {
            var c = TestContainer.Ensure();
            TestDatabase.Fresh();
            var users = new UserStore(c);
            // This runs before LoginVm is created, so the container hands out this same instance,
            // whose UserChanged is counted.
            c.RegisterInstance<IUserStore>(users);
            int changed = 0;
            users.UserChanged += (s, e) => changed++;
            var vm = new LoginVm(3);
            Assert.Equal(new[] { "User", "PowerUser", "Admin" }, users.GetUsersName());

            vm.Pwd = "admin";
            vm.ConfirmCommand.Execute(null);
            // The failed attempt leaves "User" as the current user and raises no event.
            Assert.Equal(("Incorrect account or password", "User", 0), (vm.Err, users.GetCurrentUser().UserName, changed));

            vm.Pwd = "must";
            vm.ConfirmCommand.Execute(null);
            Assert.Equal(("Admin", "Admin", 1), (vm.UserName, users.GetCurrentUser().UserName, changed));
        }
    }
}
