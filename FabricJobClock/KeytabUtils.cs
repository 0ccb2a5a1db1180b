/*
 * Converts between 6-byte button ids and 16-character hex serial numbers. A serial is the
 * two-digit family code, the id bytes in reverse order, and a two-character CRC from KeytabCRC
 * over the first 14 characters. Validation recomputes that CRC and compares it.
 */
using System;
using System.Text;

namespace Fabric.JobClock
{
    public static class KeytabUtils
    {
        public static bool SerialNumberIsValid(string serialNumber)
        {
            // Only 16-character serials can pass; a null serial throws when Length is read.
            if (serialNumber.Length == 16)
            {
                var crc = new KeytabCRC();
                if (serialNumber.Substring(14,2) == crc.GenerateCRC(serialNumber.Substring(0,14)))
                {
                    return true;
                }
            }
            return false;
        }

        public static string ConvertButtonIdToSerialNumber(int familyCode, byte[] buttonId)
        {
            var sb = new StringBuilder(16);

            sb.Append(string.Format("{0:X2}", familyCode));
            // BitConverter.ToString gives uppercase pairs such as "01-02-03"; removing the dashes
            // leaves two characters per byte.
            char[] hex = BitConverter.ToString(buttonId).Replace("-", "").ToCharArray();

            // This walks the pairs from the end, reversing byte order but keeping digit order
            // within each pair. For example, {01,02,03,04,00,00} gives "000004030201", so family 1
            // yields the 14-character prefix "01000004030201".
            for (int i = hex.Length - 1; i > 0; i -= 2)
            {
                sb.Append(hex[i - 1].ToString());
                sb.Append(hex[i].ToString());
            }

            var crc = new KeytabCRC();
            sb.Append(crc.GenerateCRC(sb.ToString()));

            return sb.ToString();
        }

        public static byte[] ConvertSerialNumberToButtonId(string serialNumber)
        {
            // For a 16-character serial, bytes[0] is the family code, bytes[1..6] are the reversed
            // id, and bytes[7] is the CRC.
            byte[] bytes = new byte[8];
            for (int i = 0; i < serialNumber.Length; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(serialNumber.Substring(i, 2), 16);
            }
            byte[] buttonId = new byte[6];
            // For i from 6 down to 1, buttonId[6 - i] = bytes[i], which undoes the reversal and
            // drops the family code and CRC. For example, "01000004030201" plus the CRC gives
            // {01,02,03,04,00,00}.
            for (int i = bytes.Length - 2; i > 0; i--)
            {
                buttonId[buttonId.Length - i] = bytes[i];
            }

            return buttonId;
        }
    }
}
