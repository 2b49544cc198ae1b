/*
 * Tracks the current user, set by name and password, and lists user names. UserChanged signals a
 * switch.
 */
using Domin.Entities;
using System;
using System.Collections.Generic;

namespace Domin.Abstract;
public interface IUserStore
{
    public User GetCurrentUser();

    public void SetCurrentUser(string userName,string pasaword);

    event EventHandler UserChanged;

    IEnumerable<string> GetUsersName();
}
