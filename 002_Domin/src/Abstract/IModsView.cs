/*
 * Lets a view expose and replace the device model it holds.
 */
namespace Domin.Abstract
{
    public interface IModsView
    {
        #region belows are for common classes
        DeviceModelBase Device { get; set; }
        #endregion
    }
}
