// Stands in for Prism.Regions.IRegion (Prism is not served here).
using System.Collections.Generic;

namespace Prism.Regions
{
    public interface IRegion
    {
        IEnumerable<object> Views { get; }

        IEnumerable<object> ActiveViews { get; }

        void Add(object view);

        void Activate(object view);
    }
}
