using System;

namespace Fabric.JobClock
{
    /// <summary>
    /// The 1-Wire CRC-8 (x^8 + x^5 + x^4 + 1) of a keytab's ROM: family code then the six ID bytes,
    /// least significant first. Serial numbers write the ID most significant first.
    /// </summary>
    public class KeytabCRC
    {
        /// <summary>
        /// Takes the first 14 hex characters of a serial number (family code and ID) and returns the
        /// CRC as 2 upper-case hex characters.
        /// </summary>
        public string GenerateCRC(string serial)
        {
            byte crc = Update(0, Convert.ToByte(serial.Substring(0, 2), 16));
            for (int i = 12; i > 0; i -= 2)
            {
                crc = Update(crc, Convert.ToByte(serial.Substring(i, 2), 16));
            }
            return crc.ToString("X2");
        }

        private static byte Update(byte crc, byte value)
        {
            crc ^= value;
            for (int bit = 0; bit < 8; bit++)
            {
                crc = (crc & 0x01) != 0 ? (byte)((crc >> 1) ^ 0x8C) : (byte)(crc >> 1);
            }
            return crc;
        }
    }
}
