/*
 * Lays out one row of the simulation page with two bit positions side by side: each shows a bit
 * number, an event caption and a SingleCell of check boxes, and a shared dirty marker sits at the
 * right edge. The constructor sizes the half panels and places the labels before it builds the
 * cells, whose positions depend on those panel bounds. A change in either cell shows the dirty
 * marker and raises OnSimulationChanged with that cell's bit number. Dirty queries and Synchronize
 * are passed on to the cells, and Synchronize also hides the marker. A right bit number of zero
 * leaves the right half blank and its cell hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenbeFen.SDKModule.FF912Control.Observation;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;

namespace ZenbeFen.SDKModule.FF912Control.GUI
{
    internal sealed class SimulationRow: UserControl, ILastValueSynchronizable
    {
        /// <summary>
        /// Caption texts are cut to this many characters; SetDiagnosticEventText keeps the full
        /// text in tooltips.
        /// </summary>
        private const int labelMaxLength = 30;

        /// <summary>
        /// The check boxes of a simulation cell: the simulated bit and the device's bit.
        /// </summary>
        public enum ConfiguratorCellMeaning
        {
            SimulateValue = (int)SingleCell.CheckBoxIndex.SimulationValue,
            Value = (int)SingleCell.CheckBoxIndex.SimulationStatus
        }

        public event OnSimulationChangedDelegate OnSimulationChanged;
        /// <summary>
        /// Carries only the row, the cell's bit number and the new check state; the category and
        /// meaning reported by the cell are dropped.
        /// </summary>
        public delegate void OnSimulationChangedDelegate(SimulationRow sender, int bitNumber, bool isChecked);

        public readonly byte BitNumberLeft;
        /// <summary>
        /// Zero means the row has no right bit: the right labels are blanked and the right cell is
        /// hidden.
        /// </summary>
        public readonly byte BitNumberRight;

        /// <summary>
        /// One delegate instance is subscribed to the OnCheckedChanged event of both cells.
        /// </summary>
        private readonly SingleCell.OnChangedDelegate _EhOnCellChanged;
        private readonly SingleCell[] _Cells;
        /// <summary>
        /// Right-docked column that hosts the dirty marker.
        /// </summary>
        private readonly Panel _PanelDirty;
        private readonly PictureBox _PbAnyModifications;

        private Panel panelLeft;
        private Panel panelRight;
        private Label labelBitNumberLeft;
        private Label labelBitNumberRight;
        private Label labelDiagnosticEventLeft;
        private Label labelDiagnosticEventRight;

        public SimulationRow(int bitNumberLeft, int bitNumberRight)
        {
            InitializeComponent();

            // Group panel and header 
            this.Width = Constants.PageSize.Width;
            this.Height = Constants.CellSize.Height;

            this.panelLeft.Width = this.panelRight.Width =
                 Constants.ColumnDiagnosticEventWidth;
            _PanelDirty = new Panel();
            _PanelDirty.Parent = this;
            _PanelDirty.Dock = DockStyle.Right;
            _PanelDirty.Size = new System.Drawing.Size(Constants.DirtyColumnWidth, Constants.CellSize.Height);
            _PanelDirty.BringToFront();
            _PanelDirty.Visible = true;

            _PbAnyModifications = new PictureBox();
            _PbAnyModifications.Dock = DockStyle.Right;
            _PbAnyModifications.Location = new Point(704, 0);
            _PbAnyModifications.Size = new Size(Constants.DirtyColumnWidth, Constants.CellSize.Height);
            _PbAnyModifications.SizeMode = PictureBoxSizeMode.CenterImage;
            _PbAnyModifications.Parent = _PanelDirty;
            // The icon is set once here; dirtiness is shown by visibility, with Show on a cell
            // change and Hide on Synchronize.
            _PbAnyModifications.Image = Constants.DirtyIcon;
            _PbAnyModifications.Hide();
            _PbAnyModifications.SendToBack();

            // Cells
            _EhOnCellChanged = new SingleCell.OnChangedDelegate(cell_OnBitAssignmentChanged);
            // Convert.ToByte throws OverflowException for bit numbers outside 0 to 255.
            this.BitNumberLeft = Convert.ToByte(bitNumberLeft);
            this.BitNumberRight = Convert.ToByte(bitNumberRight);

            // Resize and reposition panels
            int panelLeftWidth = this.Width - Constants.DirtyColumnWidth;
            panelLeft.Bounds = new Rectangle(0, 0,
                panelLeftWidth / 2 - Constants.CellSize.Width - Constants.SeparatorWidth,
                Constants.CellSize.Height);
            panelRight.Bounds = new Rectangle(
                panelLeftWidth / 2, 0,
                panelLeftWidth / 2 - Constants.CellSize.Width - Constants.SeparatorWidth,
                Constants.CellSize.Height);

            // Resize and reposition labels of panels
            this.labelDiagnosticEventLeft.Width = this.labelDiagnosticEventRight.Width =
                panelLeft.Width - Constants.WidthOfBitNumberWithSeparator;

            labelBitNumberLeft.Location = labelBitNumberRight.Location =
                new Point(0, 0);
            labelBitNumberLeft.Size = labelBitNumberRight.Size =
                new System.Drawing.Size(Constants.WidthOfBitNumber, Constants.CellSize.Height);

            labelDiagnosticEventLeft.Location = labelDiagnosticEventRight.Location =
                new Point(Constants.WidthOfBitNumberWithSeparator, 0);

            this.labelDiagnosticEventLeft.Height = labelDiagnosticEventRight.Height =
                Constants.CellSize.Height;
            this.labelDiagnosticEventLeft.Width = this.labelDiagnosticEventRight.Width =
                panelLeft.Width - Constants.WidthOfBitNumberWithSeparator;
            // Only the left caption is filled here; the right caption comes from
            // SetDiagnosticEventText.
            this.labelDiagnosticEventLeft.Text = LocalizableString.GetStandardAlarmText(BitNumberLeft);
            this.labelBitNumberLeft.Text = BitNumberLeft.ToString();
            if (BitNumberRight == 0)
            {
                labelBitNumberRight.Text = null;
                labelDiagnosticEventRight.Text = null;
            }
            else
                this.labelBitNumberRight.Text = BitNumberRight.ToString();

            // Single Cell Left / Right
            _Cells = new SingleCell[2];
            // Must run after the bit numbers and panel bounds are set, because each cell takes its
            // bit number and position from them.
            CreateCells();

            // Reposition Panel in the middle
            _PanelDirty.SendToBack();
            Panel separatingPanel = new Panel();
            separatingPanel.Parent = panelRight;
            separatingPanel.Bounds = new Rectangle(
                _Cells[1].Left + _Cells[1].Width, 0,
                Constants.SeparatorWidth, Constants.CellSize.Height);
            separatingPanel.BackColor = SystemColors.ControlDark;
        }

        private void InitializeComponent()
        {
            this.panelLeft = new System.Windows.Forms.Panel();
            this.labelDiagnosticEventLeft = new System.Windows.Forms.Label();
            this.labelBitNumberLeft = new System.Windows.Forms.Label();
            this.panelRight = new System.Windows.Forms.Panel();
            this.labelDiagnosticEventRight = new System.Windows.Forms.Label();
            this.labelBitNumberRight = new System.Windows.Forms.Label();
            this.panelLeft.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.labelDiagnosticEventLeft);
            this.panelLeft.Controls.Add(this.labelBitNumberLeft);
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(350, 48);
            this.panelLeft.TabIndex = 16;
            // 
            // labelDiagnosticEventLeft
            // 
            this.labelDiagnosticEventLeft.Location = new System.Drawing.Point(56, 8);
            this.labelDiagnosticEventLeft.Name = "labelDiagnosticEventLeft";
            this.labelDiagnosticEventLeft.Size = new System.Drawing.Size(143, 31);
            this.labelDiagnosticEventLeft.TabIndex = 4;
            this.labelDiagnosticEventLeft.Text = "Diagnostic event text";
            this.labelDiagnosticEventLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBitNumberLeft
            // 
            this.labelBitNumberLeft.Location = new System.Drawing.Point(8, 8);
            this.labelBitNumberLeft.Name = "labelBitNumberLeft";
            this.labelBitNumberLeft.Size = new System.Drawing.Size(26, 32);
            this.labelBitNumberLeft.TabIndex = 3;
            this.labelBitNumberLeft.Text = "15";
            this.labelBitNumberLeft.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.labelDiagnosticEventRight);
            this.panelRight.Controls.Add(this.labelBitNumberRight);
            this.panelRight.Location = new System.Drawing.Point(386, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(350, 48);
            this.panelRight.TabIndex = 17;
            // 
            // labelDiagnosticEventRight
            // 
            this.labelDiagnosticEventRight.Location = new System.Drawing.Point(104, 9);
            this.labelDiagnosticEventRight.Name = "labelDiagnosticEventRight";
            this.labelDiagnosticEventRight.Size = new System.Drawing.Size(143, 31);
            this.labelDiagnosticEventRight.TabIndex = 5;
            this.labelDiagnosticEventRight.Text = "Diagnostic event text";
            this.labelDiagnosticEventRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBitNumberRight
            // 
            this.labelBitNumberRight.Location = new System.Drawing.Point(8, 8);
            this.labelBitNumberRight.Name = "labelBitNumberRight";
            this.labelBitNumberRight.Size = new System.Drawing.Size(26, 32);
            this.labelBitNumberRight.TabIndex = 3;
            this.labelBitNumberRight.Text = "15";
            this.labelBitNumberRight.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // SimulationRow
            // 
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelLeft);
            this.Name = "SimulationRow";
            this.Size = new System.Drawing.Size(736, 48);
            this.panelLeft.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void CreateCells()
        {
            for (int i = 0; i < _Cells.Length; i++)
            {
                // Index 0 becomes the first AlarmCategory value with the left bit, and index 1 the
                // second with the right bit; IsDirty indexes _Cells by the same cast.
                AlarmCategory category = (AlarmCategory)i;
                SingleCell cell = new SingleCell(FF912Control.ModuleTypes.Behavior.Simulation, 
                                        category, i == 0 ? BitNumberLeft : BitNumberRight);

                cell.BackColor = Constants.Colors.Simulation;
                cell.Parent = this;
                this.Controls.Add(cell);
                cell.Visible = true;
                cell.OnCheckedChanged += _EhOnCellChanged;
                _Cells[i] = cell;
                switch (i)
                {
                    case 0: // standard
                        _Cells[i].Location = new Point(panelLeft.Width, 0);
                        break;
                    case 1: // configurable
                        // Placed just past the right panel, in the same way as the left cell sits
                        // at the end of the left panel.
                        _Cells[i].Location = new Point(panelRight.Width + panelRight.Left, 0);
                        // hide cell if bitnumber is zero
                        if (BitNumberRight == 0)
                        {
                            _Cells[i].Visible = false;
                        }
                        break;
                }

                // Separating areas between AlarmGroups 
                Panel separatingPanel = new Panel();
                separatingPanel.Parent = this;
                separatingPanel.Bounds = new Rectangle(
                     _Cells[i].Left + _Cells[i].Width,
                     0,
                     Constants.SeparatorWidth,
                     Constants.CellSize.Height
                    );
                separatingPanel.BackColor = SystemColors.ControlDark;
            }
        }

        public bool IsDirty(AlarmCategory category, ParameterMeaning parameterMeaning)
        {
            // The category is used directly as an array index, so only categories with the values
            // 0 and 1 are valid; any other value throws IndexOutOfRangeException.
            return _Cells[(int) category ].IsDirty(parameterMeaning);
        }

        bool ILastValueSynchronizable.IsDirty
        {
            get
            {
                // Becomes true as soon as one cell reports a change, and the loop stops at that
                // cell; the marker's visibility plays no part.
                bool result = false;
                for (int i = 0; i < _Cells.Length; i++)
                {
                    result = _Cells[i].IsAnyDirty;
                    if (result == true)
                        break;
                }
                return result;
            }
        }

        void ILastValueSynchronizable.Synchronize(bool restoreLastValues)
        {
            // Each cell clears or restores its own state; the row keeps no values of its own.
            for (int i = 0; i < _Cells.Length; i++)
            {
                ((ILastValueSynchronizable) _Cells[i]).Synchronize(restoreLastValues);
            }
            _PbAnyModifications.Hide();
        }

        private void cell_OnBitAssignmentChanged(SingleCell cell, AlarmCategory alarmCategory, ParameterMeaning parameterMeaning, bool isChecked)
        {
            // Shown for any change, even one that returns a box to its earlier state; only
            // Synchronize hides it again.
            _PbAnyModifications.Show();

            OnSimulationChangedDelegate eventDelegate = OnSimulationChanged;
            if (eventDelegate != null)
                eventDelegate(this, cell.BitNumber, isChecked);
        }

        public void SetCellValues(int cellIndex, int checkBoxIndex, bool  newValue)
        {
            // cellIndex 0 is the left cell and 1 the right; checkBoxIndex is passed on to the cell
            // unchanged.
            _Cells[cellIndex].SetCellValue(checkBoxIndex, newValue);
        }

        public SingleCell this[Origin origin]
        {
            get
            {
            // Maps Origin onto the slots filled by CreateCells: Standard to the left cell and
            // Configurable to the right; any other value throws.
            switch (origin)
            {
                case Origin.Standard:
                    return _Cells[0];
                case Origin.Configurable:
                    return _Cells[1];
                default:
                    throw new ArgumentOutOfRangeException("Unhandled case");
            }
        }
        }


        public string DiagnosticEventCaption
        {

            set
            {
                // Set-only: replaces the left caption, cut to 30 characters, without setting a
                // tooltip.
                labelDiagnosticEventLeft.Text = LocalizableString.Truncate(value, labelMaxLength);
            }
        }

        public void SetDiagnosticEventText(string text, ToolTip toolTip)
        {
            // The full text goes into the tooltips of the right panel and both of its labels,
            // while the label itself shows the text cut to 30 characters.
            toolTip.SetToolTip(this.panelRight, text);
            toolTip.SetToolTip(this.labelDiagnosticEventRight, text);
            toolTip.SetToolTip(this.labelBitNumberRight, text);
            this.labelDiagnosticEventRight.Text = LocalizableString.Truncate(text, labelMaxLength);
        }
    }

}
