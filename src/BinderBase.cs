using System.ComponentModel;

namespace Sage.Data
{
	/// <summary>
	/// The settings that a binder keeps between openings of its dialog: where the data is, how to
	/// log in, and which tables and columns were picked.
	/// </summary>
	public class BinderBase : Component
	{
		private string _databaseLocation = "";
		private string _userId = "";
		private string _password = "";
		private string _server = "";
		private string _connectionType = "";
		private string _dbms = "";
		private string _tableNames = "";
		private string _columnNames = "";

		/// <summary>
		/// Creates the binder and adds it to the container.
		/// </summary>
		public BinderBase(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		/// Creates the binder.
		/// </summary>
		public BinderBase(bool displaywarning)
		{
		}

		/// <summary>
		/// Creates the binder.
		/// </summary>
		public BinderBase()
		{
		}

		public string DatabaseLocation
		{
			get { return _databaseLocation; }
			set { _databaseLocation = value; }
		}

		public string UserId
		{
			get { return _userId; }
			set { _userId = value; }
		}

		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		public string Server
		{
			get { return _server; }
			set { _server = value; }
		}

		public string ConnectionType
		{
			get { return _connectionType; }
			set { _connectionType = value; }
		}

		public string DBMS
		{
			get { return _dbms; }
			set { _dbms = value; }
		}

		/// <summary>
		/// The picked tables joined with a bare comma.
		/// </summary>
		public string TableNames
		{
			get { return _tableNames; }
			set { _tableNames = value; }
		}

		/// <summary>
		/// The picked columns joined with a bare comma.
		/// </summary>
		public string ColumnNames
		{
			get { return _columnNames; }
			set { _columnNames = value; }
		}
	}
}
