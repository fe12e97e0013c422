// Stand-in for the NuGet package Forms9Patch (not served here): its PDF service and MIME items.
// ToPdfAsync (after the current UI work, as a print job) writes the text of the web view's HTML (tags dropped, entities decoded) as a plain
// PDF (Helvetica 10 pt, A4, long lines wrapped, as many pages as needed) into the cache folder and
// returns the file's path. MimeItemCollection.AddBytesFromFile reads a file's bytes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Forms9Patch
{
    public class ToFileResult
    {
        public ToFileResult(bool isError, string result)
        {
            IsError = isError;
            Result = result;
        }

        public bool IsError { get; }

        /// <summary>
        /// The file's path, or the error message.
        /// </summary>
        public string Result { get; }
    }

    public class MimeItem
    {
        public MimeItem(string mimeType, byte[] value)
        {
            MimeType = mimeType;
            Value = value;
        }

        public string MimeType { get; }
        public byte[] Value { get; }
    }

    public class MimeItemCollection
    {
        public List<MimeItem> Items { get; } = new List<MimeItem>();

        public byte[] AddBytesFromFile(string mimeType, string path)
        {
            var bytes = File.ReadAllBytes(path);
            Items.Add(new MimeItem(mimeType, bytes));
            return bytes;
        }
    }

    public static class ToPdfService
    {
        const int PageWidth = 595;
        const int PageHeight = 842;
        const int Margin = 50;
        const int FontSize = 10;
        const int Leading = 12;
        const int CharsPerLine = 95;

        public static bool IsAvailable => true;

        public static async Task<ToFileResult> ToPdfAsync(this WebView webView, string fileName)
        {
            // The page is printed after the current UI work, as a native print job runs later.
            await Task.Yield();
            if (!(webView.Source is HtmlWebViewSource html))
                return new ToFileResult(true, "The web view shows no HTML.");
            var path = Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, fileName);
            File.WriteAllBytes(path, WritePdf(Wrap(HtmlToLines(html.Html ?? string.Empty))));
            return new ToFileResult(false, path);
        }

        /// <summary>
        /// The visible text of the HTML: scripts, styles, comments and tags dropped, block ends
        /// and line breaks as new lines, table cells apart, entities decoded, blank runs joined.
        /// </summary>
        static IEnumerable<string> HtmlToLines(string html)
        {
            var text = Regex.Replace(html, @"<(script|style|head)\b.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<!--.*?-->", "", RegexOptions.Singleline);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"<br\s*/?>|</(p|div|tr|h[1-6]|li|table|title)\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</t[dh]\s*>", "   ", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            text = WebUtility.HtmlDecode(text).Replace('\u00A0', ' ');

            var lines = new List<string>();
            foreach (var line in text.Split('\n').Select(l => l.Trim()))
            {
                if (line.Length == 0 && (lines.Count == 0 || lines[lines.Count - 1].Length == 0))
                    continue;
                lines.Add(line);
            }
            return lines;
        }

        static IEnumerable<string> Wrap(IEnumerable<string> lines)
        {
            foreach (var line in lines)
            {
                var rest = line;
                while (rest.Length > CharsPerLine)
                {
                    int cut = rest.LastIndexOf(' ', CharsPerLine);
                    if (cut <= 0)
                        cut = CharsPerLine;
                    yield return rest.Substring(0, cut).TrimEnd();
                    rest = rest.Substring(cut).TrimStart();
                }
                yield return rest;
            }
        }

        /// <summary>
        /// A PDF 1.4 file: catalog, page tree, one font (Helvetica, WinAnsiEncoding) and a page with
        /// its content stream for each run of lines that fits a page.
        /// </summary>
        static byte[] WritePdf(IEnumerable<string> allLines)
        {
            int linesPerPage = (PageHeight - 2 * Margin) / Leading;
            var pages = allLines.Select((line, i) => new { line, i }).GroupBy(x => x.i / linesPerPage, x => x.line).Select(g => g.ToList()).ToList();
            if (pages.Count == 0)
                pages.Add(new List<string>());

            // Objects: 1 catalog, 2 page tree, 3 font, then a page and its content for each page.
            var objects = new List<byte[]>();
            var kids = string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R"));
            objects.Add(Ascii("<< /Type /Catalog /Pages 2 0 R >>"));
            objects.Add(Ascii("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>"));
            objects.Add(Ascii("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"));
            for (int i = 0; i < pages.Count; i++)
            {
                var content = new MemoryStream();
                Append(content, Ascii("BT /F1 " + FontSize + " Tf " + Leading + " TL " + Margin + " " + (PageHeight - Margin - FontSize) + " Td\n"));
                foreach (var line in pages[i])
                {
                    Append(content, PdfString(line));
                    Append(content, Ascii(" Tj T*\n"));
                }
                Append(content, Ascii("ET"));
                var stream = content.ToArray();

                objects.Add(Ascii("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + PageWidth + " " + PageHeight + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>"));
                var contentObject = new MemoryStream();
                Append(contentObject, Ascii("<< /Length " + stream.Length + " >>\nstream\n"));
                Append(contentObject, stream);
                Append(contentObject, Ascii("\nendstream"));
                objects.Add(contentObject.ToArray());
            }

            var pdf = new MemoryStream();
            Append(pdf, Ascii("%PDF-1.4\n"));
            var offsets = new List<long>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Position);
                Append(pdf, Ascii((i + 1) + " 0 obj\n"));
                Append(pdf, objects[i]);
                Append(pdf, Ascii("\nendobj\n"));
            }
            long xref = pdf.Position;
            var table = new StringBuilder();
            table.Append("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var offset in offsets)
                table.Append(offset.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
            table.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            Append(pdf, Ascii(table.ToString()));
            return pdf.ToArray();
        }

        /// <summary>
        /// A PDF literal string in WinAnsi (Latin-1 covers the German letters); other characters
        /// become '?'. Bytes past ASCII are written as octal escapes.
        /// </summary>
        static byte[] PdfString(string text)
        {
            var sb = new StringBuilder("(");
            foreach (var c in text)
            {
                if (c == '(' || c == ')' || c == '\\')
                    sb.Append('\\').Append(c);
                else if (c >= 32 && c < 127)
                    sb.Append(c);
                else if (c >= 160 && c <= 255)
                    sb.Append('\\').Append(Convert.ToString(c, 8).PadLeft(3, '0'));
                else if (c == '\u20AC')
                    sb.Append("\\200");
                else
                    sb.Append('?');
            }
            sb.Append(')');
            return Ascii(sb.ToString());
        }

        static byte[] Ascii(string text) => Encoding.ASCII.GetBytes(text);

        static void Append(Stream stream, byte[] bytes) => stream.Write(bytes, 0, bytes.Length);
    }
}

namespace Forms9Patch.Droid
{
    public static class Settings
    {
        /// <summary>
        /// The PDF service needs no activity here.
        /// </summary>
        public static void Initialize(object activity)
        {
        }
    }
}
