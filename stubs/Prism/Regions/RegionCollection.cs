// Stands in for Prism.Regions.RegionCollection (Prism is not served here): the regions by name.
using System.Collections.Generic;

namespace Prism.Regions
{
    /// <summary>
    /// No XAML declares a region, so a region is created the first time its name is asked for.
    /// </summary>
    public class RegionCollection : IRegionCollection
    {
        private readonly Dictionary<string, IRegion> _regions = new Dictionary<string, IRegion>();

        public IRegion this[string regionName]
        {
            get
            {
                if (!_regions.TryGetValue(regionName, out IRegion region))
                {
                    region = new Region(regionName);
                    _regions.Add(regionName, region);
                }
                return region;
            }
        }
    }
}
