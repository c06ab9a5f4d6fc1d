// Stand-in for SQL Server, the Jet OLE DB provider and the Pervasive accessor and Relativity data,
// none of which can be had here. One ADO.NET provider reads the connection string in each real
// provider's keys and hands on to SQLite files through Mono.Data.Sqlite.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace StandIn.Data
{
	/// <summary>
	/// The provider factory that DbProviderFactories hands out for the stand-in's invariant name.
	/// </summary>
	public class StandInFactory : DbProviderFactory
	{
		public static readonly StandInFactory Instance = new StandInFactory();

		public override DbConnection CreateConnection()
		{
			return new StandInConnection();
		}
	}

	/// <summary>
	/// A connection to one SQLite file. A location of "", ".", "(local)" or "local" is the data
	/// folder set under StandInDataFolder in the host's appSettings; any other is a path. A
	/// database name in a folder is the file "name.db" there; an OleDB Data Source is the file.
	/// </summary>
	public class StandInConnection : DbConnection
	{
		private string _connectionString = "";
		private string _folder;
		private string _database = "";
		private SqliteConnection _inner;

		public override string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		public override string Database
		{
			get { return _database; }
		}

		public override string DataSource
		{
			get { return _folder; }
		}

		public override string ServerVersion
		{
			get { return _inner.ServerVersion; }
		}

		public override ConnectionState State
		{
			get { return _inner == null ? ConnectionState.Closed : _inner.State; }
		}

		/// <summary>
		/// Finds the file that the connection string names and opens it; master needs no file.
		/// </summary>
		public override void Open()
		{
			DbConnectionStringBuilder keys = new DbConnectionStringBuilder();
			keys.ConnectionString = _connectionString;
			string location = Read(keys, "Data Source") ?? Read(keys, "DBQ") ?? "";
			string file;
			if (keys.ContainsKey("Provider"))
			{
				file = location;
				_folder = Path.GetDirectoryName(Path.GetFullPath(file));
				_database = Path.GetFileNameWithoutExtension(file);
			}
			else
			{
				_folder = location;
				if (location == "" || location == "." || location == "(local)" || location == "local")
				{
					_folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["StandInDataFolder"] ?? "");
				}
				_database = Read(keys, "Initial Catalog") ?? Read(keys, "Database") ?? "";
				file = _database == "master" ? ":memory:" : Path.Combine(_folder, _database + ".db");
			}
			if (file != ":memory:" && !File.Exists(file))
			{
				throw new FileNotFoundException("No such database: " + file, file);
			}
			SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
			sqlite.DataSource = file;
			_inner = new SqliteConnection(sqlite.ConnectionString);
			_inner.Open();
		}

		public override void Close()
		{
			if (_inner != null)
			{
				_inner.Close();
			}
		}

		/// <summary>
		/// Databases lists the folder's .db files in a column database_name; the rest is SQLite's.
		/// </summary>
		public override DataTable GetSchema(string collectionName, string[] restrictionValues)
		{
			if (collectionName != "Databases")
			{
				return _inner.GetSchema(collectionName, restrictionValues);
			}
			DataTable databases = new DataTable("Databases");
			databases.Columns.Add("database_name", typeof(string));
			string[] files = Directory.GetFiles(_folder, "*.db");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
			{
				databases.Rows.Add(Path.GetFileNameWithoutExtension(file));
			}
			return databases;
		}

		public override DataTable GetSchema(string collectionName)
		{
			return GetSchema(collectionName, null);
		}

		protected override DbCommand CreateDbCommand()
		{
			return _inner.CreateCommand();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			throw new NotSupportedException();
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		private static string Read(DbConnectionStringBuilder keys, string key)
		{
			object value;
			return keys.TryGetValue(key, out value) ? (string)value : null;
		}
	}
}
