/*
 * Code-behind for the main window, which binds it to its view model and reacts to that model's
 * changes. The constructor makes the view model the DataContext and hands it the main control, the
 * result popup and the window. It sets a custom placement for the error popup and listens for
 * InverterRun changes to switch visual states. A button collapses or restores the left bar, and
 * loading the window starts the view model's background worker.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;

namespace SolarMonitor
{
    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView : Window
    {
        /// <summary>
        /// Holds LeftBar.Width from the last collapse so the next click can restore it; it stays 0
        /// until the first collapse.
        /// </summary>
        private double _leftBarWidth;
        public ShellView(ShellViewModule vm)
        {
            InitializeComponent();
            this.DataContext = vm;
            // Runs after InitializeComponent, because the named controls passed here are only
            // created by that call.
            vm.SetUsedControl(MainControl, ResultPopup, this);
            ErrPopup.CustomPopupPlacementCallback=new CustomPopupPlacementCallback(PlacePopup);
            vm.PropertyChanged += Vm_PropertyChanged;
        }

        /// <summary>
        /// InverterRun true, false and null select the states InverterOn, inverterOff and
        /// Inverter_Null of the layout grid.
        /// </summary>
        private void Vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "InverterRun")
            {
                bool? run = ((ShellViewModule)sender).InverterRun;
                // The false argument switches states without running transitions.
                VisualStateManager.GoToElementState(LayoutRoot, run == true ? "InverterOn" : run == false ? "inverterOff" : "Inverter_Null", false);
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // ActualWidth above 0.5 counts as open, so a bar rendered at a near-zero width counts
            // as collapsed.
            if (Math.Abs(LeftBar.ActualWidth) > 0.5)
            {
                _leftBarWidth = LeftBar.Width;
                LeftBar.Width = 0;
                BarButton.Content = ">>>";
            }
            else
            {
                LeftBar.Width = _leftBarWidth;
                BarButton.Content="<<<";
            }
        }

        private void ResultPopup_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            ResultPopup.IsOpen = false;
        }
        /// <summary>
        /// The offset argument is ignored. For a 400x300 target and a 100x50 popup, the popup goes
        /// to x=150, centred horizontally, and y=200, so its bottom edge sits 50 above the target's
        /// bottom.
        /// </summary>
        private CustomPopupPlacement[] PlacePopup(Size popupSize, Size targetSize, Point offset)
        {
            // compute the actual popup position
            Point popupPos = new Point(targetSize.Width / 2 - popupSize.Width / 2, targetSize.Height - popupSize.Height * 2);
            // create a placement value
            var placement = new CustomPopupPlacement(popupPos, PopupPrimaryAxis.Vertical);
            // now return the position of the popup
            return new CustomPopupPlacement[] { placement };
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ShellViewModule vm)
            {
                // Does nothing when the DataContext is not a ShellViewModule.
                vm._mainWorker.RunWorkerAsync();
            }
        }
    }
}
