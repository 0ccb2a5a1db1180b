// Stand-in for Splat.Drawing (not served here): the platform-neutral bitmap that the signature
// screen saves. The Android stand-in makes one from a native bitmap (BitmapMixins.FromNative).
using System;
using System.IO;
using System.Threading.Tasks;

namespace Splat
{
    public enum CompressedBitmapFormat
    {
        Png,
        Jpeg
    }

    public interface IBitmap : IDisposable
    {
        /// <summary>
        /// Writes the image to the stream in the format; quality (0 to 1) applies to Jpeg.
        /// </summary>
        Task Save(CompressedBitmapFormat format, float quality, Stream target);
    }
}
