/*
 * Holds the style values set directly on one element and links it into two lookup chains used by
 * AppliedStyle. One is an explicit template style. The other is a parent style, either given or
 * found as the Style of the nearest IStyleContainer among the owning control's ancestors. A style
 * belongs either to a Document as its root style or to a Control, from which it gets its Document.
 * Every setter returns the style itself for chaining.
 */
using CALRIBEX.LANVARO.Processing.Document.Controls;


namespace CALRIBEX.LANVARO.Processing.Document
{
    public class ElementStyle
    {
        /// <summary>
        /// Resolved view over this style; reading through it applies template and parent
        /// inheritance.
        /// </summary>
        private AppliedStyle _appliedStyle;
        private Document _document;
        private Control _owner;
        private ElementStyle _parentStyle;
        private ElementStyle _templateStyle;
        private BorderStyle _border;
        private PositionStyle _position;
        private ElementFontStyle _font;
        private MarginStyle _margin;
        private MarginStyle _padding;

        public AppliedStyle AppliedStyle
        {
            get
            {
                return _appliedStyle;
            }
        }
        public PositionStyle Position
        {
            get
            {
                return _position;
            }
        }
        /// <summary>
        /// A document style returns its document, a control style asks its owner, and a style with
        /// neither returns null.
        /// </summary>
        public Document Document
        {
            get
            {
                if (_document != null) return _document;
                if (_owner != null) return _owner.Document;
                return null;
            }
            
        }
        /// <summary>
        /// Returns only the parent passed to a constructor; ParentStyle below also searches the
        /// control tree.
        /// </summary>
        public ElementStyle Parent
        {
            get
            {
                return _parentStyle;
            }
        }
        public ElementStyle TemplateStyle
        {
            get
            {
                return _templateStyle;
            }
        }
        /// <summary>
        /// Root style of a Document; it has no owner, so its ParentStyle is null unless none is
        /// found.
        /// </summary>
        public ElementStyle(Document document)
        {
            _document = document;
            _border = new BorderStyle(this);
            _position = new PositionStyle(this);
            _font = new ElementFontStyle(document,this);
            _margin = new MarginStyle(this);
            _padding = new MarginStyle(this);
            Width = Size.Empty;
            Height = Size.Empty;
            _appliedStyle = new AppliedStyle(this);
            HorizontalAlign = HorizontalAlign.Unspecified;
            VerticalAlign = VerticalAlign.Unspecified;
        }
        public ElementStyle(Control owner)
        {
            _border = new BorderStyle(this);
            _position = new PositionStyle(this);
            _font = new ElementFontStyle(_document, this);
            _margin = new MarginStyle(this);
            _padding = new MarginStyle(this);
            Width = Size.Empty;
            Height = Size.Empty;
            _appliedStyle = new AppliedStyle(this);
            _owner = owner;
            HorizontalAlign = HorizontalAlign.Unspecified;
            VerticalAlign = VerticalAlign.Unspecified;
        }
        /// <summary>
        /// An explicitly given parent takes precedence over the one found through the control tree.
        /// </summary>
        public ElementStyle(Control owner,ElementStyle parentStyle) : this(owner)
        {
            _parentStyle = parentStyle;
        }
        public ElementStyle(Control owner, ElementStyle parentStyle, ElementStyle templateStyle) : this(owner)
        {
            _parentStyle = parentStyle;
            _templateStyle = templateStyle;
        }

        public PageBreakInside PageBreakInside
        {
            get;
            private set;
        }
        public ElementFontStyle Font
        {
            get
            {
                return _font;
            }
        }
        public MarginStyle Margin
        {
            get
            {
                return _margin;
            }
        }
        public MarginStyle Padding
        {
            get { return _padding; }
        }
        /// <summary>
        /// Walks up from the owner's parent to the first IStyleContainer and returns its style. The
        /// loop also stops if it comes back to the owner itself. Example: a control whose parent is
        /// not a container but whose grandparent is gets the grandparent's style.
        /// </summary>
        internal ElementStyle ParentStyle
        {
            get
            {
                if (_parentStyle != null) return _parentStyle;
                if (_owner == null) return null;

                Control parent = _owner.Parent;
                while (parent != null)
                {
                    if (parent == _owner || parent is IStyleContainer) break;
                    parent = parent.Parent;
                }

                if (parent != null && parent is IStyleContainer)
                {
                    return ((IStyleContainer)parent).Style;
                }

                return null;
            }
        }
        

        public string BackgroundColor
        {
            get;private set;
        }
        public HorizontalAlign HorizontalAlign
        {
            get;private set;
        }
        public VerticalAlign VerticalAlign
        {
            get;private set;
        }

        public BorderStyle Border
        {
            get { return _border; }
        }

        public Size Width
        {
            get;
            private set;
        }
        public Size Height
        {
            get;
            private set;
        }

        public ElementStyle SetPageBreakInside(PageBreakInside value)
        {
            PageBreakInside = value;
            return this;
        }
        public ElementStyle SetBackgroundColor(string hexColor)
        {
            BackgroundColor = hexColor;
            return this;
        }

        /// <summary>
        /// Width stays Size.Empty until set, and AppliedStyle treats that as unset and resolves it
        /// through templates.
        /// </summary>
        private ElementStyle SetWidth(float width, SizeType type)
        {
            Width = new Size(width, type);
            return this;
        }
        public ElementStyle SetWidthFromMillimeter(float width)
        {
            return SetWidth(width, SizeType.Millimeter);
        }
        public ElementStyle SetWidthFromInch(float width)
        {
            return SetWidth(width, SizeType.Inch);
        }
        public ElementStyle SetWidthFromPoints(float width)
        {
            return SetWidth(width, SizeType.Points);
        }
        private ElementStyle SetHeight(float height, SizeType type)
        {
            Height = new Size(height, type);
            return this;
        }
        public ElementStyle SetHeightFromMillimeter(float height)
        {
            return SetHeight(height, SizeType.Millimeter);
        }
        public ElementStyle SetHeightFromInch(float height)
        {
            return SetHeight(height, SizeType.Inch);
        }
        public ElementStyle SetHeightFromPoints(float height)
        {
            return SetHeight(height, SizeType.Points);
        }
        public ElementStyle SetHorizontalAlign(HorizontalAlign alignment)
        {
            HorizontalAlign = alignment;
            return this;
        }
        public ElementStyle SetVerticalAlign(VerticalAlign alignment)
        {
            VerticalAlign = alignment;
            return this;
        }
        /// <summary>
        /// Sets both sizes in one unit, for example 50 by 20 millimetres.
        /// </summary>
        public ElementStyle SetDimensions(float width, float height, SizeType type)
        {
            Width = new Size(width, type);
            Height = new Size(height, type);
            return this;
        }

    }
}
