// Stand-in for the grid library's data-bound grid (namespace Syncfusion.Windows.Forms.Grid), which
// no registry serves here. It holds only the members that the generators and the engine call, and
// paints its bound columns' header texts so that a user sees what was bound.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
	/// <summary>
	/// A grid bound to data through its list of bound columns.
	/// </summary>
	public class GridDataBoundGrid : Control
	{
		private GridBoundColumnsCollection _gridBoundColumns = new GridBoundColumnsCollection();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridBoundColumnsCollection GridBoundColumns
		{
			get { return _gridBoundColumns; }
			set
			{
				_gridBoundColumns = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Draws one header cell a bound column, left to right.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
			int left = 0;
			foreach (GridBoundColumn column in _gridBoundColumns)
			{
				Rectangle cell = new Rectangle(left, 0, 80, 20);
				e.Graphics.DrawRectangle(Pens.Gray, cell);
				TextRenderer.DrawText(e.Graphics, column.HeaderText, Font, cell, ForeColor);
				left += cell.Width;
			}
		}
	}

	/// <summary>
	/// The grid's bound columns, in display order.
	/// </summary>
	public class GridBoundColumnsCollection : CollectionBase
	{
		public int Add(GridBoundColumn column)
		{
			return List.Add(column);
		}
	}

	/// <summary>
	/// One grid column bound to a column of the data by its mapping name.
	/// </summary>
	public class GridBoundColumn : Component
	{
		public string HeaderText { get; set; }

		public string MappingName { get; set; }

		public GridStyleInfo StyleInfo { get; } = new GridStyleInfo();
	}

	/// <summary>
	/// How a column's cells look and what they accept.
	/// </summary>
	public class GridStyleInfo
	{
		public bool WrapText { get; set; }

		public bool AutoSize { get; set; }

		public Type CellValueType { get; set; }

		public bool StrictValueType { get; set; }

		public string CellType { get; set; }

		public GridDropDownStyle DropDownStyle { get; set; }

		public StringCollection ChoiceList { get; } = new StringCollection();
	}

	public enum GridDropDownStyle
	{
		Exclusive
	}
}
