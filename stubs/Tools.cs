// Stand-in for the tools library's numeric text boxes (namespace Syncfusion.Windows.Forms.Tools),
// which no registry serves here: plain text boxes that ControlComponentGenerator places.
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	/// <summary>
	/// A text box for a whole number.
	/// </summary>
	public class IntegerTextBox : TextBox
	{
	}

	/// <summary>
	/// A text box for a double.
	/// </summary>
	public class DoubleTextBox : TextBox
	{
	}
}
