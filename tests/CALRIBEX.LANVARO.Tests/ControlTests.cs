/*
 * Checks control layout by rendering each small document to a PDF and reading back text, fills,
 * stroked paths and image boxes through the Pdf helper, by page number. Each test starts from
 * NewPage, adds controls to the page and asserts positions in points from the page's lower-left
 * corner. The numbers imply a 595 by 842 point page with no page margin, so a box 10 points from
 * the top has its top at 832.
 */
using System;
using System.Linq;
using CALRIBEX.LANVARO.Processing.Document;
using CALRIBEX.LANVARO.Processing.Document.Controls;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    public class ControlTests
    {
        // A 40 x 20 pixel red PNG.
        internal static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAACgAAAAUCAIAAABwJOjsAAAAJElEQVR4nO3NMQ0AAAwEofdvupVxCwk7uy3RrGKxWCwWi8WJB336HQ594lo5AAAAAElFTkSuQmCC");

        private class TemplatedPanel : StylableControl
        {
            public TemplatedPanel(ElementStyle templateStyle) : base(null, templateStyle)
            {
            }
        }

        /// <summary>
        /// Builds a new Document on each call, so no state passes between tests; the document is
        /// handed out because styles and rendering work on it.
        /// </summary>
        private static DocumentPage NewPage(out Document document)
        {
            document = new Document();
            return document.AddPage();
        }

        [Fact]
        public void TextBlockWritesEachTextAsStyledParagraph()
        {
            var page = NewPage(out var document);
            document.Style.Font.SetColor("#0000ff");
            var panel = new Panel();
            panel.Style.Font.SetSize(20);
            var block = new TextBlock("First");
            block.AddText("Second");
            block.Style.Font.SetStyle(FontStyle.Bold).SetHorizontalAlign(HorizontalAlign.Right);
            panel.Controls.Add(block);
            page.Controls.Add(panel);

            using (var pdf = Pdf.Render(document))
            {
                var first = pdf.Word(1, "First");
                // The two texts read as one run of words, yet they lie on separate lines: First's
                // bottom is above Second's top.
                Assert.Equal("First Second", pdf.Text(1));
                Assert.True(first.BoundingBox.Bottom > pdf.Word(1, "Second").BoundingBox.Top);
                // The size comes from the panel and the colour from the document, neither set on
                // the block, so both pass down to its text.
                Assert.Equal(20, first.Letters[0].PointSize, 1);
                Assert.Equal("#0000ff", first.Letters[0].Color.Hex());
                Assert.Contains("Bold", first.FontName);
                Assert.Equal(595, first.BoundingBox.Right, 0);
            }
        }

        [Fact]
        public void PanelDrawsMarginPaddingBorderBackgroundAndWidth()
        {
            var page = NewPage(out var document);
            var panel = new Panel();
            panel.Style.Margin.FromPoints(20, 0, 10, 0);
            panel.Style.Padding.FromPoints(5);
            panel.Style.Border.FromPoints(2, "#ff0000");
            panel.Style.SetBackgroundColor("#00ff00").SetWidthFromPoints(300);
            var inner = new Panel();
            // Either spelling of a grey name works; an unknown name gives black.
            inner.Style.SetBackgroundColor("lightgray").Border.FromPoints(1, "nonsense");
            inner.Controls.Add(new TextBlock("Inner"));
            panel.Controls.Add(inner);
            page.Controls.Add(panel);
            // A control whose margin comes from its template lays out the same way.
            var templated = new TemplatedPanel(panel.Style);
            templated.Style.SetWidthFromPoints(300);
            templated.Controls.Add(new TextBlock("Templated"));
            page.Controls.Add(templated);

            using (var pdf = Pdf.Render(document))
            {
                var outer = pdf.Fill(1, "#00ff00");
                // Worked numbers: the green background runs from 20 to 300, so the 300-point width
                // counts the 20-point left margin; its top is 842 - 10 = 832.
                Assert.Equal((20d, 300d, 832d), (Math.Round(outer.Left), Math.Round(outer.Right), Math.Round(outer.Top)));
                var content = pdf.Fill(1, "#d3d3d3");
                // Inside it, 280 less a 2-point border and 5-point padding on each side leaves
                // 266, starting at 20 + 2 + 5 = 27 and at 832 - 2 - 5 = 825 from the bottom;
                // lightgray comes out as #d3d3d3.
                Assert.Equal((27d, 266d, 825d), (Math.Round(content.Left), Math.Round(content.Width), Math.Round(content.Top)));
                Assert.Contains(pdf.GetPage(1).Paths, p => p.IsStroked && p.StrokeColor.Hex() == "#ff0000" && p.LineWidth == 2);
                Assert.Contains(pdf.GetPage(1).Paths, p => p.IsStroked && p.StrokeColor.Hex() == "#000000" && p.LineWidth == 1);
                Assert.Equal(266, inner.AvailableWidth);
                // The templated panel is added after the first one, so the last green fill is its
                // background, and it spans the same 20 to 300.
                var second = pdf.Fills(1).Last(f => f.Color == "#00ff00").Box;
                Assert.Equal((20d, 300d), (Math.Round(second.Left), Math.Round(second.Right)));
            }
        }

        [Fact]
        public void ImageControlSizesFromTheImageRatioAndAligns()
        {
            var page = NewPage(out var document);
            var byWidth = new ImageControl(Png);
            byWidth.Style.SetWidthFromPoints(100).SetHorizontalAlign(HorizontalAlign.Center);
            var byHeight = new ImageControl(Png);
            byHeight.Style.SetHeightFromPoints(30).SetHorizontalAlign(HorizontalAlign.Right);
            var natural = new ImageControl(Png);
            natural.Style.SetHorizontalAlign(HorizontalAlign.Center).Padding.FromPoints(20);
            var narrow = new Panel();
            narrow.Style.SetWidthFromPoints(30);
            narrow.Controls.Add(new ImageControl(Png));
            page.Controls.Add(byWidth);
            page.Controls.Add(byHeight);
            page.Controls.Add(natural);
            page.Controls.Add(narrow);
            page.Controls.Add(new ImageControl());

            using (var pdf = Pdf.Render(document))
            {
                // Worked for the 40 x 20 image: a width of 100 gives a height of 50 and a left of
                // (595 - 100) / 2 = 247.5, rounded to 248; a height of 30 gives a width of 60 at
                // 595 - 60 = 535; the natural size centres at 277.5, rounded to 278, since even
                // padding does not shift it; the 30-point panel scales the image to 30 x 15 at the
                // left edge. The empty ImageControl adds no image, so four boxes remain.
                var boxes = pdf.GetPage(1).GetImages().Select(i => (Math.Round(i.BoundingBox.Left), Math.Round(i.BoundingBox.Width), Math.Round(i.BoundingBox.Height))).ToArray();
                // An image with its own width moves past its box, as wide as the image, to the
                // page's centre or right edge.
                Assert.Equal(new[] { (248d, 100d, 50d), (535d, 60d, 30d), (278d, 40d, 20d), (0d, 30d, 15d) }, boxes);
            }
        }

        [Fact]
        public void FixedBoxesLandWhereTheirOffsetsSay()
        {
            var page = NewPage(out var document);
            Func<string, string, Panel> box = (color, text) =>
            {
                var panel = new Panel();
                panel.Style.SetWidthFromPoints(200).SetHeightFromPoints(80).SetBackgroundColor(color);
                panel.Controls.Add(new TextBlock(text));
                page.Controls.Add(panel);
                return panel;
            };
            box("#ff0000", "LeftBottom").Style.Position.SetLeftBottomFromPoints(50, 100);
            box("#00ff00", "LeftTop").Style.Position.SetLeftTopFromPoints(50, 100);
            box("#0000ff", "RightTop").Style.Position.SetRightTopFromPoints(50, 100);
            box("#ffff00", "RightBottom").Style.Position.SetRightBottomFromPoints(50, 100);
            // With no width the box takes the page's width.
            var noWidth = new TextBlock("NoWidth");
            noWidth.Style.Position.SetLeftBottomFromPoints(50, 300);
            page.Controls.Add(noWidth);

            using (var pdf = Pdf.Render(document))
            {
                Func<string, (double, double, double, double)> at = color =>
                {
                    var fill = pdf.Fill(1, color);
                    return (Math.Round(fill.Left), Math.Round(fill.Bottom), Math.Round(fill.Right), Math.Round(fill.Top));
                };
                // Worked on the 595 by 842 page: a top offset of 100 puts the top at 742 and, with
                // the 80-point height, the bottom at 662; a right offset of 50 puts the right edge
                // at 545 and the left at 545 - 200 = 345.
                Assert.Equal((50d, 100d, 250d, 180d), at("#ff0000"));
                Assert.Equal((50d, 662d, 250d, 742d), at("#00ff00"));
                Assert.Equal((345d, 662d, 545d, 742d), at("#0000ff"));
                Assert.Equal((345d, 100d, 545d, 180d), at("#ffff00"));
                var text = pdf.Word(1, "LeftBottom").BoundingBox;
                Assert.True(text.Bottom > 100 && text.Top < 180);
                var noWidthText = pdf.Word(1, "NoWidth").BoundingBox;
                Assert.Equal((50d, 300d), (Math.Round(noWidthText.Left), Math.Floor(noWidthText.Bottom)));
            }
        }

        [Fact]
        public void KeepTogetherMovesABoxToTheNextPage()
        {
            Func<PageBreakInside, int> pageOfFirstLine = value =>
            {
                var page = NewPage(out var document);
                var spacer = new Panel();
                // A 700-point spacer leaves at most 142 points of the page, which the test needs
                // to be too little for fifteen lines.
                spacer.Style.SetHeightFromPoints(700);
                page.Controls.Add(spacer);
                var box = new TextBlock();
                for (int i = 1; i <= 15; i++)
                {
                    box.AddText("Line" + i);
                }
                box.Style.SetPageBreakInside(value);
                page.Controls.Add(box);

                using (var pdf = Pdf.Render(document))
                {
                    // The trailing space keeps Line10 to Line15 from matching; with Auto the box
                    // splits and starts on page 1, and with Avoid it moves whole to page 2.
                    return Enumerable.Range(1, pdf.NumberOfPages).First(p => pdf.Text(p).Contains("Line1 "));
                }
            };

            Assert.Equal(1, pageOfFirstLine(PageBreakInside.Auto));
            Assert.Equal(2, pageOfFirstLine(PageBreakInside.Avoid));
        }
    }
}
