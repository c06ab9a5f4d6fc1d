using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Data
{
	/// <summary>
	/// Does the data access for the binders: connects to a provider, lists its databases, tables
	/// and columns, and runs a binder's query to hand its schema to a component generator.
	/// </summary>
	public class BinderEngine
	{
		/// <summary>
		/// The data providers that a binder can connect through.
		/// </summary>
		public enum ConnectionType
		{
			SqlServer,
			TimberlinePervasiveAccessor,
			OleDB,
			Relativity
		}

		/// <summary>
		/// The connection that the last Connect opened.
		/// </summary>
		private DbConnection _connection;

		/// <summary>
		/// Opens the engine's connection, closing any earlier one. The provider's invariant name
		/// is read from the host's appSettings under the type's name, else it is the real one.
		/// </summary>
		/// <param name="type">The provider to connect through.</param>
		/// <param name="userId">The user to log in as.</param>
		/// <param name="password">The user's password.</param>
		/// <param name="connectionType">The OLE DB provider, or the accessor's database.</param>
		/// <param name="server">The SQL Server to connect to.</param>
		/// <param name="database">The database, file or location of the data.</param>
		public void Connect(ConnectionType type, string userId, string password, string connectionType, string server, string database)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			string invariantName = "System.Data.Odbc";
			switch (type)
			{
				case ConnectionType.SqlServer:
					invariantName = "System.Data.SqlClient";
					builder["Data Source"] = server;
					builder["Initial Catalog"] = database;
					builder["User ID"] = userId;
					builder["Password"] = password;
					break;
				case ConnectionType.OleDB:
					invariantName = "System.Data.OleDb";
					builder["Provider"] = connectionType;
					builder["Data Source"] = database;
					builder["User ID"] = userId;
					builder["Password"] = password;
					break;
				default:
					builder["DBQ"] = database;
					builder["Database"] = connectionType;
					builder["UID"] = userId;
					builder["PWD"] = password;
					break;
			}
			invariantName = ConfigurationManager.AppSettings[type.ToString()] ?? invariantName;
			if (_connection != null)
			{
				_connection.Close();
			}
			_connection = DbProviderFactories.GetFactory(invariantName).CreateConnection();
			_connection.ConnectionString = builder.ConnectionString;
			_connection.Open();
		}

		/// <summary>
		/// Adds the names of the server's databases to the items.
		/// </summary>
		public void GetDatabases(ConnectionType type, ComboBox.ObjectCollection items)
		{
			foreach (DataRow row in _connection.GetSchema("Databases").Rows)
			{
				items.Add(row["database_name"]);
			}
		}

		/// <summary>
		/// Adds the names of the database's tables and views to the items.
		/// </summary>
		public void UpdateList(ListBox.ObjectCollection items, ConnectionType type)
		{
			foreach (DataRow row in _connection.GetSchema("Tables").Rows)
			{
				items.Add(row["TABLE_NAME"]);
			}
		}

		/// <summary>
		/// Returns the table's column names in their order, each as "table.column" when several
		/// tables are picked.
		/// </summary>
		public string[] GetColumns(string table, ConnectionType type, bool multipleTables)
		{
			DataView view = new DataView(_connection.GetSchema("Columns", new string[] { null, null, table, null }));
			view.Sort = "ORDINAL_POSITION";
			string[] columns = new string[view.Count];
			for (int index = 0; index < view.Count; index++)
			{
				columns[index] = (string)view[index]["COLUMN_NAME"];
				if (multipleTables)
				{
					columns[index] = table + "." + columns[index];
				}
			}
			return columns;
		}

		/// <summary>
		/// Runs the query for its schema and hands that to the generator, one row a column. The
		/// schema table is named after the binder's tables and carries the FieldType,
		/// CorrespondenceCode and ListData columns that the generators read.
		/// </summary>
		public void Update(ConnectionType type, string query, IGenerateBoundComponents generator, BinderBase binder)
		{
			DbCommand command = _connection.CreateCommand();
			command.CommandText = query;
			DataTable table;
			using (DbDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
			{
				table = reader.GetSchemaTable();
			}
			table.TableName = CleanName(binder.TableNames);
			if (!table.Columns.Contains("FieldType"))
			{
				table.Columns.Add("FieldType", typeof(string));
			}
			if (!table.Columns.Contains("CorrespondenceCode"))
			{
				table.Columns.Add("CorrespondenceCode", typeof(int));
			}
			if (!table.Columns.Contains("ListData"))
			{
				table.Columns.Add("ListData", typeof(DataSet));
			}
			foreach (DataRow row in table.Rows)
			{
				if (row["FieldType"] == DBNull.Value)
				{
					row["FieldType"] = "";
				}
			}
			generator.Generate(table, this, binder);
		}

		/// <summary>
		/// Makes a valid component name: each character that is not a letter, a digit or an
		/// underscore becomes an underscore, so "Order Date" gives "Order_Date".
		/// </summary>
		public string CleanName(string name)
		{
			StringBuilder clean = new StringBuilder(name);
			for (int index = 0; index < clean.Length; index++)
			{
				if (!char.IsLetterOrDigit(clean[index]) && clean[index] != '_')
				{
					clean[index] = '_';
				}
			}
			return clean.ToString();
		}

		/// <summary>
		/// Sets the cell type of a numeric grid column: an IntegerTextBox for the integer types
		/// and a DoubleTextBox for a double, as ControlComponentGenerator picks for its controls.
		/// </summary>
		public void NumericComponent(GridStyleInfo style, string typeName)
		{
			style.CellType = typeName == "System.Double" ? "DoubleTextBox" : "IntegerTextBox";
		}
	}
}
