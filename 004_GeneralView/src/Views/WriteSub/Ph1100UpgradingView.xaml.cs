using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Domin.Abstract;
using Domin.Concrete;
using Domin.Entities.AppUsed;
using Domin.Mods;
using Microsoft.Win32;
using Prism.Ioc;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ph1100UpgradingView.xaml 的交互逻辑
    /// Sends a hex file to the device through HexFlasher. The courier's reader gives the port up
    /// for the upgrade and scans again afterwards.
    /// </summary>
    public partial class Ph1100UpgradingView : Window
    {
        /// <summary>
        /// Command byte of a frame that carries image data.
        /// </summary>
        private const byte WriteCommand = 0x01;

        private readonly Courier _courier;
        private readonly UnitOfWork _uw = ContainerLocator.Container.Resolve<UnitOfWork>();

        /// <summary>
        /// Its DeviceId is the SN the frames are addressed to.
        /// </summary>
        public DeviceModelBase Device { get; set; }

        public Ph1100UpgradingView(Courier courier)
        {
            InitializeComponent();
            _courier = courier;
            LoadTargets();
        }

        private void LoadTargets()
        {
            TargetBox.ItemsSource = _uw.GetAllAdressBits().ToList();
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "Hex file (*.hex)|*.hex" };
            if (dialog.ShowDialog(this) == true)
            {
                FileBox.Text = dialog.FileName;
            }
        }

        private void EditAdressBits_Click(object sender, RoutedEventArgs e)
        {
            new AdressBitEditor { Owner = this }.ShowDialog();
            LoadTargets();
        }

        /// <summary>
        /// One frame per data record, under the base address of its 04 record. Bit is the width
        /// of one target address, so a 16-bit DSP counts byte addresses in halves.
        /// </summary>
        private async void Upgrade_Click(object sender, RoutedEventArgs e)
        {
            if (!(TargetBox.SelectedItem is AdressBit target) || string.IsNullOrEmpty(FileBox.Text) || Device == null)
            {
                return;
            }

            UpgradeButton.IsEnabled = false;
            string msg;
            try
            {
                var records = new Dictionary<int, List<HexRecord>>();
                await new HexFileProcessor().ProcessHexFileAsync(FileBox.Text, records);

                int addressUnitSize = target.Bit / 8;
                var customFrame = new CustomFrame { SN = (byte)Device.DeviceId, Type = target.Type };
                var frames = new List<byte[]>();
                foreach (var block in records)
                {
                    customFrame.BaseAddress = (ushort)block.Key;
                    foreach (var record in block.Value)
                    {
                        frames.Add(HexFlasher.CalculateCrc16WithData(
                            HexFlasher.BuildCommandFrame(customFrame, WriteCommand, record.Address / addressUnitSize, record.Data)));
                    }
                }
                Progress.Maximum = frames.Count;

                // The reader thread closes the port once the courier is no longer scanned or read.
                _courier.PortState = PortStates.Disabled;
                while (_courier.Port.IsOpen)
                {
                    await Task.Delay(100);
                }

                int sent = 0;
                msg = await Task.Run(() =>
                {
                    using (var flasher = new HexFlasher(_courier.PortName, _courier.Port.BaudRate))
                    {
                        flasher.FlashHex(frames, customFrame, out string result, count =>
                        {
                            sent = count;
                            Dispatcher.Invoke(() => Progress.Value = count);
                        }, addressUnitSize);
                        // FlashHex leaves the port open when a frame fails.
                        flasher._serialPort.Close();
                        return sent == frames.Count ? "Upgrade completed" : result;
                    }
                });
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            finally
            {
                if (_courier?.PortState == PortStates.Disabled)
                {
                    _courier.PortState = PortStates.Scanning;
                }
                UpgradeButton.IsEnabled = true;
            }

            MessageBlock.Text = msg;
            new SelfClosingPromptView { ShowContent = msg }.Show();
        }
    }
}
