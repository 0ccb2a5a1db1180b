/*
 * Decodes the eight-byte authenticate reply into status flags, a device time, a supply voltage and
 * a count. It also offers a Default response and an IsDefault check that compares a decoded reply
 * with it.
 */
using System;
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
  public class AuthenticateResponse : ICommandResponse
  {
    public bool IsAuthenticated { get; set; }
    public bool IsEepromError { get; set; }
    public bool IsDeviceReset { get; set; }
    public bool IsClockReset { get; set; }
    public DateTime DateTime { get; set; }
    public double Voltage { get; set; }
    public int UncollectedCount { get; set; }

    /// <summary>
    /// Byte 0 holds four status bits (0x01, 0x02, 0x04, 0x08), the time is read from offset 1, byte
    /// 5 scales linearly to 0–3.3 (255 gives 3.3, 128 about 1.66), and bytes 6–7 form an unsigned
    /// 16-bit count; an array shorter than eight bytes throws.
    /// </summary>
    public static ICommandResponse FromBytes(byte[] bytes) => new AuthenticateResponse
    {
      IsAuthenticated = ((bytes[0] & 0x01) == 1),
      IsEepromError = ((bytes[0] & 0x02) != 0),
      IsDeviceReset = ((bytes[0] & 0x04) != 0),
      IsClockReset = ((bytes[0] & 0x08) != 0),
      DateTime = Posix.FromPOSIX(bytes, 1),
      Voltage = bytes[5] / 255d * 3.3,
      UncollectedCount = BitConverter.ToUInt16(bytes, 6),
    };

    public static AuthenticateResponse Default => new AuthenticateResponse
    {
      IsAuthenticated = true,
      IsEepromError = false,
      IsDeviceReset = false,
      IsClockReset = true,
      DateTime = new DateTime(1970, 1, 1, 0, 0, 0),
      Voltage = 3.3,
      UncollectedCount = 0
    };

    /// <summary>
    /// IsClockReset and DateTime are not compared, and Voltage only has to be at most 3.3, which
    /// every decoded value is, since byte 5 cannot exceed 255.
    /// </summary>
    public bool IsDefault
    {
      get
      {
        var defaults = Default;
        return
            IsAuthenticated == defaults.IsAuthenticated &&
            IsEepromError == defaults.IsEepromError &&
            IsDeviceReset == defaults.IsDeviceReset &&
            Voltage <= defaults.Voltage &&
            UncollectedCount == defaults.UncollectedCount;
      }
    }

    public override string ToString() => this.ReportAllProperties();
  }
}
