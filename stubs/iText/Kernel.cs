// Stand-in for iText 7 (kernel: PDF, page sizes, colours, fonts): only the members that src/ calls,
// handing the real work to iTextSharp.LGPLv2.Core.
using System;
using System.IO;
using Sharp = iTextSharp.text;

namespace iText.Kernel.Pdf
{
    public class PdfWriter
    {
        public PdfWriter(Stream stream)
        {
            Stream = stream;
        }

        internal Stream Stream { get; private set; }
    }

    public class PdfDocument
    {
        public PdfDocument(PdfWriter writer)
        {
            Writer = writer;
        }

        internal PdfWriter Writer { get; private set; }

        internal PdfDocumentInfo Info { get; } = new PdfDocumentInfo();

        public PdfDocumentInfo GetDocumentInfo()
        {
            return Info;
        }
    }

    /// <summary>
    /// The PDF's document information; a null value is left out.
    /// </summary>
    public class PdfDocumentInfo
    {
        internal string Title, Subject, Author, Creator, Keywords;

        public PdfDocumentInfo SetTitle(string title) { Title = title; return this; }
        public PdfDocumentInfo SetSubject(string subject) { Subject = subject; return this; }
        public PdfDocumentInfo SetAuthor(string author) { Author = author; return this; }
        public PdfDocumentInfo SetCreator(string creator) { Creator = creator; return this; }
        public PdfDocumentInfo SetKeywords(string keywords) { Keywords = keywords; return this; }
    }
}

namespace iText.Kernel.Geom
{
    public class PageSize
    {
        public PageSize(float width, float height)
        {
            Rectangle = new Sharp.Rectangle(width, height);
        }

        internal Sharp.Rectangle Rectangle { get; private set; }
    }
}

namespace iText.Kernel.Colors
{
    public class Color
    {
        internal Color(Sharp.BaseColor color)
        {
            Base = color;
        }

        internal Sharp.BaseColor Base { get; private set; }
    }

    public class DeviceRgb : Color
    {
        internal DeviceRgb(Sharp.BaseColor color) : base(color)
        {
        }
    }

    public static class WebColors
    {
        /// <summary>
        /// Takes "#rgb", "#rrggbb" or a colour name, grey names in either spelling; anything else
        /// gives black.
        /// </summary>
        public static DeviceRgb GetRGBColor(string name)
        {
            // iTextSharp knows each grey name in one spelling only.
            foreach (var spelling in new[] { "gray", "grey" })
            {
                try
                {
                    return new DeviceRgb(Sharp.html.WebColors.GetRgbColor(name.ToLowerInvariant().Replace("grey", "gray").Replace("gray", spelling)));
                }
                catch (Exception)
                {
                }
            }

            return new DeviceRgb(Sharp.BaseColor.Black);
        }
    }
}

namespace iText.Kernel.Font
{
    public class PdfFont
    {
        internal PdfFont(Sharp.pdf.BaseFont font)
        {
            Base = font;
        }

        internal Sharp.pdf.BaseFont Base { get; private set; }
    }

    public static class PdfFontFactory
    {
        /// <summary>
        /// Embeds the font program; "Windows-1252" is the code page that iTextSharp calls "Cp1252".
        /// </summary>
        public static PdfFont CreateFont(iText.IO.Font.FontProgram program, string encoding)
        {
            return new PdfFont(Sharp.pdf.BaseFont.CreateFont(program.Path, encoding.Replace("Windows-", "Cp"), Sharp.pdf.BaseFont.EMBEDDED));
        }
    }
}
