// Stand-in for iText 7 (layout: the document, borders and alignment values): only the members that
// src/ calls, handing the real layout and PDF writing to iTextSharp.LGPLv2.Core.
using iText.Kernel.Colors;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout.Element;
using Sharp = iTextSharp.text;

namespace iText.Layout
{
    /// <summary>
    /// Turns each finished element into iTextSharp's objects when it is added. The PDF is opened
    /// with the first element, so the margins and document information set before that apply.
    /// </summary>
    public class Document
    {
        private readonly Sharp.Document _document;
        private readonly Sharp.pdf.PdfWriter _writer;
        private readonly PdfDocumentInfo _info;

        public Document(PdfDocument pdf, PageSize pageSize, bool immediateFlush)
        {
            _document = new Sharp.Document(pageSize.Rectangle);
            _writer = Sharp.pdf.PdfWriter.GetInstance(_document, pdf.Writer.Stream);
            _info = pdf.Info;
        }

        /// <summary>
        /// Order: top, right, bottom, left.
        /// </summary>
        public Document SetMargins(float top, float right, float bottom, float left)
        {
            _document.SetMargins(left, right, top, bottom);
            return this;
        }

        public Document Add(IBlockElement element)
        {
            Open();
            var built = ((LayoutElement)element).Build(new Inherited(), _writer);
            if (built != null)
            {
                _document.Add(built);
            }

            return this;
        }

        /// <summary>
        /// Starts a new page of the break's size, even when the current page is empty.
        /// </summary>
        public Document Add(AreaBreak areaBreak)
        {
            Open();
            _document.SetPageSize(areaBreak.PageSize.Rectangle);
            _writer.PageEmpty = false;
            _document.NewPage();
            return this;
        }

        /// <summary>
        /// Finishes the PDF and closes the writer's stream.
        /// </summary>
        public void Close()
        {
            Open();
            _document.Close();
        }

        private void Open()
        {
            if (!_document.IsOpen())
            {
                if (_info.Title != null) _document.AddTitle(_info.Title);
                if (_info.Subject != null) _document.AddSubject(_info.Subject);
                if (_info.Author != null) _document.AddAuthor(_info.Author);
                if (_info.Creator != null) _document.AddCreator(_info.Creator);
                if (_info.Keywords != null) _document.AddKeywords(_info.Keywords);
                _document.Open();
            }
        }
    }
}

namespace iText.Layout.Borders
{
    public class Border
    {
        /// <summary>
        /// Removes the side's border.
        /// </summary>
        public static readonly Border NO_BORDER = null;

        internal Border(Color color, float width)
        {
            Color = color;
            Width = width;
        }

        internal Color Color { get; private set; }

        internal float Width { get; private set; }
    }

    public class SolidBorder : Border
    {
        public SolidBorder(Color color, float width) : base(color, width)
        {
        }
    }
}

namespace iText.Layout.Properties
{
    // The values are iTextSharp's Element.ALIGN_* numbers.
    public enum TextAlignment
    {
        LEFT = Sharp.Element.ALIGN_LEFT,
        CENTER = Sharp.Element.ALIGN_CENTER,
        RIGHT = Sharp.Element.ALIGN_RIGHT,
    }

    public enum HorizontalAlignment
    {
        LEFT = Sharp.Element.ALIGN_LEFT,
        CENTER = Sharp.Element.ALIGN_CENTER,
        RIGHT = Sharp.Element.ALIGN_RIGHT,
    }

    public enum VerticalAlignment
    {
        TOP = Sharp.Element.ALIGN_TOP,
        MIDDLE = Sharp.Element.ALIGN_MIDDLE,
        BOTTOM = Sharp.Element.ALIGN_BOTTOM,
    }
}
