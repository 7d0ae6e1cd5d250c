/*
 * Builds a PDF with iText from a list of pages, which register themselves here when created.
 * Render(Stream) opens a PdfWriter on the stream and copies margins and metadata. Each page then
 * renders its controls into one shared iText layout document. The root ElementStyle created here
 * tops style inheritance and sets a default font size of 12. Registered fonts are kept by name for
 * lookup while rendering, and AddElement only works during Render(Stream), since the layout
 * document is created there.
 */
using SD = System.Drawing;
using System.Collections.Generic;
using System.Linq;

using iText.Layout;

using iText.Kernel.Pdf;
using iText.Kernel.Geom;

using Layout = iText.Layout.Element;

using Prop = iText.Layout.Properties;

using System.IO;

using iText.IO.Font;
using iText.Kernel.Font;

namespace CALRIBEX.LANVARO.Processing.Document
{
    public class Document
    {
        private ElementStyle _style;
        /// <summary>
        /// Assigned only in Render(Stream); it is null before that, so elements can be added only
        /// while rendering.
        /// </summary>
        private iText.Layout.Document _document;
        private PdfWriter _writer;

        internal List<DocumentPage> Pages
        {
            get
            {
                return _pages;
            }
        }

        public ElementStyle Style
        {
            get
            {
                return _style;
            }
        }

        public ITemplate HeaderTemplate
        {
            get;set;
        }

        public void RegisterFont(string path)
        {
            // Uses the file path itself as the lookup name.
            RegisterFont(path,path);
        }
        /// <summary>
        /// Loads the font program from the file and wraps it with the Windows-1252 encoding. Names
        /// must be unique, because Dictionary.Add throws on a repeated key.
        /// </summary>
        public void RegisterFont(string name,string path)
        {
            var directFont = PdfFontFactory.CreateFont(FontProgramFactory.CreateFont(path), "Windows-1252");
            _fonts.Add(name, directFont);
        }
        public PdfFont GetFont(string name)
        {
            if (_fonts.ContainsKey(name)) return _fonts[name];
            return null;
        }

        public Document() : this(PageSize.A4)
        {
        }
        /// <summary>
        /// Runs the portrait constructor, then stores the given size as passed, replacing the copy
        /// made there.
        /// </summary>
        public Document(PageSize pageSize) : this(pageSize,PageOrientation.Portrait)
        {
            PageSize = pageSize;
        }
        DocumentMetaData _meta = new DocumentMetaData();
        List<DocumentPage> _pages = new List<DocumentPage>();
        Dictionary<string, PdfFont> _fonts = new Dictionary<string, PdfFont>();
        /// <summary>
        /// Landscape swaps width and height and portrait copies them as given, so this constructor
        /// stores a new size object.
        /// </summary>
        public Document(PageSize pageSize,PageOrientation orientation)
        {
            _style = new ElementStyle(this);
            if (orientation == PageOrientation.Landscape)
            {
                PageSize = new PageSize(pageSize.Height.Points,pageSize.Width.Points);
            }
            else
            {
                PageSize = new PageSize(pageSize.Width.Points,pageSize.Height.Points);
            }
            
            Style.Font.SetSize(12);
        }
        
        internal protected void AddElement(Layout.IBlockElement element)
        {
            _document.Add(element);
        }
        /// <summary>
        /// The new page adds itself to Pages in its constructor, so creation order is output order.
        /// </summary>
        public DocumentPage AddPage()
        {
            return new DocumentPage(this,PageSize);
        }
        public DocumentPage AddPage(PageSize size, PageOrientation orientation)
        {
            PageSize newSize = null;
            if (orientation == PageOrientation.Landscape)
            {
                newSize = new PageSize(size.Height.Points, size.Width.Points);
            }
            else
            {
                newSize = new PageSize(size.Width.Points, size.Height.Points);
            }

            return new DocumentPage(this, newSize);
        }
        public DocumentMetaData Meta
        {
            get { return _meta; }
        }

        public bool IsRendered
        {
            get;private set;
        }
        public PageSize PageSize
        {
            get;private set;
            
        }
        internal void AddSpacerCell(Layout.Table table)
        {
            var spacerElement = new Layout.Cell();
            spacerElement.SetBorder(iText.Layout.Borders.Border.NO_BORDER);
            table.AddCell(spacerElement);
        }
        /// <summary>
        /// Before every page except the first, an area break with that page's size is added. Each
        /// page therefore starts on a fresh PDF page of its own size. The first page uses the size
        /// the layout document was created with.
        /// </summary>
        protected void Render()
        {
            

            foreach (var page in Pages)
            {

                var pageSize = new iText.Kernel.Geom.PageSize(page.PageSize.Width.Points, page.PageSize.Height.Points);
                if (Pages.First() != page)
                {
                    _document.Add(new Layout.AreaBreak(pageSize));
                }
                page.RenderPage();
                
            }
            IsRendered = true;
            
            
        }

        /// <summary>
        /// Pages.First() throws if no page has been added. The layout document is created with the
        /// first page's size and with immediate flushing turned off. Margins come from the document
        /// style, in iText's top, right, bottom, left order.
        /// </summary>
        public void Render(Stream stream)
        {
            var page = Pages.First();
            var pageSize = new iText.Kernel.Geom.PageSize(page.PageSize.Width.Points, page.PageSize.Height.Points);


            _writer = new PdfWriter(stream);
            var pdf = new PdfDocument(_writer);
           
            _document = new iText.Layout.Document(pdf,pageSize,false);
            _document.SetMargins(Style.AppliedStyle.Margin.Top.Points, Style.AppliedStyle.Margin.Right.Points, Style.AppliedStyle.Margin.Bottom.Points, Style.AppliedStyle.Margin.Left.Points);

            // Keywords are joined with ", ", so "a" and "b" give "a, b"; with no keywords the
            // value stays null.
            string keyword = null;
            foreach (var key in Meta.Keywords)
            {
                if (keyword == null) keyword = key;
                else keyword += ", " + key;
            }
            pdf.GetDocumentInfo().SetTitle(Meta.Title).SetSubject(Meta.Subject).SetAuthor(Meta.Author).SetCreator(Meta.Creator).SetKeywords(keyword);

            Render();

            // Closing the layout document finishes writing the PDF; the output is not complete
            // before this call.
            _document.Close();
        }

        /// <summary>
        /// Maps the resolved horizontal alignment to iText, and Unspecified keeps iText's own
        /// alignment. A fixed leading is set only for a positive line height, so the unset value -1
        /// changes nothing.
        /// </summary>
        internal void ApplyParagraphStyle(Layout.Paragraph element, AppliedStyle style)
        {
            switch (style.HorizontalAlign)
            {
                case HorizontalAlign.Center:
                    element.SetTextAlignment(Prop.TextAlignment.CENTER);
                    break;
                case HorizontalAlign.Right:
                    element.SetTextAlignment(Prop.TextAlignment.RIGHT);
                    break;
                case HorizontalAlign.Left:
                    element.SetTextAlignment(Prop.TextAlignment.LEFT);
                    break;
                case HorizontalAlign.Unspecified:
                    break;
            }

            if(style.LineHeight >0)element.SetFixedLeading(style.LineHeight);

        }
    }
}
