using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Data
{
	/// <summary>
	/// Ties a button on the form to the table whose records it steps through.
	/// </summary>
	public class NavigationButton : Component
	{
		private Button _button;
		private string _table;

		public Button Button
		{
			get { return _button; }
			set { _button = value; }
		}

		public string Table
		{
			get { return _table; }
			set { _table = value; }
		}
	}
}
