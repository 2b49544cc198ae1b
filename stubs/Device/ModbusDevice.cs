// Stands in for an inverter or charger on a serial line, for the tests: a Modbus RTU slave on a
// Linux pseudo-terminal, so that System.IO.Ports.SerialPort, ModbusData, the port service and the
// flasher run for real.
//
//   using var device = new ModbusDevice(1);            // the slave id(s) it answers
//   device.Registers[30000] = 250;                     // the register map, address -> value
//   var port = new SerialPort(device.PortName, 9600);  // PortName is the terminal, e.g. /dev/pts/3
//
// - Functions 03 (read), 06 (write one) and 16 (write many) are answered with a correct CRC; they
//   read and write Registers, which the test may read and change at any time. A register never
//   set reads 0.
// - A frame for another slave id, with a bad CRC, of another function or of a wrong length gets
//   no reply, unless OtherFrames is set: it is then handed the frame and its return (null for
//   none) is sent back, e.g. the flasher's acknowledgements.
// - Error paths: ReplyId answers with that slave id instead of the one asked; BadCrc spoils the
//   CRC of every reply; ReplyGapMs sends each reply in two halves that far apart, as a slow line
//   delivers it.
// A frame is what arrives before a pause of 20 ms, as RTU frames end with a silence.
// Dispose stops the reader and closes the terminal.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Stubs.Device
{
    public sealed unsafe class ModbusDevice : IDisposable
    {
        private const int O_RDWR = 2;
        private const int O_NOCTTY = 0x100;
        private const short POLLIN = 1;
        private const int FrameGapMs = 20;

        private readonly HashSet<byte> _slaveIds;
        private readonly int _master;
        private readonly int _slave;
        private readonly Thread _reader;
        private volatile bool _stop;

        public ModbusDevice(params byte[] slaveIds)
        {
            _slaveIds = new HashSet<byte>(slaveIds);
            _master = posix_openpt(O_RDWR | O_NOCTTY);
            if (_master < 0 || grantpt(_master) != 0 || unlockpt(_master) != 0)
                throw new InvalidOperationException("No pseudo-terminal: errno " + Marshal.GetLastWin32Error());
            byte* name = stackalloc byte[128];
            if (ptsname_r(_master, name, 128) != 0)
                throw new InvalidOperationException("ptsname_r: errno " + Marshal.GetLastWin32Error());
            PortName = Marshal.PtrToStringAnsi((IntPtr)name);
            // Holding the terminal open keeps the master readable while the port is closed.
            _slave = open(PortName, O_RDWR | O_NOCTTY);
            MakeRaw(_master);
            MakeRaw(_slave);
            _reader = new Thread(ReadLoop) { IsBackground = true, Name = "ModbusDevice " + PortName };
            _reader.Start();
        }

        /// <summary>The terminal to give SerialPort as port name.</summary>
        public string PortName { get; }

        /// <summary>Holding registers by address.</summary>
        public ConcurrentDictionary<int, ushort> Registers { get; } = new ConcurrentDictionary<int, ushort>();

        /// <summary>When set, replies carry this slave id.</summary>
        public byte? ReplyId { get; set; }

        /// <summary>When set, replies carry a wrong CRC.</summary>
        public bool BadCrc { get; set; }

        /// <summary>When above 0, the pause in milliseconds between the two halves of a reply.</summary>
        public int ReplyGapMs { get; set; }

        /// <summary>Gets the frames that are no request of functions 03/06/16 for this device.</summary>
        public Func<byte[], byte[]> OtherFrames { get; set; }

        private void ReadLoop()
        {
            var frame = new List<byte>();
            byte* buffer = stackalloc byte[512];
            var fds = new PollFd { Fd = _master, Events = POLLIN };
            while (!_stop)
            {
                fds.Revents = 0;
                if (poll(&fds, 1, FrameGapMs) > 0 && (fds.Revents & POLLIN) != 0)
                {
                    long n = (long)read(_master, buffer, 512);
                    for (int i = 0; i < n; i++)
                        frame.Add(buffer[i]);
                    continue;
                }
                if (frame.Count > 0)
                {
                    var reply = Answer(frame.ToArray());
                    frame.Clear();
                    if (reply != null && !_stop)
                    {
                        int first = ReplyGapMs > 0 ? reply.Length / 2 : reply.Length;
                        fixed (byte* p = reply)
                        {
                            write(_master, p, first);
                            Thread.Sleep(ReplyGapMs);
                            write(_master, p + first, reply.Length - first);
                        }
                    }
                }
            }
        }

        private byte[] Answer(byte[] request)
        {
            var reply = Serve(request);
            if (reply == null)
                return OtherFrames?.Invoke(request);
            if (ReplyId.HasValue)
                reply[0] = ReplyId.Value;
            var crc = Crc16(reply, reply.Length - 2);
            reply[reply.Length - 2] = (byte)crc;
            reply[reply.Length - 1] = (byte)(crc >> 8);
            if (BadCrc)
                reply[reply.Length - 1] ^= 0xFF;
            return reply;
        }

        /// <summary>The reply, CRC bytes left 0, or null when the device does not answer.</summary>
        private byte[] Serve(byte[] f)
        {
            if (f.Length < 8 || !_slaveIds.Contains(f[0]))
                return null;
            var crc = Crc16(f, f.Length - 2);
            if (f[f.Length - 2] != (byte)crc || f[f.Length - 1] != (byte)(crc >> 8))
                return null;
            int address = f[2] << 8 | f[3];
            int word = f[4] << 8 | f[5];
            switch (f[1])
            {
                case 0x03 when f.Length == 8:
                    var read = new byte[5 + word * 2];
                    read[0] = f[0];
                    read[1] = 0x03;
                    read[2] = (byte)(word * 2);
                    for (int i = 0; i < word; i++)
                    {
                        Registers.TryGetValue(address + i, out var v);
                        read[3 + i * 2] = (byte)(v >> 8);
                        read[4 + i * 2] = (byte)v;
                    }
                    return read;
                case 0x06 when f.Length == 8:
                    Registers[address] = (ushort)word;
                    return f.ToArray();
                case 0x10 when f.Length == 9 + f[6] && f[6] == word * 2:
                    for (int i = 0; i < word; i++)
                        Registers[address + i] = (ushort)(f[7 + i * 2] << 8 | f[8 + i * 2]);
                    return f.Take(6).Concat(new byte[2]).ToArray();
                default:
                    return null;
            }
        }

        private static ushort Crc16(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        private static void MakeRaw(int fd)
        {
            byte* termios = stackalloc byte[256];
            if (tcgetattr(fd, termios) == 0)
            {
                cfmakeraw(termios);
                tcsetattr(fd, 0, termios);
            }
        }

        public void Dispose()
        {
            if (_stop)
                return;
            _stop = true;
            _reader.Join();
            close(_slave);
            close(_master);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int Fd;
            public short Events;
            public short Revents;
        }

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] private static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int ptsname_r(int fd, byte* buf, nint len);
        [DllImport("libc", SetLastError = true)] private static extern int open([MarshalAs(UnmanagedType.LPStr)] string path, int flags);
        [DllImport("libc", SetLastError = true)] private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] private static extern nint read(int fd, byte* buf, nint count);
        [DllImport("libc", SetLastError = true)] private static extern nint write(int fd, byte* buf, nint count);
        [DllImport("libc", SetLastError = true)] private static extern int poll(PollFd* fds, nuint nfds, int timeout);
        [DllImport("libc", SetLastError = true)] private static extern int tcgetattr(int fd, byte* termios);
        [DllImport("libc", SetLastError = true)] private static extern int tcsetattr(int fd, int action, byte* termios);
        [DllImport("libc")] private static extern void cfmakeraw(byte* termios);
    }
}
