// Stand-in for the NuGet package Xamarin.Controls.SignaturePad.Forms (namespace SignaturePad.Forms,
// not served here).
// The pad keeps the strokes drawn on it (DrawStroke, one list of points per stroke, as a finger
// would draw them; the screen uses it) and is blank until the first stroke. The clear label wipes
// them. GetImageStreamAsync paints the strokes onto a white image around their bounds and encodes
// it as PNG (zlib through System.IO.Compression, no drawing library).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    public enum SignatureImageFormat
    {
        Png
    }

    public class SignaturePadView : ContentView
    {
        const int ImageMargin = 5;

        readonly List<Point[]> m_Strokes = new List<Point[]>();
        readonly BoxView m_SignatureLine;

        public SignaturePadView()
        {
            CaptionLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            ClearLabel = new Label { Text = "Clear", IsVisible = false };
            ClearLabel.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Clear) });
            m_SignatureLine = new BoxView { HeightRequest = 1, Color = Color.Gray, VerticalOptions = LayoutOptions.EndAndExpand };

            Content = new StackLayout
            {
                Children = { ClearLabel, m_SignatureLine, CaptionLabel }
            };
        }

        public Label CaptionLabel { get; }
        public Label ClearLabel { get; }
        public Color StrokeColor { get; set; } = Color.Black;
        public float StrokeWidth { get; set; } = 2f;

        public Color SignatureLineColor
        {
            get => m_SignatureLine.Color;
            set => m_SignatureLine.Color = value;
        }

        public string CaptionText
        {
            get => CaptionLabel.Text;
            set => CaptionLabel.Text = value;
        }

        public string ClearText
        {
            get => ClearLabel.Text;
            set => ClearLabel.Text = value;
        }

        public bool IsBlank => m_Strokes.Count == 0;

        /// <summary>
        /// Draws one stroke through the given points (in the pad's units).
        /// </summary>
        public void DrawStroke(IEnumerable<Point> points)
        {
            var stroke = points.ToArray();
            if (stroke.Length == 0)
                return;
            m_Strokes.Add(stroke);
            ClearLabel.IsVisible = true;
        }

        public void Clear()
        {
            m_Strokes.Clear();
            ClearLabel.IsVisible = false;
        }

        /// <summary>
        /// A PNG of the strokes, or null while the pad is blank.
        /// </summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format)
        {
            if (IsBlank)
                return Task.FromResult<Stream>(null);

            var all = m_Strokes.SelectMany(s => s).ToList();
            double radius = Math.Max(StrokeWidth, 1f) / 2.0;
            double left = all.Min(p => p.X) - radius - ImageMargin;
            double top = all.Min(p => p.Y) - radius - ImageMargin;
            int width = (int)Math.Ceiling(all.Max(p => p.X) + radius + ImageMargin - left);
            int height = (int)Math.Ceiling(all.Max(p => p.Y) + radius + ImageMargin - top);

            var pixels = new bool[width * height];
            foreach (var stroke in m_Strokes)
            {
                if (stroke.Length == 1)
                    Dot(pixels, width, height, stroke[0].X - left, stroke[0].Y - top, radius);
                for (int i = 1; i < stroke.Length; i++)
                {
                    double x0 = stroke[i - 1].X - left, y0 = stroke[i - 1].Y - top;
                    double x1 = stroke[i].X - left, y1 = stroke[i].Y - top;
                    int steps = Math.Max(1, (int)Math.Ceiling(Math.Sqrt((x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0)) * 2));
                    for (int s = 0; s <= steps; s++)
                        Dot(pixels, width, height, x0 + (x1 - x0) * s / steps, y0 + (y1 - y0) * s / steps, radius);
                }
            }

            var ink = new[] { ToByte(StrokeColor.R), ToByte(StrokeColor.G), ToByte(StrokeColor.B) };
            return Task.FromResult<Stream>(new MemoryStream(EncodePng(pixels, width, height, ink)));
        }

        static byte ToByte(double channel)
        {
            return (byte)Math.Round(Math.Clamp(channel, 0, 1) * 255);
        }

        static void Dot(bool[] pixels, int width, int height, double cx, double cy, double radius)
        {
            int x0 = Math.Max(0, (int)Math.Floor(cx - radius)), x1 = Math.Min(width - 1, (int)Math.Ceiling(cx + radius));
            int y0 = Math.Max(0, (int)Math.Floor(cy - radius)), y1 = Math.Min(height - 1, (int)Math.Ceiling(cy + radius));
            for (int y = y0; y <= y1; y++)
                for (int x = x0; x <= x1; x++)
                {
                    double dx = x + 0.5 - cx, dy = y + 0.5 - cy;
                    if (dx * dx + dy * dy <= radius * radius + 0.25)
                        pixels[y * width + x] = true;
                }
        }

        /// <summary>
        /// 8-bit RGB PNG: white background, ink where a pixel is set.
        /// </summary>
        static byte[] EncodePng(bool[] pixels, int width, int height, byte[] ink)
        {
            var raw = new MemoryStream();
            using (var zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++)
                {
                    row[0] = 0; // filter: none
                    for (int x = 0; x < width; x++)
                    {
                        bool set = pixels[y * width + x];
                        row[1 + x * 3] = set ? ink[0] : (byte)255;
                        row[2 + x * 3] = set ? ink[1] : (byte)255;
                        row[3 + x * 3] = set ? ink[2] : (byte)255;
                    }
                    zlib.Write(row, 0, row.Length);
                }
            }

            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;  // bit depth
            header[9] = 2;  // colour type: RGB
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream output, string type, byte[] data)
        {
            var length = new byte[4];
            WriteBigEndian(length, 0, (uint)data.Length);
            output.Write(length, 0, 4);
            var typeBytes = Encoding.ASCII.GetBytes(type);
            output.Write(typeBytes, 0, 4);
            output.Write(data, 0, data.Length);
            var crc = new byte[4];
            WriteBigEndian(crc, 0, Crc32(typeBytes, data));
            output.Write(crc, 0, 4);
        }

        static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        static readonly uint[] CrcTable = Enumerable.Range(0, 256).Select(n =>
        {
            uint c = (uint)n;
            for (int k = 0; k < 8; k++)
                c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            return c;
        }).ToArray();

        static uint Crc32(byte[] type, byte[] data)
        {
            uint c = 0xFFFFFFFFu;
            foreach (var b in type.Concat(data))
                c = CrcTable[(c ^ b) & 0xFF] ^ (c >> 8);
            return c ^ 0xFFFFFFFFu;
        }
    }
}
