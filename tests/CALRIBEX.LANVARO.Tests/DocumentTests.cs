/*
 * Builds documents through the page and control API, renders each into a PDF with the Pdf helper,
 * and checks the read-back page count, text, page sizes, metadata, fonts and word positions. Each
 * fact creates its own Document, adds pages with AddPage, fills their Controls, and only then
 * calls Render, because a rendered page rejects further changes, as the last fact checks. Text is
 * compared as words joined by spaces in extraction order, so these expectations also pin the order
 * in which controls and templates are written to the page.
 */
using System;
using System.IO;
using CALRIBEX.LANVARO.Processing.Document;
using CALRIBEX.LANVARO.Processing.Document.Controls;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    public class DocumentTests
    {
        [Fact]
        public void RendersPagesPanelAndTable()
        {
            var document = new Document();
            // AddPage with no arguments gives the default size, expected below as 595 by 842
            // points, A4 portrait.
            var first = document.AddPage();
            var panel = new Panel();
            panel.Style.Border.FromPoints(1, "#ff0000");
            panel.Controls.Add(new TextBlock("Inside the panel"));
            first.Controls.Add(panel);
            var table = new Table();
            table.Header.AddHeaders("Item", "Quantity");
            var row = table.AddRow();
            row.AddCell("Apples");
            row.AddCell(3);
            row = table.AddRow();
            row.AddCell("Pears");
            row.AddCell(5);
            first.Controls.Add(table);
            // Landscape swaps A5's sides, so page 2 is expected at 595 wide by 420 high.
            document.AddPage(PageSize.A5, PageOrientation.Landscape).Controls.Add(new TextBlock("Second page"));

            using (var pdf = Pdf.Render(document))
            {
                Assert.Equal(2, pdf.NumberOfPages);
                // Page 1 text runs panel content first, then header cells, then each row's cells
                // in order; numbers passed to AddCell appear as their plain digits.
                Assert.Equal("Inside the panel Item Quantity Apples 3 Pears 5", pdf.Text(1));
                Assert.Equal("Second page", pdf.Text(2));
                Assert.Equal((595d, 842d), (pdf.GetPage(1).Width, pdf.GetPage(1).Height));
                Assert.Equal((595d, 420d), (pdf.GetPage(2).Width, pdf.GetPage(2).Height));
            }
        }

        [Fact]
        public void MetadataReachesTheDocumentInformation()
        {
            var document = new Document();
            document.AddPage().Controls.Add(new TextBlock("Body"));
            document.Meta.Title = "Quarterly report";
            document.Meta.Subject = "Sales";
            document.Meta.Author = "Jane Roe";
            document.Meta.Creator = "Reporting";
            document.Meta.Keywords.Add("sales");
            document.Meta.Keywords.Add("north");

            using (var pdf = Pdf.Render(document))
            {
                var info = pdf.Information;
                // Keywords added one by one come back as a single string joined with a comma and a
                // space.
                Assert.Equal(("Quarterly report", "Sales", "Jane Roe", "Reporting", "sales, north"), (info.Title, info.Subject, info.Author, info.Creator, info.Keywords));
            }

            // A document whose Meta is never touched must leave title and keywords absent (null),
            // not empty strings.
            var empty = new Document();
            empty.AddPage().Controls.Add(new TextBlock("Body"));
            using (var pdf = Pdf.Render(empty))
            {
                Assert.Null(pdf.Information.Title);
                Assert.Null(pdf.Information.Keywords);
            }
        }

        /// <summary>
        /// Each InstantiateIn call adds a new TextBlock with the same text to whatever control it
        /// is given, so one instance can serve every page.
        /// </summary>
        private class TextTemplate : ITemplate
        {
            private readonly string _text;

            public TextTemplate(string text)
            {
                _text = text;
            }

            public void InstantiateIn(Control control)
            {
                control.Controls.Add(new TextBlock(_text));
            }
        }

        [Fact]
        public void TemplatesAreInstantiatedInEachPage()
        {
            // The document-level header applies to pages that set no template of their own; page 2
            // sets its own header and footer.
            var document = new Document { HeaderTemplate = new TextTemplate("Document header") };
            document.AddPage().Controls.Add(new TextBlock("First body"));
            var second = document.AddPage();
            second.HeaderTemplate = new TextTemplate("Page header");
            second.FooterTemplate = new TextTemplate("Page footer");
            second.Controls.Add(new TextBlock("Second body"));

            using (var pdf = Pdf.Render(document))
            {
                // Template text is extracted after the body text, and page 2 shows no "Document
                // header", so a page template replaces the document one.
                Assert.Equal("First body Document header", pdf.Text(1));
                Assert.Equal("Second body Page header Page footer", pdf.Text(2));
                // PDF y grows upwards, so a footer top below the body's bottom means the footer
                // sits under the body.
                Assert.True(pdf.Word(2, "footer").BoundingBox.Top < pdf.Word(2, "body").BoundingBox.Bottom);
            }
        }

        [Fact]
        public void PagesTakeTheDocumentSizeAndOrientation()
        {
            // Size and orientation given to the constructor become the default for AddPage(); the
            // AddPage overload overrides them for one page.
            var document = new Document(PageSize.A5, PageOrientation.Landscape);
            document.AddPage().Controls.Add(new TextBlock("Wide"));
            document.AddPage(PageSize.A5, PageOrientation.Portrait).Controls.Add(new TextBlock("Tall"));

            using (var pdf = Pdf.Render(document))
            {
                Assert.Equal((595d, 420d), (pdf.GetPage(1).Width, pdf.GetPage(1).Height));
                Assert.Equal((420d, 595d), (pdf.GetPage(2).Width, pdf.GetPage(2).Height));
            }

            // Rendering a document with no pages is expected to throw InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new Document().Render(new MemoryStream()));
        }

        [Fact]
        public void RegisteredFontIsEmbedded()
        {
            const string dejaVu = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
            var document = new Document();
            document.RegisterFont("DejaVu", dejaVu);
            var page = document.AddPage();
            // The umlaut, sharp s and euro sign check that characters outside ASCII survive
            // through the embedded font.
            var registered = new TextBlock("Grüße €5");
            registered.Style.Font.SetFamily("DejaVu");
            page.Controls.Add(registered);
            var unknown = new TextBlock("Plain");
            unknown.Style.Font.SetFamily("Unknown");
            page.Controls.Add(unknown);

            using (var pdf = Pdf.Render(document))
            {
                Assert.Equal("Grüße €5 Plain", pdf.Text(1));
                Assert.Contains("DejaVuSans", pdf.Word(1, "Grüße").FontName);
                // An unregistered family falls back to Helvetica instead of failing.
                Assert.Equal("Helvetica", pdf.Word(1, "Plain").FontName);
            }

            // Registering the same family name a second time throws ArgumentException.
            Assert.Throws<ArgumentException>(() => document.RegisterFont("DejaVu", dejaVu));
        }

        [Fact]
        public void ControlTreeGuardsItsShape()
        {
            var document = new Document();
            var page = document.AddPage();
            var table = new Table();
            table.Header.AddHeaders("A");
            var row = table.AddRow();
            row.AddCell("x");
            page.Controls.Add(table);
            // Tables and rows take content only through Header, AddRow and AddCell; adding
            // arbitrary controls is refused.
            Assert.Throws<CannotAddControlsToControlException>(() => table.Controls.Add(new Panel()));
            Assert.Throws<CannotAddControlsToControlException>(() => row.Controls.Add(new Panel()));

            var outer = new Panel();
            var inner = new Panel();
            outer.Controls.Add(inner);
            // xUnit's Assert.Throws matches the exact type, so the cycle check must throw plain
            // Exception, not a subclass.
            Assert.Throws<Exception>(() => inner.Controls.Add(outer));
            var other = new Panel();
            // Adding a control that already has a parent moves it: it leaves outer's collection
            // and its Parent becomes other.
            other.Controls.Add(inner);
            Assert.Empty(outer.Controls);
            Assert.Same(other, inner.Parent);

            // Rendering locks the page; afterwards adding controls, rows or cells anywhere under
            // it throws PageAlreadyRenderedException.
            Pdf.Render(document).Dispose();
            Assert.Throws<PageAlreadyRenderedException>(() => page.Controls.Add(new Panel()));
            Assert.Throws<PageAlreadyRenderedException>(() => table.AddRow());
            Assert.Throws<PageAlreadyRenderedException>(() => row.AddCell("y"));
        }
    }
}
