/*
 * A modal form that gathers a location, user ID, password and provider for a file-based
 * connection, then asks the assigned engine to connect. The caller sets Engine and ConnectionType
 * before showing it. ConnectionType fills the Provider list and also decides whether Browse keeps
 * the full file path or only its folder. The string properties read and write the controls
 * directly, so values set before ShowDialog appear filled in, and they can be read back after it
 * returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Data;

namespace Sage.Windows.Forms.AOF.Design
{
	public class FileBasedDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox Password;
		private System.Windows.Forms.TextBox UserID;
		private System.Windows.Forms.Label PasswordLabel;
		private System.Windows.Forms.Label UserIDLabel;
		private System.Windows.Forms.Button CancelDialogButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.TextBox ServerLocation;
		private System.Windows.Forms.Label ServerLocationLabel;
		private System.Windows.Forms.Button BrowseButton;
		private System.Windows.Forms.Label ProviderLabel;
		private System.Windows.Forms.ComboBox Provider;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only the OK handler uses this, so Engine must be assigned before the user can press OK.
		/// </summary>
		private BinderEngine _engine;
		/// <summary>
		/// Holds the enum default until the ConnectionType setter runs; Browse compares this
		/// against Relativity.
		/// </summary>
		private BinderEngine.ConnectionType _connectionType;

		public FileBasedDialog() 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public BinderEngine Engine
		{
			set { _engine = value; }
			get { return _engine; }
		}

		public BinderEngine.ConnectionType ConnectionType
		{
			// Provider entries are appended and never cleared, so set this once per instance. Any
			// type other than OleDB or Relativity throws.
			set 
			{ 
				_connectionType = value;
				if(_connectionType == BinderEngine.ConnectionType.OleDB)
				{
					Provider.Items.Add("Microsoft.Jet.OLEDB.4.0");
				}
				else if(_connectionType == BinderEngine.ConnectionType.Relativity)
				{
					Provider.Items.Add("Estimating Database");
					Provider.Items.Add("Estimating Estimate");
					Provider.Items.Add("Accounting Data");
					Provider.Items.Add("System");
				}
				else
				{
					throw new System.Exception("Invalid connection type");
				}
			}

			get { return _connectionType;  }
		}

		public string DatabaseLocation
		{
			set { ServerLocation.Text = value; }
			get { return ServerLocation.Text; }
		}


		public string UserId
		{
			set { UserID.Text = value; }
			get { return UserID.Text; }
		}

		/// <summary>
		/// The Provider combo is a drop-down list whose entries come from ConnectionType, so set
		/// that first for this text to match an entry.
		/// </summary>
		public string DbProvider
		{
			set { Provider.Text = value; }
			get { return Provider.Text; }
		}

		/// <summary>
		/// The box shows '*' for each character, but this property returns the plain text.
		/// </summary>
		public string DbPassword
		{
			set { Password.Text = value; }
			get { return Password.Text; }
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
			this.Password = new System.Windows.Forms.TextBox();
			this.UserID = new System.Windows.Forms.TextBox();
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.UserIDLabel = new System.Windows.Forms.Label();
			this.CancelDialogButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.ServerLocation = new System.Windows.Forms.TextBox();
			this.ServerLocationLabel = new System.Windows.Forms.Label();
			this.BrowseButton = new System.Windows.Forms.Button();
			this.ProviderLabel = new System.Windows.Forms.Label();
			this.Provider = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// Password
			// 
			this.Password.Location = new System.Drawing.Point(80, 72);
			this.Password.Name = "Password";
			this.Password.PasswordChar = '*';
			this.Password.Size = new System.Drawing.Size(216, 20);
			this.Password.TabIndex = 6;
			this.Password.Text = "";
			// 
			// UserID
			// 
			this.UserID.Location = new System.Drawing.Point(80, 40);
			this.UserID.Name = "UserID";
			this.UserID.Size = new System.Drawing.Size(216, 20);
			this.UserID.TabIndex = 4;
			this.UserID.Text = "";
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PasswordLabel.Location = new System.Drawing.Point(8, 72);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(57, 19);
			this.PasswordLabel.TabIndex = 5;
			this.PasswordLabel.Text = "Password:";
			// 
			// UserIDLabel
			// 
			this.UserIDLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.UserIDLabel.Location = new System.Drawing.Point(8, 40);
			this.UserIDLabel.Name = "UserIDLabel";
			this.UserIDLabel.Size = new System.Drawing.Size(56, 19);
			this.UserIDLabel.TabIndex = 3;
			this.UserIDLabel.Text = "UserID:";
			// 
			// CancelDialogButton
			// 
			this.CancelDialogButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelDialogButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CancelDialogButton.Location = new System.Drawing.Point(304, 104);
			this.CancelDialogButton.Name = "CancelDialogButton";
			this.CancelDialogButton.TabIndex = 9;
			this.CancelDialogButton.Text = "Cancel";
			this.CancelDialogButton.Click += new System.EventHandler(this.CancelDialogButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKButton.Location = new System.Drawing.Point(304, 72);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 8;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// ServerLocation
			// 
			this.ServerLocation.Location = new System.Drawing.Point(80, 8);
			this.ServerLocation.Name = "ServerLocation";
			this.ServerLocation.Size = new System.Drawing.Size(217, 20);
			this.ServerLocation.TabIndex = 1;
			this.ServerLocation.Text = "";
			// 
			// ServerLocationLabel
			// 
			this.ServerLocationLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ServerLocationLabel.Location = new System.Drawing.Point(8, 8);
			this.ServerLocationLabel.Name = "ServerLocationLabel";
			this.ServerLocationLabel.Size = new System.Drawing.Size(53, 18);
			this.ServerLocationLabel.TabIndex = 0;
			this.ServerLocationLabel.Text = "Location:";
			// 
			// BrowseButton
			// 
			this.BrowseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BrowseButton.Location = new System.Drawing.Point(304, 8);
			this.BrowseButton.Name = "BrowseButton";
			this.BrowseButton.TabIndex = 2;
			this.BrowseButton.Text = "Browse...";
			this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// ProviderLabel
			// 
			this.ProviderLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ProviderLabel.Location = new System.Drawing.Point(8, 104);
			this.ProviderLabel.Name = "ProviderLabel";
			this.ProviderLabel.Size = new System.Drawing.Size(56, 17);
			this.ProviderLabel.TabIndex = 6;
			this.ProviderLabel.Text = "Provider:";
			// 
			// Provider
			// 
			this.Provider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Provider.Location = new System.Drawing.Point(80, 104);
			this.Provider.Name = "Provider";
			this.Provider.Size = new System.Drawing.Size(216, 21);
			this.Provider.TabIndex = 7;
			// 
			// FileBasedDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(384, 133);
			this.Controls.Add(this.Provider);
			this.Controls.Add(this.ProviderLabel);
			this.Controls.Add(this.BrowseButton);
			this.Controls.Add(this.Password);
			this.Controls.Add(this.UserID);
			this.Controls.Add(this.ServerLocation);
			this.Controls.Add(this.PasswordLabel);
			this.Controls.Add(this.UserIDLabel);
			this.Controls.Add(this.CancelDialogButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ServerLocationLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileBasedDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Choose Database";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// For Relativity only the folder is kept: picking "C:\Data\file.ext" leaves "C:\Data" in
		/// the location box. Other types keep the whole file path.
		/// </summary>
		private void BrowseButton_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog dialog = new OpenFileDialog();
			if(dialog.ShowDialog() == DialogResult.OK)
			{
				ServerLocation.Text = dialog.FileName;
				if(_connectionType == BinderEngine.ConnectionType.Relativity)
				{
					ServerLocation.Text = ServerLocation.Text.Substring(0, ServerLocation.Text.LastIndexOf("\\"));
				}
			}
			// Runs whether or not a file was chosen.
			dialog.Dispose();
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// The database argument is empty for file-based connections, and the location goes
			// last. The OK result is set only once Connect succeeds, so a failed connect leaves
			// the dialog open.
			_engine.Connect(_connectionType, UserID.Text, Password.Text, Provider.Text, "", ServerLocation.Text);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// The button's DialogResult is Cancel, so a modal ShowDialog reports Cancel and no
		/// connection is attempted.
		/// </summary>
		private void CancelDialogButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
