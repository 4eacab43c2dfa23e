namespace ZenbeFen.SDKModule.FF912Control.GUI
{
    using ZenbeFen.SDKModule.FF912Control;
    using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal sealed class SingleSeparator : UserControl
    {
        private Panel panelSeparator;
        private readonly Kind _Kind;

        public SingleSeparator(Kind kind)
        {
            this._Kind = kind;
            this.InitializeComponent();
            base.Height = this.panelSeparator.Height = Constants.CellSize.Height;
            this.SingleSeparator_Resize(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.panelSeparator = new Panel();
            base.SuspendLayout();
            this.panelSeparator.BackColor = SystemColors.ControlDark;
            this.panelSeparator.Location = new Point(0x98, 0);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new Size(0x138, 0x10);
            this.panelSeparator.TabIndex = 0;
            base.Controls.Add(this.panelSeparator);
            base.Name = "SingleSeparator";
            base.Size = new Size(0x2e0, 0x18);
            base.Resize += new EventHandler(this.SingleSeparator_Resize);
            base.ResumeLayout(false);
        }

        private void SingleSeparator_Resize(object sender, EventArgs e)
        {
            int width = 0;
            int left = 0;
            switch (this._Kind)
            {
                case Kind.Full:
                    left = 0;
                    width = base.Width - Constants.DirtyColumnWidth;
                    break;

                case Kind.Limited:
                    width = (Constants.WidthOfBackground * Constants.AlarmCategoriesCount) - 2;
                    left = ((base.Width - width) - Constants.DirtyColumnWidth) + 2;
                    break;
            }
            this.panelSeparator.Width = Math.Max(0, width);
            this.panelSeparator.Left = left;
        }

        public enum Kind
        {
            Full,
            Limited
        }
    }
}
