using System.IO;
using System.Linq;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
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

        public static PdfDocument Open(byte[] pdf)
        {
            return PdfDocument.Open(pdf);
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
    }
}
