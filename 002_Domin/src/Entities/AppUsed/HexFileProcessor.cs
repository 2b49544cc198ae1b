/*
 * Reads an Intel HEX file and groups its data records by the extended linear address in force when
 * each record appears. ParseRecord turns one text line into a length, an address, a type, data
 * bytes and a checksum. ProcessHexFileAsync reads every line first, then walks the lines in order
 * and uses the upper address from the latest type 04 record as the dictionary key. Records of
 * other types are parsed and then dropped. The caller supplies the dictionary, so repeated calls
 * add to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Domin.Entities.AppUsed
{
    /// <summary>
    /// HEX记录结构
    /// </summary>
    public class HexRecord
    {
        public int DataLength { get; set; }
        public int Address { get; set; }
        public int RecordType { get; set; }
        public byte[] Data { get; set; }
        public int Checksum { get; set; }

        // 解析HEX行
        public static HexRecord ParseRecord(string line)
        {
            // The exception this throws is not caught by ProcessHexFileAsync, so a single blank
            // line stops processing of the whole file.
            if (string.IsNullOrWhiteSpace(line) || line[0] != ':')
            {
                throw new FormatException("Invalid HEX format: line is empty or does not start with ':'");
            }

            try
            {
                var bytes = line.Substring(1); // Removes the starting colon
                // Field offsets after the colon are 2 hex digits for length, 4 for address, 2 for
                // type, then the data. For ':10010000…' the length is 16, the address is 0x0100
                // and the type is 00. The data sits at offsets 8 to 39 and the checksum at 40 to
                // 41.
                var dataLength = Convert.ToInt32(bytes.Substring(0, 2), 16);
                var address = Convert.ToInt32(bytes.Substring(2, 4), 16);
                var recordType = Convert.ToInt32(bytes.Substring(6, 2), 16);

                var record = new HexRecord
                {
                    DataLength = dataLength,
                    Address = address,

                    RecordType = recordType,
                    Data = new byte[dataLength]
                };

                for (int i = 0; i < dataLength; i++)
                {
                    record.Data[i] = Convert.ToByte(bytes.Substring(8 + i * 2, 2), 16);
                }

                // Parse checksum
                record.Checksum = Convert.ToInt32(bytes.Substring(8 + dataLength * 2, 2), 16);


                return record;
            }
            catch (Exception ex) when (ex is ArgumentOutOfRangeException || ex is FormatException)
            {
                // A Substring past the end of the line and a bad hex digit both surface as
                // FormatException, with the cause kept as the inner exception.
                throw new FormatException("HEX record line length is unexpected or data format is incorrect", ex);
            }
        }
          

    }
    public class HexFileProcessor
    {
        int currentBaseAddress;
        public async Task ProcessHexFileAsync(string filePath, Dictionary<int, List<HexRecord>> addressToDataRecords)
        {

            int currentBaseAddress = 0;
          
            var lines = await ReadAllLinesAsync(filePath);
            foreach (var line in lines)
            {
                HexRecord record = HexRecord.ParseRecord(line);
                
                if (record.RecordType == 0x04) // 扩展地址记录
                {
                    // The first two data bytes form the key, big-endian, without shifting. For
                    // example, ':020000040800F2' sets the key to 0x0800.
                    currentBaseAddress = (record.Data[0] << 8 | record.Data[1]) ;
                        
                    if (!addressToDataRecords.ContainsKey(currentBaseAddress))
                        addressToDataRecords[currentBaseAddress] = new List<HexRecord>();
             
                }
                else if (record.RecordType == 0x00) // 数据记录
                {
                    // Data that comes before any 04 record is filed under key 0.
                    if (!addressToDataRecords.ContainsKey(currentBaseAddress))
                        addressToDataRecords[currentBaseAddress] = new List<HexRecord>();
                    addressToDataRecords[currentBaseAddress].Add(record);
                }
            }
        }

        async Task<string[]> ReadAllLinesAsync(string path)
        {
            var lines = new List<string>();
            using (var reader = new StreamReader(path))
            {
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    lines.Add(line);
                }
            }
            return lines.ToArray();
        }

    }
}
