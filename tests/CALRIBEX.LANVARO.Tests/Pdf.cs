using System.Collections.Generic;
using System.IO;
using System.Linq;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Graphics.Colors;
using Document = CALRIBEX.LANVARO.Processing.Document.Document;

namespace CALRIBEX.LANVARO.Tests
{
    /// <summary>
    /// Renders a document through Document.Render(Stream) and reads the PDF back.
    /// </summary>
    internal static class Pdf
    {
        public static PdfDocument Render(Document document)
        {
            var stream = new MemoryStream();
            document.Render(stream);
            return PdfDocument.Open(stream.ToArray());
        }

        /// <summary>
        /// The words of one page (numbered from 1), joined by spaces.
        /// </summary>
        public static string Text(this PdfDocument pdf, int page)
        {
            return string.Join(" ", pdf.GetPage(page).GetWords().Select(w => w.Text));
        }

        /// <summary>
        /// The first word on the page with that text.
        /// </summary>
        public static Word Word(this PdfDocument pdf, int page, string text)
        {
            return pdf.GetPage(page).GetWords().First(w => w.Text == text);
        }

        /// <summary>
        /// A colour as "#rrggbb".
        /// </summary>
        public static string Hex(this IColor color)
        {
            var (r, g, b) = color.ToRGBValues();
            return string.Format("#{0:x2}{1:x2}{2:x2}", (int)(r * 255 + 0.5), (int)(g * 255 + 0.5), (int)(b * 255 + 0.5));
        }

        /// <summary>
        /// The filled areas of a page with their colours, in drawing order.
        /// </summary>
        public static List<(PdfRectangle Box, string Color)> Fills(this PdfDocument pdf, int page)
        {
            return pdf.GetPage(page).Paths.Where(p => p.IsFilled && p.GetBoundingRectangle().HasValue)
                .Select(p => (p.GetBoundingRectangle().Value, p.FillColor.Hex())).ToList();
        }

        /// <summary>
        /// The colour of the last area filled under the word, or null.
        /// </summary>
        public static string FillUnder(this PdfDocument pdf, int page, Word word)
        {
            var centre = word.BoundingBox.Centroid;
            return pdf.Fills(page).LastOrDefault(f => f.Box.Left <= centre.X && centre.X <= f.Box.Right && f.Box.Bottom <= centre.Y && centre.Y <= f.Box.Top).Color;
        }

        /// <summary>
        /// The first filled area of that colour.
        /// </summary>
        public static PdfRectangle Fill(this PdfDocument pdf, int page, string color)
        {
            return pdf.Fills(page).First(f => f.Color == color).Box;
        }
    }
}
