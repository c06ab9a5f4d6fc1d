using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Sage.Data;

namespace Sage.Windows.Forms.AOF.Design
{
	/// <summary>
	/// Rebuilds a data-bound grid's columns from a schema table. There is one table row per column,
	/// and each row picks a cell type from its list data or its value type.
	/// </summary>
	public class GridBoundComponentGenerator: IGenerateBoundComponents
	{
		/// <summary>
		/// binderObject must be a GridBinder whose GridControl is a GridDataBoundGrid, or the casts
		/// throw. Rows need ColumnName, BaseColumnName and DataType.
		/// </summary>
		public void Generate(DataTable table, BinderEngine engine, BinderBase binderObject)
		{
			// Get our SF Grid
			GridBinder gridBinder = (GridBinder)binderObject;
			GridDataBoundGrid gridControl = (GridDataBoundGrid)gridBinder.GridControl;
			
			// Get our designer host
			IDesignerHost host = (IDesignerHost)gridControl.Site.GetService(typeof(IDesignerHost));
			// If the grid's own site has no host, the parent's site is tried. If that fails too,
			// host stays null.
			if ( host == null )
			{
				try
				{
					host = (IDesignerHost)gridControl.Parent.Site.GetService(typeof(IDesignerHost));
				}
				catch{} // work around for .NET 2003
			}

			// Remove existing columns
			foreach(GridBoundColumn column in gridControl.GridBoundColumns)
			{
				// Old columns are destroyed first so they leave the designer's container and their
				// names are free for reuse below.
				host.DestroyComponent(column);  // need to do this to make them live in the design form
			}
			gridControl.GridBoundColumns.Clear();

			// Get the GridBoundColumns property of the grid and use that
			PropertyDescriptorCollection gridProperties = TypeDescriptor.GetProperties(gridControl);
			PropertyDescriptor boundColumnsProperty = gridProperties["GridBoundColumns"];
			GridBoundColumnsCollection boundColumns = (GridBoundColumnsCollection)boundColumnsProperty.GetValue(gridControl);

			// Add the appropriate columns, with autosizing on and text wrapping off
			foreach(DataRow row in table.Rows)
			{
				// Names must be unique in the container. For a grid named grid1, each name ends in
				// "_GridBoundColumn_for_grid1".
				GridBoundColumn column = (GridBoundColumn)host.CreateComponent(typeof(GridBoundColumn), 
					engine.CleanName((string)row["ColumnName"]) + "_GridBoundColumn_for_" + System.ComponentModel.TypeDescriptor.GetComponentName(gridControl));
				column.StyleInfo.WrapText = false;
				column.StyleInfo.AutoSize = true;

				// Set user friendly header text, used as a field caption name.
				// Use the underlying column name when there is one
				column.HeaderText = row["BaseColumnName"] is System.DBNull ? (string)row["ColumnName"] : (string)row["BaseColumnName"];

				// Set column to column name
				column.MappingName = (string)row["ColumnName"];
				
				// Set the value type
				column.StyleInfo.CellValueType = System.Type.GetType(row["DataType"].ToString());
				// With this set, cell values are held to CellValueType.
				column.StyleInfo.StrictValueType = true;
				
				// See if there is any list data
				if(row.Table.Columns.Contains("ListData") && row["ListData"] != System.DBNull.Value && ((DataSet)row["ListData"]).Tables.Count > 0 && ((DataSet)row["ListData"]).Tables[0].Rows.Count > 0)
				{
					// Set combo box
					column.StyleInfo.CellType = "ComboBox";
					// Reached only when ListData holds a DataSet whose first table has rows.
					// Exclusive limits entry to the list items.
					column.StyleInfo.DropDownStyle = GridDropDownStyle.Exclusive;
					// The list data's first column gives the choices.
					foreach(DataRow item in ((DataSet)row["ListData"]).Tables[0].Rows)
					{
						column.StyleInfo.ChoiceList.Add(item[0].ToString());
					}
				}
				else
				{
					// Types not listed here, such as Decimal, Single or String, fall to TextBox.
					switch(column.StyleInfo.CellValueType.FullName)
					{
						case "System.DateTime":
							column.StyleInfo.CellType = "MonthCalendar";
							break;
						case "System.Boolean":
							column.StyleInfo.CellType = "CheckBox";
							break;
						case "System.UInt32":
						case "System.UInt64":
						case "System.UInt16":
						case "System.Int32":
						case "System.Int64":
						case "System.Int16":
						case "System.Double":
							// Integer types and Double get their cell setup from the engine, keyed
							// on the full type name.
							engine.NumericComponent(column.StyleInfo, column.StyleInfo.CellValueType.FullName);
							break;
						default:
							column.StyleInfo.CellType = "TextBox";
							break;
					}
				}

				if(boundColumns != null)
				{
					boundColumns.Add(column);
				}
			}
			// Reset the GridBoundColumns to the new list
			gridControl.GridBoundColumns = boundColumns;

			// Tell the IDE that we changed component one level up from the bound component
			IComponentChangeService changeSvc = gridBinder.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			// Raising the change on the grid lets the designer re-serialize the new column list.
			changeSvc.OnComponentChanged(gridControl, null, null, null);

		}
	}
}
