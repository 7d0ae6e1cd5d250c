// Stand-in for iText 7 (layout elements): only the members that src/ calls, handing the real layout
// to iTextSharp.LGPLv2.Core. Elements only gather what is set on them; the document builds
// iTextSharp's objects from the finished tree when it takes an element.
using System;
using System.Collections.Generic;
using System.Linq;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Layout.Borders;
using iText.Layout.Properties;
using Sharp = iTextSharp.text;

namespace iText.Layout.Element
{
    public interface IBlockElement
    {
    }

    public abstract class LayoutElement
    {
        /// <summary>
        /// Returns null for an element drawn out of the flow.
        /// </summary>
        internal abstract Sharp.IElement Build(Inherited inherited, Sharp.pdf.PdfWriter writer);
    }

    /// <summary>
    /// The properties that pass down from a cell to the text inside it; a value set nearer the text
    /// wins.
    /// </summary>
    internal class Inherited
    {
        internal PdfFont Font;
        internal float? FontSize;
        internal Color FontColor;
        internal bool Bold;
        internal bool Italic;
        internal TextAlignment? TextAlignment;

        internal Inherited Over(Inherited parent)
        {
            return new Inherited
            {
                Font = Font ?? parent.Font,
                FontSize = FontSize ?? parent.FontSize,
                FontColor = FontColor ?? parent.FontColor,
                Bold = Bold || parent.Bold,
                Italic = Italic || parent.Italic,
                TextAlignment = TextAlignment ?? parent.TextAlignment,
            };
        }

        /// <summary>
        /// Defaults: Helvetica, 12pt, black.
        /// </summary>
        internal Sharp.Font ToFont()
        {
            // Bold and italic are set as font style here, which for the default Helvetica picks
            // its bold or oblique face; iText 7's SetBold and SetItalic instead simulate both on
            // the font in use.
            int style = (Bold ? Sharp.Font.BOLD : 0) | (Italic ? Sharp.Font.ITALIC : 0);
            var color = FontColor == null ? Sharp.BaseColor.Black : FontColor.Base;
            float size = FontSize ?? 12f;

            return Font == null ? new Sharp.Font(Sharp.Font.HELVETICA, size, style, color) : new Sharp.Font(Font.Base, size, style, color);
        }
    }

    public class Paragraph : LayoutElement, IBlockElement
    {
        private readonly string _text;
        private readonly Inherited _own = new Inherited();
        private float? _leading;

        public Paragraph(string text)
        {
            _text = text;
        }

        public Paragraph SetTextAlignment(TextAlignment alignment)
        {
            _own.TextAlignment = alignment;
            return this;
        }

        public Paragraph SetFixedLeading(float leading)
        {
            _leading = leading;
            return this;
        }

        internal override Sharp.IElement Build(Inherited inherited, Sharp.pdf.PdfWriter writer)
        {
            var style = _own.Over(inherited);
            var paragraph = new Sharp.Paragraph(_text ?? string.Empty, style.ToFont());

            paragraph.Alignment = (int)(style.TextAlignment ?? TextAlignment.LEFT);
            paragraph.SetLeading(_leading ?? 0f, _leading.HasValue ? 0f : 1.2f);

            return paragraph;
        }
    }

    public class Image : LayoutElement
    {
        private readonly ImageData _data;
        private float _width;
        private float _height;
        private float _marginLeft;

        public Image(ImageData data)
        {
            _data = data;
            _width = data.GetWidth();
            _height = data.GetHeight();
        }

        /// <summary>
        /// Width and height in points.
        /// </summary>
        public Image ScaleAbsolute(float width, float height)
        {
            _width = width;
            _height = height;
            return this;
        }

        public Image SetMarginLeft(float margin)
        {
            _marginLeft = margin;
            return this;
        }

        internal override Sharp.IElement Build(Inherited inherited, Sharp.pdf.PdfWriter writer)
        {
            var image = Sharp.Image.GetInstance(_data.Base);
            image.ScaleAbsolute(_width, _height);

            var paragraph = new Sharp.Paragraph();
            paragraph.Add(new Sharp.Chunk(image, _marginLeft, 0, true));

            return paragraph;
        }
    }

    public class AreaBreak
    {
        public AreaBreak(PageSize pageSize)
        {
            PageSize = pageSize;
        }

        internal PageSize PageSize { get; private set; }
    }

    public class Cell
    {
        private static readonly Border DefaultBorder = new SolidBorder(new DeviceRgb(Sharp.BaseColor.Black), 0.5f);

        private readonly List<LayoutElement> _content = new List<LayoutElement>();
        private readonly Inherited _own = new Inherited();
        // Left, right, top, bottom.
        private readonly Border[] _borders = { DefaultBorder, DefaultBorder, DefaultBorder, DefaultBorder };
        private readonly float[] _padding = { 2f, 2f, 2f, 2f };
        private float _minHeight;
        private Color _background;
        private VerticalAlignment _verticalAlignment = VerticalAlignment.TOP;

        public Cell() : this(1, 1)
        {
        }

        /// <summary>
        /// A span under 1 counts as 1.
        /// </summary>
        public Cell(int rowspan, int colspan)
        {
            Rowspan = Math.Max(1, rowspan);
            Colspan = Math.Max(1, colspan);
        }

        internal int Rowspan { get; private set; }

        internal int Colspan { get; private set; }

        public Cell Add(IBlockElement element)
        {
            _content.Add((LayoutElement)element);
            return this;
        }

        public Cell Add(Image image)
        {
            _content.Add(image);
            return this;
        }

        public Cell SetBorder(Border border)
        {
            for (int i = 0; i < _borders.Length; i++)
            {
                _borders[i] = border;
            }
            return this;
        }

        public Cell SetBorderLeft(Border border) { _borders[0] = border; return this; }
        public Cell SetBorderRight(Border border) { _borders[1] = border; return this; }
        public Cell SetBorderTop(Border border) { _borders[2] = border; return this; }
        public Cell SetBorderBottom(Border border) { _borders[3] = border; return this; }

        public Cell SetPadding(float padding)
        {
            for (int i = 0; i < _padding.Length; i++)
            {
                _padding[i] = padding;
            }
            return this;
        }

        public Cell SetPaddingLeft(float padding) { _padding[0] = padding; return this; }
        public Cell SetPaddingRight(float padding) { _padding[1] = padding; return this; }
        public Cell SetPaddingTop(float padding) { _padding[2] = padding; return this; }
        public Cell SetPaddingBottom(float padding) { _padding[3] = padding; return this; }

        public Cell SetMinHeight(float height) { _minHeight = height; return this; }
        public Cell SetBackgroundColor(Color color) { _background = color; return this; }
        public Cell SetVerticalAlignment(VerticalAlignment alignment) { _verticalAlignment = alignment; return this; }

        public Cell SetFontColor(Color color) { _own.FontColor = color; return this; }
        public Cell SetFontSize(float size) { _own.FontSize = size; return this; }
        public Cell SetFont(PdfFont font) { _own.Font = font; return this; }
        public Cell SetBold() { _own.Bold = true; return this; }
        public Cell SetItalic() { _own.Italic = true; return this; }
        public Cell SetTextAlignment(TextAlignment alignment) { _own.TextAlignment = alignment; return this; }

        /// <summary>
        /// Has no effect on a cell inside a table.
        /// </summary>
        public Cell SetHorizontalAlignment(HorizontalAlignment alignment) { return this; }

        internal Sharp.pdf.PdfPCell Build(Inherited inherited, Sharp.pdf.PdfWriter writer)
        {
            var cell = new Sharp.pdf.PdfPCell
            {
                Rowspan = Rowspan,
                Colspan = Colspan,
                PaddingLeft = _padding[0],
                PaddingRight = _padding[1],
                PaddingTop = _padding[2],
                PaddingBottom = _padding[3],
                MinimumHeight = _minHeight,
                VerticalAlignment = (int)_verticalAlignment,
                UseVariableBorders = true,
                Border = Sharp.Rectangle.NO_BORDER,
            };
            if (_background != null)
            {
                cell.BackgroundColor = _background.Base;
            }

            // A side is drawn only when it has a border wider than zero.
            Border left = _borders[0], right = _borders[1], top = _borders[2], bottom = _borders[3];
            if (left?.Width > 0) { cell.EnableBorderSide(Sharp.Rectangle.LEFT_BORDER); cell.BorderWidthLeft = left.Width; cell.BorderColorLeft = left.Color.Base; }
            if (right?.Width > 0) { cell.EnableBorderSide(Sharp.Rectangle.RIGHT_BORDER); cell.BorderWidthRight = right.Width; cell.BorderColorRight = right.Color.Base; }
            if (top?.Width > 0) { cell.EnableBorderSide(Sharp.Rectangle.TOP_BORDER); cell.BorderWidthTop = top.Width; cell.BorderColorTop = top.Color.Base; }
            if (bottom?.Width > 0) { cell.EnableBorderSide(Sharp.Rectangle.BOTTOM_BORDER); cell.BorderWidthBottom = bottom.Width; cell.BorderColorBottom = bottom.Color.Base; }

            var style = _own.Over(inherited);
            foreach (var element in _content)
            {
                var built = element.Build(style, writer);
                if (built != null)
                {
                    cell.AddElement(built);
                }
            }

            return cell;
        }
    }

    public class Table : LayoutElement, IBlockElement
    {
        private readonly float[] _columnWidths;
        private readonly List<Cell> _headerCells = new List<Cell>();
        private readonly List<Cell> _cells = new List<Cell>();
        private float? _width;
        private HorizontalAlignment _alignment = HorizontalAlignment.LEFT;
        private bool _keepTogether;
        // Left, bottom and width of a table drawn out of the flow.
        private float[] _fixedPosition;

        /// <summary>
        /// Column widths in points; SetWidth scales them to the table's width.
        /// </summary>
        public Table(float[] pointColumnWidths)
        {
            _columnWidths = pointColumnWidths;
        }

        public Table SetHorizontalAlignment(HorizontalAlignment alignment) { _alignment = alignment; return this; }
        public Table SetKeepTogether(bool keepTogether) { _keepTogether = keepTogether; return this; }
        public Table SetWidth(float width) { _width = width; return this; }
        public Table AddCell(Cell cell) { _cells.Add(cell); return this; }

        /// <summary>
        /// Header cells repeat at the top of each page that the table spans.
        /// </summary>
        public Table AddHeaderCell(Cell cell) { _headerCells.Add(cell); return this; }

        /// <summary>
        /// Draws the table out of the flow on the current page, its bottom-left corner at (left,
        /// bottom) in points from the page's lower-left corner.
        /// </summary>
        public Table SetFixedPosition(float left, float bottom, float width)
        {
            _fixedPosition = new[] { left, bottom, width };
            return this;
        }

        internal override Sharp.IElement Build(Inherited inherited, Sharp.pdf.PdfWriter writer)
        {
            var table = new Sharp.pdf.PdfPTable(_columnWidths)
            {
                TotalWidth = _fixedPosition?[2] ?? _width ?? _columnWidths.Sum(),
                LockedWidth = true,
                HorizontalAlignment = (int)_alignment,
                KeepTogether = _keepTogether,
                SplitLate = false,
            };
            foreach (var cell in _headerCells.Concat(_cells))
            {
                table.AddCell(cell.Build(inherited, writer));
            }
            table.HeaderRows = (int)Math.Ceiling(_headerCells.Sum(i => i.Colspan) / (double)_columnWidths.Length);

            if (_fixedPosition != null)
            {
                table.WriteSelectedRows(0, -1, _fixedPosition[0], _fixedPosition[1] + table.TotalHeight, writer.DirectContent);
                return null;
            }

            return table;
        }
    }
}
