using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Domin.Mods;
using Infrastructure;
using Prism.Mvvm;

namespace CC.Themes
{
    /// <summary>
    /// Chooses among the colour dictionaries shipped under Themes/Colors. The choice replaces the
    /// colour dictionary among the application's merged dictionaries, where App finds it on exit
    /// and stores it for the next start.
    /// </summary>
    public class ThemeSwitcherVm : BindableBase
    {
        public List<string> Themes { get; } = new List<string> { "Neutral", "Light", "Dark" };

        private string _selectedTheme;

        public string SelectedTheme
        {
            get => _selectedTheme;
            set
            {
                if (value == _selectedTheme) return;
                _selectedTheme = value;
                SetColors(ColorsUri(value));
                RaisePropertyChanged("SelectedTheme");
            }
        }

        public ThemeSwitcherVm()
        {
            List<string> loaded = Helper.GetResourcUri(Application.Current.Resources.MergedDictionaries).ToList();
            _selectedTheme = Themes.FirstOrDefault(t => loaded.Contains(ColorsUri(t)));
        }

        private static string ColorsUri(string theme)
        {
            return GlobalPath.RessourcePath($"Themes/Colors/Colors_{theme}.xaml");
        }

        /// <summary>
        /// The colour dictionary sits inside the wrapper App merges at start-up; without one the new
        /// dictionary is merged at the top.
        /// </summary>
        private static void SetColors(string uri)
        {
            Collection<ResourceDictionary> owner = FindColorsOwner(Application.Current.Resources.MergedDictionaries)
                                                   ?? Application.Current.Resources.MergedDictionaries;
            ResourceDictionary colors = Helper.ConvertStringToResourceDictionary(uri);
            ResourceDictionary old = owner.FirstOrDefault(IsColors);
            if (old != null)
            {
                owner[owner.IndexOf(old)] = colors;
            }
            else
            {
                owner.Add(colors);
            }
        }

        private static Collection<ResourceDictionary> FindColorsOwner(Collection<ResourceDictionary> dicts)
        {
            if (dicts.Any(IsColors)) return dicts;
            return dicts.Select(d => FindColorsOwner(d.MergedDictionaries)).FirstOrDefault(c => c != null);
        }

        private static bool IsColors(ResourceDictionary d)
        {
            return d.Source != null && d.Source.OriginalString.StartsWith(GlobalPath.RessourcePath("Themes/Colors/"));
        }
    }
}
