/*
 * Holds serial port and scan settings under an Id, and parses the device id list. DeviceIds,
 * PortBaudrate, AfterScanTxWait and Enable raise change notifications for binding. The other
 * settings are plain properties, and a bound view does not hear when they change.
 */
using System.ComponentModel.DataAnnotations;
using System.IO.Ports;
using Domin.Mods;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Domin.Entities
{
    public sealed class CommParams : BindableBase
    {

        public long Id { get; set; }

        public Domin.Mods.ProtocolType ProtocolType { get; set; }

        private int _AfterScanTxWait;

        private int _PortBaudrate;

        private string _DeviceIds;

        public string DeviceIds
        {
            get => _DeviceIds;
            set
            {
                if (value == _DeviceIds) return;
                _DeviceIds = value;
                RaisePropertyChanged();
            }
        }
        public int PortBaudrate
        {
            get => _PortBaudrate;
            set
            {
                if (value == _PortBaudrate) return;
                _PortBaudrate = value;
                RaisePropertyChanged();
            }
        }
        public Parity Parity { get; set; }
        /// <summary>
        /// The defaults are 8 data bits, one stop bit, one scan field and enabled.
        /// </summary>
        public int DataBit { get; set; } = 8;
        public StopBits StopBits { get; set; } = StopBits.One;
        public bool Dtr { get; set; }
        public Handshake Handshake { get; set; }
        public bool Rts { get; set; }
        public int AfterScanTxWait
        {
            get => _AfterScanTxWait;
            set
            {
                if (value == _AfterScanTxWait) return;
                _AfterScanTxWait = value;
                RaisePropertyChanged();
            }
        }



        public int ScanStartAddress { get; set; }
        public int ScanFieldCnt { get; set; } = 1;


        private bool _enable = true;

        public bool Enable
        {
            get => _enable;
            set
            {
                if (value == _enable) return;
                _enable = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Takes every run of digits in DeviceIds, whatever the separators, and keeps the values
        /// from 1 to 254. For example, "1, 3;3 300" gives [1, 3]: 300 is out of range and the
        /// second 3 is dropped, keeping first-seen order.
        /// </summary>
        public List<int> GetDeviceIds()
        {
            List<int> ids = [];
            var regex = new Regex("\\d+");
            // A null DeviceIds makes Regex.Matches throw ArgumentNullException.
            var matches = regex.Matches(DeviceIds);
            foreach (Match match in matches)
            {
                // A digit run too long for an int fails TryParse and is skipped.
                if (int.TryParse(match.Value, out int value) && value > 0 && value < 255)
                {
                    ids.Add(value);
                }
            }
            // If no id is valid this throws, so callers never receive an empty list.
            if (ids.Any() == false)
            {
                throw new Exception("Device id Error:No id. ");
            }

            return ids.Distinct().ToList();
        }
    }


}
