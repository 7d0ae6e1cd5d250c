/*
 * Renders tables built through Header, AddRow and AddCell and checks styles, the empty state,
 * column widths, spanning, paging and custom cells in the PDF read back. NewTable gives each fact
 * a fresh document with one default page holding the table, so the width checks work against the
 * default page width of 595 points.
 */
using System;
using System.Linq;
using CALRIBEX.LANVARO.Processing.Document;
using CALRIBEX.LANVARO.Processing.Document.Controls;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    public class TableTests
    {
        /// <summary>
        /// The document comes back through the out parameter because Pdf.Render needs it, while the
        /// returned table is what each fact configures.
        /// </summary>
        private static Table NewTable(out Document document, params string[] headers)
        {
            document = new Document();
            var table = new Table();
            table.Header.AddHeaders(headers);
            document.AddPage().Controls.Add(table);
            return table;
        }

        [Fact]
        public void RowAndHeadingStylesReachTheirCells()
        {
            var table = NewTable(out var document, "Heading");
            // SetBackgroundColor returns the style, so the font call chains onto the same heading
            // style.
            table.HeadingStyle.SetBackgroundColor("#cccccc").Font.SetStyle(FontStyle.Bold);
            table.RowStyle.Font.SetSize(8);
            table.AlternatingRowStyle.SetBackgroundColor("#eeeeee");
            table.AddRow().AddCell("Odd1");
            table.AddRow().AddCell("Even2");
            table.AddRow().AddCell("Odd3");

            using (var pdf = Pdf.Render(document))
            {
                var heading = pdf.Word(1, "Heading");
                Assert.Equal("#cccccc", pdf.FillUnder(1, heading));
                Assert.Contains("Bold", heading.FontName);
                // Only the second row takes AlternatingRowStyle's fill; the first and third rows
                // show no fill under their words.
                Assert.Equal(new string[] { null, "#eeeeee", null }, new[] { "Odd1", "Even2", "Odd3" }.Select(w => pdf.FillUnder(1, pdf.Word(1, w))).ToArray());
                // RowStyle's 8-point font also reaches the heading, while the heading's bold does
                // not reach the rows.
                Assert.All(new[] { heading, pdf.Word(1, "Odd1"), pdf.Word(1, "Even2") }, w => Assert.Equal(8, w.Letters[0].PointSize, 1));
                Assert.DoesNotContain("Bold", pdf.Word(1, "Odd1").FontName);
            }
        }

        [Fact]
        public void EmptyTableShowsTheNoItemsMessage()
        {
            var table = NewTable(out var document, "Hidden");
            // With its header hidden and no rows, this table shows only the default "No items
            // available"; the second table keeps its header and shows its own message.
            table.ShowHeader = false;
            var named = new Table { NoItemsMessage = "Nothing yet" };
            named.Header.AddHeaders("Shown");
            // Page is set once the table sits on a page, so the second table lands on the same
            // page after the first.
            table.Page.Controls.Add(named);

            using (var pdf = Pdf.Render(document))
            {
                Assert.Equal("No items available Shown Nothing yet", pdf.Text(1));
            }
        }

        [Fact]
        public void FixedColumnKeepsItsWidthAndTheOthersShareTheRest()
        {
            var table = NewTable(out var document, "A", "B", "C");
            // Worked widths on a 595-point page: column A is fixed at 100 and the remaining 495 is
            // split evenly, 247.5 each, so C starts at 100 + 247.5 = 347.5, rounded to 348.
            table.Header.Cells[0].Style.SetWidthFromPoints(100);
            var row = table.AddRow();
            row.AddCell("one");
            row.AddCell("two");
            row.AddCell("three");

            using (var pdf = Pdf.Render(document))
            {
                Assert.Equal((0d, 100d, 348d), (Math.Round(pdf.Word(1, "one").BoundingBox.Left), Math.Round(pdf.Word(1, "two").BoundingBox.Left), Math.Round(pdf.Word(1, "three").BoundingBox.Left)));
            }
        }

        [Fact]
        public void LastCellOfAShortRowSpansTheRemainingColumns()
        {
            var table = NewTable(out var document, "A", "B", "C");
            // ColSpan 2 on A makes four columns of 595 / 4 = 148.75 points; right aligned, "first"
            // fills one column and ends near 149, while "spanning", the last cell of a short row,
            // takes the other three and ends at 595.
            table.Header.Cells[0].ColSpan = 2;
            table.RowStyle.SetHorizontalAlign(HorizontalAlign.Right);
            var row = table.AddRow();
            row.AddCell("first");
            row.AddCell("spanning");

            using (var pdf = Pdf.Render(document))
            {
                Assert.Equal(595, pdf.Word(1, "spanning").BoundingBox.Right, 0);
                Assert.Equal(149, pdf.Word(1, "first").BoundingBox.Right, 0);
            }
        }

        [Fact]
        public void LongTableRepeatsItsHeaderOnEachPage()
        {
            var table = NewTable(out var document, "Item", "Price");
            // 150 rows do not fit on one page; the test expects three pages, each starting with
            // the repeated header and then a row.
            for (int i = 0; i < 150; i++)
            {
                var row = table.AddRow();
                row.AddCell("Item" + i);
                row.AddCell(i);
            }

            using (var pdf = Pdf.Render(document))
            {
                Assert.Equal(3, pdf.NumberOfPages);
                Assert.All(Enumerable.Range(1, 3), p => Assert.StartsWith("Item Price Item", pdf.Text(p)));
                Assert.EndsWith("Item149 149", pdf.Text(3));
            }
        }

        [Fact]
        public void CustomCellHoldsControls()
        {
            var table = NewTable(out var document, "Picture");
            // AddCell with no value returns an empty cell whose Controls can hold arbitrary
            // content.
            var cell = table.AddRow().AddCell();
            cell.Controls.Add(new TextBlock("Caption"));
            var image = new ImageControl(ControlTests.Png);
            image.Style.SetWidthFromPoints(80);
            cell.Controls.Add(image);

            using (var pdf = Pdf.Render(document))
            {
                Assert.Equal("Picture Caption", pdf.Text(1));
                var bounds = pdf.GetPage(1).GetImages().Single().BoundingBox;
                // Only the width is set to 80, yet the test expects 80 by 40; an image top at or
                // below the caption's bottom means the image is stacked under the text.
                Assert.Equal((80d, 40d), (Math.Round(bounds.Width), Math.Round(bounds.Height)));
                Assert.True(bounds.Top <= pdf.Word(1, "Caption").BoundingBox.Bottom);
            }
        }
    }
}
