using System.Windows.Forms;

namespace ZenbeFen.SDKModule.FF912Control.GUI
{
    /// <summary>
    /// class overwrite TabControl to act as a control parent
    /// </summary>
    public class ControlParentTabControl : TabControl
    {
        /// <summary>
        /// method is overwritten to act as a control parent, uses WS_EX_CONTROLPARENT style
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cParams = base.CreateParams;
                // Sets WS_EX_CONTROLPARENT on top of the base styles, so Tab-key navigation steps
                // into the controls on the pages.
                cParams.ExStyle |= 0x00010000; 
                return cParams;
            }
        }
    }
}
