using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Sage.Windows.Forms.AOF.Design;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Xunit;

namespace Sage.Data.Tests
{
	/// <summary>
	/// Each job through BinderForm as the verbs open it, on a binder whose saved settings make the
	/// form connect again, then its OK button.
	/// </summary>
	public class BinderFormTests
	{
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
			TestData.Part<Button>(form, "OKButton").PerformClick();

			ComponentCollection made = host.Container.Components;
			Assert.IsType<IntegerTextBox>(made["Id_integerTextBox"]);
			Assert.Equal(40, ((TextBox)made["Name_textBox"]).MaxLength);
			Assert.IsType<DateTimePicker>(made["Joined_dateTime"]);
			Assert.IsType<CheckBox>(made["Active_checkBox"]);
			Assert.IsType<DoubleTextBox>(made["Balance_integerTextBox"]);
			Assert.Equal("Name", ((Label)made["Name_textBox_label"]).Text);
			Assert.Equal(">>", ((Button)made["nextButton_for_Customers"]).Text);
			AgentControlExtender extender = (AgentControlExtender)made["agentControlExtender"];
			Assert.Same(made["previousButton_for_Customers"], extender.PreviousButtons[0].Button);
			Assert.Equal("Customers", extender.GetTableName(made["Name_textBox"]));
		}
	}
}
