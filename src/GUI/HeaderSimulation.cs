/*
 * Lays out the header above a simulation page: a top row with a caption and a choice combo box,
 * and a bottom panel one cell high split into two equal halves. Each half holds a bit-number
 * heading, a diagnostic-event caption, and simulate and active labels at its right end. The
 * constructor recomputes the designer layout from shared constants, empties the combo box and adds
 * a hidden picture box for modifications. The owner fills and reads these controls through the
 * exposed properties and sets texts with the setter methods.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenbeFen.SDKModule.FF912Control.Observation;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;

namespace ZenbeFen.SDKModule.FF912Control.GUI
{
	/// <summary>
	/// Description for HeaderSimulation.
	/// </summary>
	internal sealed class HeaderSimulation : System.Windows.Forms.UserControl
	{
	    #region Members


		private const int labelMaxLength = 10;
        private const int diagnosticEventLabelMaxLength = 30;
        /// <summary>
        /// Created in code rather than in the designer; it stays hidden until the owner shows it
        /// through PictureDirty.
        /// </summary>
        private readonly PictureBox _PbAnyModifications;

        private System.Windows.Forms.Label labelEnableSimulation;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Panel panelLabelsButtom;
        private System.Windows.Forms.Label lblHeaderLeft;
        private System.Windows.Forms.Label lblHeaderLeft2;
        private System.Windows.Forms.Label lblHeaderRight;
        private System.Windows.Forms.Label lblHeaderRight2;
        private System.Windows.Forms.Label labelSimulate_31_16;
        private System.Windows.Forms.Label labelActive_31_16;
        private System.Windows.Forms.Label labelSimulate_15_1;
        private System.Windows.Forms.Label labelActive_15_1;

        /// <summary>
        /// These properties hand out the controls themselves, so the owner sets text, items and
        /// visibility directly.
        /// </summary>
        public Label SimulationLabel
        {
            get { return labelEnableSimulation; }
        }

        public ComboBox SimulationChoice
        {
            get { return comboBox1; }
        }

        public PictureBox PictureDirty
        {
            get{ return _PbAnyModifications;}}
	    #endregion
        
        
        #region  Construction and Destruction



		public HeaderSimulation()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            SuspendLayout();

            // Resize everything

            Width = Constants.PageSize.Width;
            // Uses the same height constant that HeaderColumn uses for its size, so this header
            // matches the height of those columns.
            Height = Constants.HeaderColumnSize.Height;

            panelLabelsButtom.Height = Constants.CellSize.Height;

            // The dirty column is excluded before halving; with a width of 720 and a dirty column
            // of 40, each half is 340 wide and the right heading starts at 340.
            int leftHalfWidth = Width - Constants.DirtyColumnWidth;

            lblHeaderLeft.Bounds = new Rectangle(0, 0, Constants.WidthOfBitNumber, Constants.CellSize.Height);
            lblHeaderRight.Bounds = new Rectangle(leftHalfWidth / 2, 0, Constants.WidthOfBitNumber, Constants.CellSize.Height);

            lblHeaderLeft2.Location = new Point(Constants.WidthOfBitNumberWithSeparator, 0);                
            lblHeaderRight2.Location = new Point(leftHalfWidth / 2 + Constants.WidthOfBitNumberWithSeparator, 0);
            
            lblHeaderLeft2.Height = lblHeaderRight2.Height = Constants.CellSize.Height;
            
            labelSimulate_31_16.Width = labelActive_31_16.Width = labelSimulate_15_1.Width = labelActive_15_1.Width = Constants.CellSize.Width / 2;

            // Within each half, active takes the last half-cell before the separator and simulate
            // the half-cell before that; with a half end of 340, a cell width of 80 and a
            // separator of 4, simulate sits at 256 and active at 296.
            labelSimulate_31_16.Left = (leftHalfWidth / 2) - Constants.CellSize.Width -  Constants.SeparatorWidth;
            labelActive_31_16.Left = (leftHalfWidth / 2) - Constants.CellSize.Width / 2 - Constants.SeparatorWidth;
            labelSimulate_15_1.Left = leftHalfWidth - Constants.CellSize.Width -  Constants.SeparatorWidth;
            labelActive_15_1.Left = leftHalfWidth - Constants.CellSize.Width / 2 - Constants.SeparatorWidth;

            _PbAnyModifications = new PictureBox();
            _PbAnyModifications.SizeMode = PictureBoxSizeMode.CenterImage;
            _PbAnyModifications.Parent = this;
            _PbAnyModifications.Image = Constants.DirtyIcon;
            _PbAnyModifications.Hide();
            // Sent to the back, so other controls overlap it wherever they share space.
            _PbAnyModifications.SendToBack();

            // Removes the designer's two sample entries and text, so the owner must add the
            // choices.
            comboBox1.Text = "";
            comboBox1.Items.Clear();

		    ResumeLayout(false);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panelLabelsButtom = new System.Windows.Forms.Panel();
            this.lblHeaderRight = new System.Windows.Forms.Label();
            this.lblHeaderRight2 = new System.Windows.Forms.Label();
            this.lblHeaderLeft2 = new System.Windows.Forms.Label();
            this.lblHeaderLeft = new System.Windows.Forms.Label();
            this.labelSimulate_31_16 = new System.Windows.Forms.Label();
            this.labelActive_31_16 = new System.Windows.Forms.Label();
            this.labelSimulate_15_1 = new System.Windows.Forms.Label();
            this.labelActive_15_1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.labelEnableSimulation = new System.Windows.Forms.Label();
            this.panelLabelsButtom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLabelsButtom
            // 
            this.panelLabelsButtom.Controls.Add(this.lblHeaderRight);
            this.panelLabelsButtom.Controls.Add(this.lblHeaderRight2);
            this.panelLabelsButtom.Controls.Add(this.lblHeaderLeft2);
            this.panelLabelsButtom.Controls.Add(this.lblHeaderLeft);
            this.panelLabelsButtom.Controls.Add(this.labelSimulate_31_16);
            this.panelLabelsButtom.Controls.Add(this.labelActive_31_16);
            this.panelLabelsButtom.Controls.Add(this.labelSimulate_15_1);
            this.panelLabelsButtom.Controls.Add(this.labelActive_15_1);
            this.panelLabelsButtom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelLabelsButtom.Location = new System.Drawing.Point(0, 144);
            this.panelLabelsButtom.Name = "panelLabelsButtom";
            this.panelLabelsButtom.Size = new System.Drawing.Size(720, 16);
            this.panelLabelsButtom.TabIndex = 18;
            // 
            // lblHeaderRight
            // 
            this.lblHeaderRight.Location = new System.Drawing.Point(360, 0);
            this.lblHeaderRight.Name = "lblHeaderRight";
            this.lblHeaderRight.Size = new System.Drawing.Size(40, 16);
            this.lblHeaderRight.TabIndex = 21;
            this.lblHeaderRight.Text = "Bit#";
            this.lblHeaderRight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblHeaderRight2
            // 
            this.lblHeaderRight2.Location = new System.Drawing.Point(432, 0);
            this.lblHeaderRight2.Name = "lblHeaderRight2";
            this.lblHeaderRight2.Size = new System.Drawing.Size(208, 16);
            this.lblHeaderRight2.TabIndex = 20;
            this.lblHeaderRight2.Text = "[lblHeaderRight2]";
            this.lblHeaderRight2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHeaderLeft2
            // 
            this.lblHeaderLeft2.Location = new System.Drawing.Point(40, 0);
            this.lblHeaderLeft2.Name = "lblHeaderLeft2";
            this.lblHeaderLeft2.Size = new System.Drawing.Size(200, 16);
            this.lblHeaderLeft2.TabIndex = 19;
            this.lblHeaderLeft2.Text = "[lblHeaderLeft2]";
            this.lblHeaderLeft2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHeaderLeft
            // 
            this.lblHeaderLeft.Location = new System.Drawing.Point(0, 0);
            this.lblHeaderLeft.Name = "lblHeaderLeft";
            this.lblHeaderLeft.Size = new System.Drawing.Size(30, 16);
            this.lblHeaderLeft.TabIndex = 18;
            this.lblHeaderLeft.Text = "Bit#";
            this.lblHeaderLeft.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelSimulate_31_16
            // 
            this.labelSimulate_31_16.Location = new System.Drawing.Point(240, 0);
            this.labelSimulate_31_16.Name = "labelSimulate_31_16";
            this.labelSimulate_31_16.Size = new System.Drawing.Size(65, 16);
            this.labelSimulate_31_16.TabIndex = 23;
            this.labelSimulate_31_16.Text = "simulate";
            this.labelSimulate_31_16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelActive_31_16
            // 
            this.labelActive_31_16.Location = new System.Drawing.Point(304, 0);
            this.labelActive_31_16.Name = "labelActive_31_16";
            this.labelActive_31_16.Size = new System.Drawing.Size(42, 16);
            this.labelActive_31_16.TabIndex = 24;
            this.labelActive_31_16.Text = "active";
            this.labelActive_31_16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelSimulate_15_1
            // 
            this.labelSimulate_15_1.Location = new System.Drawing.Point(576, 0);
            this.labelSimulate_15_1.Name = "labelSimulate_15_1";
            this.labelSimulate_15_1.Size = new System.Drawing.Size(65, 16);
            this.labelSimulate_15_1.TabIndex = 23;
            this.labelSimulate_15_1.Text = "simulate";
            this.labelSimulate_15_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelActive_15_1
            // 
            this.labelActive_15_1.Location = new System.Drawing.Point(640, 0);
            this.labelActive_15_1.Name = "labelActive_15_1";
            this.labelActive_15_1.Size = new System.Drawing.Size(42, 16);
            this.labelActive_15_1.TabIndex = 25;
            this.labelActive_15_1.Text = "active";
            this.labelActive_15_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBox1
            // 
            this.comboBox1.Items.AddRange(new object[] {
            "Simulation disabled",
            "Simulation enabled"});
            this.comboBox1.Location = new System.Drawing.Point(368, 8);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 21);
            this.comboBox1.TabIndex = 25;
            this.comboBox1.Text = "Simulation disabled";
            // 
            // labelEnableSimulation
            // 
            this.labelEnableSimulation.Location = new System.Drawing.Point(240, 8);
            this.labelEnableSimulation.Name = "labelEnableSimulation";
            this.labelEnableSimulation.Size = new System.Drawing.Size(104, 21);
            this.labelEnableSimulation.TabIndex = 24;
            this.labelEnableSimulation.Text = "enable Simulation";
            this.labelEnableSimulation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HeaderSimulation
            // 
            this.Controls.Add(this.panelLabelsButtom);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.labelEnableSimulation);
            this.Name = "HeaderSimulation";
            this.Size = new System.Drawing.Size(720, 160);
            this.panelLabelsButtom.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        public void SetDiagnosticEventLabel(string text)
        {
            // Both halves show the same caption, cut to diagnosticEventLabelMaxLength characters.
            lblHeaderLeft2.Text = lblHeaderRight2.Text = LocalizableString.Truncate(text, diagnosticEventLabelMaxLength);

        }

        /// <summary>
        /// Both halves get the same text, cut to labelMaxLength characters.
        /// </summary>
        public void SetLabelSimulation(string text)
        {
            labelSimulate_31_16.Text = labelSimulate_15_1.Text = LocalizableString.Truncate(text, labelMaxLength);
        }

        public void SetLabelActive(string text)
        {
            labelActive_31_16.Text = labelActive_15_1.Text = LocalizableString.Truncate(text, labelMaxLength);
        }
    }
}
