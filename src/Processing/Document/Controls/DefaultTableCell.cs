/*
 * Builds a fresh iText Cell on each GetTableCell call and styles it. Child controls then add their
 * elements into that cell while RenderChildren runs, so AddElement only has a target during that
 * call.
 */
using iText.Layout.Element;

namespace CALRIBEX.LANVARO.Processing.Document.Controls
{
	public class DefaultTableCell : TableCell
	{
		private Cell _cell;

		internal DefaultTableCell(TableRow row) : base(row)
		{
		}

		protected override void AddElement(IBlockElement element)
		{
			_cell.Add(element);
		}

		protected virtual void AddElement(iText.Layout.Element.Image element)
		{
			_cell.Add(element);
		}

		public override Cell GetTableCell()
		{
			_cell = new Cell(this.RowSpan, this.ColSpan);
			Table.SetCellStyle(_cell, this.Style.AppliedStyle);
			this.RenderChildren();

			return _cell;
		}
	}	
}
