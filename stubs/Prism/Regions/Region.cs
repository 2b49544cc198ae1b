// Stands in for Prism.Regions.Region (Prism is not served here): a named place holding views, one of them active.
using System;
using System.Collections.Generic;

namespace Prism.Regions
{
    public class Region : IRegion
    {
        private readonly List<object> _views = new List<object>();
        private readonly List<object> _activeViews = new List<object>();

        public Region(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public IEnumerable<object> Views => _views;

        public IEnumerable<object> ActiveViews => _activeViews;

        public void Add(object view)
        {
            if (_views.Contains(view))
                throw new InvalidOperationException($"The view is already in region '{Name}'.");
            _views.Add(view);
        }

        /// <summary>
        /// The activated view replaces the one active before.
        /// </summary>
        public void Activate(object view)
        {
            if (!_views.Contains(view))
                throw new ArgumentException($"The view is not in region '{Name}'.", nameof(view));
            _activeViews.Clear();
            _activeViews.Add(view);
        }
    }
}
