/*
 * Exercises ElementStyle resolution and the size and position helpers directly, without rendering,
 * except the last fact, which checks document margins in a rendered PDF. Styles are built with no
 * owning control, optionally chained to a parent and a template, and AppliedStyle is read after
 * each change to show which style in the chain supplies each value.
 */
using System;
using CALRIBEX.LANVARO.Processing.Document;
using CALRIBEX.LANVARO.Processing.Document.Controls;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    public class StyleTests
    {
        /// <summary>
        /// The cast fixes which constructor overload the null control argument matches, letting a
        /// style be tested on its own.
        /// </summary>
        private static ElementStyle NewStyle(ElementStyle parent = null, ElementStyle template = null)
        {
            return new ElementStyle((Control)null, parent, template);
        }

        [Fact]
        public void AppliedStyleLooksAtItselfThenItsTemplatesThenItsParents()
        {
            var grandparent = NewStyle();
            var parent = NewStyle(grandparent);
            var outerTemplate = NewStyle();
            var template = NewStyle(null, outerTemplate);
            var style = NewStyle(parent, template);

            // Traced: with only the grandparent set, 14 arrives through two parent links; once the
            // outer template sets 11 it beats the parent's 12, and the style's own 10 beats both.
            grandparent.Font.SetSize(14);
            Assert.Equal(14, style.AppliedStyle.FontSize);
            parent.Font.SetSize(12);
            outerTemplate.Font.SetSize(11);
            Assert.Equal(11, style.AppliedStyle.FontSize);
            style.Font.SetSize(10);
            Assert.Equal(10, style.AppliedStyle.FontSize);

            // Templated values never come from a parent.
            parent.SetBackgroundColor("#ff0000");
            // The parent's red background is not taken, so AppliedStyle yields null until the
            // template chain provides one.
            Assert.Null(style.AppliedStyle.BackgroundColor);
            outerTemplate.SetBackgroundColor("#00ff00");
            Assert.Equal("#00ff00", style.AppliedStyle.BackgroundColor);
        }

        [Fact]
        public void ValueEqualToTheDefaultCountsAsUnset()
        {
            var template = NewStyle();
            var style = NewStyle(null, template);
            template.SetPageBreakInside(PageBreakInside.Avoid);
            // Auto equals the default, so it counts as unset and the template's Avoid shows
            // through; likewise an empty font colour leaves the default #000000.
            style.SetPageBreakInside(PageBreakInside.Auto);

            Assert.Equal(PageBreakInside.Avoid, style.AppliedStyle.PageBreakInside);
            Assert.Equal("#000000", style.AppliedStyle.FontColor);
            style.Font.SetColor("");
            Assert.Equal("#000000", style.AppliedStyle.FontColor);
        }

        [Fact]
        public void MarginPaddingAndBorderComeWholeFromOneStyle()
        {
            var template = NewStyle();
            var style = NewStyle(null, template);
            template.Margin.FromPoints(1, 2, 3, 4);
            template.Padding.FromPoints(5);
            template.Border.FromPoints(1, "#ff0000");
            // FromPoints takes left, right, top, bottom, so only bottom is 9; because Margin is
            // set here at all, none of the template's 1, 2, 3, 4 survives.
            style.Margin.FromPoints(0, 0, 0, 9);
            style.Border.Left.FromPoints(3);

            var applied = style.AppliedStyle;
            Assert.Equal((0f, 9f), (applied.Margin.Left.Points, applied.Margin.Bottom.Points));
            // Padding is unset on the style, so the template's 5-point padding applies.
            Assert.Equal(5f, applied.Padding.Top.Points);
            // One side set makes the whole border this style's own.
            Assert.Equal((3f, "#000000", 0f), (applied.Border.Left.Width.Points, applied.Border.Left.Color, applied.Border.Top.Width.Points));
        }

        [Fact]
        public void FontStyleStringJoinsFlagsInFixedOrder()
        {
            var style = NewStyle();
            Assert.Null(style.AppliedStyle.GetFontStyleString());
            // Flags are given out of order; the string lists them as bold, italic, underline,
            // strike, and is null when no flag is set.
            style.Font.SetStyle(FontStyle.Strike | FontStyle.Italic | FontStyle.Bold | FontStyle.Underline);
            Assert.Equal("bold italic underline strike", style.AppliedStyle.GetFontStyleString());
        }

        [Fact]
        public void SizesConvertToPoints()
        {
            // 25.4 mm is one inch, 72 points; the millimetre result is compared to three decimal
            // places.
            Assert.Equal(72f, Size.FromMillimeter(25.4f).Points, 3);
            Assert.Equal(72f, Size.FromInch(1).Points);
            Assert.Equal(72f, new PageSize(1, 2, SizeType.Inch).Width.Points);
        }

        [Fact]
        public void PositionKeepsOnlyTheLastCornerAndNeedsOne()
        {
            var position = NewStyle().Position;
            Assert.Throws<NotImplementedException>(() => position.GetPositionMeasuredFromTopOfElement(PageSize.A4, 10, 10));

            position.SetLeftTopFromPoints(50, 100);
            // The right-bottom call replaces the earlier left-top one. Traced on A4 for a 10-point
            // box: X = 595 − 72 (1 inch) − 10 = 513, and Y is the 2-inch bottom offset, 144.
            position.SetRightBottomFromInch(1, 2);
            var corner = position.GetPositionMeasuredFromTopOfElement(PageSize.A4, 10, 10);
            Assert.Equal((Position.Fixed, 513f, 144f), (position.Type, corner.X.Points, corner.Y.Points));
        }

        [Fact]
        public void DocumentMarginsTakeLeftRightTopBottom()
        {
            var document = new Document();
            // Margins are left 10, right 20, top 30, bottom 40; on a 595 by 842 page the block's
            // fill runs from x 10 to 595 − 20 = 575, with its top at 842 − 30 = 812.
            document.Style.Margin.FromPoints(10, 20, 30, 40);
            var block = new TextBlock("Margins");
            block.Style.SetBackgroundColor("#00ff00");
            document.AddPage().Controls.Add(block);

            using (var pdf = Pdf.Render(document))
            {
                var fill = pdf.Fill(1, "#00ff00");
                Assert.Equal((10d, 575d, 812d), (Math.Round(fill.Left), Math.Round(fill.Right), Math.Round(fill.Top)));
            }
        }
    }
}
