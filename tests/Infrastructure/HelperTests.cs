/*
 * Checks the Helper text conversions. ModbusValueConvter either indexes a table by value or, in
 * bit mode, joins the entries of every set bit. The other helpers parse, pad, format and join
 * strings.
 */
using System.Collections.Generic;
using Infrastructure;
using Xunit;

namespace Tests.Infrastructure
{
    /// <summary>
    /// The conversions the device models turn their registers into text with.
    /// </summary>
    public class HelperTests
    {
        private static readonly string[] Arr = { "a", "", "c" };

        [Fact]
        public void ModbusValueConvterIndexesOrDecodesBits()
        {
            Assert.Equal("c", Helper.ModbusValueConvter(2, Arr));
            // Index 3 is past the end of the three-entry array, so the result is an empty string
            // rather than an error.
            Assert.Equal("", Helper.ModbusValueConvter(3, Arr));
            Assert.Equal("", Helper.ModbusValueConvter((int?)null, Arr));
            // bit 0 is index 0; an empty entry adds nothing
            Assert.Equal("a,c", Helper.ModbusValueConvter(0b111, Arr, true));
            // 4 is 0b100, so only bit 2 is set and the entry at index 2 is chosen.
            Assert.Equal("c", Helper.ModbusValueConvter<string[]>((ushort)4, Arr, true));
            var bits16 = new string[16];
            bits16[15] = "top";
            // -32768 is 0x8000 as a 16-bit value, so a negative short sets bit 15 alone.
            Assert.Equal("top", Helper.ModbusValueConvter((short)-32768, bits16, true));
            var d = new Dictionary<int, string> { { 4, "x" } };
            Assert.Equal("x", Helper.ModbusValueConvter(4, d, false));
            Assert.Equal("", Helper.ModbusValueConvter(5, d));
            // upper word first: bits 16 and 15
            var bits32 = new string[32];
            bits32[15] = "low";
            bits32[16] = "high";
            // The word 0x0001 followed by 0x8000 forms 0x00018000, and the result lists the
            // entries in rising bit order.
            Assert.Equal("low,high", Helper.ModbusValueConvter("00018000", bits32));
        }

        [Fact]
        public void TextHelpers()
        {
            Assert.Equal("c", Helper.SelectToShow("2", Arr));
            Assert.Equal("", Helper.SelectToShow((string)null, Arr));
            Assert.Equal("x", Helper.SelectToShow((short?)1, new Dictionary<int, string> { { 1, "x" } }));
            // The high byte 0x41, the ASCII code for "A", comes first, then 0x42.
            Assert.Equal("AB", Helper.IntToAscii(0x4142, 2));
            Assert.Equal("0000000000000101", Helper.DecimalToBinary(5, 16));
            // The negative short is shown as its 16-bit pattern, not with a minus sign.
            Assert.Equal("1010000000000000", Helper.DecimalToBinary(unchecked((short)0xA000), 16));
            // The point goes before the last two digits.
            Assert.Equal("1.01", Helper.FormatEdition("101", 2));
            // The empty entry is skipped, so no blank line appears between a and b.
            Assert.Equal("a\nb", Helper.CombineString(new[] { "a", "", "b" }, "\n"));
        }
    }
}
