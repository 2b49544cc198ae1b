/*
 * Logs in a fixed user: the constructor looks up the user by id and keeps its name, and Confirm
 * passes that name with the typed password to the IUserStore, showing any failure in Err.
 */
using System;
using System.Linq;
using Domin.Abstract;
using Domin.Concrete;
using Domin.Entities;
using Infrastructure.Abstract;
using Infrastructure.Concrete;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;

namespace GeneralView.ViewModels
{
    public class LoginVm : BindableBase
    {
        private readonly string _name;
        private readonly ILogger _logger;
        private string _err;
        private string _pwd;

        /// <summary>
        /// </summary>
        /// <param name="userId"> default is 0</param>
        // ReSharper disable once MemberCanBePrivate.Global
        public LoginVm(int userId=0)
        {
            // Reads every user through a new UnitOfWork rather than one from the container; an
            // unknown id, including the default 0 when no user has it, throws before the view
            // model exists.
            var user = new UnitOfWork().UserRepository.Retrieve().ToArray().FirstOrDefault(p => p.Id == userId);
            if (user == null)
            {
                throw new Exception("User error.");
            }
            _name = user.UserName;
            _logger = new Logger();
        }

        public string UserName => _name;

        public string Pwd
        {
            get => _pwd;
            set
            {
                _pwd = value;
                RaisePropertyChanged();
            }
        }

        public string Err
        {
            get => _err;
            set
            {
                _err = value;
                RaisePropertyChanged();
            }
        }

        public DelegateCommand ConfirmCommand => new DelegateCommand(Confirm);

        private void Confirm()
        {
            var users = ContainerLocator.Current.Resolve<IUserStore>();

            try
            {
                // A successful call changes nothing here, not even Err, so a message left by an
                // earlier failure stays visible.
                users.SetCurrentUser(_name, Pwd);
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace ?? "");
                Err = e.Message;
            }
        }
    }
}
