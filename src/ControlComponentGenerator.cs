/*
 * Turns a DataTable holding one row per data column into controls on the design surface. Each row
 * gets a control type chosen from its field type, list data or data type, then a control and a
 * label are created and stacked 40 units apart. A shared AgentControlExtender tags each pair with
 * its column and table, and previous/next buttons go below the last pair. All of this runs inside
 * one designer transaction, and a change notice is raised afterwards. The added ComponentName and
 * LabelName columns carry each row's control names from the creation pass to the extender pass.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Sage.Data;

namespace Sage.Windows.Forms.AOF.Design
{
	/// <summary>
	/// This class implements an IGenerateBoundComponents interface.
	/// </summary>
	
	public class ControlComponentGenerator : Sage.Data.IGenerateBoundComponents
	{
		/// <summary>
		/// Reads ColumnName, BaseColumnName, DataType, FieldType, CorrespondenceCode, ColumnSize
		/// and ListData from each row. The parent for every created control is the first component
		/// in the designer container, cast to Control.
		/// </summary>
		public void Generate(DataTable table, BinderEngine engine, BinderBase binderObject)
		{
			IDesignerHost host = (IDesignerHost)binderObject.Site.GetService(typeof(IDesignerHost));
			// A generation that throws cancels the transaction when it is disposed.
			using (DesignerTransaction transaction = host.CreateTransaction())
			{
				// DataColumnCollection.Add throws if a column of this name already exists, so the
				// same table cannot be passed through twice.
				table.Columns.Add("ComponentName");
				table.Columns.Add("LabelName");
				// Running y offset. Each row that is created advances it by 40, so after three
				// rows the navigation buttons sit at 120.
				int vertical = 0;
				foreach(DataRow dataRow in table.Rows)
				{
					// A row that throws is dropped without notice. Because the exception comes
					// before the return value is stored, vertical keeps its old value and no gap
					// is left for that row.
					try
					{
						string name = "";
						Type type = typeof(System.Int32);
						GetComponentSettings(engine, dataRow, ref name, ref type);
						vertical = InitializeComponentAndLabel(dataRow, host, name, type, vertical);
					}
					catch
					{
					}
				}
				// A single extender per designer container is reused across runs.
				AgentControlExtender extender = (AgentControlExtender)AddExtender(host);
				ExtendControls(extender, host, table);
				CreateNavigators(host, extender, table.TableName, vertical);
				transaction.Commit();
			}
			System.ComponentModel.Design.IComponentChangeService svc = binderObject.Site.GetService( typeof( System.ComponentModel.Design.IComponentChangeService ) ) as System.ComponentModel.Design.IComponentChangeService;
			// Raises the change event for the container's first component, the same one used as
			// parent control, with no member or values given.
			svc.OnComponentChanged( host.Container.Components[0], null, null, null );
		}
		
		/// <summary>
		/// Button names are built from the table name, so a rerun for table "Orders" destroys and
		/// recreates nextButton_for_Orders and its partners instead of adding a second set.
		/// </summary>
		private void CreateNavigators(IDesignerHost host, AgentControlExtender extender, string tableName, int vertical)
		{
			string nextButtonName = string.Format("nextButton_for_{0}", tableName);
			string previousButtonName = string.Format("previousButton_for_{0}", tableName);
			string nextNavButtonName = string.Format("nextNavButton_for_{0}", tableName);
			string previousNavButtonName = string.Format("previousNavButton_for_{0}", tableName);
			// Destroy any objects already there
			if (host.Container.Components[nextButtonName] != null)
			{
				host.DestroyComponent(host.Container.Components[nextButtonName]);
			}
			if (host.Container.Components[previousButtonName] != null)
			{
				host.DestroyComponent(host.Container.Components[previousButtonName]);
			}
			if (host.Container.Components[nextNavButtonName] != null)
			{
				host.DestroyComponent(host.Container.Components[nextNavButtonName]);
			}
			if (host.Container.Components[previousNavButtonName] != null)
			{
				host.DestroyComponent(host.Container.Components[previousNavButtonName]);
			}
			
			// Create buttons
			Control parent = (Control)host.Container.Components[0];
			// Only the two Button components are added to the parent's Controls. The
			// NavigationButton components just link a button to the table and are listed on the
			// extender.
			IComponent nextButton = host.CreateComponent(typeof(System.Windows.Forms.Button), nextButtonName);
			host.Container.Add(nextButton);
			IComponent previousButton = host.CreateComponent(typeof(System.Windows.Forms.Button), previousButtonName);
			host.Container.Add(previousButton);
			Button previous = (Button)previousButton;
			Button next = (Button)nextButton;
			// Both buttons are 25 wide and sit at the final vertical offset: previous spans x 10
			// to 35 and next spans 40 to 65.
			previous.Size = new System.Drawing.Size(25, 16);
			previous.Location = new System.Drawing.Point(10, vertical);
			previous.Text = "<<";
			next.Size = new System.Drawing.Size(25, 16);
			next.Location = new System.Drawing.Point(40, vertical);
			next.Text = ">>";
			IComponent nextNavButton = host.CreateComponent(typeof(NavigationButton), nextNavButtonName);
			IComponent previousNavButton = host.CreateComponent(typeof(NavigationButton), previousNavButtonName);
			host.Container.Add(nextNavButton);
			host.Container.Add(previousNavButton);
			((NavigationButton)nextNavButton).Button = next;
			((NavigationButton)nextNavButton).Table = tableName;
			((NavigationButton)previousNavButton).Button = previous;
			((NavigationButton)previousNavButton).Table = tableName;
			extender.NextButtons.Add((NavigationButton)nextNavButton);
			extender.PreviousButtons.Add((NavigationButton)previousNavButton);
			parent.Controls.Add(next);
			parent.Controls.Add(previous);
		}
		
		/// <summary>
		/// The control and its label get the same four extended values. The table name is used both
		/// as table and as source table.
		/// </summary>
		private void ExtendControls(AgentControlExtender extender, IDesignerHost host, DataTable table)
		{
			foreach(DataRow dataRow in table.Rows)
			{	
				// This relies on the ComponentName and LabelName values written for this row by
				// InitializeComponentAndLabel. A row skipped there has no control or label and is
				// passed over.
				IComponent component = host.Container.Components[dataRow["ComponentName"] as string];
				IComponent label = host.Container.Components[dataRow["LabelName"] as string];
				if (component == null || label == null)
				{
					continue;
				}
				//
				// Set the extended properties of the component for later access
				// by the data agent to locate the correct update location.
				//
				extender.SetColumnName(component, dataRow["BaseColumnName"]);
				extender.SetMappingName(component, dataRow["ColumnName"]);
				extender.SetTableName(component, table.TableName);
				extender.SetSourceTableName(component, table.TableName);

				extender.SetColumnName(label, dataRow["BaseColumnName"]);
				extender.SetMappingName(label, dataRow["ColumnName"]);
				extender.SetTableName(label, table.TableName);
				extender.SetSourceTableName(label, table.TableName);
			}
		}
		
		/// <summary>
		/// Finds the extender by the fixed name "agentControlExtender". Only a newly created one is
		/// registered with IExtenderProviderService, and a failure to register is ignored.
		/// </summary>
		private IComponent AddExtender(IDesignerHost host)
		{

			IExtenderProviderService service = (IExtenderProviderService) host.GetService( typeof( IExtenderProviderService ) );
			string name = "agentControlExtender";
			IComponent component = null;
			if ( host.Container.Components[name] == null )
			{
				component = host.CreateComponent(typeof(AgentControlExtender), name);
				host.Container.Add(component);
				try
				{
					service.AddExtenderProvider( (System.ComponentModel.IExtenderProvider)component );
				} catch
				{
				}
			}
			else
			{
				component = host.Container.Components[name];
			}
			return component;
		}
		
		/// <summary>
		/// Checks run in order and the first match wins. Non-empty list data gives a combo box,
		/// then an X_COMBO field, or an X_ALPHA field with a nonzero correspondence code, also
		/// gives a combo box. Otherwise the data type decides. Every path sets both name and type.
		/// </summary>
		private void GetComponentSettings(BinderEngine engine, DataRow dataRow, ref string name, ref Type type)
		{
			if(dataRow["ListData"] != System.DBNull.Value && ((DataSet)dataRow["ListData"]).Tables.Count>0 && ((DataSet)dataRow["ListData"]).Tables[0].Rows.Count >0 )
			{
				name = engine.CleanName((string)dataRow["ColumnName"] + "_comboBox");
				type = typeof(System.Windows.Forms.ComboBox);
				return;
			}
			
			if ((string)dataRow["FieldType"] == "X_COMBO" || 
				(dataRow["CorrespondenceCode"] != System.DBNull.Value && 
				(int)dataRow["CorrespondenceCode"] != 0 && (string)dataRow["FieldType"] == "X_ALPHA"))
			{
				name = engine.CleanName((string)dataRow["ColumnName"] + "_comboBox");
				type = typeof(System.Windows.Forms.ComboBox);
				return;
			}
			string dataType = "";
			// DataType may hold a Type or its full name as a string. Any other value leaves it
			// empty and falls through to a TextBox.
			if (dataRow["DataType"] is System.Type)
			{
				dataType = ((System.Type)dataRow["DataType"]).FullName;
			}
			else if (dataRow["DataType"] is System.String)
			{
				dataType = (string)dataRow["DataType"];
			}
			
			switch (dataType)
			{
				case "System.DateTime":
					name = engine.CleanName((string)dataRow["ColumnName"] + "_dateTime");
					type = typeof(System.Windows.Forms.DateTimePicker);
					break;

				case "System.Boolean":
					name = engine.CleanName((string)dataRow["ColumnName"] + "_checkBox");
					type = typeof(System.Windows.Forms.CheckBox);
					break;

				case "System.UInt32":
				case "System.UInt64":
				case "System.UInt16":
				case "System.Int32":
				case "System.Int64":
				case "System.Int16":
					name = engine.CleanName((string)dataRow["ColumnName"] + "_integerTextBox");
					type = typeof(Syncfusion.Windows.Forms.Tools.IntegerTextBox);
					break;

				// A column "Amount" of System.Double becomes "Amount_integerTextBox", cleaned by
				// the engine, with a DoubleTextBox type. The name suffix matches the integer case.
				case "System.Double":
					name = engine.CleanName((string)dataRow["ColumnName"] + "_integerTextBox");
					type = typeof(Syncfusion.Windows.Forms.Tools.DoubleTextBox);
					break;

				default:
					name = engine.CleanName((string)dataRow["ColumnName"] + "_textBox");
					type = typeof(System.Windows.Forms.TextBox);
					break;
			}
		}

		/// <summary>
		/// Writes the names into the row before creating anything, so ExtendControls can find the
		/// pair later. Existing components with the same names are destroyed first, so regenerating
		/// replaces the controls. Returns the offset for the next row, 40 below this one.
		/// </summary>
		private int InitializeComponentAndLabel(DataRow dataRow, IDesignerHost host, string name, Type type, int vertical)
		{
			Control parent = (Control)host.Container.Components[0];
			string labelName = string.Format("{0}_label", name);
			dataRow["ComponentName"] = name;
			dataRow["LabelName"] = labelName;
			if (host.Container.Components[name] != null)
			{
				host.DestroyComponent(host.Container.Components[name]);
			}
			if (host.Container.Components[labelName] != null)
			{
				host.DestroyComponent(host.Container.Components[labelName]);
			}
			IComponent component = host.CreateComponent(type, name);
			IComponent label = host.CreateComponent(typeof(System.Windows.Forms.Label), labelName);
			host.Container.Add(component);
			((Control)label).Text = (string)dataRow["ColumnName"];

			try
			{
				// A non-checkbox control shows the base column name in angle brackets, so
				// "CUST_ID" shows as <<CUST_ID>>. A checkbox shows the column name as its own
				// caption and hides its label.
				if( !( component is CheckBox ) )
				{
					((Control)component).Text = string.Format("<<{0}>>", (string)dataRow["BaseColumnName"] );
				}
				else
				{
					((Control)component).Text = (string)dataRow["ColumnName"];
					((Label)label).Visible = false;
				}
			}
			catch{}
			((Control)component).Size = new System.Drawing.Size(100, 15);
			
			// Add the control to the Surface Designer form.
			
			((Control)component).Location = new System.Drawing.Point(110, vertical);
			((Control)label).Size = new System.Drawing.Size(100, 15);
			((Control)label).Location = new System.Drawing.Point(10, vertical);
			// Combo box items come from the first column of the first table in the row's list
			// data.
			if (component is ComboBox)
			{
				((ComboBox)component).DropDownStyle = ComboBoxStyle.DropDownList;
				((ComboBox)component).MaxLength = (int)dataRow["ColumnSize"];
				// The list data's first column gives the items to pick from.
				if (dataRow["ListData"] != System.DBNull.Value && ((DataSet)dataRow["ListData"]).Tables.Count > 0)
				{
					foreach(DataRow item in ((DataSet)dataRow["ListData"]).Tables[0].Rows)
					{
						((ComboBox)component).Items.Add(item[0]);
					}
				}
			}

			// The text box length limit follows the column size.
			if (component is TextBox)
			{
				((TextBox)component).MaxLength = Convert.ToInt32(dataRow["ColumnSize"]);
			}
			vertical = vertical + 40;

			parent.Controls.Add((Control)label);
			parent.Controls.Add((Control)component);
			
			return vertical;
		}
	}
}
