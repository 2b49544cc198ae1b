// Stands in for Prism.Regions.IRegionCollection (Prism is not served here).
namespace Prism.Regions
{
    public interface IRegionCollection
    {
        IRegion this[string regionName] { get; }
    }
}
