/*
 * Defines page geometry types. Size stores a value with its unit and converts it to points each
 * time Points is read, using 72 points per inch and 72/25.4 points per millimetre. PageSize pairs
 * a width and a height, with named presets given in points. PositionStyle keeps fixed-position
 * offsets for an ElementStyle: each setter sets one corner pair, clears the other two offsets,
 * switches Type to Fixed and returns the owning style for chaining. Its two Get methods turn the
 * offsets into page coordinates with the origin at the lower-left corner and y growing upward.
 */
using System;

namespace CALRIBEX.LANVARO.Processing.Document
{
    public class PageSize
    {
        /// <summary>
        /// Values are taken as points.
        /// </summary>
        public PageSize(float width, float height)
        {
            this.Width = new Size(width, SizeType.Points);
            this.Height = new Size(height, SizeType.Points);
        }

        /// <summary>
        /// Both sides share one unit; conversion happens when Points is read.
        /// </summary>
        public PageSize(float width, float height, SizeType type)
        {
            this.Width = new Size(width, type);
            this.Height = new Size(height, type);
        }

        /// <summary>
        /// Presets are width by height in points, portrait except where the width is larger, as for
        /// LEDGER, which is TABLOID turned sideways.
        /// </summary>
        public static readonly PageSize LETTER = new PageSize(612.0f, 792.0f);
        public static readonly PageSize NOTE = new PageSize(540.0f, 720.0f);
        public static readonly PageSize LEGAL = new PageSize(612.0f, 1008.0f);
        public static readonly PageSize TABLOID = new PageSize(792.0f, 1224.0f);
        public static readonly PageSize EXECUTIVE = new PageSize(522, 756);
        public static readonly PageSize POSTCARD = new PageSize(283.0f, 416.0f);
        public static readonly PageSize A0 = new PageSize(2384, 3370);
        public static readonly PageSize A1 = new PageSize(1684, 2384);
        public static readonly PageSize A2 = new PageSize(1191, 1684);
        public static readonly PageSize A3 = new PageSize(842, 1191);
        public static readonly PageSize A4 = new PageSize(595, 842);
        public static readonly PageSize A5 = new PageSize(420, 595);
        public static readonly PageSize A6 = new PageSize(297, 420);
        public static readonly PageSize A7 = new PageSize(210, 297);
        public static readonly PageSize A8 = new PageSize(148, 210);
        public static readonly PageSize A9 = new PageSize(105, 148);
        public static readonly PageSize A10 = new PageSize(73, 105);
        public static readonly PageSize B0 = new PageSize(2834, 4008);
        public static readonly PageSize B1 = new PageSize(2004, 2834);
        public static readonly PageSize B2 = new PageSize(1417, 2004);
        public static readonly PageSize B3 = new PageSize(1000, 1417);
        public static readonly PageSize B4 = new PageSize(708, 1000);
        public static readonly PageSize B5 = new PageSize(498, 708);
        public static readonly PageSize B6 = new PageSize(354, 498);
        public static readonly PageSize B7 = new PageSize(249, 354);
        public static readonly PageSize B8 = new PageSize(175, 249);
        public static readonly PageSize B9 = new PageSize(124, 175);
        public static readonly PageSize B10 = new PageSize(87, 124);
        public static readonly PageSize ARCH_E = new PageSize(2592, 3456);
        public static readonly PageSize ARCH_D = new PageSize(1728, 2592);
        public static readonly PageSize ARCH_C = new PageSize(1296, 1728);
        public static readonly PageSize ARCH_B = new PageSize(864, 1296);
        public static readonly PageSize ARCH_A = new PageSize(648, 864);
        public static readonly PageSize FLSA = new PageSize(612, 936);
        public static readonly PageSize FLSE = new PageSize(648, 936);
        public static readonly PageSize HALFLETTER = new PageSize(396, 612);
        public static readonly PageSize _11X17 = new PageSize(792, 1224);
        public static readonly PageSize ID_1 = new PageSize(242.65f, 153);
        public static readonly PageSize ID_2 = new PageSize(297, 210);
        public static readonly PageSize ID_3 = new PageSize(354, 249);
        public static readonly PageSize LEDGER = new PageSize(1224, 792);
        public static readonly PageSize CROWN_QUARTO = new PageSize(535, 697);
        public static readonly PageSize LARGE_CROWN_QUARTO = new PageSize(569, 731);
        public static readonly PageSize DEMY_QUARTO = new PageSize(620, 782);
        public static readonly PageSize ROYAL_QUARTO = new PageSize(671, 884);
        public static readonly PageSize CROWN_OCTAVO = new PageSize(348, 527);
        public static readonly PageSize LARGE_CROWN_OCTAVO = new PageSize(365, 561);
        public static readonly PageSize DEMY_OCTAVO = new PageSize(391, 612);
        public static readonly PageSize ROYAL_OCTAVO = new PageSize(442, 663);
        public static readonly PageSize SMALL_PAPERBACK = new PageSize(314, 504);
        public static readonly PageSize PENGUIN_SMALL_PAPERBACK = new PageSize(314, 513);
        public static readonly PageSize PENGUIN_LARGE_PAPERBACK = new PageSize(365, 561);

        public Size Width { get; private set; }

        public Size Height { get; private set; }
    }

    public class Coordinate
    {
        public Coordinate(float x, float y, SizeType type)
        {
            this.X = new Size(x, type);
            this.Y = new Size(y, type);
        }

        public Size X { get; private set; }
        public Size Y { get; private set; }

        /// <summary>
        /// Shared zero point, in points.
        /// </summary>
        public static readonly Coordinate Empty = new Coordinate(0f, 0f, SizeType.Points);
    }

    public class PositionStyle
    {
        /// <summary>
        /// The owning style, returned by each setter so that calls can be chained.
        /// </summary>
        ElementStyle _parent;

        public PositionStyle(ElementStyle parent)
        {
            this._parent = parent;

            // Starts as Relative, with every offset set to the shared Size.Empty, which the Is
            // checks treat as unset.
            this.Type = Position.Relative;
            this.Left = Size.Empty;
            this.Right = Size.Empty;
            this.Top = Size.Empty;
            this.Bottom = Size.Empty;
        }

        /// <summary>
        /// Size defines no equality operators, so these checks compare by reference with
        /// Size.Empty; an offset of zero set through a setter is a new Size and still counts as
        /// set.
        /// </summary>
        public bool IsLeftTop { get { return this.Left != Size.Empty && this.Top != Size.Empty; } }

        /// <summary>
        /// Returns the element's lower-left corner, which is what iText's fixed positioning takes,
        /// so top anchors subtract the element height from the top edge. Example: A4 (595 by 842),
        /// SetLeftTopFromMillimeter(10, 20) and height 100 give x about 28.35 and y = 842 - 100 -
        /// 56.69, about 685.3. The checks run LeftTop, RightTop, LeftBottom, then RightBottom; with
        /// no pair set, as for a Relative style, it throws NotImplementedException.
        /// </summary>
        public Coordinate GetPositionMeasuredFromTopOfElement(PageSize size, float elementWidth, float elementHeight)
        {
            if (this.IsLeftTop)
            {
                float x = this.Left.Points;
                float y = size.Height.Points - elementHeight - this.Top.Points;

                return new Coordinate(x, y, SizeType.Points);
            }
            else if (this.IsRightTop)
            {
                // Right anchors also need the element width: x is the page width minus the element
                // width minus the right offset.
                float x = size.Width.Points - elementWidth - this.Right.Points;
                float y = size.Height.Points - elementHeight - this.Top.Points;

                return new Coordinate(x, y, SizeType.Points);
            }
            else if (this.IsLeftBottom)
            {
                float x = this.Left.Points;
                float y = this.Bottom.Points;

                return new Coordinate(x, y, SizeType.Points);
            }
            else if (this.IsRightBottom)
            {
                float x = size.Width.Points - elementWidth - this.Right.Points;
                float y = this.Bottom.Points;

                return new Coordinate(x, y, SizeType.Points);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns the element's top edge as y instead: top anchors give the page height minus the
        /// top offset, and bottom anchors add the element height to the bottom offset. x is worked
        /// out as in the other method.
        /// </summary>
        public Coordinate GetPositionMeasuredFromBottomOfElement(PageSize size, float elementWidth, float elementHeight)
        {
            if (this.IsLeftTop)
            {
                float x = this.Left.Points;
                float y = size.Height.Points - this.Top.Points;

                return new Coordinate(x, y, SizeType.Points);
            }
            else if (this.IsRightTop)
            {
                float x = size.Width.Points - elementWidth - this.Right.Points;
                float y = size.Height.Points - this.Top.Points;

                return new Coordinate(x, y, SizeType.Points);
            }
            else if (this.IsLeftBottom)
            {
                float x = this.Left.Points;
                float y = this.Bottom.Points + elementHeight;

                return new Coordinate(x, y, SizeType.Points);
            }
            else if (this.IsRightBottom)
            {
                float x = size.Width.Points - elementWidth - this.Right.Points;
                float y = this.Bottom.Points + elementHeight;

                return new Coordinate(x, y, SizeType.Points);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public bool IsLeftBottom { get { return this.Left != Size.Empty && this.Bottom != Size.Empty; } }
        public bool IsRightBottom { get { return this.Right != Size.Empty && this.Bottom != Size.Empty; } }
        public bool IsRightTop { get { return this.Right != Size.Empty && this.Top != Size.Empty; } }

        /// <summary>
        /// Each corner setter stores one pair and clears the other two offsets, so only one Is
        /// check can match, then switches Type to Fixed. The private setters are reached through
        /// the public unit-specific variants below.
        /// </summary>
        private ElementStyle SetLeftTop(float left, float top, SizeType type)
        {
            this.Type = Position.Fixed;
            this.Left = new Size(left, type);
            this.Top = new Size(top, type);
            this.Right = Size.Empty;
            this.Bottom = Size.Empty;

            return _parent;
        }

        private ElementStyle SetRightTop(float right, float top, SizeType type)
        {
            this.Type = Position.Fixed;

            this.Right = new Size(right, type);
            this.Top = new Size(top, type);
            this.Left = Size.Empty;
            this.Bottom = Size.Empty;

            return _parent;
        }

        private ElementStyle SetLeftBottom(float left, float bottom, SizeType type)
        {
            this.Type = Position.Fixed;

            this.Right = Size.Empty;
            this.Top = Size.Empty;
            this.Left = new Size(left, type);
            this.Bottom = new Size(bottom, type);

            return _parent;
        }

        private ElementStyle SetRightBottom(float right, float bottom, SizeType type)
        {
            this.Type = Position.Fixed;

            this.Right = new Size(right, type);
            this.Top = Size.Empty;
            this.Left = Size.Empty;
            this.Bottom = new Size(bottom, type);

            return _parent;
        }

        /// <summary>
        /// The FromMillimeter, FromInch and FromPoints variants differ only in the unit stored; the
        /// values convert when they are read.
        /// </summary>
        public ElementStyle SetLeftTopFromMillimeter(float left, float top)
        {
            return SetLeftTop(left, top, SizeType.Millimeter);
        }

        public ElementStyle SetRightTopFromMillimeter(float right, float top)
        {
            return SetRightTop(right, top, SizeType.Millimeter);
        }

        public ElementStyle SetLeftBottomFromMillimeter(float left, float bottom)
        {
            return SetLeftBottom(left, bottom, SizeType.Millimeter);
        }

        public ElementStyle SetRightBottomFromMillimeter(float right, float bottom)
        {
            return SetRightBottom(right, bottom, SizeType.Millimeter);
        }

        public ElementStyle SetLeftTopFromInch(float left, float top)
        {
            return SetLeftTop(left, top, SizeType.Inch);
        }

        public ElementStyle SetRightTopFromInch(float right, float top)
        {
            return SetRightTop(right, top, SizeType.Inch);
        }

        public ElementStyle SetLeftBottomFromInch(float left, float bottom)
        {
            return SetLeftBottom(left, bottom, SizeType.Inch);
        }

        public ElementStyle SetRightBottomFromInch(float right, float bottom)
        {
            return SetRightBottom(right, bottom, SizeType.Inch);
        }

        public ElementStyle SetLeftTopFromPoints(float left, float top)
        {
            return SetLeftTop(left, top, SizeType.Points);
        }

        public ElementStyle SetRightTopFromPoints(float right, float top)
        {
            return SetRightTop(right, top, SizeType.Points);
        }

        public ElementStyle SetLeftBottomFromPoints(float left, float bottom)
        {
            return SetLeftBottom(left, bottom, SizeType.Points);
        }

        public ElementStyle SetRightBottomFromPoints(float right, float bottom)
        {
            return SetRightBottom(right, bottom, SizeType.Points);
        }

        /// <summary>
        /// Only the corner setters change these, and nothing in this class sets Type back to
        /// Relative.
        /// </summary>
        public Position Type { get; private set; }
        public Size Left { get; private set; }
        public Size Right { get; private set; }
        public Size Top { get; private set; }
        public Size Bottom { get; private set; }
    }

    /// <summary>
    /// Immutable value with its unit; points are computed on every read rather than stored.
    /// </summary>
    public class Size
    {
        public Size(float value, SizeType type)
        {
            this.Type = type;
            this.Value = value;
        }

        /// <summary>
        /// Example: 10 millimetres give about 28.35 points and 2 inches give 144; an unknown unit
        /// throws NotImplementedException.
        /// </summary>
        public static float GetPoints(float value, SizeType type)
        {
            switch (type)
            {
                case SizeType.Points:
                    return value;
                case SizeType.Millimeter:
                    return (value * 2.8346456693f);
                case SizeType.Inch:
                    return (value * 72.0f);
                default:
                    throw new NotImplementedException();
            }
        }

        public static Size FromMillimeter(float value)
        {
            return new Size(value, SizeType.Millimeter);
        }

        public static Size FromInch(float value)
        {
            return new Size(value, SizeType.Inch);
        }

        public static Size FromPoints(float value)
        {
            return new Size(value, SizeType.Points);
        }

        /// <summary>
        /// Shared instance whose identity marks an unset offset in PositionStyle.
        /// </summary>
        public static readonly Size Empty = new Size(0f, SizeType.Points);

        /// <summary>
        /// Only a positive point value counts, so zero and negative sizes mean no size; this is how
        /// an unset Style.Width falls back to other widths.
        /// </summary>
        public bool HasSize { get { return this.Points > 0.0f; } }
        public SizeType Type { get; private set; }
        public float Value { get; private set; }
        public float Points { get { return GetPoints(this.Value, this.Type); } }
    }
}
