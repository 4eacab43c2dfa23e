/*
 * Builds the column header of the alarm grid: one HeaderColumn per AlarmCategory value, inside a
 * right-docked panel, and next to them a status panel whose dirty-icon picture starts hidden. At
 * the bottom row are the bit number label and a second left-hand label. The setters route
 * captions, parameter labels and tooltips to the columns by category index, and SetLabels and
 * SetTooltips apply them to every column.
 */
using System.Windows.Forms;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.Observation;
using Constants = ZenbeFen.SDKModule.FF912Control.ModuleTypes.Constants;

namespace ZenbeFen.SDKModule.FF912Control.GUI
{
    /// <summary>
    /// Header with one column per alarm category
    /// </summary>
    internal sealed class Header : UserControl
    {
        private const int labelMaxLength = 40;
        private readonly HeaderColumn[] _Columns;
        private readonly PictureBox _PbAnyModifications;

        /// <summary>
        /// The sizes from InitializeComponent are placeholders; everything below resizes and places
        /// the controls from Constants while layout is suspended.
        /// </summary>
        public Header(Behavior behavior)
        {
            InitializeComponent();

            SuspendLayout();

            Width = Constants.PageSize.Width;
            Height = Constants.HeaderColumnSize.Height;

            panelStatus.Dock = DockStyle.Right;
            panelStatus.Width = Constants.DirtyColumnWidth;

            // The panel width uses AlarmCategoriesCount, while the column count comes from the
            // enum, so the two must agree for every column to fit.
            panelColumns.Width = Constants.AlarmCategoriesCount * Constants.HeaderColumnSize.Width;

            var categories = System.Enum.GetValues(typeof(AlarmCategory));
            // Columns are stored by the category's integer value, so each AlarmCategory value must
            // be a valid index below the number of enum values.
            _Columns = new HeaderColumn[categories.Length];
            foreach (AlarmCategory category in categories)
            {
                var h = new HeaderColumn(category, behavior);

                h.Dock = DockStyle.Right;
                h.Visible = true;
                h.Width = Constants.HeaderColumnSize.Width;
                h.Parent = panelColumns;
                // Each new right-docked column is sent to the back, so it is docked before the
                // earlier ones and the columns appear in enum order from left to right.
                h.SendToBack();

                _Columns[(int)category] = h;
            }


            // Picture of „memo” on the priority
            _PbAnyModifications = new PictureBox();    
                                       
            _PbAnyModifications.Dock = DockStyle.Bottom;
            // Four cell rows high and docked to the bottom of the status panel.
            _PbAnyModifications.Height = Constants.CellSize.Height * 4;
            _PbAnyModifications.SizeMode = PictureBoxSizeMode.CenterImage;
            _PbAnyModifications.Parent = panelStatus;
            _PbAnyModifications.Image = Constants.DirtyIcon;
            _PbAnyModifications.Hide(); // Visibility is depending on the priority controls states.
            _PbAnyModifications.SendToBack();

            // Both labels sit in the last cell row: the bit label at x = 0, and the second label
            // starting after the bit number column and its separator.
            labelBitNumber.Location = new System.Drawing.Point(
                0, this.Height - Constants.CellSize.Height);
            labelBitNumber.Size = new System.Drawing.Size(
                Constants.WidthOfBitNumber,Constants.CellSize.Height);
            labelBitNumber.Width = Constants.WidthOfBitNumber;        
            lblHeaderLeft2.Location = new System.Drawing.Point(
                Constants.WidthOfBitNumberWithSeparator, this.Height - Constants.CellSize.Height);
            lblHeaderLeft2.Height = Constants.CellSize.Height;
            ResumeLayout(false);
        }

        public Panel GetPriorityControlParent(AlarmCategory category)
        {
            return _Columns[(int)category].panelPriorityParent;
        }

        public void SetDiagnosticEventLabel(string text)
        {
            // Longer texts are cut to at most 40 characters by LocalizableString.Truncate.
            lblHeaderLeft2.Text = LocalizableString.Truncate(text, labelMaxLength);
        }

        public void SetAlarmCategoryLabel(AlarmCategory alarmCategory, string text)
        {
            _Columns[(int)alarmCategory].Caption = text;
        }

        /// <summary>
        /// The same text goes to every column; meanings other than the three listed change nothing.
        /// </summary>
        public void SetLabels(ParameterMeaning parameterMeaning, string text)
        {
            for (var i = 0; i < _Columns.Length; i++)
            {
                switch (parameterMeaning)
                {
                    case ParameterMeaning.Enable:
                        _Columns[i].LabelEnable = text;
                        break;
                    case ParameterMeaning.Broadcast:
                        _Columns[i].LabelBroadcast = text;
                        break;
                    case ParameterMeaning.Active:
                        _Columns[i].LabelActive = text;
                        break;
                }
                
            }
        }

        public void SetTooltips(ToolTip toolTip, ParameterMeaning parameterMeaning, string format)
        {
            for (var i = 0; i < _Columns.Length; i++)
            {
                _Columns[i].SetTooltip(toolTip, parameterMeaning, format);
            }
        }

        #region Component Designer code

        private System.Windows.Forms.Panel panelColumns;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.Label labelBitNumber;
		private System.Windows.Forms.Label lblHeaderLeft2;

        private void InitializeComponent()
        {
			this.lblHeaderLeft2 = new System.Windows.Forms.Label();
			this.labelBitNumber = new System.Windows.Forms.Label();
            this.panelColumns = new System.Windows.Forms.Panel();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            this.lblHeaderLeft2.Location = new System.Drawing.Point(56, 136);
            this.lblHeaderLeft2.Name = "lblHeaderLeft2";
            this.lblHeaderLeft2.Size = new System.Drawing.Size(224, 16);
            this.lblHeaderLeft2.TabIndex = 19;
            this.lblHeaderLeft2.Text = "[lblHeaderLeft2]";
            this.lblHeaderLeft2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelBitNumber.Location = new System.Drawing.Point(8, 136);
            this.labelBitNumber.Name = "labelBitNumber";
            this.labelBitNumber.Size = new System.Drawing.Size(30, 16);
            this.labelBitNumber.TabIndex = 18;
            this.labelBitNumber.Text = "Bit#";
            this.labelBitNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // this.panelColumns 
            this.panelColumns.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelColumns.Location = new System.Drawing.Point(272, 0);
            this.panelColumns.Name = "panelColumns";
            this.panelColumns.Size = new System.Drawing.Size(416, 160);
            this.panelColumns.TabIndex = 18;
            // this.panelStatus 
            this.panelStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelStatus.Location = new System.Drawing.Point(688, 0);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(32, 160);
            this.panelStatus.TabIndex = 11;
            // Header
            this.Controls.Add(this.panelColumns);
            this.Controls.Add(this.panelStatus);

            this.Controls.Add(this.lblHeaderLeft2);
            this.Controls.Add(this.labelBitNumber);
            this.Name = "Header";
			this.Size = new System.Drawing.Size(720, 160);
            this.ResumeLayout(false);
        }
        #endregion
	}
}
