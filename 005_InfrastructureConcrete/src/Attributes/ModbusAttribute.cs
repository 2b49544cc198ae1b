using System;

namespace Infrastructure.Attributes
{
    /// <summary>
    /// Maps a property to a holding register: the read value is raw * Coefficient, taken as a
    /// signed 16-bit word when IsSigned is set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ModbusAttribute : Attribute
    {
        public int Address { get; }

        public double Coefficient { get; }

        public bool IsSigned { get; }

        public ModbusAttribute(int address, double coefficient = 1, bool isSigned = false)
        {
            Address = address;
            Coefficient = coefficient;
            IsSigned = isSigned;
        }

        /// <summary>
        /// The form the Ph1000 model uses: readOnly sits on exactly the signed registers, so it
        /// sets IsSigned. The ushort address keeps positional calls on the int constructor.
        /// </summary>
        public ModbusAttribute(ushort address, double dataConvertRatio, bool readOnly)
            : this(address, dataConvertRatio, isSigned: readOnly)
        {
        }
    }
}
