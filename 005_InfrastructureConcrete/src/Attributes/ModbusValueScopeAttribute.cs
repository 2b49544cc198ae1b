using System;

namespace Infrastructure.Attributes
{
    /// <summary>
    /// The range a written value must lie in, both ends included.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ModbusValueScopeAttribute : Attribute
    {
        public double MaxValue { get; }

        public double MinValue { get; }

        /// <param name="defaultValue">The device's default; nothing reads it.</param>
        public ModbusValueScopeAttribute(double maxValue, double minValue, double defaultValue)
        {
            MaxValue = maxValue;
            MinValue = minValue;
        }
    }
}
