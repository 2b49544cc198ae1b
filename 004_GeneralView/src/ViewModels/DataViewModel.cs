/*
 * Shows a set of rows of any type, optionally split into groups by the value of one named
 * property, and lets the user export the shown rows or delete them from the repository. Without a
 * group property the rows go straight into DeviceData; with one, the constructor keeps them in
 * _dataStore, builds the list of distinct group values and selects the first, and each later
 * selection filters _dataStore through ChangeDistinguish. Clear deletes either the shown group or
 * all stored rows through UnitOfWork.ClearRepository and then trims the store, the option list and
 * the selection to match.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Domin.Concrete;
using Infrastructure;
using Infrastructure.Abstract;
using Infrastructure.Concrete;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;

namespace GeneralView.ViewModels
{
    public class DataViewModel<T> : BindableBase
    {
        /// <summary>
        /// Holds only the rows that had a non-empty group value; it stays empty when no group
        /// property is used.
        /// </summary>
        private readonly ObservableCollection<T> _dataStore = new ObservableCollection<T>();
        private readonly IEventAggregator _eventAggregator = ContainerLocator.Current.Resolve<IEventAggregator>();
        private readonly PropertyInfo _distingInfo;
        private readonly ILogger _logger = ContainerLocator.Current.Resolve<ILogger>();

        /// <summary>
        /// Maps a group value to its filtered rows; the same collection instance is returned on
        /// every later selection of that value.
        /// </summary>
        private readonly Dictionary<string, ObservableCollection<T>> _filtratedDatadDictionary
            = new Dictionary<string, ObservableCollection<T>>();

        private readonly Type _type;
        private bool _clearAll;
        private Visibility _clearAllVisibility;
        private ObservableCollection<T> _deviceData;
        private ObservableCollection<string> _distinguish;
        private string _err;
        private string _selectedDisting;

        public DataViewModel(IEnumerable<T> deviceData, string distinguishFiledName = null)
        {
            // Any construction failure is caught below and only reported through Err, so the view
            // model is still created with whatever was set before the failure.
            try
            {
                _type = typeof(T);
                ClearAllVisibility = string.IsNullOrEmpty(distinguishFiledName) ? Visibility.Collapsed : Visibility.Visible;
                if (string.IsNullOrEmpty(distinguishFiledName))
                {
                    DeviceData = new ObservableCollection<T>(deviceData);
                }
                else
                {
                    // If no property of T has that name, nothing is stored, and DeviceData and
                    // Distingguish stay null.
                    var valide = CheckDistinguish(_type, distinguishFiledName, out var info);
                    var options = new List<string>();
                    if (valide)
                    {
                        foreach (var i in deviceData)
                        {
                            // Rows with a null or empty group value are dropped and never shown.
                            // Example: rows with values "A", "B", "A" give options "A" and "B",
                            // and selecting "A" shows the first and third rows.
                            var distinguish = info?.GetValue(i, null)?.ToString();
                            if (string.IsNullOrEmpty(distinguish)) continue;
                            _dataStore.Add(i);
                            options.Add(distinguish);
                        }

                        // Must be assigned before SelectedDisting is set below, because that
                        // setter filters with _distingInfo.
                        _distingInfo = info;
                        Distingguish = new ObservableCollection<string>(options.Distinct().ToList());
                        if (Distingguish.Any()) SelectedDisting = Distingguish.FirstOrDefault();
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace ?? "");
                Err = e.Message;
            }
        }

        public ObservableCollection<T> DeviceData
        {
            get => _deviceData;
            set
            {
                _deviceData = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<string> Distingguish
        {
            get => _distinguish;
            set
            {
                _distinguish = value;
                RaisePropertyChanged();
            }
        }

        public string SelectedDisting
        {
            get => _selectedDisting;
            set
            {
                // The filter runs before the new value is stored, since ChangeDistinguish is given
                // the value directly; a null or empty value sets DeviceData to null.
                if (value != _selectedDisting)
                {
                    DeviceData = ChangeDistinguish(value, _dataStore, _distingInfo);
                }

                _selectedDisting = value;
                RaisePropertyChanged();
            }
        }

        public string Err
        {
            get => _err;
            set
            {
                _err = value;
                RaisePropertyChanged();
            }
        }

        public bool ClearAll
        {
            get => _clearAll;
            set
            {
                _clearAll = value;
                RaisePropertyChanged();
            }
        }

        public Visibility ClearAllVisibility
        {
            get => _clearAllVisibility;
            set
            {
                _clearAllVisibility = value;
                RaisePropertyChanged();
            }
        }

        public DelegateCommand ViewLoadedCommand => new DelegateCommand(ViewLoaded);

        public DelegateCommand<DataGrid> ExportCommand
        {
            get { return new DelegateCommand<DataGrid>(Export); }
        }

        public DelegateCommand ClearCommand => new DelegateCommand(Clear);

        private void ViewLoaded()
        {
            // Publishes typeof(T) on ViewModelDeliveryToView each time this command runs.
            _eventAggregator.GetEvent<ViewModelDeliveryToView>().Publish(_type);
        }

        /// <summary>
        /// The CSV and Excel exports use different inputs: Excel gets a DataTable built from
        /// DeviceData, while CSV gets the rows themselves. The extension check ignores case. With no
        /// group shown (DeviceData null) there is nothing to export.
        /// </summary>
        private void Export(DataGrid dg)
        {
            if (DeviceData == null) return;
            var dialog = new SaveFileDialog
            {
                Filter = "CSV|*.csv|Excel|*.xlsx",
                AddExtension = true,
                Title = "Export data",
                CheckPathExists = true,
                FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    DateTime.Now.ToLongDateString())
            };
            // FileName defaults to the desktop folder joined with today's long date string;
            // AddExtension appends the chosen filter's extension when the typed name has none.
            if (dialog.ShowDialog() != true) return;

            var data = DeviceData.ToList().ListGenuricConvertToDataTable();

            // The two checks are independent; a name ending in neither extension exports nothing.
            if (dialog.FileName.EndsWith("xlsx", true, null))
                DataTableExport.DataToExcel(data, dialog.FileName);
            if (dialog.FileName.EndsWith("csv", true, null))
                DataTableExport.DataToCsv(DeviceData.Cast<object>(), dialog.FileName);
        }

        private void Clear()
        {
            try
            {
                var data = ContainerLocator.Current.Resolve<UnitOfWork>();
                if (ClearAll)
                {
                    // With ClearAll every stored row is deleted, not just the shown group; the
                    // empty selection that follows sets DeviceData to null when a group was
                    // selected.
                    data.ClearRepository(_dataStore.ToList());
                    // Deleted rows leave the store, so a later clear does not delete them again.
                    _dataStore.Clear();
                    Distingguish.Clear();
                    SelectedDisting = string.Empty;
                }
                else
                {
                    // Deletes only the rows of the shown group; when DeviceData is null,
                    // ClearRepository is given null.
                    data.ClearRepository(DeviceData?.ToList());
                    // The shown rows are emptied before the next group is selected.
                    foreach (var i in DeviceData ?? new ObservableCollection<T>()) _dataStore.Remove(i);
                    DeviceData?.Clear();
                    // After the cleared value is removed, the first remaining option is selected
                    // and its rows are shown; when none remain, FirstOrDefault gives null and
                    // DeviceData becomes null.
                    if (!string.IsNullOrEmpty(SelectedDisting) && Distingguish.Contains(SelectedDisting))
                    {
                        Distingguish.Remove(SelectedDisting);
                        SelectedDisting = Distingguish.FirstOrDefault();
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace ?? "");
                Err = e.Message;
            }
        }

        /// <summary>
        /// Filter results are cached per value and never dropped; Clear empties the cached group
        /// it deletes, and a cleared group leaves the option list.
        /// </summary>
        private ObservableCollection<T> ChangeDistinguish(string changeToValue, ObservableCollection<T> restoredData,
            PropertyInfo distingInfo)
        {
            if (string.IsNullOrEmpty(changeToValue)) return null;
            if (_filtratedDatadDictionary.Keys.Contains(changeToValue)) return _filtratedDatadDictionary[changeToValue];

            var collection = new ObservableCollection<T>();
            // Compares the property's ToString() with the selected text, the same conversion the
            // constructor used to build the options.
            foreach (var i in restoredData)
                if (distingInfo.GetValue(i, null).ToString() == changeToValue)
                    collection.Add(i);

            _filtratedDatadDictionary[changeToValue] = collection;
            return collection;
        }

        private bool CheckDistinguish(Type type, string disitinguish, out PropertyInfo info)
        {
            info = null;
            // The match is exact and case-sensitive over the public properties of T, and the first
            // match is used.
            if (string.IsNullOrEmpty(disitinguish)) return false;

            var haveProperty = false;

            var properties = type.GetProperties();
            foreach (var property in properties)
                if (property.Name == disitinguish)
                {
                    haveProperty = true;
                    info = property;
                    break;
                }

            return haveProperty;
        }
    }
}
