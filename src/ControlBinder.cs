using System.ComponentModel;
using System.Windows.Forms;

using Sage.Data;

namespace Sage.Windows.Forms.AOF.Design
{
	/// <summary>
	/// This component handles setting up a user interface grid or data bound grid with data from
	/// a query or a stored procedure.
	/// </summary>

	[ ToolboxItem( true ),
	  Designer( typeof( ControlBinderDesigner ) ) ]
	
	public class ControlBinder : Sage.Data.BinderBase
	{
		/// <summary>
		/// Constructor for the component.
		/// </summary>
		
		public ControlBinder(IContainer container) : base(container)
		{
		}

		/// <summary>
		/// Constructor for the component.
		/// </summary>

		public ControlBinder(bool displaywarning) : base(displaywarning)
		{
		}

		/// <summary>
		/// Constructor for the component
		/// </summary>

		public ControlBinder()
		{
		}

	}
}
