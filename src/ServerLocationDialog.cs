/*
 * A modal form for a SQL Server connection: the user enters a server and credentials, then picks a
 * database from a list. The list is filled the first time the combo gets focus, by connecting to
 * "master" and asking the engine for database names. OK then connects to the chosen database.
 * Engine must be assigned before the list is entered or OK is pressed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Sage.Data;

namespace Sage.Windows.Forms.AOF.Design
{
	public class ServerLocationDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox ServerLocation;
		private System.Windows.Forms.Label ServerLocationLabel;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CancelDialogButton;
		private System.Windows.Forms.Label UserIDLabel;
		private System.Windows.Forms.Label PasswordLabel;
		private System.Windows.Forms.TextBox UserID;
		private System.Windows.Forms.TextBox Password;
		private System.Windows.Forms.ComboBox DatabaseList;
		private System.Windows.Forms.Label DatabaseListLabel;
		private Sage.Data.BinderEngine _engine;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;

		public BinderEngine Engine
		{
			set { _engine = value; }
			get { return _engine; }
		}

		/// <summary>
		/// Returns the selected database name, not the server; the server is in Server.
		/// </summary>
		public string DatabaseLocation
		{
			get { return DatabaseList.Text; }
		}

		/// <summary>
		/// The text box starts as "(local)" unless this is set.
		/// </summary>
		public string Server
		{
			set { ServerLocation.Text = value; }
			get { return ServerLocation.Text; }
		}

		public string UserId
		{
			set { UserID.Text = value; }
			get { return UserID.Text; }
		}

		public string DbPassword
		{
			set { Password.Text = value; }
			get { return Password.Text; }
		}

		public ServerLocationDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerLocationDialog));
            this.ServerLocationLabel = new System.Windows.Forms.Label();
            this.ServerLocation = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelDialogButton = new System.Windows.Forms.Button();
            this.UserIDLabel = new System.Windows.Forms.Label();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.UserID = new System.Windows.Forms.TextBox();
            this.Password = new System.Windows.Forms.TextBox();
            this.DatabaseList = new System.Windows.Forms.ComboBox();
            this.DatabaseListLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ServerLocationLabel
            // 
            this.ServerLocationLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ServerLocationLabel.Location = new System.Drawing.Point(13, 131);
            this.ServerLocationLabel.Name = "ServerLocationLabel";
            this.ServerLocationLabel.Size = new System.Drawing.Size(53, 18);
            this.ServerLocationLabel.TabIndex = 0;
            this.ServerLocationLabel.Text = "Location:";
            // 
            // ServerLocation
            // 
            this.ServerLocation.Location = new System.Drawing.Point(85, 131);
            this.ServerLocation.Name = "ServerLocation";
            this.ServerLocation.Size = new System.Drawing.Size(216, 20);
            this.ServerLocation.TabIndex = 1;
            this.ServerLocation.Text = "(local)";
            // 
            // OKButton
            // 
            this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.OKButton.Location = new System.Drawing.Point(149, 259);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 8;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelDialogButton
            // 
            this.CancelDialogButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelDialogButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CancelDialogButton.Location = new System.Drawing.Point(229, 259);
            this.CancelDialogButton.Name = "CancelDialogButton";
            this.CancelDialogButton.Size = new System.Drawing.Size(75, 23);
            this.CancelDialogButton.TabIndex = 9;
            this.CancelDialogButton.Text = "Cancel";
            this.CancelDialogButton.Click += new System.EventHandler(this.CancelDialogButton_Click);
            // 
            // UserIDLabel
            // 
            this.UserIDLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.UserIDLabel.Location = new System.Drawing.Point(13, 163);
            this.UserIDLabel.Name = "UserIDLabel";
            this.UserIDLabel.Size = new System.Drawing.Size(56, 19);
            this.UserIDLabel.TabIndex = 2;
            this.UserIDLabel.Text = "UserID:";
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PasswordLabel.Location = new System.Drawing.Point(13, 195);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(57, 19);
            this.PasswordLabel.TabIndex = 4;
            this.PasswordLabel.Text = "Password:";
            // 
            // UserID
            // 
            this.UserID.Location = new System.Drawing.Point(85, 163);
            this.UserID.Name = "UserID";
            this.UserID.Size = new System.Drawing.Size(216, 20);
            this.UserID.TabIndex = 3;
            // 
            // Password
            // 
            this.Password.Location = new System.Drawing.Point(85, 195);
            this.Password.Name = "Password";
            this.Password.PasswordChar = '*';
            this.Password.Size = new System.Drawing.Size(216, 20);
            this.Password.TabIndex = 5;
            // 
            // DatabaseList
            // 
            this.DatabaseList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DatabaseList.Location = new System.Drawing.Point(85, 227);
            this.DatabaseList.Name = "DatabaseList";
            this.DatabaseList.Size = new System.Drawing.Size(216, 21);
            this.DatabaseList.TabIndex = 7;
            this.DatabaseList.Enter += new System.EventHandler(this.DatabaseList_Enter);
            // 
            // DatabaseListLabel
            // 
            this.DatabaseListLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.DatabaseListLabel.Location = new System.Drawing.Point(13, 233);
            this.DatabaseListLabel.Name = "DatabaseListLabel";
            this.DatabaseListLabel.Size = new System.Drawing.Size(56, 16);
            this.DatabaseListLabel.TabIndex = 6;
            this.DatabaseListLabel.Text = "Database:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(290, 115);
            this.label1.TabIndex = 10;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // ServerLocationDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(313, 293);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DatabaseListLabel);
            this.Controls.Add(this.DatabaseList);
            this.Controls.Add(this.Password);
            this.Controls.Add(this.UserID);
            this.Controls.Add(this.PasswordLabel);
            this.Controls.Add(this.UserIDLabel);
            this.Controls.Add(this.CancelDialogButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ServerLocation);
            this.Controls.Add(this.ServerLocationLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerLocationDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SQL Server Location";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// For SQL Server the provider is empty, and server and database are the last two
			// arguments. This differs from the file-based dialog. The OK result is set only once
			// Connect succeeds, so a failed connect leaves the dialog open.
			_engine.Connect(Sage.Data.BinderEngine.ConnectionType.SqlServer, UserID.Text, Password.Text, "", ServerLocation.Text, DatabaseList.Text);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void CancelDialogButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The list fills only while it is empty, so changing the server or credentials later does
		/// not reload it.
		/// </summary>
		private void DatabaseList_Enter(object sender, System.EventArgs e)
		{
			if(DatabaseList.Items.Count == 0)
			{
				// The engine connects first so that GetDatabases can query the server; it then
				// appends the names to the combo's items.
				_engine.Connect(Sage.Data.BinderEngine.ConnectionType.SqlServer, UserID.Text, Password.Text, "", ServerLocation.Text, "master");
				_engine.GetDatabases(Sage.Data.BinderEngine.ConnectionType.SqlServer, DatabaseList.Items);
			}
		}

	}
}
