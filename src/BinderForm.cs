using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

using Sage.Data;

namespace Sage.Windows.Forms.AOF.Design
{
	/// <summary>
	/// This is the form that handles user interaction with the source data via the
	/// SourceDataBinder component.
	/// </summary>
	
	public class BinderForm : System.Windows.Forms.Form
	{
		#region Private data members
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// If connecting to SQL Server, this is the value of the index
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private const int SQLSERVER = 0;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// If connecting to a Pervasive file using the Timberline Pervasive Accessor,
		/// this is the value of the index.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private const int TIMBERLINEPERVASIVE = 1;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// If connecting to data using the OleDb provider, this is the value of the index.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private const int OLEDBPROVIDER = 2;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// This is the combobox that holds the list of Syncfusion grids that are configured
		/// to be filled with source data.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.ComboBox GridCombo;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// This is the label for the grid.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.Label GridLabel;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// This is the combobox holding the list of database provide types.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.ComboBox DatabaseProviderList;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The label for the Database Provider combobox
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.Label DatabaseProviderLabel;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The label for the database
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.Label DatabaseLabel;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The text box for the query used to retrieve the data to bind to the grid.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.TextBox QueryText;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The list of tables on the database.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.ListBox TableList;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// Label for the list of tables.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.Label TableListLabel;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// Label for the query.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.Label QueryLabel;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The button for indicating OK to proceed with the process.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.Button OKButton;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The button for canceling the opreation.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.Button CancelDialogButton;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The label for the database location.
		/// </summary>
		/// -----------------------------------------------------------------------------

		private System.Windows.Forms.Label DatabaseLocation;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// A list box holding the names of the columns in the selected table.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.ListBox ColumnList;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// Label for the list box holding the nmaes of the columns in a table.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.Windows.Forms.Label ColumnListLabel;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The binder engine performs all the data access activity for the component binder.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private Sage.Data.BinderEngine _engine;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The component generator is used by the BinderEngine to create the data bound
		/// grids or data bound components when the data is returned from a query or
		/// stored procedure.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private Sage.Data.IGenerateBoundComponents _componentGenerator;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// Is the form setting up for drawing or has the user started to use the interface.  If
		/// no changes are set then the user may be testing the binder rather than attempting to
		/// change the datasource.
		/// </summary>
		/// -----------------------------------------------------------------------------
		private bool _setting;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// Required designer variable.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private System.ComponentModel.Container components = null;
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The UserId for the logging in to the data store.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private string _userId = "";
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The password for the user to authenticate with the data store.
		/// </summary>
		/// -----------------------------------------------------------------------------
		private string _password = "";
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The type of connection that the database for TLS accessor is using.
		/// There is a database for reporting and for production so this indicates which one
		/// the connection should be for.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private string _connectionType = "";
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The server that stores the database when using SQL Server as the provider.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private string _server = "";
		
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// The component this form is editing.
		/// </summary>
		/// -----------------------------------------------------------------------------
		
		private Sage.Data.BinderBase _sourceComponent;
		
		#endregion
		#region Constructors
		
		/// <summary>
		/// Sets up the form to use no grid but the necessary controls.
		/// </summary>
		/// <param name="sourceComponent">The component that owns this form.</param>
		/// <param name="componentGenerator">The engine that processes source data and creates controls.</param>
		
		public BinderForm(IComponent sourceComponent, IGenerateBoundComponents componentGenerator)
		{
			// Passing no grid lets Initialize fill the grid list from every GridDataBoundGrid in
			// the designer container, but only when the component is a GridBinder.
			Initialize(sourceComponent, componentGenerator, null);
		}

		/// <summary>
		/// Constructor that takes the component generator and the grid to use.
		/// </summary>
		/// <param name="grid">The Syncfusion grid control the data will be bound to.</param>
		/// <param name="sourceComponent">The component that owns this form.</param>
		/// <param name="componentGenerator">The engine that processes source data and creates grids.</param>

		public BinderForm(IComponent sourceComponent, IGenerateBoundComponents componentGenerator, IComponent grid)
		{
			// With a grid given, a GridBinder is offered only that one grid in the grid list.
			Initialize(sourceComponent, componentGenerator, grid);
		}
		
		#endregion
		#region Dispose and designer code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		
		private void InitializeComponent()
		{
			this.GridCombo = new System.Windows.Forms.ComboBox();
			this.GridLabel = new System.Windows.Forms.Label();
			this.DatabaseProviderList = new System.Windows.Forms.ComboBox();
			this.DatabaseProviderLabel = new System.Windows.Forms.Label();
			this.DatabaseLabel = new System.Windows.Forms.Label();
			this.QueryText = new System.Windows.Forms.TextBox();
			this.TableList = new System.Windows.Forms.ListBox();
			this.TableListLabel = new System.Windows.Forms.Label();
			this.QueryLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelDialogButton = new System.Windows.Forms.Button();
			this.DatabaseLocation = new System.Windows.Forms.Label();
			this.ColumnList = new System.Windows.Forms.ListBox();
			this.ColumnListLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// GridCombo
			// 
			this.GridCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.GridCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.GridCombo.Location = new System.Drawing.Point(120, 8);
			this.GridCombo.Name = "GridCombo";
			this.GridCombo.Size = new System.Drawing.Size(272, 21);
			this.GridCombo.TabIndex = 2;
			// 
			// GridLabel
			// 
			this.GridLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.GridLabel.Location = new System.Drawing.Point(8, 8);
			this.GridLabel.Name = "GridLabel";
			this.GridLabel.Size = new System.Drawing.Size(96, 15);
			this.GridLabel.TabIndex = 1;
			this.GridLabel.Text = "Grid:";
			// 
			// DatabaseProviderList
			// 
			this.DatabaseProviderList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DatabaseProviderList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DatabaseProviderList.Location = new System.Drawing.Point(120, 40);
			this.DatabaseProviderList.Name = "DatabaseProviderList";
			this.DatabaseProviderList.Size = new System.Drawing.Size(272, 21);
			this.DatabaseProviderList.TabIndex = 4;
			this.DatabaseProviderList.SelectedIndexChanged += new System.EventHandler(this.DatabaseProviderList_SelectedIndexChanged);
			// 
			// DatabaseProviderLabel
			// 
			this.DatabaseProviderLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DatabaseProviderLabel.Location = new System.Drawing.Point(8, 40);
			this.DatabaseProviderLabel.Name = "DatabaseProviderLabel";
			this.DatabaseProviderLabel.Size = new System.Drawing.Size(104, 17);
			this.DatabaseProviderLabel.TabIndex = 3;
			this.DatabaseProviderLabel.Text = "Database Provider:";
			// 
			// DatabaseLabel
			// 
			this.DatabaseLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DatabaseLabel.Location = new System.Drawing.Point(8, 80);
			this.DatabaseLabel.Name = "DatabaseLabel";
			this.DatabaseLabel.Size = new System.Drawing.Size(94, 14);
			this.DatabaseLabel.TabIndex = 5;
			this.DatabaseLabel.Text = "Database:";
			// 
			// QueryText
			// 
			this.QueryText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.QueryText.Location = new System.Drawing.Point(120, 296);
			this.QueryText.Multiline = true;
			this.QueryText.Name = "QueryText";
			this.QueryText.Size = new System.Drawing.Size(272, 79);
			this.QueryText.TabIndex = 11;
			this.QueryText.Text = "";
			// 
			// TableList
			// 
			this.TableList.Location = new System.Drawing.Point(8, 144);
			this.TableList.Name = "TableList";
			this.TableList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.TableList.Size = new System.Drawing.Size(192, 134);
			this.TableList.TabIndex = 9;
			this.TableList.SelectedIndexChanged += new System.EventHandler(this.TableList_SelectedIndexChanged);
			// 
			// TableListLabel
			// 
			this.TableListLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TableListLabel.Location = new System.Drawing.Point(8, 120);
			this.TableListLabel.Name = "TableListLabel";
			this.TableListLabel.Size = new System.Drawing.Size(95, 16);
			this.TableListLabel.TabIndex = 8;
			this.TableListLabel.Text = "Table List:";
			// 
			// QueryLabel
			// 
			this.QueryLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.QueryLabel.Location = new System.Drawing.Point(8, 296);
			this.QueryLabel.Name = "QueryLabel";
			this.QueryLabel.Size = new System.Drawing.Size(100, 16);
			this.QueryLabel.TabIndex = 10;
			this.QueryLabel.Text = "Query: ";
			// 
			// OKButton
			// 
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKButton.Location = new System.Drawing.Point(240, 384);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 12;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// CancelDialogButton
			// 
			this.CancelDialogButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelDialogButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelDialogButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelDialogButton.Location = new System.Drawing.Point(320, 384);
			this.CancelDialogButton.Name = "CancelDialogButton";
			this.CancelDialogButton.TabIndex = 13;
			this.CancelDialogButton.Text = "Cancel";
			this.CancelDialogButton.Click += new System.EventHandler(this.CancelDialogButton_Click);
			// 
			// DatabaseLocation
			// 
			this.DatabaseLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DatabaseLocation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DatabaseLocation.Location = new System.Drawing.Point(120, 80);
			this.DatabaseLocation.Name = "DatabaseLocation";
			this.DatabaseLocation.Size = new System.Drawing.Size(264, 17);
			this.DatabaseLocation.TabIndex = 14;
			// 
			// ColumnList
			// 
			this.ColumnList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ColumnList.Location = new System.Drawing.Point(208, 144);
			this.ColumnList.Name = "ColumnList";
			this.ColumnList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.ColumnList.Size = new System.Drawing.Size(184, 134);
			this.ColumnList.TabIndex = 15;
			this.ColumnList.SelectedIndexChanged += new System.EventHandler(this.ColumnList_SelectedIndexChanged);
			// 
			// ColumnListLabel
			// 
			this.ColumnListLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ColumnListLabel.Location = new System.Drawing.Point(208, 120);
			this.ColumnListLabel.Name = "ColumnListLabel";
			this.ColumnListLabel.Size = new System.Drawing.Size(95, 16);
			this.ColumnListLabel.TabIndex = 16;
			this.ColumnListLabel.Text = "Column List:";
			// 
			// BinderForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 414);
			this.Controls.Add(this.ColumnListLabel);
			this.Controls.Add(this.ColumnList);
			this.Controls.Add(this.DatabaseLocation);
			this.Controls.Add(this.CancelDialogButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.QueryLabel);
			this.Controls.Add(this.TableListLabel);
			this.Controls.Add(this.TableList);
			this.Controls.Add(this.QueryText);
			this.Controls.Add(this.DatabaseLabel);
			this.Controls.Add(this.DatabaseProviderLabel);
			this.Controls.Add(this.DatabaseProviderList);
			this.Controls.Add(this.GridLabel);
			this.Controls.Add(this.GridCombo);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BinderForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Control Generator";
			this.ResumeLayout(false);
		}

		#endregion
		#region Event Handlers

		/// <summary>
		/// If the database provider selection has changed, then the database connection is then triggered
		/// because it is a requirement to provide a database location.
		/// </summary>
		/// <param name="sender">The DatabaseProviderList ComboBox control.</param>
		/// <param name="e">EventArgs</param>
		
		private void DatabaseProviderList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// While Initialize restores saved settings, assigning the provider text fires this
			// handler. Returning here keeps the connection dialog from opening during setup.
			if(_setting) return;
			// The table list is rebuilt only when a connection was made. A cancelled dialog leaves
			// the current tables and selections as they were.
			if(DisplayConnectionDialog())
			{
				UpdateTableList();
			}
		}
		
		/// <summary>
		/// Updates the ColumnList control with a list of columns within the selected tables.
		/// </summary>
		/// <param name="sender">The TableList control</param>
		/// <param name="e">EventsArgs</param>
		
		private void TableList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool multipleTables;
			// The column list is rebuilt from every selected table on each change, so earlier
			// column selections are dropped.
			ColumnList.Items.Clear();
			foreach(string table in TableList.SelectedItems)
			{
				multipleTables = (TableList.SelectedItems.Count>1);
				BinderEngine.ConnectionType connectionType = BinderEngine.ConnectionType.TimberlinePervasiveAccessor;
				// With no provider selected, the Pervasive default stays.
				switch (DatabaseProviderList.SelectedIndex)
				{
					case SQLSERVER:
						connectionType = BinderEngine.ConnectionType.SqlServer;
						break;
					case TIMBERLINEPERVASIVE:
						connectionType = BinderEngine.ConnectionType.TimberlinePervasiveAccessor;
						break;
					case OLEDBPROVIDER:
						connectionType = BinderEngine.ConnectionType.OleDB;
						break;
				}
				ColumnList.Items.AddRange(_engine.GetColumns(table, connectionType, multipleTables));
			}
			// Any change of tables resets the query to all columns. For example, tables A and B
			// give "select * from A,B".
			QueryText.Text = string.Format("select * from {0}", GetTables());
		}

		/// <summary>
		/// This handler builds the query dynamically based on the list of tables and the selected columns.
		/// </summary>
		/// <param name="sender"> The column list, whose selected items are being monitored.</param>
		/// <param name="e">EventArgs</param>
		
		private void ColumnList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selected columns are joined with a comma and a space. For example, Id and Name on
			// table A give "select Id, Name from A".
			string selection = String.Join(", ", (string[])new ArrayList(ColumnList.SelectedItems).ToArray(typeof(string)) );
			
			// With no column selected, the query falls back to all columns.
			if(selection.Length == 0) selection = "*";
	
			// Hand edits to the query are overwritten whenever the column selection changes.
			QueryText.Text = string.Format( "select {1} from {0}", GetTables(), selection );
		}
		
		/// <summary>
		/// This method causes the source component (SourceDataBinder) to execute a binding.
		/// </summary>
		/// <param name="sender">The object that invoked the handler, the test button or OK buttons.</param>
		/// <param name="e">EventArgs</param>
		
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Set up the properties of the binder.
			_sourceComponent.DatabaseLocation = DatabaseLocation.Text;
			// Settings are copied onto the binder before Update runs, because Update is handed the
			// binder itself.
			_sourceComponent.UserId = _userId;
			_sourceComponent.Password = _password;
			_sourceComponent.Server = _server;
			_sourceComponent.ConnectionType = _connectionType;
			_sourceComponent.DBMS = DatabaseProviderList.Text;
			_sourceComponent.TableNames = GetTables();
			_sourceComponent.ColumnNames = GetColumns();

			// Only a GridBinder gets a grid. It is looked up in the designer container by the site
			// name shown in GridCombo.
			if (_sourceComponent is GridBinder)
			{
				((GridBinder)_sourceComponent).GridControl = (Syncfusion.Windows.Forms.Grid.GridDataBoundGrid)_sourceComponent.Site.Container.Components[GridCombo.Text];
			}

			// Add the binder to the collection of components
			IDesignerHost host = (IDesignerHost)_sourceComponent.Site.GetService(typeof(IDesignerHost));
			_sourceComponent.Site.Container.Add( _sourceComponent );
			
			// Communicate with the binders engine to connect to the data and execute the
			// binding to the user interface component.
			
			BinderEngine.ConnectionType connectionType = BinderEngine.ConnectionType.TimberlinePervasiveAccessor;
			// Same index-to-connection mapping as in UpdateTableList. With no selection, the
			// Pervasive default stays.
			switch (DatabaseProviderList.SelectedIndex)
			{
				case SQLSERVER:
					connectionType = BinderEngine.ConnectionType.SqlServer;
					break;
				case TIMBERLINEPERVASIVE:
					connectionType = BinderEngine.ConnectionType.TimberlinePervasiveAccessor;
					break;
				case OLEDBPROVIDER:
					connectionType = BinderEngine.ConnectionType.OleDB;
					break;
			}

			// The query text as it stands, including any hand edits, is what the engine runs.
			_engine.Update( connectionType, QueryText.Text, _componentGenerator, _sourceComponent );
			Close();
		}
		
		/// <summary>
		/// Handles the cancel button
		/// </summary>
		
		private void CancelDialogButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion
		#region Private methods
		
		/// <summary>
		/// Initializes the GridDataBinder form.
		/// </summary>
		/// <param name="sourceComponent">The SourceDataBinder object that instantiates the form</param>
		/// <param name="componentGenerator">The engine that can generate controls based on source data</param>
		/// <param name="grid">The Syncfusion grid that can be written to based on source data.</param>
		
		private void Initialize(IComponent sourceComponent, IGenerateBoundComponents componentGenerator, IComponent grid)
		{
			_engine = new BinderEngine();
			// The cast requires the component to derive from BinderBase.
			_sourceComponent = (BinderBase)sourceComponent;
			_componentGenerator = componentGenerator;
			// The controls must exist before the lists below are filled and the grid row is
			// hidden.
			InitializeComponent();
			if(_sourceComponent is GridBinder && grid == null)
			{
				foreach( IComponent component in _sourceComponent.Site.Container.Components )
				{
					if( component is Syncfusion.Windows.Forms.Grid.GridDataBoundGrid )
					{
						GridCombo.Items.Add( TypeDescriptor.GetComponentName(component) );
					}
				}
			}
			else if(_sourceComponent is GridBinder && grid != null)
			{
				GridCombo.Items.Add( TypeDescriptor.GetComponentName(grid) );
			}
			else
			{
				// A binder that is not a GridBinder has no grid to pick, so the grid row is
				// hidden.
				GridLabel.Hide();
				GridCombo.Hide();
			}
			
			// Item order must match the index constants. The items are added before the saved
			// provider name is assigned, so that assignment can select one of them.
			DatabaseProviderList.Items.Add( "SQL Server" );
			DatabaseProviderList.Items.Add("Timberline Pervasive Accessor");
			DatabaseProviderList.Items.Add("OleDB Provider"); 

			// This is set before any assignment that raises SelectedIndexChanged, so the provider
			// handler does nothing during setup.
			_setting = true;
			if(_sourceComponent is GridBinder && ((GridBinder)_sourceComponent).GridControl != null)
			{
				GridCombo.Text = TypeDescriptor.GetComponentName( ((GridBinder)_sourceComponent).GridControl );
			}
			
			if(_sourceComponent.DBMS != "")
			{
				DatabaseProviderList.Text = _sourceComponent.DBMS;
			}

			if(_sourceComponent.DatabaseLocation != "")
			{
				DatabaseLocation.Text = _sourceComponent.DatabaseLocation;
			}
			
			// Saved credentials are copied before connecting, because ConnectAndCompleteDialog
			// connects with these fields.
			_userId = _sourceComponent.UserId;
			
			_password = _sourceComponent.Password;
			
			_connectionType = _sourceComponent.ConnectionType;
			
			_server = _sourceComponent.Server;
			
			// Only a binder with a saved provider reconnects and restores its table and column
			// selections.
			if(_sourceComponent.DBMS != "")
			{
				// Establish the database connection so the tables can be listed.
				ConnectAndCompleteDialog();
			}

			_setting = false;
		}
		
		/// <summary>
		/// Allows the user to select at least a data source provider and a server and database location
		/// </summary>
		/// <returns>True if a connection was set up.</returns>
		
		private bool DisplayConnectionDialog()
		{
			bool result = false;
			// SQL Server asks for server, user and database through the server dialog.
			if(DatabaseProviderList.SelectedIndex == SQLSERVER)
			{
				ServerLocationDialog dialog = new ServerLocationDialog();
				dialog.DbPassword = _password;
				dialog.UserId = _userId;
				dialog.Server = _server;
				dialog.Engine = _engine;
				// The fields change only when the dialog returns OK. Otherwise the method returns
				// false and the previous settings stay.
				if( dialog.ShowDialog() == DialogResult.OK )
				{
					DatabaseLocation.Text = dialog.DatabaseLocation;
					_server = dialog.Server;
					_userId = dialog.UserId;
					_password = dialog.DbPassword;
					result = true;
				}
				dialog.Dispose();
			}
			else if(DatabaseProviderList.SelectedIndex == OLEDBPROVIDER)
			{
				// OleDB uses the file dialog, seeded with the current location, provider and
				// credentials so they can be edited.
				FileBasedDialog dialog = new FileBasedDialog();
				dialog.ConnectionType = BinderEngine.ConnectionType.OleDB;
				dialog.Engine = _engine;
				dialog.DbProvider = _connectionType;
				dialog.UserId = _userId;
				dialog.DbPassword = _password;
				dialog.DatabaseLocation = DatabaseLocation.Text;
				if( dialog.ShowDialog() == DialogResult.OK )
				{
					DatabaseLocation.Text = dialog.DatabaseLocation;
					_connectionType = dialog.DbProvider;
					_userId = dialog.UserId;
					_password = dialog.DbPassword;
					result = true;
				}
				dialog.Dispose();
			}
			else
			{
				// Any other index, including no selection, connects to the Pervasive accessor with
				// fixed values and shows no dialog, so this branch always reports success.
				_engine.Connect(BinderEngine.ConnectionType.TimberlinePervasiveAccessor, "", "", "System", "", "local");
				DatabaseLocation.Text = "local";
				_connectionType = "System";
				result = true;
			}
			return result;
		}
		
		/// <summary>
		/// Joins the selected table names with a bare comma, for example "A,B". With no selection
		/// the result is an empty string. ConnectAndCompleteDialog splits on the same separator.
		/// </summary>
		private string GetTables()
		{
			ArrayList tables = new ArrayList();
			foreach(string table in TableList.SelectedItems)
			{
				tables.Add(table);
			}
			return String.Join(",", (string[])tables.ToArray(typeof(string)));
		}
		
		/// <summary>
		/// Same format as GetTables and stored in ColumnNames. The query text uses ", " instead.
		/// </summary>
		private string GetColumns()
		{
			ArrayList columns = new ArrayList();
			foreach(string column in ColumnList.SelectedItems)
			{
				columns.Add(column);
			}
			return String.Join(",", (string[])columns.ToArray(typeof(string)));
		}

		/// <summary>
		/// Clearing both lists drops all selections, so any restoring of selections must happen
		/// after this call.
		/// </summary>
		private void UpdateTableList()
		{
			TableList.Items.Clear();
			ColumnList.Items.Clear();
			BinderEngine.ConnectionType connectionType = BinderEngine.ConnectionType.TimberlinePervasiveAccessor;
			switch (DatabaseProviderList.SelectedIndex)
			{
				case SQLSERVER:
					connectionType = BinderEngine.ConnectionType.SqlServer;
					break;
				case TIMBERLINEPERVASIVE:
					connectionType = BinderEngine.ConnectionType.TimberlinePervasiveAccessor;
					break;
				case OLEDBPROVIDER:
					connectionType = BinderEngine.ConnectionType.OleDB;
					break;
			}
			_engine.UpdateList(TableList.Items, connectionType);
		}

		/// <summary>
		/// Reconnects with the saved settings, then reselects the saved tables and columns.
		/// </summary>
		private void ConnectAndCompleteDialog()
		{
			switch(DatabaseProviderList.SelectedIndex)
			{
				case SQLSERVER:
					_engine.Connect(BinderEngine.ConnectionType.SqlServer, _userId, _password, _connectionType, _server, DatabaseLocation.Text);
					break;
				case TIMBERLINEPERVASIVE:
					_engine.Connect(BinderEngine.ConnectionType.TimberlinePervasiveAccessor, _userId, _password, _connectionType, _server, DatabaseLocation.Text);
					break;
				case OLEDBPROVIDER:
					_engine.Connect(BinderEngine.ConnectionType.OleDB, _userId, _password, _connectionType, _server, DatabaseLocation.Text);
					break;
			}
			UpdateTableList();
			string[] tables = _sourceComponent.TableNames.Split(',');
			string[] columns = _sourceComponent.ColumnNames.Split(',');
			foreach(string table in tables)
			{
				// In a multi-select list, each assignment adds one more item to the selection.
				// Each table selection rebuilds the column list, so columns can only be restored
				// after all tables.
				TableList.SelectedItem = table;
			}
			foreach(string column in columns)
			{
				// Each column selection regenerates the query text. The query therefore ends up
				// built from the restored selections rather than saved text.
				ColumnList.SelectedItem = column;
			}
		}
		#endregion
	}
}
