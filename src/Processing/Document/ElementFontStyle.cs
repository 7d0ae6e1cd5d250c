/*
 * Stores the font settings of one ElementStyle. A size or line height of -1 and
 * FontStyle.Undefined mean not set, matching the defaults AppliedStyle treats as unset, so these
 * values are inherited until set. Colour and family start as null. Each setter returns the owning
 * ElementStyle for chaining.
 */
namespace CALRIBEX.LANVARO.Processing.Document
{
    public class ElementFontStyle
    {
        private ElementStyle _parent;
        private Document _document;
        private float _lineHeight = -1;
        public ElementFontStyle(Document document,ElementStyle parent)
        {
            _document = document;
            _parent = parent;
            Size = -1;
            Style = FontStyle.Undefined;
        }
        public ElementStyle SetStyle(FontStyle value)
        {
            Style = value;
            return _parent;
        }
        public ElementStyle SetColor(string hexColor)
        {
            Color = hexColor;
            return _parent;
        }
        public ElementStyle SetFamily(string family)
        {
            Family = family;
            return _parent;
        }
        public ElementStyle SetSize(float size)
        {
            Size = size;
            return _parent;
        }
        public ElementStyle SetLineHeight(float lineHeight)
        {
            LineHeight = lineHeight;
            return _parent;
        }

        public FontStyle Style
        {
            get;
            private set;  
        }
        public string Color
        {
            get;
            private set;
        }
        public string Family
        {
            get;
            private set;
        }
        public float Size
        {
            get;
            private set;
        }
        public float LineHeight
        {
            get
            {
                return _lineHeight;
            }
            private set
            {
                _lineHeight = value;
            }
        }
    }
}
