/*
 * Enumerations for page layout, size units, font styles and alignment, plus ITemplate for building
 * content inside a control.
 */
using System;

namespace CALRIBEX.LANVARO.Processing.Document
{
	public enum PageOrientation
	{
		Portrait,
		Landscape
	}

	public enum Position
	{
		Fixed,
		Relative,
	}

	public enum PageBreakInside
	{
		Auto,
		Avoid,
	}

	public enum SizeType
	{
		Points,
		Millimeter,
		Inch,
		Unknown
	}

	[FlagsAttribute]
	public enum FontStyle
	{
		Undefined = -1,
		Bold = 1,
		Italic = 2,
		Underline = 4,
		Strike = 8,
		Normal = 16,
	}

	public enum HorizontalAlign
	{
		Unspecified = -1,
		Left,
		Center,
		Right,
	}

	public enum VerticalAlign
	{
		Unspecified = -1,
		/// <summary>
		/// Vertical values start at 4, so Middle is 5 and Bottom is 6, and they never overlap the
		/// horizontal values 0 to 2.
		/// </summary>
		Top = 4,
		Middle,
		Bottom,
	}

	public interface ITemplate
    {
		void InstantiateIn(CALRIBEX.LANVARO.Processing.Document.Controls.Control control);
    }    
}
