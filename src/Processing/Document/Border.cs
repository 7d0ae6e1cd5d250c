/*
 * Holds border settings. Border describes one side with its width, colour and whether it was
 * explicitly set. BorderStyle groups four sides and offers setters that apply one width, and
 * optionally one colour, to every side. All setters return the owning ElementStyle so calls can be
 * chained on it. The IsSet flags let AppliedStyle decide whether a style's border overrides its
 * templates.
 */
using System.Linq.Expressions;

namespace CALRIBEX.LANVARO.Processing.Document
{
    public class Border
    {
        private ElementStyle _owner;
        /// <summary>
        /// A new side has empty width, black colour and IsSet false, so it is neither a border nor
        /// counted as set.
        /// </summary>
        public Border(ElementStyle owner)
        {
            _owner = owner;
            Width = Size.Empty;
            Color = "#000000";
        }
        /// <summary>
        /// Removes this side explicitly: width 0 points and black, but IsSet becomes true, so a
        /// template's border is not inherited over it.
        /// </summary>
        public void None()
        {
            IsSet = true;
            Set(0, SizeType.Points, "#000000");
        }
        /// <summary>
        /// Compares the width converted to points, so any positive width in any unit counts as a
        /// border.
        /// </summary>
        public bool HasBorder { get { return this.Width.Points > 0; } }
        /// <summary>
        /// Marks the side as set and replaces its width; the colour keeps its previous value.
        /// </summary>
        internal ElementStyle Set(float width,SizeType type)
        {
            IsSet = true;
            Width = new Size(width, type);
            return _owner;
        }
        internal ElementStyle Set(float width, SizeType type, string color)
        {
            Set(width, type);
            Color = color;
            return _owner;
        }
        public ElementStyle FromMillimeter(float width)
        {
            return Set(width, SizeType.Millimeter);
        }
        public ElementStyle FromMillimeter(float width,string hexColor)
        {
            return Set(width, SizeType.Millimeter,hexColor);
        }
        public ElementStyle FromInch(float width)
        {
            return Set(width, SizeType.Inch);
        }
        public ElementStyle FromInch(float width, string hexColor)
        {
            return Set(width, SizeType.Inch, hexColor);
        }
        public ElementStyle FromPoints(float width)
        {
            return Set(width, SizeType.Points);
        }
        public ElementStyle FromPoints(float width, string hexColor)
        {
            return Set(width, SizeType.Points, hexColor);
        }
        public string Color
        {
            get;private set;
        }
        public Size Width
        {
            get; private set;
        }

        public bool IsSet
        {
            get;
            private set;
        }
    }
    public class BorderStyle
    {
        private ElementStyle _owner;
        /// <summary>
        /// True when no side has a positive width, even if sides were set, for example through
        /// None().
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                
                return !Top.HasBorder && !Left.HasBorder && !Right.HasBorder && !Bottom.HasBorder;
            }
        }
        public bool IsSet
        {
            get
            {
                
                // True once any side is set.
                return Top.IsSet || Left.IsSet || Right.IsSet || Bottom.IsSet;
            }
        }
        public BorderStyle(ElementStyle owner)
        {
            _owner = owner;
            Top = new Border(owner);
            Left = new Border(owner);
            Right = new Border(owner);
            Bottom = new Border(owner);
        }

        public Border Top
        {
            get;
            private set;
        }
        public Border Left
        {
            get;
            
            private set;
        }
        public Border Right
        {
            get;
            
            private set;
        }
        public Border Bottom
        {
            get;
            
            private set;
        }
        /// <summary>
        /// Leaves every side set with zero width, so IsSet is true while IsEmpty is also true.
        /// </summary>
        public void None()
        {
            Left.None();
            Right.None();
            Top.None();
            Bottom.None();
        }

        public ElementStyle FromMillimeter(float width)
        {
            return Set(width, SizeType.Millimeter);
        }
        public ElementStyle FromMillimeter(float width, string hexColor)
        {
            return Set(width, SizeType.Millimeter, hexColor);
        }
        public ElementStyle FromInch(float width)
        {
            return Set(width, SizeType.Inch);
        }

        public ElementStyle FromInch(float width, string hexColor)
        {
            return Set(width, SizeType.Inch, hexColor);
        }

        public ElementStyle FromPoints(float width)
        {
            return Set(width, SizeType.Points);
        }

        public ElementStyle FromPoints(float width, string hexColor)
        {
            return Set(width, SizeType.Points, hexColor);
        }

        /// <summary>
        /// Applies the same width to all four sides and marks each as set; this overload leaves
        /// colours unchanged.
        /// </summary>
        private ElementStyle Set(float width, SizeType type)
        {
            Left.Set(width, type);
            Right.Set(width, type);
            Top.Set(width, type);
            Bottom.Set(width, type);
            return _owner;
        }
        private ElementStyle Set(float width, SizeType type,string color)
        {
            Left.Set(width, type,color);
            Right.Set(width, type,color);
            Top.Set(width, type,color);
            Bottom.Set(width, type,color);
            return _owner;
        }
    }
}
