/*
 * Adds a "Configure Grid..." designer verb that opens the binder form for the selected component.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Sage.Data;

namespace Sage.Windows.Forms.AOF.Design
{
	public class GridBinderDesigner : ComponentDesigner
	{
		public override DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerb[] verbs = 
					new DesignerVerb[]
					{
						new DesignerVerb("Configure Grid...", new EventHandler(ConfigureGrid))
					};
				return new DesignerVerbCollection(verbs);
			}
		}

		/// <summary>
		/// Unlike GridBinder.ConfigureGrid, this passes no grid, only the component and generator.
		/// </summary>
		protected void ConfigureGrid(object sender, EventArgs args) 
		{
			BinderForm dialog = new BinderForm(
				this.Component,
				new GridBoundComponentGenerator());
			dialog.ShowDialog();
			dialog.Dispose();
		}
	}
}
