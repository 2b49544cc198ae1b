using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using Domin.Abstract;
using Infrastructure.Concrete;
using Prism.Mvvm;

namespace Domin.Mods
{
    /// <summary>
    /// One serial port and what was found on it. The reader thread and the UI thread share it:
    /// Commands is a concurrent queue, and Devices is only ever replaced as a whole list. Two
    /// couriers are equal when their port names are equal, ignoring case.
    /// </summary>
    public class Courier : BindableBase, IEquatable<Courier>
    {
        private PortStates _portState;

        /// <summary>
        /// A port found while running starts Scanning.
        /// </summary>
        public Courier(string portName) : this(portName, PortStates.Scanning)
        {
        }

        public Courier(string portName, PortStates state)
        {
            PortName = portName;
            _portState = state;
            Port = new SerialPort(portName);
        }

        public string PortName { get; }

        /// <summary>
        /// Every change sets IsStatesChanged, which the UI resets once it has shown it.
        /// </summary>
        public PortStates PortState
        {
            get => _portState;
            set
            {
                if (value == _portState) return;
                _portState = value;
                IsStatesChanged = true;
                RaisePropertyChanged();
            }
        }

        public bool IsStatesChanged { get; set; }

        /// <summary>
        /// The type of every device in Devices; one courier holds one type only.
        /// </summary>
        public DeviceType DeviceType { get; set; }

        public List<DeviceModelBase> Devices { get; set; } = new List<DeviceModelBase>();

        /// <summary>
        /// Opened and closed by the reader thread only.
        /// </summary>
        public SerialPort Port { get; }

        /// <summary>
        /// Filled by the UI thread, drained by the reader thread before its next read.
        /// </summary>
        public ConcurrentQueue<WriteData> Commands { get; } = new ConcurrentQueue<WriteData>();

        public int FaultCnt { get; set; }

        public string WriteResult { get; set; }

        /// <summary>
        /// Forgets the devices found so that the next pass scans again; a Disabled port stays
        /// Disabled. The port is left as it is, because the reader thread owns it.
        /// </summary>
        public void Initialize()
        {
            Devices = new List<DeviceModelBase>();
            DeviceType = DeviceType.None;
            FaultCnt = 0;
            while (Commands.TryDequeue(out _)) { }
            if (PortState == PortStates.Working) PortState = PortStates.Scanning;
        }

        public bool Equals(Courier other) =>
            other is not null && string.Equals(PortName, other.PortName, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => Equals(obj as Courier);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(PortName);

        public override string ToString() => PortName;
    }
}
