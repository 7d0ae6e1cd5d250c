/*
 * Builds iText tables from a control tree: a Table owns a TableHeader of TableHeaderCells and a
 * list of TableRows holding TableCells. Each constructor registers its object with its parent, so
 * creation order is column and row order. Column widths come only from header cells, and both cell
 * kinds derive their available and content widths from that array. Render adds header cells, then
 * the body rows or a single message cell, and SetCellStyle maps an AppliedStyle onto iText
 * borders, alignment, padding, colors and fonts.
 */
using iText.Kernel.Colors;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CALRIBEX.LANVARO.Processing.Document.Controls
{
	public class Table : StylableControl, IReadOnlyControlContainer
	{
		private ElementStyle _headingStyle;
	
		private ElementStyle _rowStyle;

		private ElementStyle _alternatingRowStyle;

		private TableHeader _header;

		/// <summary>
		/// When false, header cells are not added to the iText table, but column widths still come
		/// from them.
		/// </summary>
		private bool _showHeader = true;

		private List<TableRow> _rows = new List<TableRow>();

		/// <summary>
		/// The row style is built from the table style, and the alternating and heading styles from
		/// the row style. The header comes last because its constructor reads HeadingStyle.
		/// </summary>
		public Table()
		{
			_rowStyle = new ElementStyle(this, this.Style);
			_alternatingRowStyle = new ElementStyle(this, _rowStyle, _rowStyle);
			_headingStyle = new ElementStyle(this, _rowStyle, _rowStyle);
			_header = new TableHeader(this);
		}

		public List<TableRow> Rows
		{
			get
			{
				return _rows;
			}
		}

		public bool ShowHeader
		{
			get
			{
				return _showHeader;
			}
			set
			{
				_showHeader = value;
			}
		}

		public TableHeader Header
		{
			get
			{
				return _header;
			}
		}

		/// <summary>
		/// AddRow calls this before the new row adds itself, so Rows.Count is the new row's index:
		/// rows 0, 2 and 4 get RowStyle, and rows 1 and 3 get AlternatingRowStyle.
		/// </summary>
		internal ElementStyle GetRowStyle()
		{
			if (Rows.Count % 2 == 0)
			{
				return RowStyle;
			}
			return AlternatingRowStyle;
		}
		/// <summary>
		/// Example: ContentWidth 500 with header cells A fixed at 100 (span 1), B unsized (span 2)
		/// and C unsized (span 1). Fixed space is 100 over one column, so each of the 3 auto
		/// columns gets 400 / 3 ≈ 133.3, giving [100, 133.3, 133.3, 133.3].
		/// </summary>
		internal float[] GetTableColumnSizes()
		{
			int columnCount = GetColumnCount();
			int fixedSizeColumnsCount = 0;
			float fixedSpace = 0;

			foreach (var cell in this.Header.Cells)
			{
				if (cell.Style.AppliedStyle.Width.HasSize)
				{
					fixedSpace += cell.Style.AppliedStyle.Width.Points;
					// A fixed cell takes every column it spans out of the auto-sized pool.
					fixedSizeColumnsCount += cell.ColSpan;
				}
			}

			float pointsPerAutoSizeColumn = (this.ContentWidth - fixedSpace) / (columnCount - fixedSizeColumnsCount);

			List<float> sizes = new List<float>();

			foreach (var cell in this.Header.Cells)
			{
				float size = 0;

				if (cell.Style.AppliedStyle.Width.HasSize)
				{
					// A fixed width is split evenly over the span: width 120 with span 2 gives two
					// 60-point columns.
					size = cell.Style.AppliedStyle.Width.Points / cell.ColSpan;
				}
				else
				{
					size = pointsPerAutoSizeColumn;
				}

				// One entry is added per spanned column, so the array length equals the header's
				// column count.
				for (int j = 0; j < cell.ColSpan; j++)
				{
					sizes.Add(size);
				}
			}

			return sizes.ToArray();
		}

		/// <summary>
		/// Fills the body with one cell spanning every column. It uses NoItemsMessage, or a default
		/// text when that is null or empty, and applies the row style to both the paragraph and the
		/// cell.
		/// </summary>
		private void RenderNoItemsAvailable(iText.Layout.Element.Table table)
		{
			string noItemsText = this.NoItemsMessage;

			if (string.IsNullOrEmpty(noItemsText))
			{
				noItemsText = "No items available";
			}

			var p = new Paragraph(noItemsText);

			this.Document.ApplyParagraphStyle(p, this.RowStyle.AppliedStyle);

			Cell cell = new Cell(1, GetColumnCount());

			cell.Add(p);

			Table.SetCellStyle(cell, this.RowStyle.AppliedStyle);

			table.AddCell(cell);
		}

		/// <summary>
		/// Cells carry their own styles from GetTableCell.
		/// </summary>
		private void RenderRow(iText.Layout.Element.Table table, TableRow row, int rowIndex)
		{
			// Cells go into the iText table in list order, and iText fills them across its fixed
			// column count.
			for (int i = 0; i < row.Cells.Count; i++)
			{
				var cell = row.Cells[i].GetTableCell();

				table.AddCell(cell);
			}
		}

		/// <summary>
		/// Column widths must exist when the iText table is created. Header cells get their
		/// cell-level style here because TableHeaderCell.GetTableCell styles only the paragraph.
		/// </summary>
		protected override void Render()
		{
			var table = new iText.Layout.Element.Table(GetTableColumnSizes());

			table.SetHorizontalAlignment(HorizontalAlignment.LEFT);

			if (ShowHeader)
			{
				for (int i = 0; i < Header.Cells.Count; i++)
				{
					var header = Header.Cells[i];

					var cell = header.GetTableCell();

					SetCellStyle(cell, header.Style.AppliedStyle);

					table.AddHeaderCell(cell);
				}
			}

			if (this.Rows.Count == 0)
			{
				RenderNoItemsAvailable(table);
			}
			else
			{
				for (int i = 0; i < this.Rows.Count; i++)
				{
					TableRow row = this.Rows[i];

					RenderRow(table, row, i);
				}
			}

			AddElement(table);

			base.Render();
		}

		/// <summary>
		/// Takes the larger of the widest row and the header. Example: a header spanning 3 and rows
		/// spanning 2 and 4 give 4; with no rows, the header alone decides.
		/// </summary>
		internal int GetColumnCount()
		{
			int columnsPerRow = 0;
			
			if (this.Rows.Count > 0)
			{
				columnsPerRow = this.Rows.Max(i => i.ColumnCount);
			}

			if (Header.ColumnCount > columnsPerRow)
			{
				return Header.ColumnCount;
			}
			
			return columnsPerRow;
		}

		/// <summary>
		/// The style is picked before the row exists. The TableRow constructor then appends the row
		/// to Rows.
		/// </summary>
		public TableRow AddRow()
		{
			CheckRenderStateAndThrow();

			var rowStyle = GetRowStyle();
	
			return new TableRow(this, rowStyle);
		}

		public ElementStyle RowStyle 
		{ 
			get { return _rowStyle; }
		}

		public ElementStyle AlternatingRowStyle 
		{ 
			get { return _alternatingRowStyle; }
		}

		public string NoItemsMessage { get; set; }

		public ElementStyle HeadingStyle
		{
			get { return _headingStyle; }
		}

		/// <summary>
		/// Every border side is set, and any side that is not set is turned off, so no iText
		/// default border remains.
		/// </summary>
		public static void SetCellStyle(Cell cell, AppliedStyle style)
		{
			if (style.Height.Points > 0)
            {
                cell.SetMinHeight(style.Height.Points);
			}

			// Color strings are parsed by WebColors, which accepts color names and hex values.
			if (style.Border.Left.IsSet)
			{
				cell.SetBorderLeft(new iText.Layout.Borders.SolidBorder(WebColors.GetRGBColor(style.Border.Left.Color), style.Border.Left.Width.Points));
			}
			else
			{
				cell.SetBorderLeft(iText.Layout.Borders.Border.NO_BORDER);
			}

			if (style.Border.Right.IsSet)
			{
				cell.SetBorderRight(new iText.Layout.Borders.SolidBorder(WebColors.GetRGBColor(style.Border.Right.Color), style.Border.Right.Width.Points));
			}
			else
			{
				cell.SetBorderRight(iText.Layout.Borders.Border.NO_BORDER);
			}

			if (style.Border.Top.IsSet)
			{
				cell.SetBorderTop(new iText.Layout.Borders.SolidBorder(WebColors.GetRGBColor(style.Border.Top.Color), style.Border.Top.Width.Points));
			}
			else
			{
				cell.SetBorderTop(iText.Layout.Borders.Border.NO_BORDER);
			}

			if (style.Border.Bottom.IsSet)
			{
				cell.SetBorderBottom(new iText.Layout.Borders.SolidBorder(WebColors.GetRGBColor(style.Border.Bottom.Color), style.Border.Bottom.Width.Points));
			}
			else
			{
				cell.SetBorderBottom(iText.Layout.Borders.Border.NO_BORDER);
			}
			
			// Unspecified, or any value without a case, leaves the cell's alignment untouched.
			switch (style.HorizontalAlign)
			{
				case HorizontalAlign.Left: cell.SetTextAlignment(TextAlignment.LEFT);
					break;
				case HorizontalAlign.Center: cell.SetTextAlignment(TextAlignment.CENTER);
					break;
				case HorizontalAlign.Right:
					cell.SetTextAlignment(TextAlignment.RIGHT);
					break;
			}

			switch(style.VerticalAlign)
			{
				case VerticalAlign.Top:
					cell.SetVerticalAlignment(VerticalAlignment.TOP);
					break;
				case VerticalAlign.Middle:
					cell.SetVerticalAlignment(VerticalAlignment.MIDDLE);
					break;
				case VerticalAlign.Bottom:
					cell.SetVerticalAlignment(VerticalAlignment.BOTTOM);
					break;
			}

			
			// Padding is always applied, while colors, font size and font are applied only when
			// given.
			cell.SetPaddingTop(style.Padding.Top.Points);
			cell.SetPaddingBottom(style.Padding.Bottom.Points);
			cell.SetPaddingLeft(style.Padding.Left.Points);
			cell.SetPaddingRight(style.Padding.Right.Points);
			
			if (!string.IsNullOrEmpty(style.BackgroundColor))
			{
				cell.SetBackgroundColor(WebColors.GetRGBColor(style.BackgroundColor));
			}

            if (!string.IsNullOrEmpty(style.FontColor))
            {
                cell.SetFontColor(WebColors.GetRGBColor(style.FontColor));
            }
			
			if (style.FontSize > 0)
			{
				cell.SetFontSize(style.FontSize);
			}
			
			if (!string.IsNullOrEmpty(style.FontFamily))
			{
				// The font is resolved by family name through the document that owns the style.
				var customFont = style.Document.GetFont(style.FontFamily);
				cell.SetFont(customFont);
			}

			// Only an exact Bold or Italic matches. Combined flags such as Bold | Italic (3), and
			// Underline, Strike or Normal, add no styling here.
			switch(style.FontStyle)
			{
				case FontStyle.Bold:
					cell.SetBold();
					break;
				case FontStyle.Italic:
					cell.SetItalic();
					break;
			}
        }
	}

	/// <summary>
	/// Body cell of a TableRow; subclasses produce the iText cell. The constructor attaches the
	/// cell to its row, so constructing a cell adds it, and cells keep their creation order.
	/// </summary>
	public abstract class TableCell : Control, IStyleContainer
	{
		private ElementStyle _style;

		public abstract Cell GetTableCell();

		public ElementStyle Style
		{
			get { return _style; }
		}

		private int _rowSpan = 1;

		private int _colSpan = 1;

		public TableCell(TableRow row)
		{
			_style = new ElementStyle(this, row.Style, row.Style);
			Row = row;
			row.Cells.Add(this);
			Parent = row;
		}

        /// <summary>
        /// Sums the column widths under this cell's span, starting after the columns that the
        /// cells before it span.
        /// </summary>
        public override float AvailableWidth
        {
            get
            {
				int i = Row.Cells.IndexOf(this);

				if (Row != null && i >= 0)
				{
					float availableWidth = 0;
					var sizes = Row.Table.GetTableColumnSizes();
					// Example: sizes [100, 133, 133, 133] with one span-1 cell before this span-2
					// cell give column 1 and a width of 133 + 133 = 266.
					int column = Row.Cells.Take(i).Sum(c => c.ColSpan);

					for (int j = 0; j < ColSpan; j++)
					{
						availableWidth += sizes[column + j];
					}

					return availableWidth;
				}

				return Parent.AvailableWidth;
            }
        }

		/// <summary>
		/// Example: available width 266, no margins, 1-point borders and 5-point padding on each
		/// side give 266 − 2 − 10 = 254.
		/// </summary>
		public override float ContentWidth
		{
			get
			{
				var availableWidth = AvailableWidth;

				var margin = Style.AppliedStyle.Margin;
				
				var padding = Style.AppliedStyle.Padding;
				
				var border = Style.AppliedStyle.Border;
				
				return availableWidth - margin.Left.Points - margin.Right.Points - border.Left.Width.Points - border.Right.Width.Points - padding.Left.Points - padding.Right.Points;
			}
		}

		public TableRow Row { get; private set; }

		public int RowSpan 
		{ 
			get { return _rowSpan; }
			set
			{
				_rowSpan = value;
			}
		}

		/// <summary>
		/// The last cell with no explicit span stretches over the remaining header columns.
		/// Example: 4 header columns and one cell before it of span 1 give the last one 4 - 1 = 3.
		/// </summary>
		public int ColSpan
		{
			get
			{
				// The stretch is recomputed on every read, so once a later cell is added, this one
				// falls back to its stored span. The earlier cells summed here are not last, so
				// reading their ColSpan does not recurse into this branch.
				if (_colSpan == 1 && Row.Cells.LastOrDefault() == this)
				{
					return Row.Table.Header.ColumnCount - Row.Cells.Take(Row.Cells.Count - 1).Sum(c => c.ColSpan);
				}

				return _colSpan;
			}
			set
			{
				_colSpan = value;
			}
		}
	}

	/// <summary>
	/// Holds the header cells in column order. Its ColumnCount sets the width array's length and
	/// the stretch of each row's last cell.
	/// </summary>
	public class TableHeader : Control
	{
		private ElementStyle _style;

		public ElementStyle Style
		{
			get { return _style; }
		}

		private List<TableHeaderCell> _cells = new List<TableHeaderCell>();		

		public TableHeader(Table table)
		{
			this.Table = table;

			_style = new ElementStyle(table, table.Style, table.HeadingStyle);

			Parent = table;
		}

		public Table Table { get; private set; }

		public List<TableHeaderCell> Cells
		{
			get { return _cells; }
		}

		internal int ColumnCount
		{
			get
			{
				return Cells.Sum(i => i.ColSpan);
			}
		}

		/// <summary>
		/// Creates one header cell per string, in argument order; an empty call adds nothing and
		/// returns an empty list.
		/// </summary>
		public ICollection<TableHeaderCell> AddHeaders(params string[] text)
		{
			var headers = new List<TableHeaderCell>();

			foreach( var t in text)
			{
				var header = AddHeader(t);
				headers.Add(header);
			}

			return headers;
		}

		/// <summary>
		/// The label doubles as the value. The cell joins Cells in its constructor, before the
		/// initializer sets its text.
		/// </summary>
		public TableHeaderCell AddHeader(string label)
		{
			return new TableHeaderCell(this) { Label = label, Value = label };
		}

		public TableHeaderCell AddHeader(string label, string value)
		{
			return new TableHeaderCell(this) { Label = label, Value = value };
		}
	}


	public class TableHeaderCell : Control
	{
		private ElementStyle _style;

		public ElementStyle Style
		{
			get { return _style; }
		}

		/// <summary>
		/// Example: with sizes [100, 133, 133, 133] and header spans 1 then 2, the second cell
		/// starts at column 1 and gets 266. Take stops at the array's end, so a span running past
		/// it sums only the columns that exist.
		/// </summary>
		public override float AvailableWidth
		{
			get
			{
				if (this.Header != null)
				{
					var i = this.Header.Cells.IndexOf(this);

					if (i >= 0)
					{
						// The sizes array holds one entry per spanned column, so this cell starts
						// after the columns that the header cells before it span.
						var sizes = this.Header.Table.GetTableColumnSizes();
						var column = this.Header.Cells.Take(i).Sum(c => c.ColSpan);
						if (column < sizes.Length)
						{
							return sizes.Skip(column).Take(ColSpan).Sum();
						}

						return Parent.AvailableWidth;
					}

					return Parent.AvailableWidth;
				}

				return Parent.AvailableWidth;
			}
		}

        /// <summary>
        /// Same reduction as TableCell.ContentWidth, using this header cell's own margins, borders
        /// and padding.
        /// </summary>
        public override float ContentWidth
        {
            get
            {
				var availableWidth = AvailableWidth;

                var margin = Style.AppliedStyle.Margin;

                var padding = Style.AppliedStyle.Padding;

                var border = Style.AppliedStyle.Border;

                return availableWidth - margin.Left.Points - margin.Right.Points - border.Left.Width.Points - border.Right.Width.Points - padding.Left.Points - padding.Right.Points;
            }
        }

        private int _colSpan = 1;

		

		public TableHeaderCell(TableHeader header)
		{
			// Builds its style from the header style and appends itself to the header's Cells.
			_style = new ElementStyle(this, header.Style, header.Style);
			this.Header = header;
			header.Cells.Add(this);
			Parent = header;
		}

		public string Label { get; set; }

		public string Value { get; set; }
		
		public TableHeader Header { get; private set; }
		
		/// <summary>
		/// Unlike TableCell.ColSpan, this span is never stretched; it returns exactly what was set.
		/// </summary>
		public int ColSpan
		{
			get { return _colSpan; }
			set 
			{ 
				_colSpan = value;
			}
		}

		public Cell GetTableCell()
		{
			var p = new Paragraph(Label);
			
			this.Document.ApplyParagraphStyle(p, Style.AppliedStyle);

			Cell cell = new Cell(1, ColSpan);

			cell.Add(p);

			return cell;
		}
	}

	/// <summary>
	/// One body row; ColumnCount sums its cells' spans, including any stretch of the last cell.
	/// </summary>
	public class TableRow : Control, IReadOnlyControlContainer
	{
		private ElementStyle _style;
		private List<TableCell> _cells = new List<TableCell>();

		/// <summary>
		/// Leaves Table, Parent and Style unset, and does not add the row to any table's Rows.
		/// </summary>
		internal TableRow()
		{

		}

		/// <summary>
		/// Appending itself to table.Rows means every row constructed this way is rendered, with
		/// templateStyle as the base of its style.
		/// </summary>
		public TableRow(Table table, ElementStyle templateStyle)
		{
			this.Table = table;
			table.Rows.Add(this);
			Parent = table;

			_style = new ElementStyle(this, templateStyle, templateStyle);
		}

		public ElementStyle Style
		{
			get { return _style; }
		}

		public Table Table { get; private set; }

		public List<TableCell> Cells
		{
			get { return _cells; }
		}

		internal int ColumnCount
		{
			get
			{
				return Cells.Sum(i => i.ColSpan);
			}
		}

		/// <summary>
		/// The check runs before the cell is created, so a throw leaves Cells unchanged. Null
		/// becomes an empty string, and other values use ToString inside one TextBlock in the new
		/// cell.
		/// </summary>
		public TableCell AddCell(object value)
		{
			CheckRenderStateAndThrow();
			var cell = new DefaultTableCell(this);

			TextBlock block = new TextBlock();

			if (value == null)
			{
				block.AddText(string.Empty);
			}
			else
			{
				block.AddText(value.ToString());
			}

			cell.Controls.Add(block);
			return cell;
		}

		public DefaultTableCell AddCell()
		{
			CheckRenderStateAndThrow();
			return new DefaultTableCell(this);
		}
	}

	/// <summary>
	/// Renders each stored string as its own paragraph, in insertion order, styled by the block's
	/// applied style.
	/// </summary>
	public class TextBlock : Panel
	{
		private List<string> _blocks = new List<string>();

		public TextBlock()
		{

		}

		public void AddText(string text)
		{
			_blocks.Add(text);
		}

		public TextBlock(string text) : this()
		{
			_blocks.Add(text);
		}

		protected override void Render()
		{
			foreach(var w in _blocks)
			{
				var p = new Paragraph(w);
				
				this.Document.ApplyParagraphStyle(p, this.Style.AppliedStyle);
				
				AddElement(p);
			}


			base.Render();
		}
	}
}
