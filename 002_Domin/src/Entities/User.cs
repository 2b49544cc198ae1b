/*
 * Entity row for a user account: Id, user name and password.
 */
using System.ComponentModel.DataAnnotations;
using System.Security.AccessControl;

namespace Domin.Entities;
public class User
{
    public long Id { get; set; }
    public string UserName { get; set; }
    public string UserPassword { get; set; }

}
