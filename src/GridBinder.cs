/*
 * A toolbox component that remembers a grid and opens the binder form with a grid column generator
 * for it, either from code through ConfigureGrid or from the designer verb.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using Sage.Data;
namespace Sage.Windows.Forms.AOF.Design
{
    [ToolboxItem(true)]
    [Designer(typeof(GridBinderDesigner))]
    public class GridBinder : BinderBase
    {
        /// <summary>
        /// Hidden from the property grid; it is set from code.
        /// </summary>
        private IComponent _gridControl;
        public GridBinder(IContainer container)
            : base(container)
        {
        }

        public GridBinder(bool displaywarning)
            : base(displaywarning)
        {
        }

        public GridBinder()
        {
        }

        [Browsable(false)]
        public IComponent GridControl
        {
            get { return _gridControl; }
            set { _gridControl = value; }
        }

        /// <summary>
        /// The dialog is modal, so Dispose runs only after it is closed.
        /// </summary>
        public void ConfigureGrid(IComponent grid)
        {
            BinderForm dialog = new BinderForm(
                this,
                new GridBoundComponentGenerator(),
                grid);
            dialog.ShowDialog();
            dialog.Dispose();
        }
    }
}
