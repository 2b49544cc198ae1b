namespace Infrastructure.Abstract
{
    /// <summary>
    /// Modbus frame handling: CRC, hex text and reply decoding
    /// </summary>
    public interface IModbusDataHandler
    {
        /// <summary>
        /// Hex text, spaces allowed, to bytes.
        /// </summary>
        byte[] HexStringToBytes(string hex);

        /// <summary>
        /// The frame bytes of the hex text with the CRC16 appended, low byte first.
        /// </summary>
        byte[] GenerateCrc16(string hex);

        /// <summary>
        /// True when the last two bytes are the CRC16 of the bytes before them.
        /// </summary>
        bool Crc16Check(byte[] frame);

        /// <summary>
        /// The registers of a function 03 reply as four-digit hex strings.
        /// </summary>
        string[] OriginalBytesToDataArray(byte[] reply, int count);
    }
}
