/*
 * Holds four side sizes, used for both the margin and the padding of an ElementStyle. Setters take
 * one value for all sides, or four values ordered left, right, top, bottom, in millimetres, inches
 * or points. They return the owning style. All sides start as Size.Empty.
 */
namespace CALRIBEX.LANVARO.Processing.Document
{
    public class MarginStyle
    {
        private ElementStyle _parent;
        public MarginStyle(ElementStyle parent)
        {
            _parent = parent;
            Left = Size.Empty;
            Right = Size.Empty;
            Top = Size.Empty;
            Bottom = Size.Empty;
        }
       
        public ElementStyle FromMillimeter(float value)
        {
            FromMillimeter(value, value, value, value);
            return _parent;
        }
        /// <summary>
        /// Parameter order is left, right, top, bottom, unlike the top, right, bottom, left order
        /// Document uses when passing margins to iText.
        /// </summary>
        public ElementStyle FromMillimeter(float left, float right, float top, float bottom)
        {
            Left = new Size(left, SizeType.Millimeter);
            Right = new Size(right, SizeType.Millimeter);
            Top = new Size(top, SizeType.Millimeter);
            Bottom = new Size(bottom, SizeType.Millimeter);
            return _parent;
        }

        /// <summary>
        /// Delegates with the same value for all four sides.
        /// </summary>
        public ElementStyle FromInch(float value)
        {
            FromInch(value, value, value, value);
            return _parent;
        }
        public ElementStyle FromInch(float left, float right, float top, float bottom)
        {
            Left = new Size(left, SizeType.Inch);
            Right = new Size(right, SizeType.Inch);
            Top = new Size(top, SizeType.Inch);
            Bottom = new Size(bottom, SizeType.Inch);
            return _parent;
        }

        public ElementStyle FromPoints(float value)
        {
            FromPoints(value, value, value, value);
            return _parent;
        }
        public ElementStyle FromPoints(float left, float right, float top, float bottom)
        {
            Left = new Size(left, SizeType.Points);
            Right = new Size(right, SizeType.Points);
            Top = new Size(top, SizeType.Points);
            Bottom = new Size(bottom, SizeType.Points);
            return _parent;
        }

        public Size Left
        {
            get;
            private set;
        }
        public Size Top
        {
            get;
            private set;
        }
        public Size Right
        {
            get;
            private set;
        }
        public Size Bottom
        {
            get;
            private set;
        }

        /// <summary>
        /// True while all four sides equal Size.Empty, which makes AppliedStyle fall back to the
        /// template chain. Setting any one side therefore stops inheritance for all four.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return Left == Size.Empty && Right == Size.Empty && Top == Size.Empty && Bottom == Size.Empty;
            }
        }
    }
}
