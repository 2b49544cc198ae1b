using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Domin.Entities;
using Infrastructure.Attributes;
using Prism.Mvvm;

namespace GeneralView.ViewModels.Charts
{
    /// <summary>
    /// The IV curve of a Ph1100 as last read. The IV block holds voltage and current in turn, one
    /// pair a point, in register order; the points are scaled onto a canvas of Width x Height with
    /// the origin at the bottom left.
    /// </summary>
    public class Ph1100ChartVm : BindableBase
    {
        public const double Width = 400;
        public const double Height = 300;
        private const int IvBeginAddress = 25301;
        private const int IvEndAddress = 25328;

        public Ph1100ChartVm(Ph1100M device)
        {
            // An unread register counts as 0.
            var values = device.GetType().GetProperties()
                .Select(p => new { Attr = p.GetCustomAttributes<ModbusAttribute>().FirstOrDefault(), Property = p })
                .Where(r => r.Attr != null && r.Attr.Address >= IvBeginAddress && r.Attr.Address <= IvEndAddress)
                .OrderBy(r => r.Attr.Address)
                .Select(r => Convert.ToDouble(r.Property.GetValue(device) ?? 0))
                .ToList();
            for (int i = 0; i + 1 < values.Count; i += 2)
            {
                Curve.Add((values[i], values[i + 1]));
            }

            MaxVoltage = Curve.Select(p => p.Voltage).DefaultIfEmpty().Max();
            MaxCurrent = Curve.Select(p => p.Current).DefaultIfEmpty().Max();
            // A zero maximum would divide by zero; such a curve lies on its axis.
            double xScale = MaxVoltage > 0 ? Width / MaxVoltage : 0;
            double yScale = MaxCurrent > 0 ? Height / MaxCurrent : 0;
            Points = string.Join(" ", Curve.Select(p => string.Format(CultureInfo.InvariantCulture, "{0},{1}",
                p.Voltage * xScale, Height - p.Current * yScale)));
        }

        public List<(double Voltage, double Current)> Curve { get; } = new List<(double Voltage, double Current)>();

        public double MaxVoltage { get; }

        public double MaxCurrent { get; }

        /// <summary>
        /// Canvas points as "x,y x,y", the text form a Polyline's Points accepts.
        /// </summary>
        public string Points { get; }
    }
}
