// Stands in for Prism.Regions.RegionManager (Prism is not served here): navigates among the views of a region.
using System;
using System.Linq;

namespace Prism.Regions
{
    /// <summary>
    /// Navigation activates the view of the region whose type name is the target's path (the part
    /// before "?"); no view is created, so the target must have been added to the region.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        public IRegionCollection Regions { get; } = new RegionCollection();

        public void RequestNavigate(string regionName, Uri source)
        {
            RequestNavigate(regionName, source, _ => { });
        }

        public void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback)
        {
            IRegion region = Regions[regionName];
            string target = source.OriginalString.Split('?')[0];
            object view = region.Views.FirstOrDefault(v => v.GetType().Name == target);
            if (view != null)
                region.Activate(view);
            navigationCallback(new NavigationResult());
        }
    }
}
