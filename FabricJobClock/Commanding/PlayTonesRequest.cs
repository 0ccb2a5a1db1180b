/*
 * Request that asks for a sequence of tones to be played, with presets drawn from Music.
 */
using System.Collections.Generic;
using System.Linq;
using Fabric.Extensions;

namespace Fabric.JobClock.Commanding
{
    public class PlayTonesRequest : ICommandRequest
    {
        public List<Tone> Tones { get; set; }

        /// <summary>
        /// Layout is opcode 0x15, a count byte, then four bytes per tone: the frequency and then
        /// the duration, each taken as the first two bytes of BitConverter output, which are the
        /// low-order bytes on a little-endian machine. Two tones give 2 + 8 = 10 bytes. Tones must
        /// not be null, and a count above 255 wraps in the count byte.
        /// </summary>
        public byte[] ToBytes()
        {
            var bytes = new byte[2 + (4 * Tones.Count)];

            bytes[0] = 0x15;
            bytes[1] = (byte)Tones.Count;

            for (int i = 0; i < Tones.Count; i++)
            {
                System.Array.Copy(System.BitConverter.GetBytes(Tones[i].Frequency), 0, bytes, 2 + (i * 4), 2);
                System.Array.Copy(System.BitConverter.GetBytes(Tones[i].Duration), 0, bytes, 2 + (i * 4) + 2, 2);
            }

            return bytes;
        }

        public static PlayTonesRequest Default
        {
            get
            {
                return new PlayTonesRequest()
                {
                    Tones = Music.DefaultTones
                };
            }
        }

        public static PlayTonesRequest FunkyTown
        {
            get
            {
                return new PlayTonesRequest()
                {
                    Tones = Music.FunkyTownTones
                };
            }
        }

        public override string ToString()
        {
            return this.ReportAllProperties();
        }
    }
}
