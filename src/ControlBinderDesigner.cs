using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Sage.Data;

namespace Sage.Windows.Forms.AOF.Design
{
	/// <summary>
	/// Class ControlBinderDesigner implementation extends a component desginer and provides
	/// the resources to <strong>ControlBinder</strong> object to function communicating
	/// with the source data.
	/// </summary>
	
	public class ControlBinderDesigner : ComponentDesigner
	{
		/// -----------------------------------------------------------------------------
		/// <summary>
		/// Provide resources to the verbs aggregate object allowing the ControlBinder component
		/// to provide the context sensitive menus within the Visual Studio Designer to invoke the
		/// BinderForm.
		/// </summary>
		/// <value>
		/// DesignerVerbCollection
		/// </value>
		/// <returns>
		/// DesignerVerbCollection
		/// </returns>
		/// -----------------------------------------------------------------------------
		
		public override DesignerVerbCollection Verbs
		{
			// A new verb collection is built on every read. Its single verb opens the binder form.
			get
			{
				DesignerVerb[] verbs = {new DesignerVerb("Generate Controls...", new EventHandler( GenerateControls))};
				return new DesignerVerbCollection( verbs );
			}
		}

		/// <summary>
		/// Shows the BinderForm, which manages the data get and put between the source data
		/// and the generated controls.
		/// </summary>
		/// <param name="sender">The sender object that invoked the handler</param>
		/// <param name="args">EventArgs</param>
		
		protected void GenerateControls(object sender, EventArgs args)
		{
			// No grid is passed, so the form lists grids only for a GridBinder.
			// ControlComponentGenerator creates the labelled input controls.
			BinderForm binderForm = new BinderForm(this.Component, new ControlComponentGenerator());
			binderForm.ShowDialog();
			binderForm.Dispose();
		}
	}
}
