/*
 * Drives BinderForm end to end on a designer host. Open writes saved settings into the binder,
 * then creates and shows the form; the OK button then runs the generator. The tests check the
 * components each generator adds under their generated names, the grid columns after a rebuild,
 * the restored query text, and that the location dialogs keep DialogResult None when connecting
 * throws. The last test gives ControlComponentGenerator a hand-built schema table to pin down when
 * a field becomes a combo box.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Sage.Windows.Forms.AOF.Design;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Xunit;

namespace Sage.Data.Tests
{
	/// <summary>
	/// The jobs through BinderForm as the verbs open it, on a binder whose saved settings make the
	/// form connect again, and the rules they rest on.
	/// </summary>
	public class BinderFormTests
	{
		/// <summary>
		/// The settings are set before the form is created and shown. The reopening test reads the
		/// restored state as soon as this returns, so the form has taken them up by then.
		/// </summary>
		private static BinderForm Open(BinderBase binder, IGenerateBoundComponents generator, string dbms, string location, string tables, string columns)
		{
			binder.DBMS = dbms;
			binder.DatabaseLocation = location;
			binder.TableNames = tables;
			binder.ColumnNames = columns;
			BinderForm form = new BinderForm(binder, generator);
			form.Show();
			return form;
		}

		[Fact]
		public void GenerateControlsOnSqlServerMakesALabelledControlOfEachColumnsKind()
		{
			TestData.Database("Sample");
			IDesignerHost host = TestData.Host();
			ControlBinder binder = (ControlBinder)host.Container.Components["controlBinder1"];
			BinderForm form = Open(binder, new ControlComponentGenerator(), "SQL Server", "Sample", "Customers", "Id,Name,Joined,Active,Balance");
			// Each generated name is the column name plus a suffix for the kind of control.
			// Balance is expected to be a DoubleTextBox under an _integerTextBox name, so the
			// suffix does not tell the two numeric boxes apart.
			TestData.Part<Button>(form, "OKButton").PerformClick();

			ComponentCollection made = host.Container.Components;
			Assert.IsType<IntegerTextBox>(made["Id_integerTextBox"]);
			Assert.Equal(40, ((TextBox)made["Name_textBox"]).MaxLength);
			Assert.IsType<DateTimePicker>(made["Joined_dateTime"]);
			Assert.IsType<CheckBox>(made["Active_checkBox"]);
			Assert.IsType<DoubleTextBox>(made["Balance_integerTextBox"]);
			Assert.Equal("Name", ((Label)made["Name_textBox_label"]).Text);
			// Navigation buttons are named after their table. The extender's lists hold them
			// wrapped in NavigationButton, and each data control gets its TableName.
			Assert.Equal(">>", ((Button)made["nextButton_for_Customers"]).Text);
			AgentControlExtender extender = (AgentControlExtender)made["agentControlExtender"];
			Assert.Same(made["previousButton_for_Customers"], extender.PreviousButtons[0].Button);
			Assert.Equal("Customers", extender.GetTableName(made["Name_textBox"]));

			ServerLocationDialog dialog = new ServerLocationDialog();
			dialog.Engine = new BinderEngine();
			dialog.Server = "NoSuchServer";
			dialog.Show();
			// The connect failure escapes PerformClick as a FileNotFoundException, and the dialog
			// is expected not to close with a result.
			Assert.Throws<FileNotFoundException>(() => TestData.Part<Button>(dialog, "OKButton").PerformClick());
			Assert.Equal(DialogResult.None, dialog.DialogResult);
		}

		[Fact]
		public void ConfigureGridRebuildsTheGridColumnsWithEachTypesCellType()
		{
			TestData.Database("Sample");
			IDesignerHost host = TestData.Host();
			GridBinder binder = (GridBinder)host.Container.Components["gridBinder1"];
			GridDataBoundGrid grid = (GridDataBoundGrid)host.Container.Components["gridDataBoundGrid1"];
			binder.GridControl = grid;
			// Generation runs twice, and exactly five columns remain afterwards. This shows that
			// the grid's bound columns are rebuilt and not appended.
			for (int run = 0; run < 2; run++)
			{
				BinderForm form = Open(binder, new GridBoundComponentGenerator(), "SQL Server", "Sample", "Customers", "");
				TestData.Part<Button>(form, "OKButton").PerformClick();
			}

			GridBoundColumn[] columns = grid.GridBoundColumns.Cast<GridBoundColumn>().ToArray();
			Assert.Equal(new[] { "Id", "Name", "Joined", "Active", "Balance" }, columns.Select(column => column.HeaderText));
			// A date column gets a MonthCalendar cell here, while the control generator makes a
			// DateTimePicker for it.
			Assert.Equal(new[] { "IntegerTextBox", "TextBox", "MonthCalendar", "CheckBox", "DoubleTextBox" }, columns.Select(column => column.StyleInfo.CellType));
			// Each bound column is also a container component, named after its column plus
			// _GridBoundColumn_for_ and the grid's name.
			Assert.Same(columns[0], host.Container.Components["Id_GridBoundColumn_for_gridDataBoundGrid1"]);

			// This hand-built schema has no FieldType or CorrespondenceCode. A filled ListData is
			// expected to become the column's choice list, and a null one to leave a plain TextBox
			// cell. The run replaces the five earlier columns, so index 0 is Listed.
			DataTable table = new DataTable("Codes");
			table.Columns.Add("ColumnName", typeof(string));
			table.Columns.Add("BaseColumnName", typeof(string));
			table.Columns.Add("DataType", typeof(Type));
			table.Columns.Add("ListData", typeof(DataSet));
			table.Rows.Add("Listed", "Listed", typeof(string), TestData.List("First"));
			table.Rows.Add("Unlisted", "Unlisted", typeof(string), DBNull.Value);
			new GridBoundComponentGenerator().Generate(table, new BinderEngine(), binder);
			columns = grid.GridBoundColumns.Cast<GridBoundColumn>().ToArray();
			Assert.Equal(new[] { "First" }, columns[0].StyleInfo.ChoiceList.Cast<string>());
			Assert.Equal("TextBox", columns[1].StyleInfo.CellType);
		}

		[Fact]
		public void OleDBFileGeneratesTheControls()
		{
			string file = TestData.Database("OleFile");
			IDesignerHost host = TestData.Host();
			ControlBinder binder = (ControlBinder)host.Container.Components["controlBinder1"];
			// Here the binder's ConnectionType carries the OLE DB provider name, which ends up in
			// Connect's Provider key.
			binder.ConnectionType = "Microsoft.Jet.OLEDB.4.0";
			BinderForm form = Open(binder, new ControlComponentGenerator(), "OleDB Provider", file, "Orders", "Total");
			TestData.Part<Button>(form, "OKButton").PerformClick();
			Assert.IsType<DoubleTextBox>(host.Container.Components["Total_integerTextBox"]);
			// Only the picked Total column is generated; Id from the same table is not.
			Assert.Null(host.Container.Components["Id_integerTextBox"]);

			FileBasedDialog dialog = new FileBasedDialog();
			dialog.ConnectionType = BinderEngine.ConnectionType.OleDB;
			dialog.Engine = new BinderEngine();
			// Appending ".missing" names a file that does not exist, so connecting on OK throws.
			dialog.DatabaseLocation = file + ".missing";
			dialog.Show();
			Assert.Throws<FileNotFoundException>(() => TestData.Part<Button>(dialog, "OKButton").PerformClick());
			Assert.Equal(DialogResult.None, dialog.DialogResult);
		}

		[Fact]
		public void PervasiveAccessorGeneratesTheControlsFromTheSystemDatabase()
		{
			TestData.Database("System");
			IDesignerHost host = TestData.Host();
			ControlBinder binder = (ControlBinder)host.Container.Components["controlBinder1"];
			// For the accessor, ConnectionType carries the database name "System", while the
			// location "local" resolves to the data folder.
			binder.ConnectionType = "System";
			BinderForm form = Open(binder, new ControlComponentGenerator(), "Timberline Pervasive Accessor", "local", "Customers", "Active");
			TestData.Part<Button>(form, "OKButton").PerformClick();
			Assert.IsType<CheckBox>(host.Container.Components["Active_checkBox"]);
		}

		[Fact]
		public void ReopeningBringsBackTheProviderLocationTablesColumnsAndQuery()
		{
			TestData.Database("Sample");
			ControlBinder binder = (ControlBinder)TestData.Host().Container.Components["controlBinder1"];
			// With two tables, the saved columns are qualified with their tables. The query joins
			// the columns with a comma and a space but keeps the saved tables' bare comma.
			BinderForm form = Open(binder, new ControlComponentGenerator(), "SQL Server", "Sample", "Customers,Orders", "Customers.Name,Orders.Total");
			Assert.Equal("SQL Server", TestData.Part<ComboBox>(form, "DatabaseProviderList").Text);
			Assert.Equal("Sample", TestData.Part<Label>(form, "DatabaseLocation").Text);
			Assert.Equal(2, TestData.Part<ListBox>(form, "TableList").SelectedItems.Count);
			Assert.Equal("select Customers.Name, Orders.Total from Customers,Orders", TestData.Part<TextBox>(form, "QueryText").Text);
		}

		[Fact]
		public void QueryTakesAllColumnsUntilSomeArePicked()
		{
			TestData.Database("Sample");
			ControlBinder binder = (ControlBinder)TestData.Host().Container.Components["controlBinder1"];
			// With no saved columns the query starts as select *. Setting SelectedItem a second
			// time on the multi-select list is expected to add to the selection, so both columns
			// are picked.
			BinderForm form = Open(binder, new ControlComponentGenerator(), "SQL Server", "Sample", "Customers", "");
			TextBox query = TestData.Part<TextBox>(form, "QueryText");
			Assert.Equal("select * from Customers", query.Text);
			ListBox columns = TestData.Part<ListBox>(form, "ColumnList");
			columns.SelectedItem = "Id";
			columns.SelectedItem = "Name";
			Assert.Equal("select Id, Name from Customers", query.Text);
		}

		[Fact]
		public void ConfigureGridOffersItsGridAloneAndTheVerbEveryGrid()
		{
			IDesignerHost host = TestData.Host();
			GridBinder binder = (GridBinder)host.Container.Components["gridBinder1"];
			IComponent grid = host.Container.Components["gridDataBoundGrid1"];
			host.CreateComponent(typeof(GridDataBoundGrid), "otherGrid");
			// Passing a grid as the third argument limits GridCombo to that grid. Without it,
			// every GridDataBoundGrid in the container is offered, in the order the components
			// were created.
			ComboBox alone = TestData.Part<ComboBox>(new BinderForm(binder, new GridBoundComponentGenerator(), grid), "GridCombo");
			Assert.Equal(new object[] { "gridDataBoundGrid1" }, alone.Items.Cast<object>());
			ComboBox every = TestData.Part<ComboBox>(new BinderForm(binder, new GridBoundComponentGenerator()), "GridCombo");
			Assert.Equal(new object[] { "gridDataBoundGrid1", "otherGrid" }, every.Items.Cast<object>());
		}

		[Fact]
		public void ListDataAComboFieldOrACodedAlphaFieldMakesAComboBox()
		{
			IDesignerHost host = TestData.Host();
			DataTable table = new DataTable("Codes");
			table.Columns.Add("ColumnName", typeof(string));
			table.Columns.Add("BaseColumnName", typeof(string));
			table.Columns.Add("DataType", typeof(Type));
			table.Columns.Add("ColumnSize", typeof(int));
			table.Columns.Add("FieldType", typeof(string));
			table.Columns.Add("CorrespondenceCode", typeof(int));
			table.Columns.Add("ListData", typeof(DataSet));
			// A filled ListData makes a combo box whatever the type. An empty DataSet with
			// FieldType X_COMBO also makes one, as does X_ALPHA with a nonzero CorrespondenceCode.
			// X_ALPHA with code 0 stays a text box, and a null FieldType yields no
			// Untyped_textBox.
			table.Rows.Add("Listed", "Listed", typeof(int), 4, "", DBNull.Value, TestData.List("First"));
			table.Rows.Add("Unlisted", "Unlisted", typeof(int), 4, "", DBNull.Value, DBNull.Value);
			table.Rows.Add("Untyped", "Untyped", typeof(string), 4, DBNull.Value, DBNull.Value, new DataSet());
			table.Rows.Add("Combo", "Combo", typeof(string), 4, "X_COMBO", DBNull.Value, new DataSet());
			table.Rows.Add("Coded", "Coded", typeof(string), 4, "X_ALPHA", 7, new DataSet());
			table.Rows.Add("Plain", "Plain", typeof(string), 4, "X_ALPHA", 0, new DataSet());
			new ControlComponentGenerator().Generate(table, new BinderEngine(), (BinderBase)host.Container.Components["controlBinder1"]);

			ComponentCollection made = host.Container.Components;
			Assert.Equal(new object[] { "First" }, ((ComboBox)made["Listed_comboBox"]).Items.Cast<object>());
			Assert.IsType<IntegerTextBox>(made["Unlisted_integerTextBox"]);
			Assert.Null(made["Untyped_textBox"]);
			Assert.IsType<ComboBox>(made["Combo_comboBox"]);
			Assert.IsType<ComboBox>(made["Coded_comboBox"]);
			Assert.IsType<TextBox>(made["Plain_textBox"]);
		}
	}
}
