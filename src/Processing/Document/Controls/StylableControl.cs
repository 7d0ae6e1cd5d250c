/*
 * Gives a control its own ElementStyle and renders it as an iText table that emulates margins.
 * Optional margin columns and rows surround one content cell, and that cell carries the border,
 * padding, background, font and alignment. Child controls and images render into that cell through
 * the AddElement overrides, and the finished table is passed up to the parent. Widths chain
 * downward: AvailableWidth comes from the explicit Width, from the page for fixed positioning, or
 * from the parent's ContentWidth, and ContentWidth subtracts this control's horizontal margin,
 * border and padding.
 */
using System;
using System.Collections.Generic;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;

namespace CALRIBEX.LANVARO.Processing.Document.Controls
{
    public abstract class StylableControl : Control, IStyleContainer
    {
        /// <summary>
        /// Assigned only in the constructors; Control.GetStyle finds it through IStyleContainer.
        /// </summary>
        ElementStyle _style;

        public ElementStyle Style
        {
            get
            {
                return _style;
            }
        }

        /// <summary>
        /// Example: AvailableWidth 500, margins 10 and 10, border widths 1 and 1 and padding 5 and
        /// 5 give 468.
        /// </summary>
        public override float ContentWidth
        {
            get
            {
                var margin = Style.AppliedStyle.Margin;
                var padding = Style.AppliedStyle.Padding;
                var border = Style.AppliedStyle.Border;

                return AvailableWidth - margin.Left.Points - margin.Right.Points - border.Left.Width.Points  - border.Right.Width.Points - padding.Left.Points - padding.Right.Points;
            }
        }

        /// <summary>
        /// Reads the control's own Style rather than AppliedStyle. An explicit positive width wins,
        /// a fixed control without one spans the page width, and anything else fills the parent's
        /// content width.
        /// </summary>
        public override float AvailableWidth
        {
            get
            {
                if(Style.Width.HasSize)
                {
                    return Style.Width.Points;
                }
                else
                {
                    if (Style.Position.Type == Position.Fixed)
                    {
                        return Page.PageSize.Width.Points;
                    }
                    else
                    {
                        return Parent.ContentWidth;
                    }
                }
            }
        }

        /// <summary>
        /// The one content cell; its border and padding are zeroed at construction so that only the
        /// applied style's values show at render time.
        /// </summary>
        Cell _cell = new Cell();

        public StylableControl() : base()
        {
            _style = new ElementStyle(this);

            this._cell.SetBorder(iText.Layout.Borders.Border.NO_BORDER);
            this._cell.SetPadding(0f);
        }

        /// <summary>
        /// Lets a subclass supply the parent and template styles that the ElementStyle is built
        /// from.
        /// </summary>
        protected StylableControl(ElementStyle parentStyle, ElementStyle templateStyle)
        {
            _style = new ElementStyle(this, parentStyle, templateStyle);

            this._cell.SetBorder(iText.Layout.Borders.Border.NO_BORDER);
            this._cell.SetPadding(0f);
        }

        /// <summary>
        /// Produces one to three column widths, with a margin column only for a positive margin.
        /// Example: AvailableWidth 500, left margin 20 and no right margin give [20, 480].
        /// </summary>
        private float[] GetTableColumnSizes()
        {
            float leftMargin = Style.AppliedStyle.Margin.Left.Points;
            float rightMargin = Style.AppliedStyle.Margin.Right.Points;
            
            bool hasLeftMargin = leftMargin > 0.0f;
            bool hasRightMargin = rightMargin > 0.0f;

            float width = this.AvailableWidth - leftMargin - rightMargin;

            List<float> sizes = new List<float>();

            if (hasLeftMargin)
            {
                sizes.Add(leftMargin);
            }

            sizes.Add(width);

            if (hasRightMargin)
            {
                sizes.Add(rightMargin);
            }

            return sizes.ToArray();
        }

        protected override void Render()
        {
            var style = this.Style.AppliedStyle;

            var margin = style.Margin;
            var border = style.Border;
            var padding = style.Padding;
            var align = style.HorizontalAlign;
            var verticalAlign = style.VerticalAlign;
            var backgroundColor = style.BackgroundColor;

            bool hasLeftMargin = margin.Left.Points > 0.0f;
            bool hasRightMargin = margin.Right.Points > 0.0f;
            bool hasTopMargin = margin.Top.Points > 0.0f;
            bool hasBottomMargin = margin.Bottom.Points > 0.0f;

            // The table's columns and the cells below are both built from the applied style's
            // margins, so they agree on which margin columns exist.
            iText.Layout.Element.Table table = new iText.Layout.Element.Table(this.GetTableColumnSizes());

            // This alignment only places the table; the content's own alignment is applied to the
            // cell below.
            table.SetHorizontalAlignment(HorizontalAlignment.LEFT);

            if(style.PageBreakInside == PageBreakInside.Avoid)
            {
                table.SetKeepTogether(true);
            }

            // Sets a minimum, so content taller than the style height still grows the cell.
            if(this.Style.Height.HasSize)
            {
                _cell.SetMinHeight(this.Style.Height.Points);
            }

            table.SetWidth(this.AvailableWidth); 

            // The top margin is an empty row spanning the content column plus any margin columns,
            // with its minimum height set to the margin.
            if (hasTopMargin)
            {
                int colspan = 1;

                if (hasLeftMargin)
                {
                    colspan += 1;
                }

                if (hasRightMargin)
                {
                    colspan += 1;
                }

                Cell topMarginCell = new Cell(1, colspan);

                topMarginCell.SetMinHeight(margin.Top.Points);
                topMarginCell.SetBorder(iText.Layout.Borders.Border.NO_BORDER);
                topMarginCell.SetPadding(0.0f);

                table.AddCell(topMarginCell);
            }

            // Cells fill rows left to right, so the left margin cell must come before the content
            // cell and the right margin cell after it.
            if (hasLeftMargin)
            {
                Cell leftMarginCell = new Cell();

                leftMarginCell.SetPadding(0.0f);
                leftMarginCell.SetBorder(iText.Layout.Borders.Border.NO_BORDER);

                table.AddCell(leftMarginCell);
            }

            // Colour strings are parsed by iText's WebColors.
            if (!String.IsNullOrEmpty(backgroundColor))
            {
                DeviceRgb backgroundColorDevice = WebColors.GetRGBColor(backgroundColor);

                _cell.SetBackgroundColor(backgroundColorDevice);
            }
            if (!String.IsNullOrEmpty(style.FontColor))
            {
                _cell.SetFontColor(WebColors.GetRGBColor(style.FontColor));
            }
            if (style.FontSize > 0.0f)
            {
                _cell.SetFontSize(style.FontSize);
            }
            // The parent must be attached to a document so the font can be looked up.
            if (!String.IsNullOrEmpty(style.FontFamily))
            {
                var font = Parent.Document.GetFont(style.FontFamily);
                _cell.SetFont(font);
            }
            // Values other than Bold and Italic leave the cell's font style unchanged.
            switch (style.FontStyle)
            {
                case FontStyle.Bold:
                    _cell.SetBold();
                    break;
                case FontStyle.Italic:
                    _cell.SetItalic();
                    break;
            }
            // The same alignment value sets both the text alignment inside the cell and the cell's
            // horizontal alignment; values outside the listed cases leave the defaults.
            switch (style.HorizontalAlign)
            {
                case HorizontalAlign.Left:
                    _cell.SetTextAlignment(TextAlignment.LEFT);
                    break;
                case HorizontalAlign.Right:
                    _cell.SetTextAlignment(TextAlignment.RIGHT);
                    break;
                case HorizontalAlign.Center:
                    _cell.SetTextAlignment(TextAlignment.CENTER);
                    break;
            }
            switch (align)
            {
                case HorizontalAlign.Left:
                    _cell.SetHorizontalAlignment(HorizontalAlignment.LEFT);
                    break;
                case HorizontalAlign.Center:
                    _cell.SetHorizontalAlignment(HorizontalAlignment.CENTER);
                    break;
                case HorizontalAlign.Right:
                    _cell.SetHorizontalAlignment(HorizontalAlignment.RIGHT);
                    break;
            }
            switch (verticalAlign)
            {
                case VerticalAlign.Top:
                    _cell.SetVerticalAlignment(VerticalAlignment.TOP);
                    break;
                case VerticalAlign.Middle:
                    _cell.SetVerticalAlignment(VerticalAlignment.MIDDLE);
                    break;
                case VerticalAlign.Bottom:
                    _cell.SetVerticalAlignment(VerticalAlignment.BOTTOM);
                    break;
            }

            // Each side's padding is the style padding plus that side's border width; for example,
            // padding 5 and border 1 give 6.
            _cell.SetPaddingBottom(padding.Bottom.Points + border.Bottom.Width.Points);
            _cell.SetPaddingTop(padding.Top.Points + border.Top.Width.Points);
            _cell.SetPaddingLeft(padding.Left.Points + border.Left.Width.Points);
            _cell.SetPaddingRight(padding.Right.Points + border.Right.Width.Points);

            // A border side is drawn only when it is set, as a solid line in its colour and width.
            if (border.Left.IsSet)
            {
                _cell.SetBorderLeft(new SolidBorder(WebColors.GetRGBColor(border.Left.Color), border.Left.Width.Points));
            }
            if (border.Right.IsSet)
            {
                _cell.SetBorderRight(new SolidBorder(WebColors.GetRGBColor(border.Right.Color), border.Right.Width.Points));
            }
            if (border.Top.IsSet)
            {
                _cell.SetBorderTop(new SolidBorder(WebColors.GetRGBColor(border.Top.Color), border.Top.Width.Points));
            }
            if (border.Bottom.IsSet)
            {
                _cell.SetBorderBottom(new SolidBorder(WebColors.GetRGBColor(border.Bottom.Color), border.Bottom.Width.Points));
            }

            table.AddCell(_cell);

            // Children render now, after the content cell is in the table and before the table is
            // passed up, so their tables land in this cell.
            base.Render();

            if (hasRightMargin)
            {
                Cell rightMarginCell = new Cell();

                rightMarginCell.SetPadding(0.0f);
                rightMarginCell.SetBorder(iText.Layout.Borders.Border.NO_BORDER);

                table.AddCell(rightMarginCell);
            }

            if (hasBottomMargin)
            {
                int colspan = 1;

                if (hasLeftMargin)
                {
                    colspan += 1;
                }

                if (hasRightMargin)
                {
                    colspan += 1;
                }

                // Mirrors the top margin row across the same columns.
                Cell bottomMarginCell = new Cell(0, colspan);

                bottomMarginCell.SetMinHeight(margin.Bottom.Points);
                bottomMarginCell.SetBorder(iText.Layout.Borders.Border.NO_BORDER);
                bottomMarginCell.SetPadding(0.0f);

                table.AddCell(bottomMarginCell);
            }

            if(this.Style.Position.Type == Position.Fixed)
            {
                // The size used for fixed placement comes from this control's own Width and
                // Height. These are zero when unset, and unset ones are not derived from the
                // content. SetFixedPosition takes the element's lower-left corner, and the table
                // keeps its available width, the page's when no Width is set.
                var coordinate = Style.Position.GetPositionMeasuredFromTopOfElement(Page.PageSize, Style.Width.Points, Style.Height.Points);

                table.SetFixedPosition(coordinate.X.Points, coordinate.Y.Points, this.AvailableWidth);
            }

            // Skips this class's override and sends the table to the parent through
            // Control.AddElement.
            base.AddElement(table);
        }

        /// <summary>
        /// Both overrides collect into the content cell, so children and images end up inside this
        /// control's border and padding.
        /// </summary>
        protected override void AddElement(IBlockElement element)
        {
            _cell.Add(element);
        }

        protected virtual void AddElement(Image element)
        {
            _cell.Add(element);
        }
    }
}
