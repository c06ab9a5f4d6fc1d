using System;
using System.ComponentModel.Design;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Sage.Windows.Forms.AOF.Design.Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sage.Data.Tests
{
	/// <summary>
	/// Small databases in the stand-in's data folder, a design surface, and the dialogs' parts.
	/// </summary>
	public static class TestData
	{
		public static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

		/// <summary>
		/// Creates the database anew with a Customers table of each type and an Orders table.
		/// </summary>
		public static string Database(string name)
		{
			Directory.CreateDirectory(Folder);
			string file = Path.Combine(Folder, name + ".db");
			File.Delete(file);
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
			{
				connection.Open();
				SqliteCommand command = connection.CreateCommand();
				command.CommandText = "create table Customers (Id integer primary key, Name varchar(40), Joined date, Active boolean, Balance double);"
					+ "create table Orders (Id integer primary key, Total double);";
				command.ExecuteNonQuery();
			}
			return file;
		}

		/// <summary>
		/// The example's designed form, as the program hosts the binders.
		/// </summary>
		public static IDesignerHost Host()
		{
			return (IDesignerHost)Program.CreateSurface().GetService(typeof(IDesignerHost));
		}

		/// <summary>
		/// List data whose one table holds the one item.
		/// </summary>
		public static DataSet List(string item)
		{
			DataSet list = new DataSet();
			list.Tables.Add().Columns.Add("Item");
			list.Tables[0].Rows.Add(item);
			return list;
		}

		public static T Part<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}
	}
}
