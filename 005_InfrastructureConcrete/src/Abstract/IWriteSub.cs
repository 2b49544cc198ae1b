namespace Infrastructure.Abstract
{
    /// <summary>
    /// Marks the view models of the write dialogs.
    /// </summary>
    public interface IWriteSub
    {
    }
}
