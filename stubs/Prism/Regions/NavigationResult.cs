// Stands in for Prism.Regions.NavigationResult (Prism is not served here): the outcome handed to a navigation callback.
namespace Prism.Regions
{
    public class NavigationResult
    {
    }
}
