/*
 * Entity row holding one resource Uri under a numeric Id.
 */
using System.ComponentModel.DataAnnotations;


namespace Domin.Entities;

public class UsedResource
{
    public long Id { get; set; }
    public string Uri { get; set; }

}
