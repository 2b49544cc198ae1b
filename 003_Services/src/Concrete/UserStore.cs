/*
 * Keeps the current user in memory, looked up through the unit of work's user repository. The
 * constructor starts with the account named "User", and the result is null if no such account
 * exists. SetCurrentUser replaces the user only on an exact name and password match, and then
 * raises UserChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domin.Abstract;
using Domin.Concrete;
using Domin.Entities;
using Infrastructure.Abstract;
using Prism.Ioc;

namespace Services.Concrete
{
    public class UserStore : IUserStore
    {
        private readonly ILogger _logger;
        private User _currentUser;
        private readonly UnitOfWork _uw;

        public UserStore(IContainerProvider containerProvider)
        {
            _logger = containerProvider.Resolve<ILogger>();
            _uw = containerProvider.Resolve<UnitOfWork>();
            _currentUser = _uw.UserRepository.Retrieve(u => u.UserName == "User")
                .FirstOrDefault();
        }

        public void SetCurrentUser(string userName, string pasaword)
        {
            var user = _uw.UserRepository.Retrieve(u => u.UserName == userName && u.UserPassword == pasaword)
                .FirstOrDefault();
            if (user is not null)
            {
                _currentUser = user;
                UserChanged?.Invoke(this, new EventArgs());
            }
            else
            {
                // A failed match leaves the current user unchanged and raises no UserChanged
                // event.
                throw new Exception("Incorrect account or password");
            }
        }

        public User GetCurrentUser()
        {
            return _currentUser;
        }

        public IEnumerable<string> GetUsersName()
        {
            // Names come straight from the repository, with no filtering or ordering.
            return _uw.UserRepository.Retrieve().Select(s => s.UserName);
        }

        public event EventHandler? UserChanged;
    }
}
