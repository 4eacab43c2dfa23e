/*
 * Builds one header column for a single alarm category: a dark separator strip on the left and a
 * main panel coloured and iconed by category, stacked top to bottom as caption, icon, priority
 * area and a bottom row of labels. The constructor lets the designer create the controls, then
 * recomputes every position and size from shared constants, so the designer values act only as a
 * starting point. The behaviour argument picks the bottom row: Configuration shows the enable and
 * mask pair plus the priority area, while Status shows one centred active label. Callers then set
 * label texts through the write-only properties and attach tooltips with SetTooltip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenbeFen.SDKModule.FF912Control.Observation;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;

namespace ZenbeFen.SDKModule.FF912Control.GUI
{
    /// <summary>
    /// Description for HeaderColumn.
    /// </summary>
    internal sealed class HeaderColumn : UserControl
    {
        /// <summary>
        /// Limit shared by the enable, mask and active labels.
        /// </summary>
        private const int labelMaxLength = 8;
        private const int C_MaxLengthOfCaption = 27;

        /// <summary>
        /// Kept only so SetTooltip can add the category's suffix to the tooltip text.
        /// </summary>
        private readonly AlarmCategory _AlarmCategory;

        /// <summary>
        /// Internal rather than private, so code outside this class can reach the priority area.
        /// </summary>
        internal System.Windows.Forms.Panel panelPriorityParent;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Panel panelSeparator;
        private System.Windows.Forms.Label labelEnable;
        private System.Windows.Forms.Label labelMask;
        private System.Windows.Forms.Label labelActive;

        public HeaderColumn()
            : this(AlarmCategory.Failure, Behavior.Configuration)
        {}

        public HeaderColumn(AlarmCategory category, Behavior behavior)
        {
            _AlarmCategory = category;
            InitializeComponent();
            // Layout is suspended only after InitializeComponent has run, so all the repositioning
            // below lands in one pass, and ResumeLayout(false) does not force an immediate
            // relayout.
            SuspendLayout();

            // Replaces the designer size, so Width and Height below come from the constant.
            Size = Constants.HeaderColumnSize;

            panelSeparator.Location = new Point(0, 0);
            // The separator fills the full height at the left edge, and panelMain takes the rest
            // of the width beside it.
            panelSeparator.Size = new Size(Constants.SeparatorWidth, Height);
            panelMain.Location = new Point(Constants.SeparatorWidth, 0);
            panelMain.Size = new Size(Width - Constants.SeparatorWidth, Height);
            panelPriorityParent.Visible = (behavior == Behavior.Configuration);

            // All bottom labels share the row set by labelEnable's height from the designer, flush
            // with the bottom edge.
            labelEnable.Location = new Point(0, Height - labelEnable.Height);
            labelMask.Location = new Point(Constants.CellSize.Width / 2, labelEnable.Top);
            // Enable and mask split one cell width in half; with a cell width of 80, each label is
            // 40 wide and mask starts at x = 40.
            labelEnable.Width = labelMask.Width = Constants.CellSize.Width / 2;

            // labelActive sits in the same row across the full width; the switch below hides one
            // set, so for Configuration and Status only one set shows.
            labelActive.Location = new Point(0, labelEnable.Top);
            labelActive.Width = panelMain.Width;

            labelCaption.Location = new Point(0, 0);
            labelCaption.Size = new Size(panelMain.Width, 36);

            pictureBox.Location = new Point(0, labelCaption.Height);
            pictureBox.Size = new Size(panelMain.Width, 40);

            // Sections stack vertically: caption from 0 to 36, icon from 36 to 76, priority area
            // from 76 to 96.
            panelPriorityParent.Location = new Point(0, labelCaption.Height + pictureBox.Height);
            panelPriorityParent.Size = new Size(panelMain.Width, 20);

            panelMain.BackColor = Constants.Colors.FromAlarmCategory(category);
            switch (behavior)
            {
                case Behavior.Configuration:
                    labelActive.Visible = false;
                    break;
                case Behavior.Status:
                    labelActive.TextAlign = ContentAlignment.MiddleCenter;
                    labelEnable.Visible = labelMask.Visible = false;
                    break;
            }
            pictureBox.Image = Constants.Icons.FromAlarmCategory(category);
            panelMain.DockPadding.Right = 0;
            panelMain.DockPadding.Left = 2;
            panelMain.Width = Constants.HeaderColumnSize.Width;
            this.BackColor = SystemColors.Control;
            this.Width = Constants.HeaderColumnSize.Width;
            ResumeLayout(false);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HeaderColumn));
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelPriorityParent = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.labelActive = new System.Windows.Forms.Label();
            this.labelCaption = new System.Windows.Forms.Label();
            this.labelEnable = new System.Windows.Forms.Label();
            this.labelMask = new System.Windows.Forms.Label();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSeparator
            // 
            this.panelSeparator.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelSeparator.Location = new System.Drawing.Point(8, 8);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new System.Drawing.Size(8, 128);
            this.panelSeparator.TabIndex = 19;
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.MistyRose;
            this.panelMain.Controls.Add(this.panelPriorityParent);
            this.panelMain.Controls.Add(this.pictureBox);
            this.panelMain.Controls.Add(this.labelActive);
            this.panelMain.Controls.Add(this.labelCaption);
            this.panelMain.Controls.Add(this.labelEnable);
            this.panelMain.Controls.Add(this.labelMask);
            this.panelMain.DockPadding.Bottom = 2;
            this.panelMain.Location = new System.Drawing.Point(24, 8);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(88, 128);
            this.panelMain.TabIndex = 17;
            // 
            // panelPriorityParent
            // 
            this.panelPriorityParent.DockPadding.Right = 4;
            this.panelPriorityParent.Location = new System.Drawing.Point(0, 88);
            this.panelPriorityParent.Name = "panelPriorityParent";
            this.panelPriorityParent.Size = new System.Drawing.Size(88, 20);
            this.panelPriorityParent.TabIndex = 15;
            // 
            // pictureBox
            // 
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.Location = new System.Drawing.Point(0, 40);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(88, 40);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox.TabIndex = 3;
            this.pictureBox.TabStop = false;
            // 
            // labelActive
            // 
            this.labelActive.Location = new System.Drawing.Point(28, 112);
            this.labelActive.Name = "labelActive";
            this.labelActive.Size = new System.Drawing.Size(36, 16);
            this.labelActive.TabIndex = 16;
            this.labelActive.Text = "active";
            this.labelActive.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCaption
            // 
            this.labelCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelCaption.Location = new System.Drawing.Point(0, 0);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(88, 36);
            this.labelCaption.TabIndex = 0;
            this.labelCaption.Text = "Failure";
            this.labelCaption.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // labelEnable
            // 
            this.labelEnable.Location = new System.Drawing.Point(0, 96);
            this.labelEnable.Name = "labelEnable";
            this.labelEnable.Size = new System.Drawing.Size(48, 16);
            this.labelEnable.TabIndex = 0;
            this.labelEnable.Text = "enabled";
            this.labelEnable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelMask
            // 
            this.labelMask.Location = new System.Drawing.Point(48, 96);
            this.labelMask.Name = "labelMask";
            this.labelMask.Size = new System.Drawing.Size(32, 16);
            this.labelMask.TabIndex = 1;
            this.labelMask.Text = "mask";
            this.labelMask.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HeaderColumn
            // 
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelSeparator);
            this.Name = "HeaderColumn";
            this.Size = new System.Drawing.Size(120, 144);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region labels

        public string Caption
        {
            set
            {
                // Truncation happens before the padding spaces are added, so the shown text can be
                // up to two characters longer than C_MaxLengthOfCaption.
                labelCaption.Text = " " + LocalizableString.Truncate(value, C_MaxLengthOfCaption) + " ";
            }
        }
        /// <summary>
        /// Setters only; each text is cut to labelMaxLength characters before display.
        /// </summary>
        public string LabelEnable
        {
            set
            {
                labelEnable.Text = LocalizableString.Truncate(value, labelMaxLength);
            }
        }
        /// <summary>
        /// Broadcast text goes to the mask label, the same control SetTooltip uses for
        /// ParameterMeaning.Broadcast.
        /// </summary>
        public string LabelBroadcast
        {
            set
            {
                labelMask.Text = LocalizableString.Truncate(value, labelMaxLength);
            }
        }
        public string LabelActive
        {
            set
            {
                labelActive.Text = LocalizableString.Truncate(value, labelMaxLength);
            }
        }

        /// <summary>
        /// The format receives the category suffix as its only argument, {0}; any meaning other
        /// than Enable or Broadcast leaves the tooltips unchanged.
        /// </summary>
        public void SetTooltip(ToolTip toolTip, ParameterMeaning parameterMeaning, string format)
        {
            string toolTipText = string.Format(format, Constants.GetSuffix(_AlarmCategory));

            switch (parameterMeaning)
            {
                case ParameterMeaning.Enable:
                    toolTip.SetToolTip(this.labelEnable, toolTipText);
                    break;
                case ParameterMeaning.Broadcast:
                    toolTip.SetToolTip(this.labelMask, toolTipText);
                    break;
            }
        }

        #endregion // labels
    }
}
