using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Sage.Windows.Forms.AOF.Design;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF.Design.Example
{
	/// <summary>
	/// Plays the designer host: a design surface whose form holds a ControlBinder, a GridBinder
	/// and a grid, shown in a window whose menu runs the binders' verbs.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Mono's ControlDesigner sets a new control's Text to its name, which a DateTimePicker
		/// cannot parse, so date pickers get the plain component designer, once for the process.
		/// </summary>
		static Program()
		{
			TypeDescriptor.AddAttributes(typeof(DateTimePicker), new DesignerAttribute(typeof(ComponentDesigner)));
		}

		[STAThread]
		public static void Main()
		{
			DesignSurface surface = CreateSurface();
			IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			IComponent controlBinder = host.Container.Components["controlBinder1"];
			GridBinder gridBinder = (GridBinder)host.Container.Components["gridBinder1"];
			IComponent grid = host.Container.Components["gridDataBoundGrid1"];

			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem verbs = new ToolStripMenuItem("Verbs");
			foreach (IComponent binder in new IComponent[] { controlBinder, gridBinder })
			{
				foreach (DesignerVerb verb in host.GetDesigner(binder).Verbs)
				{
					DesignerVerb chosen = verb;
					verbs.DropDownItems.Add(verb.Text, null, delegate { chosen.Invoke(); });
				}
			}
			verbs.DropDownItems.Add("ConfigureGrid(gridDataBoundGrid1)", null, delegate { gridBinder.ConfigureGrid(grid); });
			menu.Items.Add(verbs);

			Form window = new Form();
			window.Text = "Binder example";
			window.Size = new Size(720, 540);
			Control view = (Control)surface.View;
			view.Dock = DockStyle.Fill;
			window.Controls.Add(view);
			window.Controls.Add(menu);
			window.MainMenuStrip = menu;
			Application.Run(window);
		}

		/// <summary>
		/// The designed form, holding a ControlBinder, a GridBinder and a grid clear of the column
		/// of generated controls, each created by the designer host.
		/// </summary>
		public static DesignSurface CreateSurface()
		{
			DesignSurface surface = new DesignSurface(typeof(Form));
			IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			Form root = (Form)host.RootComponent;
			root.Size = new Size(680, 460);
			host.CreateComponent(typeof(ControlBinder), "controlBinder1");
			host.CreateComponent(typeof(GridBinder), "gridBinder1");
			GridDataBoundGrid grid = (GridDataBoundGrid)host.CreateComponent(typeof(GridDataBoundGrid), "gridDataBoundGrid1");
			grid.Bounds = new Rectangle(240, 10, 400, 200);
			root.Controls.Add(grid);
			return surface;
		}
	}
}
