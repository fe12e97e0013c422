// Stand-in for Android.Graphics.Bitmap (Mono.Android): an ARGB pixel image that can be copied and
// written out as PNG.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        readonly int[] m_Pixels;

        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
            m_Pixels = new int[width * height];
        }

        public int Width { get; }

        public int Height { get; }

        public enum CompressFormat
        {
            Jpeg = 0,
            Png = 1,
            Webp = 2,
        }

        public static Bitmap CreateBitmap(Bitmap source)
        {
            var copy = new Bitmap(source.Width, source.Height);
            Array.Copy(source.m_Pixels, copy.m_Pixels, source.m_Pixels.Length);
            return copy;
        }

        /// <summary>
        /// Writes the image in the given format; PNG is lossless, so quality is ignored for it.
        /// Only PNG is supported here.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (format != CompressFormat.Png)
                return false;

            stream.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);

            var header = new byte[13];
            WriteInt(header, 0, Width);
            WriteInt(header, 4, Height);
            header[8] = 8;   // bit depth
            header[9] = 6;   // RGBA
            WriteChunk(stream, "IHDR", header);

            var raw = new MemoryStream();
            for (int y = 0; y < Height; y++)
            {
                raw.WriteByte(0);   // no filter
                for (int x = 0; x < Width; x++)
                {
                    int argb = m_Pixels[y * Width + x];
                    raw.WriteByte((byte)(argb >> 16));
                    raw.WriteByte((byte)(argb >> 8));
                    raw.WriteByte((byte)argb);
                    raw.WriteByte((byte)(argb >> 24));
                }
            }

            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true))
                z.Write(raw.ToArray(), 0, (int)raw.Length);
            WriteChunk(stream, "IDAT", packed.ToArray());
            WriteChunk(stream, "IEND", new byte[0]);
            return true;
        }

        static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var head = new byte[8];
            WriteInt(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            stream.Write(head, 0, 8);
            stream.Write(data, 0, data.Length);

            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }

            var tail = new byte[4];
            WriteInt(tail, 0, (int)~crc);
            stream.Write(tail, 0, 4);
        }
    }
}
