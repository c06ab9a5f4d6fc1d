/*
 * Exercises BinderEngine through the connection keys each connection type writes: name cleaning,
 * listing databases, tables and columns, and failing on a missing database file. Each test makes
 * its own engine. The last test checks which providers FileBasedDialog offers for a connection
 * type and that it refuses SQL Server.
 */
using System.Linq;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Sage.Windows.Forms.AOF.Design;
using Xunit;

namespace Sage.Data.Tests
{
	public class BinderEngineTests
	{
		[Fact]
		public void CleanNameTurnsEachOtherCharacterIntoAnUnderscore()
		{
			BinderEngine engine = new BinderEngine();
			// A space and a dot each become an underscore, and an underscore already present is
			// kept.
			Assert.Equal("Order_Date_textBox", engine.CleanName("Order Date_textBox"));
			Assert.Equal("Orders_Id", engine.CleanName("Orders.Id"));
		}

		[Fact]
		public void SqlServerListsTheFolderDatabasesThenTheTables()
		{
			TestData.Database("Sample");
			BinderEngine engine = new BinderEngine();
			// The "(local)" server resolves to the data folder named in appSettings, and the
			// master catalog opens an in-memory database with no file. GetDatabases then lists
			// that folder's .db files by name, which is why master is not among them.
			engine.Connect(BinderEngine.ConnectionType.SqlServer, "", "", "", "(local)", "master");
			ComboBox databases = new ComboBox();
			engine.GetDatabases(BinderEngine.ConnectionType.SqlServer, databases.Items);
			Assert.Contains("Sample", databases.Items.Cast<object>());
			Assert.DoesNotContain("master", databases.Items.Cast<object>());

			// Connecting again closes the first connection. With the folder passed as the server,
			// the Sample catalog is the file Sample.db in that folder.
			engine.Connect(BinderEngine.ConnectionType.SqlServer, "", "", "", TestData.Folder, "Sample");
			ListBox tables = new ListBox();
			engine.UpdateList(tables.Items, BinderEngine.ConnectionType.SqlServer);
			Assert.Equal(new object[] { "Customers", "Orders" }, tables.Items.Cast<object>());
		}

		[Fact]
		public void OleDBReadsTheFileColumnsQualifiedWhenSeveralTablesArePicked()
		{
			string file = TestData.Database("OleFile");
			BinderEngine engine = new BinderEngine();
			// OleDB writes a Provider key, so the Data Source path is opened as the file itself.
			// GetColumns sorts by ORDINAL_POSITION, and the true flag prefixes each name with
			// "Orders.".
			engine.Connect(BinderEngine.ConnectionType.OleDB, "", "", "Microsoft.Jet.OLEDB.4.0", "", file);
			Assert.Equal(new[] { "Id", "Name", "Joined", "Active", "Balance" }, engine.GetColumns("Customers", BinderEngine.ConnectionType.OleDB, false));
			Assert.Equal(new[] { "Orders.Id", "Orders.Total" }, engine.GetColumns("Orders", BinderEngine.ConnectionType.OleDB, true));
		}

		[Fact]
		public void PervasiveAccessorReachesTheSystemDatabaseOfTheDataFolder()
		{
			TestData.Database("System");
			BinderEngine engine = new BinderEngine();
			// For the accessor, the database argument "local" goes in DBQ and the connectionType
			// "System" goes in Database, so System.db in the data folder is opened.
			engine.Connect(BinderEngine.ConnectionType.TimberlinePervasiveAccessor, "", "", "System", "", "local");
			ListBox tables = new ListBox();
			engine.UpdateList(tables.Items, BinderEngine.ConnectionType.TimberlinePervasiveAccessor);
			Assert.Contains("Customers", tables.Items.Cast<object>());
		}

		[Fact]
		public void AMissingDatabaseFileThrowsAndCreatesNone()
		{
			BinderEngine engine = new BinderEngine();
			// Open checks that the file exists before it opens anything, so the throw comes before
			// a Missing.db could be created.
			Assert.Throws<FileNotFoundException>(() => engine.Connect(BinderEngine.ConnectionType.SqlServer, "", "", "", "(local)", "Missing"));
			Assert.False(File.Exists(Path.Combine(TestData.Folder, "Missing.db")));
		}

		[Fact]
		public void FileBasedDialogOffersRelativityItsFourDatabasesAndRefusesSqlServer()
		{
			FileBasedDialog dialog = new FileBasedDialog();
			dialog.ConnectionType = BinderEngine.ConnectionType.Relativity;
			ComboBox provider = TestData.Part<ComboBox>(dialog, "Provider");
			Assert.Equal(new object[] { "Estimating Database", "Estimating Estimate", "Accounting Data", "System" }, provider.Items.Cast<object>());
			Assert.Throws<System.Exception>(() => new FileBasedDialog().ConnectionType = BinderEngine.ConnectionType.SqlServer);
		}
	}
}
