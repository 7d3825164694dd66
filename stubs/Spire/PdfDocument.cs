// Stand-in for Spire.Pdf's PdfDocument (no registry serves Spire): it reads a PDF's pages and
// each page's size from its /MediaBox, the only members the client calls. It renders nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Spire.Pdf
{
    public class PdfPageBase
    {
        public SizeF Size { get; internal set; }
    }

    public class PdfDocument : IDisposable
    {
        static readonly Regex ObjectPattern = new Regex(@"\d+\s+\d+\s+obj\b(.*?)\bendobj", RegexOptions.Singleline);
        static readonly Regex MediaBoxPattern = new Regex(@"/MediaBox\s*\[\s*([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s*\]");
        static readonly Regex PagePattern = new Regex(@"/Type\s*/Page(?![s\w])");
        static readonly Regex PagesPattern = new Regex(@"/Type\s*/Pages\b");

        public List<PdfPageBase> Pages { get; } = new List<PdfPageBase>();

        public void LoadFromBytes(byte[] bytes)
        {
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(bytes);
            if (!text.StartsWith("%PDF-"))
            {
                throw new FormatException("Not a PDF document");
            }
            var objects = ObjectPattern.Matches(text).Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            // A page without its own /MediaBox inherits the one of its /Pages node.
            SizeF? inherited = objects.Where(o => PagesPattern.IsMatch(o)).Select(ReadMediaBox).FirstOrDefault(s => s != null);
            Pages.Clear();
            foreach (string o in objects.Where(o => PagePattern.IsMatch(o)))
            {
                SizeF? size = ReadMediaBox(o) ?? inherited;
                if (size == null)
                {
                    throw new FormatException("A page has no /MediaBox");
                }
                Pages.Add(new PdfPageBase { Size = size.Value });
            }
            if (Pages.Count == 0)
            {
                throw new FormatException("The PDF document has no pages");
            }
        }

        static SizeF? ReadMediaBox(string obj)
        {
            Match m = MediaBoxPattern.Match(obj);
            if (!m.Success)
            {
                return null;
            }
            float[] v = Enumerable.Range(1, 4).Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
            return new SizeF(Math.Abs(v[2] - v[0]), Math.Abs(v[3] - v[1]));
        }

        public void Dispose()
        {
            Pages.Clear();
        }
    }
}
