using Domin.Abstract;
using Domin.Entities;
using Domin.Mods;
using Domin.Mods.Enums;
using Infrastructure.Abstract;
using Infrastructure.Concrete;
using Services.Abstract;

namespace Services.Concrete;

/// <summary>
///     串口数据通讯服务.
///     Runs on the port's reader thread. Nothing is thrown out of it: an exception that escapes ends
///     that port's reader until the shell starts another. ModbusData opens and closes the port on
///     every call, and is never disposed here, because disposing it disposes the courier's port.
/// </summary>
public class PortCommService : IPortCommService
{
    /// <summary>
    ///     Models that share a protocol, in the order they are tried: the first whose register the
    ///     device answers, else the last. Each register is one that model reads and the models after
    ///     it do not (the read table, MyDbInitializer). A Pv3500Pro has no register of its own, so it
    ///     is taken for a Ph1800.
    /// </summary>
    private static readonly Dictionary<ProtocolType, (DeviceType Type, int Address)[]> Probes = new()
    {
        [ProtocolType.Ph18Series] = new[]
        {
            (DeviceType.Cdy10414, 10118), // battery equalization
            (DeviceType.Ph1800, 10001), // charger status; an Ep180010414 has no charger
            (DeviceType.Ep180010414, 0)
        },
        [ProtocolType.EPSeries] = new[]
        {
            (DeviceType.Ep3300Tlv, 30042),
            (DeviceType.Pv2000PK, 30030),
            (DeviceType.Ep3300, 31200),
            (DeviceType.Ep2000Pro, 0)
        }
    };

    private readonly IModbusDataHandler _handler;
    private readonly ILogger _logger;

    public PortCommService(IModbusDataHandler handler, ILogger logger)
    {
        _handler = handler;
        _logger = logger;
    }

    /// <summary>
    ///     Tries the enabled protocols in order and stops at the first one with an answering id. The
    ///     answering ids become the courier's devices, all of the one type told from the protocol and
    ///     the first answer; with no answer the courier stays Scanning. Ph1100 goes last: its scan
    ///     block 20001-20005 lies inside the 18 series' 20000-20016, at the same default id and baud
    ///     rate, so an 18-series device would otherwise be taken for a Ph1100.
    /// </summary>
    public void Scan(Courier c, IEnumerable<CommParams> commParamses)
    {
        foreach (CommParams p in commParamses.OrderBy(q => q.ProtocolType == ProtocolType.Ph1100))
        {
            try
            {
                c.Port.BaudRate = p.PortBaudrate;
                c.Port.Parity = p.Parity;
                c.Port.DataBits = p.DataBit;
                c.Port.StopBits = p.StopBits;
                c.Port.Handshake = p.Handshake;
                c.Port.DtrEnable = p.Dtr;
                c.Port.RtsEnable = p.Rts;

                List<int> ids = p.GetDeviceIds()
                    .Where(id =>
                    {
                        bool answered = TryRead(c, id, p.ScanStartAddress, p.ScanFieldCnt);
                        Thread.Sleep(p.AfterScanTxWait);
                        return answered;
                    }).ToList();
                if (!ids.Any()) continue;

                DeviceType type = Probes.TryGetValue(p.ProtocolType, out var probes)
                    ? probes.First(t => t == probes.Last() || TryRead(c, ids.First(), t.Address, 1)).Type
                    : ProtocolToDeviceMapper.GetDeviceTypesFromProtocol(p.ProtocolType).Single();
                c.Devices = ids.Select(id =>
                {
                    DeviceModelBase d = CreateModel(type);
                    d.DeviceId = id;
                    d.courier = c;
                    return d;
                }).ToList();
                c.DeviceType = type;
                c.FaultCnt = 0;
                c.PortState = PortStates.Working;
                _logger.Info($"{c.PortName}: {type} Id:{string.Join(",", c.Devices.Select(d => d.DeviceId))}");
                return;
            }
            catch (Exception e)
            {
                // A bad id list (GetDeviceIds throws) or port setting skips this protocol only.
                _logger.Info($"{c.PortName} {p.ProtocolType}: {e.Message}");
            }
        }
    }

    /// <summary>
    ///     The Cdy10414 rows of the read table that every device of the courier answers.
    /// </summary>
    public List<InfoOfGetData> ProbeValidRange(Courier c, List<InfoOfGetData> info)
    {
        return info.Where(i => i.DeviceType == DeviceType.Cdy10414)
            .Where(i => c.Devices.All(d => TryRead(c, d.DeviceId, i.StartAddress, i.FeildLength)))
            .ToList();
    }

    /// <summary>
    ///     Reads the rows of the courier's type into each device with the device's own id, then
    ///     handles it. A failing device counts one fault; a pass without fault resets the count.
    /// </summary>
    public void Read(Courier c, IEnumerable<InfoOfGetData> info)
    {
        var rows = info.Where(i => i.DeviceType == c.DeviceType).ToList();
        bool fault = false;
        foreach (DeviceModelBase d in c.Devices)
        {
            try
            {
                var segments = rows.Select(i => new SegmentData
                    { DeviceId = d.DeviceId, BeginAddress = i.StartAddress, Length = i.FeildLength });
                new ModbusData(c.Port).ReadData(segments, d);
                d.courier = c;
                d.Handle();
            }
            catch (Exception e)
            {
                fault = true;
                c.FaultCnt++;
                _logger.Info($"{c.PortName} Id:{d.DeviceId} read: {e.Message}");
            }
        }

        if (!fault) c.FaultCnt = 0;
    }

    /// <summary>
    ///     Sends every queued command: function 06 when Values is null, otherwise function 16 of
    ///     Values. Each command adds one line to WriteResult.
    /// </summary>
    public void Write(Courier c)
    {
        List<string> results = new();
        while (c.Commands.TryDequeue(out WriteData w))
        {
            string frame = w.Values == null
                ? $"{w.DeviceId:X2} 06 {w.Address:X4} {w.Value:X4}"
                : $"{w.DeviceId:X2} 10 {w.Address:X4} {w.Values.Length:X4} {w.Values.Length * 2:X2} " +
                  string.Join(" ", w.Values.Select(v => v.ToString("X4")));
            try
            {
                // ModbusData.WriteData takes the whole frame text, CRC included.
                frame = BitConverter.ToString(_handler.GenerateCrc16(frame)).Replace("-", " ");
                new ModbusData(c.Port).WriteData(frame);
                results.Add($"{c.PortName} Id:{w.DeviceId} Addr:{w.Address} OK");
            }
            catch (Exception e)
            {
                results.Add($"{c.PortName} Id:{w.DeviceId} Addr:{w.Address} Fail:{e.Message}");
                _logger.Info($"{c.PortName} write {frame}: {e.Message}");
            }
        }

        if (!string.IsNullOrEmpty(c.WriteResult)) results.Insert(0, c.WriteResult);
        c.WriteResult = string.Join(Environment.NewLine, results);
    }

    /// <summary>
    ///     Whether the device answers a read of the block; the values go nowhere.
    /// </summary>
    private bool TryRead(Courier c, int id, int address, int length)
    {
        try
        {
            new ModbusData(c.Port).ReadData(
                new[] { new SegmentData { DeviceId = id, BeginAddress = address, Length = length } }, new object());
            return true;
        }
        catch (Exception e)
        {
            _logger.Info($"{c.PortName} Id:{id} {address}({length}): {e.Message}");
            return false;
        }
    }

    private static DeviceModelBase CreateModel(DeviceType type) => type switch
    {
        DeviceType.Ph1000 => new Ph1000M(),
        DeviceType.Ep3300 => new Ep3300M(),
        DeviceType.Ph5000 => new Ph5000M(),
        DeviceType.Pc1800 => new Pc1800M(),
        DeviceType.Ph1800 => new Ph1800M(),
        DeviceType.Ep180010414 => new Ep180010414M(),
        DeviceType.Cdy10414 => new Cdy10414M(),
        DeviceType.Ep2000Pro => new Ep2000ProM(),
        DeviceType.Ep3300Tlv => new Ep3300TlvM(),
        DeviceType.Pv2000PK => new Pv2000PkM(),
        DeviceType.Ph1100 => new Ph1100M(),
        _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
    };
}
