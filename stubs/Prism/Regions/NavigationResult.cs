// Stands in for Prism.Regions.NavigationResult (Prism is not served here): the outcome handed to a navigation callback.
namespace Prism.Regions
{
    public class NavigationResult
    {
        public NavigationResult(bool result)
        {
            Result = result;
        }

        /// <summary>
        /// True when the target view was found and activated.
        /// </summary>
        public bool Result { get; }
    }
}
