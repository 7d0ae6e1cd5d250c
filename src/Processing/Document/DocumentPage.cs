/*
 * Represents one page as a control whose children are sent straight to the owning Document's iText
 * layout document. A page may have its own size and header, falling back to the document's, and an
 * optional footer. While rendering, it first instantiates the header and footer templates into
 * itself. It then pre-renders and renders all of its children.
 */
using CALRIBEX.LANVARO.Processing.Document.Controls;



namespace CALRIBEX.LANVARO.Processing.Document
{
    public class DocumentPage : StylableControl
    {

        private PageSize _size;
        private Document _owner;

        /// <summary>
        /// Uses the page's own size if one was given at construction, otherwise the document's page
        /// size.
        /// </summary>
        public PageSize PageSize
        {
            get
            {
                if (_size != null) return _size;
                if (Document != null) return Document.PageSize;
                return null;
            }
        }
        public ITemplate HeaderTemplate
        {
            get;set;
        }
        public ITemplate FooterTemplate
        {
            get;set;
        }

        public Document Document
        {
            get
            {
                return _owner;
            }
        }
        /// <summary>
        /// Registers the page with the document, so pages are rendered in construction order.
        /// </summary>
        public DocumentPage(Document document)
            : base(document.Style, document.Style)
        {
            _owner = document;
            _owner.Pages.Add(this);
        }
        public DocumentPage(Document document, PageSize size)
            : this(document)
        {
            _size = size;
        }
        /// <summary>
        /// Width left for content: page width minus left and right margin, border and padding, all
        /// in points. Example: a page 600 wide with margins 20, borders 1 and padding 5 on each
        /// side gives 600 - 40 - 2 - 10 = 548.
        /// </summary>
        public override float ContentWidth
        {
            get
            {
                var margin = Style.AppliedStyle.Margin;
                var padding = Style.AppliedStyle.Padding;
                var border = Style.AppliedStyle.Border;
                return PageSize.Width.Points - margin.Left.Points - margin.Right.Points - border.Left.Width.Points - border.Right.Width.Points - padding.Left.Points - padding.Right.Points;
            }
        }

        public override float AvailableWidth
        {
            get { return ContentWidth; }
        }


        protected override void AddElement(iText.Layout.Element.IBlockElement element)
        {
            Document.AddElement(element);
        }

        public override DocumentPage Page
        {
            get { return this; }
        }

        internal void RenderPage()
        {
            // A page's own header replaces the document header rather than adding to it; only the
            // page can have a footer.
            if (HeaderTemplate != null)
            {
                HeaderTemplate.InstantiateIn(this);
            }
            else if(Document.HeaderTemplate != null)
            {
                Document.HeaderTemplate.InstantiateIn(this);
            }
            // The footer's controls come after the page's body, so they render below it.
            if (FooterTemplate != null)
            {
                FooterTemplate.InstantiateIn(this);
            }

            // Children go through pre-render before any of them render, and both steps come after
            // the header and footer, so their controls are included in both passes.
            PreRenderChildren();
            RenderChildren();

        }
    }
}
