/*
 * A Windows Forms user control that shows a device's 32 alarm bits on five tab pages. There are
 * configuration and status pages for the standard rows (bits 16 to 31) and for the configurable
 * rows (bits 1 to 15), plus a simulation page. Device updates arrive through the IFF912GUI methods
 * and are written into the rows, unless the user has pending edits of that kind; three edit-mode
 * flags track those edits. User edits on rows and priority boxes set the flags and enable Apply
 * and Cancel. Apply sends changed masks, priorities and diagnostic events to the receiver given to
 * SetDataReceiver, Cancel resynchronizes the rows, and both then clear the flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.Observation;


namespace ZenbeFen.SDKModule.FF912Control.GUI
{
    /// <summary>
    /// This component encapsulates the tab pages with alarm registers of the device.
    /// </summary>
    public sealed partial class FF912Main : UserControl, IFF912GUI
    {
        /// <summary>
        /// Every loop over _RowsForBits or the configurable rows starts at this index, which skips
        /// slot 0; the constructor never fills that slot.
        /// </summary>
        const int c_StartingIndex = 1; // Bit-coding begins with 0. In GUI the indices 16-31 will appear. Diagnostic events begin with 1.

        //---

        const int _c_ArtificialResizeTimeout = 200;

        /// <summary>
        /// Static, so the count is shared by every instance of this control; BitChangedInDevice
        /// raises it and clearing the log window resets it to zero.
        /// </summary>
        private static int s_CountOfCallsBitChangedInDevice = 0;

        /// <summary>
        /// Indexed by the AlarmCategory value cast to int. Row_OnAssignmentToCategoryChanged writes
        /// a row's checkbox state here under the parameter meaning and the bit number.
        /// </summary>
        private readonly Alarm[] _Alarms = new Alarm[Constants.AlarmCategoriesCount];
        /// <summary>
        /// One header per designer tab page, in tab order: 0 and 1 are the configuration pages, 2
        /// and 3 the status pages. Index 0 and 1 also host the shared priority boxes.
        /// </summary>
        private readonly Header[] _Headers;
        private readonly HeaderSimulation _HeaderSimulation;
        /// <summary>
        /// One priority box per category, shared by both configuration pages;
        /// tabControl_SelectedIndexChanged moves it into the header of whichever configuration tab
        /// is shown.
        /// </summary>
        private readonly PriorityBox[] _PriorityBox = new PriorityBox[Constants.AlarmCategoriesCount];

        /// <summary>
        /// Code addresses pages by position: TabPages 0 to 3 are standard configuration,
        /// configurable configuration, standard status and configurable status; 4 is the simulation
        /// page the constructor appends.
        /// </summary>
        private ControlParentTabControl tabControl;
        private TabPage pageStandardArea;
        private TabPage pageConfigurableArea;
        private TabPage pageStandardAreaStatus;
        private TabPage pageConfigurableAreaStatus;
        private TabPage pageSimulation;

        /// <summary>
        /// Slot 0 stays null. Slots 1 to 15 hold the configurable configuration rows, each at the
        /// index passed to its constructor.
        /// </summary>
        private readonly SingleRow[] _ConfigurableAreaRows; // Contains configuration rows for commands 24..27.
        /// <summary>
        /// Slot i holds the row built for bit i + 16, so slot 0 is bit 16 and slot 15 is bit 31.
        /// </summary>
        private readonly SingleRow[] _StandardAreaRows;  // Contains configuration rows for commands 28..31.

        private readonly SingleRow[] _ConfigurableAreaStatusRows; // Contains rows for commands 56..59.
        private readonly SingleRow[] _StandardAreaStatusRows; // Contains rows for commands 60..63.

        /// <summary>
        /// Slot i holds the simulation row built with i + 16 and i.
        /// </summary>
        private readonly SimulationRow[] _SimulationRows;

        /// <summary>
        /// Slots 1 to 15 are the same objects as the configurable configuration rows and slots 16
        /// to 31 the standard ones. Slot 0 is null, so Apply and Cancel start at c_StartingIndex.
        /// </summary>
        private readonly SingleRow[] _RowsForBits; // SingleRows indexed by bitnumber

        /// <summary>
        /// Log window used only while LogVisible was set true. It is not added to components, so
        /// Dispose releases it separately.
        /// </summary>
        private frmInfo _frmInfo = new frmInfo();
        /// <summary>
        /// Gates every log write; setting it false stops the logging but does not hide the window.
        /// </summary>
        private bool _LogVisible = false;

        private Button buttonApply;
        private Button buttonCancel;
        private Panel panelApplyCancel;
        private System.ComponentModel.IContainer components;

        internal HeaderSimulation HeaderSimulation { get { return _HeaderSimulation; } }
        internal Button ButtonApply { get { return this.buttonApply; } }
        internal Button ButtonCancel { get { return this.buttonCancel; } }

        internal SimulationRow[] SimulationRows { get { return _SimulationRows; } }

        /// <summary>
        /// Target of every user change sent by Apply; it stays null until SetDataReceiver is
        /// called.
        /// </summary>
        private Observation.IFDObservationBO _DataReceiver;

        /// <summary>
        /// Starts at construction time, so a paint within the first timeout after creation does not
        /// trigger the artificial resize.
        /// </summary>
        private DateTime _TimeOfLastArtificialResize = DateTime.Now;

        /// <summary>
        /// Each edit-mode flag is set by the matching kind of user edit and makes the matching
        /// *ChangedInDevice method ignore device updates. RestoreEditMode clears the flags after
        /// Apply or Cancel, so pending edits are not overwritten.
        /// </summary>
        private bool _editModeBitsActive = false;
        private bool _editModePrioritiesActive = false;
        private bool _editModeDiagnosticEventsActive = false;
        /// <summary>
        /// Last state passed to SetButtonsState. It is kept so that lockGui can give the buttons
        /// back their edit-driven state on unlock.
        /// </summary>
        private bool _ButtonsEnabledByEdits = false;

        /// <summary>
        /// One tooltip instance serves all headers, rows and priority boxes; it belongs to
        /// components and is disposed with them.
        /// </summary>
        private ToolTip toolTip1;

        private void DumpParents()
        {
        }



        /// <summary>
        /// Builds everything in a fixed order. Designer controls come first, then the simulation
        /// tab, then the headers and priority boxes, then the row pages. Texts are set last,
        /// because SetDefaultTexts touches every header, box and page.
        /// </summary>
        public FF912Main()
        {
            InitializeComponent();

            this.SuspendLayout();

            // The designer sizes are overridden here: the width comes from Constants, and the tab
            // control gets the full height minus the Apply/Cancel panel.
            Width = Constants.MainControlBounds.Width;

            // Added after the four designer pages, so it sits at TabPages index 4; the TabIndex
            // property only sets the focus order, not the tab position.
            pageSimulation = new System.Windows.Forms.TabPage();
            tabControl.Controls.Add(pageSimulation);
            pageSimulation.TabIndex = 5;
            // Copies the size of a designer page, because this page is not created by
            // InitializeComponent.
            pageSimulation.Width = pageConfigurableArea.Width;
            pageSimulation.Height = pageConfigurableArea.Height;

            // Undocked and sized by hand, so the panel docked at the bottom keeps its own height
            // below the tabs.
            tabControl.Dock = DockStyle.None;
            tabControl.Location = new Point(0, 0);
            tabControl.Size = new Size(Constants.MainControlBounds.Width, Constants.MainControlBounds.Height - panelApplyCancel.Height);

            // ----

            _Headers = new Header[4];
            // Headers are added first and brought to front. With Dock Top, controls lay out in
            // reverse z-order, so every control later brought to front docks beneath its header.
            _Headers[0] = AddHeader(pageStandardArea, Behavior.Configuration);
            _Headers[1] = AddHeader(pageConfigurableArea, Behavior.Configuration);
            _Headers[2] = AddHeader(pageStandardAreaStatus, Behavior.Status);
            _Headers[3] = AddHeader(pageConfigurableAreaStatus, Behavior.Status);

            // The priority boxes start in header 0 because the designer selects tab 0; a later tab
            // switch reparents them.
            foreach (AlarmCategory alarmcategory in Constants.AlarmCategories)
            {
                _Alarms[(int)alarmcategory] = new Alarm();
                _PriorityBox[(int)alarmcategory] = new PriorityBox(alarmcategory);
                _PriorityBox[(int)alarmcategory].Parent = _Headers[0].GetPriorityControlParent(alarmcategory);
                _PriorityBox[(int)alarmcategory].Dock = DockStyle.Fill;
                _PriorityBox[(int)alarmcategory].SendToBack();
                _PriorityBox[(int)alarmcategory].PriorityChanged += FF912Main_PriorityChanged;
            }

            // No edits exist yet, so Apply and Cancel start disabled.
            SetButtonsState(false);

            // ----

            _RowsForBits = new SingleRow[32];

            // ----

            // First the controls that maintain the standard area.
            // The rows are added in reverse order because the Bottom and Top neighbours need to exist when a row is added.
            _StandardAreaRows = new SingleRow[16];
            // The loop runs from slot 15 down to 0, and each BringToFront places the new row under
            // the previous one, so the page lists bit 31 at the top down to bit 16. With four
            // alarm categories, a separator precedes slots 15, 11, 7 and 3, which groups the rows
            // by four.
            for (int i = _StandardAreaRows.Length - 1; i >= 0; i--)
            { // 16-31
                if ((i % Constants.AlarmCategoriesCount) == 3)
                {
                    AddSeparator(pageStandardArea, SingleSeparator.Kind.Full);
                }

                // Slot i is bit i + 16; standard rows get no diagnostic-assignment handler, only
                // the category handler.
                SingleRow row = new SingleRow(Behavior.Configuration, i + 16);
                row.OnAssignmentToCategoryChanged += Row_OnAssignmentToCategoryChanged;
                row.Height = Constants.CellSize.Height;
                row.Parent = pageStandardArea;
                row.Dock = DockStyle.Top;
                row.BringToFront();

                _StandardAreaRows[i] = row;
                // The same row object is shared with the bit-indexed table used by Apply and
                // Cancel.
                _RowsForBits[16 + i] = row;
            }
            AddSeparator(pageStandardArea, SingleSeparator.Kind.Full);

            // --- Configurable Area
            _ConfigurableAreaRows = new SingleRow[16];

            // This page builds upward instead: each control sent to back docks above all earlier
            // ones. The first separator therefore ends up lowest and slot 1 lies just above it.
            SingleSeparator separator = AddSeparator(pageConfigurableArea, SingleSeparator.Kind.Full);
            separator.SendToBack();

            // Starts at 1, leaving slot 0 of both arrays null; rows for higher bits stack above
            // lower ones, as on the standard page.
            for (int i = 1; i < _ConfigurableAreaRows.Length; i++)
            {
                // With four categories, a limited separator goes in before slots 4, 8 and 12,
                // between each group of four bits.
                if ((i % Constants.AlarmCategoriesCount) == 0)
                {
                    separator = AddSeparator(pageConfigurableArea, SingleSeparator.Kind.Limited);
                    separator.SendToBack();
                }

                SingleRow row = new SingleRow(Origin.Configurable, Behavior.Configuration, i);
                row.OnDiagnosticAssignmentChanged += Row_OnDiagnosticAssignmentChanged;
                row.OnAssignmentToCategoryChanged += Row_OnAssignmentToCategoryChanged;
                row.Height = Constants.CellSize.Height;
                row.Parent = pageConfigurableArea;
                row.Dock = DockStyle.Top;
                row.SendToBack();

                _ConfigurableAreaRows[i] = row;
                // Configurable rows share the low slots of the bit table, so slot i serves bit i
                // in both arrays.
                _RowsForBits[i] = row;
            }
            separator = AddSeparator(pageConfigurableArea, SingleSeparator.Kind.Full);
            separator.SendToBack();

            // Sending the header to back after all rows makes it dock first, at the top of the
            // page.
            _Headers[1].SendToBack();

            // ---
            // First the controls that maintain the standard area.
            // The rows are added in reverse order because the Bottom and Top neighbours need to exist when a row is added.
            Control pageParent = pageStandardAreaStatus;
            // Same layout as the standard configuration page, but no handlers are attached; these
            // rows change only through BitChangedInDevice and the text updates.
            _StandardAreaStatusRows = new SingleRow[16];
            for (int i = _StandardAreaStatusRows.Length - 1; i >= 0; i--)
            { // 16-31
                if ((i % Constants.AlarmCategoriesCount) == 3)
                {
                    AddSeparator(pageParent, SingleSeparator.Kind.Full);
                }

                SingleRow row = new SingleRow(Behavior.Status, i + 16);
                row.Height = Constants.CellSize.Height;
                row.Parent = pageStandardAreaStatus;
                row.Dock = DockStyle.Top;
                row.BringToFront();

                _StandardAreaStatusRows[i] = row;
            }
            AddSeparator(pageParent, SingleSeparator.Kind.Full);

            // --- Configurable Area
            _ConfigurableAreaStatusRows = new SingleRow[16];

            pageParent = pageConfigurableAreaStatus;
            separator = AddSeparator(pageParent, SingleSeparator.Kind.Full);
            separator.SendToBack();

            // Mirrors the configurable configuration page, except that every group separator is a
            // full one.
            for (int i = 1; i < _ConfigurableAreaStatusRows.Length; i++)
            {
                if ((i % Constants.AlarmCategoriesCount) == 0)
                {
                    separator = AddSeparator(pageParent, SingleSeparator.Kind.Full);
                    separator.SendToBack();
                }

                SingleRow row = new SingleRow(Origin.Configurable, Behavior.Status, i);
                row.Height = Constants.CellSize.Height;
                row.Parent = pageConfigurableAreaStatus;
                row.Dock = DockStyle.Top;
                row.SendToBack();

                _ConfigurableAreaStatusRows[i] = row;
            }
            separator = AddSeparator(pageParent, SingleSeparator.Kind.Full);
            separator.SendToBack();

            // Moves the status header above the rows built upward on this page.
            _Headers[3].SendToBack();

            // ---
            _SimulationRows = new SimulationRow[16];
            pageParent = pageSimulation;

            // The simulation page has its own header type and is not part of _Headers, so the
            // header loops in the localization code skip it.
            _HeaderSimulation = new HeaderSimulation();
            _HeaderSimulation.Parent = pageSimulation;
            _HeaderSimulation.Height = Constants.HeaderColumnSize.Height;
            _HeaderSimulation.Dock = DockStyle.Top;
            for (int i = 0; i < 16; i++)
            {
                if ((i % Constants.AlarmCategoriesCount) == 0)
                {
                    separator = AddSeparator(pageParent, SingleSeparator.Kind.Full);
                    separator.SendToBack();
                }

                // Built from i, with slot 0 first. Because each row is sent to back, slot 15 ends
                // up highest on the page.
                SimulationRow row = new SimulationRow(i + 16, i);
                row.Height = Constants.CellSize.Height;
                row.Parent = pageParent;
                row.Dock = DockStyle.Top;
                row.SendToBack();

                _SimulationRows[i] = row;
            }
            separator = AddSeparator(pageParent, SingleSeparator.Kind.Full);
            separator.SendToBack();
            // As on the configurable pages, the header is sent to back last so that it docks at
            // the very top.
            _HeaderSimulation.SendToBack();

            // ---

            pageStandardArea.Tag = _StandardAreaRows;
            // The tags let BitChangedInDevice turn a TabPages index into its row array. The
            // simulation page gets no tag.
            pageConfigurableArea.Tag = _ConfigurableAreaRows;
            pageStandardAreaStatus.Tag = _StandardAreaStatusRows;
            pageConfigurableAreaStatus.Tag = _ConfigurableAreaStatusRows;

            // Lays out once now that every docked child exists, instead of after each of the many
            // additions.
            this.ResumeLayout(true);
            
            SetDefaultTexts();
        }

        /// <summary>
        /// components owns only the tooltip here, so the log window, created outside it, needs its
        /// own Dispose call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                _frmInfo.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // CWInspectControl paints its client area etc. even for small input from
            //    e.g. its owner or siblings, but not for for input from its surrounding parents (1st parent FF912 2nd parent VertPanel,
            //    3rd parent Splitter
            // This artificial refresh should cover these cases, too, such that the whole caption bar is refreshed when needed
            // The timing inside the last if is a heuristic

            DateTime now = DateTime.Now;

            // This throttles the artificial resize to once per timeout. For example, paints 150 ms
            // and 250 ms after the last resize skip it and run it respectively. The gap also keeps
            // the repaints this resize causes from triggering it again at once.
            if ((now - _TimeOfLastArtificialResize).TotalMilliseconds > _c_ArtificialResizeTimeout)
            {
                _TimeOfLastArtificialResize = now;
                if (Parent != null)
                {
                    if (_LogVisible)
                        _frmInfo.WriteLine("Artificial Refresh by FF912Main.OnPaint {0}", e.ClipRectangle);
                    DumpParents();

                    // Shrinking and restoring the parent by one pixel makes it lay out and
                    // repaint, while its final width stays unchanged.
                    Parent.Width -= 1;
                    Parent.Width += 1;
                }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Must be called before the user can press Apply, since Apply calls methods on this
        /// receiver without a null check.
        /// </summary>
        public void SetDataReceiver(IFDObservationBO dataReceiver)
        {
            _DataReceiver = dataReceiver;
        }

        /// <summary>
        /// Gives the configurable row at the given index a new event list, then shows the row's
        /// current event text on the matching status row and the simulation row at the same index.
        /// </summary>
        private void ReplaceDiagnosticEvents(DiagnosticEvent[] diagnosticEvents, byte bitNumber)
        {
            // Configuration
            SingleRow row = _ConfigurableAreaRows[bitNumber];
            row.ReplaceDiagnosticEventList(diagnosticEvents, toolTip1);

            string defaultText = row.LookupLastDiagnosticEventText();

            // Status
            row = _ConfigurableAreaStatusRows[bitNumber];
            row.SetDiagnosticEventText(defaultText, toolTip1);

            // Simulation row
            SimulationRow simulationRow = _SimulationRows[bitNumber];
            simulationRow.SetDiagnosticEventText(defaultText, toolTip1);
        }

        /// <summary>
        /// Creates the tab control with its four pages, the bottom panel with Apply and Cancel, and
        /// the tooltip timings. The constructor then resizes the tabs and appends the fifth page.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new ZenbeFen.SDKModule.FF912Control.GUI.ControlParentTabControl();
            this.pageStandardArea = new System.Windows.Forms.TabPage();
            this.pageConfigurableArea = new System.Windows.Forms.TabPage();
            this.pageStandardAreaStatus = new System.Windows.Forms.TabPage();
            this.pageConfigurableAreaStatus = new System.Windows.Forms.TabPage();
            this.panelApplyCancel = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.panelApplyCancel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.pageStandardArea);
            this.tabControl.Controls.Add(this.pageConfigurableArea);
            this.tabControl.Controls.Add(this.pageStandardAreaStatus);
            this.tabControl.Controls.Add(this.pageConfigurableAreaStatus);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(768, 544);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // pageStandardArea
            // 
            this.pageStandardArea.Location = new System.Drawing.Point(4, 22);
            this.pageStandardArea.Name = "pageStandardArea";
            this.pageStandardArea.Size = new System.Drawing.Size(760, 518);
            this.pageStandardArea.TabIndex = 1;
            this.pageStandardArea.Text = "Standard Area";
            // 
            // pageConfigurableArea
            // 
            this.pageConfigurableArea.Location = new System.Drawing.Point(4, 22);
            this.pageConfigurableArea.Name = "pageConfigurableArea";
            this.pageConfigurableArea.Size = new System.Drawing.Size(760, 518);
            this.pageConfigurableArea.TabIndex = 4;
            this.pageConfigurableArea.Text = "Configurable Area";
            // 
            // pageStandardAreaStatus
            // 
            this.pageStandardAreaStatus.Location = new System.Drawing.Point(4, 22);
            this.pageStandardAreaStatus.Name = "pageStandardAreaStatus";
            this.pageStandardAreaStatus.Size = new System.Drawing.Size(760, 518);
            this.pageStandardAreaStatus.TabIndex = 3;
            this.pageStandardAreaStatus.Text = "Status 1";
            // 
            // pageConfigurableAreaStatus
            // 
            this.pageConfigurableAreaStatus.Location = new System.Drawing.Point(4, 22);
            this.pageConfigurableAreaStatus.Name = "pageConfigurableAreaStatus";
            this.pageConfigurableAreaStatus.Size = new System.Drawing.Size(760, 518);
            this.pageConfigurableAreaStatus.TabIndex = 2;
            this.pageConfigurableAreaStatus.Text = "Status 2";
            // 
            // panelApplyCancel
            // 
            this.panelApplyCancel.Controls.Add(this.buttonCancel);
            this.panelApplyCancel.Controls.Add(this.buttonApply);
            this.panelApplyCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelApplyCancel.Location = new System.Drawing.Point(0, 544);
            this.panelApplyCancel.Name = "panelApplyCancel";
            this.panelApplyCancel.Size = new System.Drawing.Size(768, 40);
            this.panelApplyCancel.TabIndex = 6;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(648, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.Location = new System.Drawing.Point(536, 8);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(90, 23);
            this.buttonApply.TabIndex = 0;
            this.buttonApply.Text = "Apply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.ReshowDelay = 100;
            // 
            // FF912Main
            // 
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelApplyCancel);
            this.Name = "FF912Main";
            this.Size = new System.Drawing.Size(768, 584);
            this.tabControl.ResumeLayout(false);
            this.panelApplyCancel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Docks a new header at the top of the page and brings it to front, so later rows brought
        /// to front land under it.
        /// </summary>
        private Header AddHeader(TabPage page, Behavior behavior)
        {
            Header header = new Header(behavior);
            header.Parent = page;
            header.Dock = DockStyle.Top;
            header.BringToFront();

            return header;
        }

        /// <summary>
        /// Creates a separator of the given kind and height and brings it to front. Callers that
        /// build upward send it to back afterwards.
        /// </summary>
        private SingleSeparator AddSeparator(Control page, SingleSeparator.Kind kind)
        {
            SingleSeparator separator = new SingleSeparator(kind);
            separator.Height = Constants.SeparatorHeight;
            separator.Parent = page;
            separator.Dock = DockStyle.Top;
            separator.BringToFront();

            return separator;
        }

        /// <summary>
        /// Writes one checkbox value from the device into the matching row, unless the user has
        /// pending bit edits. The row index picks the area (below 16 is configurable), and the
        /// behavior picks the configuration or status page.
        /// </summary>
        void IFF912GUI.BitChangedInDevice(Behavior behavior, int rowIndex, int cellIndex, int checkBoxIndex, bool newValue)
        {
            if (!_editModeBitsActive)
            {
                if (_LogVisible)
                {
                    _frmInfo.WriteLine("BitChangedInDevice {0}, row {1}, cell {2}, checkbox {3} {4}", behavior, rowIndex, cellIndex, checkBoxIndex, newValue);
                    DumpParents();
                }
                s_CountOfCallsBitChangedInDevice++;

                TabPage page = null;

                // Example: a status update for row 20 is in the standard area. It reads
                // TabPages[2], whose tag is the standard status rows, and selects slot 20 - 16 =
                // 4.
                Origin origin = rowIndex < 16 ? Origin.Configurable : Origin.Standard;

                switch (behavior)
                {
                    case Behavior.Configuration:
                        switch (origin)
                        {
                            case Origin.Standard:
                                page = tabControl.TabPages[0];
                                break;
                            case Origin.Configurable:
                                page = tabControl.TabPages[1];
                                break;
                        }
                        break;
                    case Behavior.Status:
                        switch (origin)
                        {
                            case Origin.Standard:
                                page = tabControl.TabPages[2];
                                break;
                            case Origin.Configurable:
                                page = tabControl.TabPages[3];
                                break;
                        }
                        break;
                }

                int rowNumber = (origin == Origin.Standard) ? rowIndex - 16 : rowIndex;

                // The row array comes from the page tag that the constructor set, so this depends
                // on the first four tab positions never changing.
                SingleRow[] rows = page.Tag as SingleRow[];

                SingleRow row = rows[rowNumber];

                // Configurable arrays leave slot 0 null, so an update for row 0 is dropped here
                // instead of reaching a null row.
                if ((null == row) && (0 == rowNumber))
                {
                    // Especially at startup rowIndex may be 0 but not found in row.BitNumber.
                    // So forget about this event.
                    return;
                }

                // Status rows accept only checkbox 2. Other values for a status row are ignored.
                if (row.Behavior == Behavior.Status && checkBoxIndex == 2)
                {
                    // The fail-bit may occur in the status area.
                    row.SetCellValues(cellIndex, checkBoxIndex, newValue);
                }

                // Configuration rows take only checkboxes 0 and 1, so checkbox 2 from the device
                // never changes a configuration row.
                if (row.Behavior == Behavior.Configuration)
                {
                    if (checkBoxIndex == 0 || checkBoxIndex == 1) // Do not set fail-bits, which may occur in the configurations area.
                    {
                        row.SetCellValues(cellIndex, checkBoxIndex, newValue);
                    }
                }
            }
        }

        /// <summary>
        /// Updates one category's priority box from the device unless the user is editing
        /// priorities. Values above 15 throw ArgumentException, so nothing is shown.
        /// </summary>
        void IFF912GUI.PriorityChangedInDevice(AlarmCategory alarmCategory, uint newValue)
        {
            if (!_editModePrioritiesActive)
            {
                if (_LogVisible)
                {
                    _frmInfo.WriteLine("PriorityChangedInDevice: {0} {1}", alarmCategory, newValue);
                    DumpParents();
                }

                if (newValue > 15u)
                {
                    throw new ArgumentException(String.Format("Expected priority value in range[0,15] received {0} ", newValue));
                }

                _PriorityBox[(int)alarmCategory].SetValue(newValue);
            }
        }

        /// <summary>
        /// Selects a diagnostic event on a configurable row from the device. The resulting text is
        /// then copied to the status and simulation rows at the same index, unless diagnostic edits
        /// are pending.
        /// </summary>
        void IFF912GUI.DiagnosticEventChangedInDevice(uint bitNumber, uint indexOfDiagnosticEvent)
        {
            if (!_editModeDiagnosticEventsActive)
            {
                if (_LogVisible)
                {
                    _frmInfo.WriteLine("DiagnosticEventChangedInDevice: bit {0} index {1}", bitNumber, indexOfDiagnosticEvent);
                    DumpParents();
                }

                // The uint bit number indexes the arrays directly; for example, bit 5 selects slot
                // 5 of the configurable, status and simulation arrays.
                SingleRow row = _ConfigurableAreaRows[bitNumber];
                row.SetDiagnosticEvent(indexOfDiagnosticEvent);

                string text = row.LookupLastDiagnosticEventText();

                row.SetDiagnosticEventText(text, toolTip1);

                // Status
                row = _ConfigurableAreaStatusRows[bitNumber];
                row.SetDiagnosticEventText(text, toolTip1);

                // Simulation 
                SimulationRow simulationRow = _SimulationRows[bitNumber];
                simulationRow.SetDiagnosticEventText(text, toolTip1);
            }
        }

        /// <summary>
        /// Not gated by any edit flag, so a new list replaces a row's events even while the user
        /// has pending changes.
        /// </summary>
        void IFF912GUI.DiagnosticEventListChanged(DiagnosticEvent[] diagnosticEvents, int defaultIndex)
        {
            if (_LogVisible)
            {
                _frmInfo.WriteLine("DiagnosticEventListChanged:");
                DumpParents();
            }

            // Convert.ToByte throws OverflowException for values outside 0 to 255; the result
            // selects the row that receives the list.
            ReplaceDiagnosticEvents(diagnosticEvents, Convert.ToByte(defaultIndex));
        }

        /// <summary>
        /// Reports which area and behavior the selected tab shows, and returns the tab control that
        /// holds the page, not the page itself.
        /// </summary>
        Control IFF912GUI.GetControlForRefresh(out Behavior behavior, out Origin origin)
        {
            Origin theOrigin = Origin.Standard;
            Behavior theBehavior = Behavior.Configuration;

            TabPage page = null;
            Control control = null;

            switch (tabControl.SelectedIndex)
            {
                case 0:
                    theOrigin = Origin.Standard;
                    theBehavior = Behavior.Configuration;
                    page = pageStandardArea;
                    break;
                case 1:
                    theOrigin = Origin.Configurable;
                    theBehavior = Behavior.Configuration;
                    page = pageConfigurableArea;
                    break;
                case 2:
                    theOrigin = Origin.Standard;
                    theBehavior = Behavior.Status;
                    page = pageStandardAreaStatus;
                    break;
                case 3:
                    theOrigin = Origin.Configurable;
                    theBehavior = Behavior.Status;
                    page = pageConfigurableAreaStatus;
                    break;
                case 4:
                    theOrigin = Origin.Configurable;
                    theBehavior = Behavior.Simulation;
                    page = pageSimulation;
                    break;
                // With no tab selected, SelectedIndex is -1, so the result is null and the out
                // values keep the Standard/Configuration defaults.
                default:
                    control = null;
                    break;
            }
            if (page != null)
            {
                // A TabPage's parent is the tab control, so tabs 0 to 4 all return the same
                // control and differ only in the out values.
                control = page.Parent;
            }

            origin = theOrigin;
            behavior = theBehavior;

            return control;
        }

        /// <summary>
        /// The explicit interface member just forwards to the private switch below, which throws
        /// for ids it does not handle.
        /// </summary>
        void IFF912GUI.SetLocalizedText(StringId id, string text)
        {
            SetLocalizedText(id, text);
        }

        /// <summary>
        /// Runs when the user picks a diagnostic event on a configurable row. It blocks device
        /// event updates and mirrors the new text onto the status and simulation rows at the
        /// sender's bit number.
        /// </summary>
        private void Row_OnDiagnosticAssignmentChanged(SingleRow sender, DiagnosticEvent diagnosticEvent)
        {
            _editModeDiagnosticEventsActive = true;

            int bitNumber = sender.BitNumber;
            if (diagnosticEvent != null)
            {
                sender.SetDiagnosticEventText(diagnosticEvent.Text, toolTip1);

                _ConfigurableAreaStatusRows[bitNumber].SetDiagnosticEventText(diagnosticEvent.Text, toolTip1);

                _SimulationRows[bitNumber].SetDiagnosticEventText(diagnosticEvent.Text, toolTip1);
            }

            // The buttons are enabled even when the event is null, so the user can still apply or
            // cancel the change.
            SetButtonsState(true);
        }

        /// <summary>
        /// Runs when the user toggles a category checkbox on a configuration row. It blocks device
        /// bit updates until Apply or Cancel, and records the value in _Alarms.
        /// </summary>
        private void Row_OnAssignmentToCategoryChanged(SingleRow sender, AlarmCategory alarmCategory, ParameterMeaning parameterMeaning, bool isChecked)
        {
            _editModeBitsActive = true;

            byte bitnumber = sender.BitNumber;

            // Example: checking the enable box of a failure cell on bit 20 sets
            // _Alarms[(int)AlarmCategory.Failure][Enable, 20] to true.
            _Alarms[(int)alarmCategory][parameterMeaning, bitnumber] = isChecked;

            SetButtonsState(true);
        }

        /// <summary>
        /// Discards pending edits by resynchronizing every dirty priority box and every bit row,
        /// passing true where Apply passes false. It then refreshes the texts that depend on the
        /// rows and clears the edit state.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Priorities
            foreach (AlarmCategory alarmcategory in Constants.AlarmCategories)
            {
                ILastValueSynchronizable priorityBox = _PriorityBox[(int)alarmcategory];
                if (priorityBox.IsDirty)
                {
                    priorityBox.Synchronize(true);
                }
            }

            // Diagnostic events and bits
            for (int i = c_StartingIndex; i < _RowsForBits.Length; i++)
            {
                SingleRow row = _RowsForBits[i];
                ILastValueSynchronizable bitRow = row;

                // The dirty state is read before Synchronize, because the text refresh depends on
                // whether the event was changed before synchronizing.
                bool needToSetDiagnosticEventText = row.IsDirtyDiagnosticEvent();

                bitRow.Synchronize(true);

                if (needToSetDiagnosticEventText)
                {
                    string text = row.LookupLastDiagnosticEventText();
                    row.SetDiagnosticEventText(text, toolTip1);
                }
            }

            // .. and set the associated diagnostic events in the status and simultation page.
            for (int i = c_StartingIndex; i < _ConfigurableAreaRows.Length; i++)
            {
                // After synchronizing, each configurable row's current event text is pushed to the
                // status and simulation rows at the same index, even for rows that were not dirty.
                SingleRow row = _ConfigurableAreaRows[i];
                string text = row.LookupLastDiagnosticEventText();

                SingleRow rowStatus = _ConfigurableAreaStatusRows[i];
                rowStatus.SetDiagnosticEventText(text, toolTip1);


                // Simulation
                SimulationRow simulationRow = _SimulationRows[i];
                simulationRow.SetDiagnosticEventText(text, toolTip1);
            }

            // Clearing the edit flags last lets device updates reach the rows again only after
            // they show the resynchronized values.
            SetButtonsState(false);

            RestoreEditMode();
        }

        /// <summary>
        /// Sends the user's changes to the data receiver, category by category: enable and
        /// broadcast masks first, then priorities, then diagnostic events. It then synchronizes
        /// every bit row and clears the edit state.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            foreach (AlarmCategory alarmcategory in Constants.AlarmCategories)
            {
                // Bits: a category's enable or broadcast value is written when any row changed it;
                // the cells hold the device's bits plus the edits.
                foreach (ParameterMeaning parameterMeaning in new[] { ParameterMeaning.Enable, ParameterMeaning.Broadcast })
                {
                    bool isDirty = false;
                    uint newValue = 0;
                    // Slot 0 is null and is skipped, so the mask never includes that entry of
                    // Uint32ValuesForSingleBits.
                    for (int i = c_StartingIndex; i < _RowsForBits.Length; i++)
                    {
                        SingleRow row = _RowsForBits[i];
                        SingleCell cell = row.GetCellByCategory(alarmcategory);
                        isDirty |= row.IsDirty(alarmcategory, parameterMeaning);
                        // The mask is built from the cells' current checked state, not from the
                        // edits alone, so unchanged bits are sent with their present values.
                        bool isChecked = (parameterMeaning == ParameterMeaning.Enable) ? cell.IsEnabledChecked : cell.IsBroadcastingChecked;
                        if (isChecked)
                        {
                            // Example: if only rows 3 and 17 have the enable box checked for this
                            // category, newValue is Uint32ValuesForSingleBits[3] |
                            // Uint32ValuesForSingleBits[17].
                            newValue |= Constants.Uint32ValuesForSingleBits[i];
                        }
                    }
                    // One dirty row is enough to send the whole 32-bit value; a category with no
                    // dirty row sends nothing for that meaning.
                    if (isDirty)
                    {
                        _DataReceiver.BitEnumChangedByUser(parameterMeaning, alarmcategory, newValue);
                    }
                }

                // Priorities
                ILastValueSynchronizable priorityBox = _PriorityBox[(int)alarmcategory];
                // Only a changed priority is sent; the box is then synchronized at once, passing
                // false as the rows do below.
                if (priorityBox.IsDirty)
                {
                    _DataReceiver.PriorityChangedByUser(alarmcategory, _PriorityBox[(int)alarmcategory].Value);
                    priorityBox.Synchronize(false);
                }
            }

            // Diagnostic events
            for (int i = c_StartingIndex; i < _ConfigurableAreaRows.Length; i++)
            {
                SingleRow row = _ConfigurableAreaRows[i];
                // This check runs before the rows are synchronized below, so it still sees which
                // events the user changed.
                if (row.IsDirtyDiagnosticEvent())
                {
                    _DataReceiver.DiagnosticEventChangedByUser(row.BitNumber, row.CurrentDiagnosticEvent.EventNumber);
                }
            }

            // The applied values become the new baseline of every configuration row.
            for (int i = c_StartingIndex; i < _RowsForBits.Length; i++)
            {
                ((ILastValueSynchronizable)_RowsForBits[i]).Synchronize(false);
            }

            // Disables the buttons and clears the edit flags, so later device updates are shown
            // again.
            SetButtonsState(false);
            RestoreEditMode();
        }

        /// <summary>
        /// Stores the state as well as applying it, so that lockGui can restore it when the control
        /// is unlocked.
        /// </summary>
        public void SetButtonsState(bool isEnabled)
        {
            _ButtonsEnabledByEdits = isEnabled;
            buttonApply.Enabled = isEnabled;
            buttonCancel.Enabled = isEnabled;
        }
	
        /// <summary>
        /// Re-enables all three kinds of device update; Apply and Cancel call it as their final
        /// step.
        /// </summary>
        public void RestoreEditMode()
        {
            _editModeBitsActive = false; 
            _editModeDiagnosticEventsActive = false;
            _editModePrioritiesActive = false;
        }

        /// <summary>
        /// Moves the shared priority boxes into the header of the configuration tab just selected,
        /// and shows Apply and Cancel only on the configuration and simulation tabs.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl.SelectedIndex == 0 || tabControl.SelectedIndex == 1)
            {
                foreach (AlarmCategory alarmcategory in Constants.AlarmCategories)
                {
                    // Selected index 0 or 1 indexes _Headers directly, because the two
                    // configuration headers sit at those positions.
                    Control priorityControlParent = _Headers[tabControl.SelectedIndex].GetPriorityControlParent(alarmcategory);
                    // The boxes are reparented only when their parent differs, so switching
                    // between status tabs leaves them where they are.
                    if (_PriorityBox[(int)alarmcategory].Parent != priorityControlParent)
                    {
                        _PriorityBox[(int)alarmcategory].Parent = priorityControlParent;
                        _PriorityBox[(int)alarmcategory].Dock = DockStyle.Fill;
                        _PriorityBox[(int)alarmcategory].SendToBack();
                    }
                }
            }

            // Show bottom panel with buttons for edit mode only in the resp. tab pages.
            buttonApply.Visible = buttonCancel.Visible = (tabControl.SelectedIndex == 0 || tabControl.SelectedIndex == 1 || tabControl.SelectedIndex == 4);
        }

        /// <summary>
        /// Any priority change by the user blocks device priority updates and enables Apply and
        /// Cancel; the changed values are read back later from the boxes.
        /// </summary>
        private void FF912Main_PriorityChanged(AlarmCategory alarmcategory, NumericUpDown numericUpDown)
        {
            _editModePrioritiesActive = true;
            
            SetButtonsState(true);
        }

        /// <summary>
        /// Write-only switch for the log window. Each time it is set true, the window is shown and
        /// the clear handler is attached again.
        /// </summary>
        public bool LogVisible
        {
            set
            {
                _LogVisible = value;
                if (_LogVisible)
                {
                    _frmInfo.Show();
                    _frmInfo.OnClear += new EventHandler(_frmInfo_OnClear);
                }
            }
        }

        /// <summary>
        /// Clearing the log window restarts the static count of device bit updates.
        /// </summary>
        private void _frmInfo_OnClear(object sender, EventArgs e)
        {
            s_CountOfCallsBitChangedInDevice = 0;
        }

        #region Localization

        /// <summary>
        /// Fills every caption, label and tooltip from DefaultStrings. It needs the headers,
        /// priority boxes and the simulation page, so the constructor calls it last.
        /// </summary>
        private void SetDefaultTexts()
        {
            buttonApply.Text = DefaultStrings.GetString(StringId.Apply);
            buttonCancel.Text = DefaultStrings.GetString(StringId.Cancel);

            pageStandardArea.Text = DefaultStrings.GetString(StringId.PageStandardArea);
            pageConfigurableArea.Text = DefaultStrings.GetString(StringId.PageConfigurableArea);
            pageStandardAreaStatus.Text = DefaultStrings.GetString(StringId.PageStandardAreaStatus);
            pageConfigurableAreaStatus.Text = DefaultStrings.GetString(StringId.PageConfigurableAreaStatus);
            pageSimulation.Text = DefaultStrings.GetString(StringId.PageSimulation);

            // All four headers get the same labels. The simulation header has its own setters and
            // is handled after the loop.
            for (int i = 0; i < _Headers.Length; i++)
            {
                Header header = _Headers[i];

                header.SetDiagnosticEventLabel(DefaultStrings.GetString(StringId.DiagnosticEvent));
                header.SetLabels(ParameterMeaning.Enable, DefaultStrings.GetString(StringId.AlarmCategory_Enable));
                header.SetLabels(ParameterMeaning.Broadcast, DefaultStrings.GetString(StringId.AlarmCategory_Broadcast));
                header.SetLabels(ParameterMeaning.Active, DefaultStrings.GetString(StringId.AlarmCategory_Active));
                header.SetLabels(ParameterMeaning.Priority, DefaultStrings.GetString(StringId.AlarmCategory_Priority));

                header.SetTooltips(toolTip1, ParameterMeaning.Enable, DefaultStrings.GetString(StringId.AlarmCategory_Enable_Tooltip));
                header.SetTooltips(toolTip1, ParameterMeaning.Broadcast, DefaultStrings.GetString(StringId.AlarmCategory_Broadcast_Tooltip));

                header.SetAlarmCategoryLabel(AlarmCategory.Failure, DefaultStrings.GetString(StringId.AlarmCategory_Failure));
                header.SetAlarmCategoryLabel(AlarmCategory.FunctionCheck, DefaultStrings.GetString(StringId.AlarmCategory_FunctionCheck));
                header.SetAlarmCategoryLabel(AlarmCategory.OOS, DefaultStrings.GetString(StringId.AlarmCategory_OutOfSpecification));
                header.SetAlarmCategoryLabel(AlarmCategory.Maintenance, DefaultStrings.GetString(StringId.AlarmCategory_MaintenanceRequired));
            }

            _HeaderSimulation.SetDiagnosticEventLabel(DefaultStrings.GetString(StringId.DiagnosticEvent));
            _HeaderSimulation.SetLabelSimulation(DefaultStrings.GetString(StringId.Simulation));
            _HeaderSimulation.SetLabelActive(DefaultStrings.GetString(StringId.SimulationActive));

            // Every priority box gets the same caption and tooltip, since one box per category
            // serves both configuration tabs.
            for (int i = 0; i < _PriorityBox.Length; i++)
            {
                _PriorityBox[i].Text = DefaultStrings.GetString(StringId.AlarmCategory_Priority);
                _PriorityBox[i].SetTooltips(toolTip1, DefaultStrings.GetString(StringId.AlarmCategory_Priority_Tooltip));
            }
        }

        /// <summary>
        /// Replaces one text by id. Most ids update the same element on every header or box, and
        /// ids without a case throw ArgumentException.
        /// </summary>
        private void SetLocalizedText(StringId id, string text)
        {
            switch (id)
            {
                case StringId.PageStandardArea:
                    tabControl.TabPages[0].Text = text;
                    break;
                case StringId.PageConfigurableArea:
                    tabControl.TabPages[1].Text = text;
                    break;
                case StringId.PageStandardAreaStatus:
                    tabControl.TabPages[2].Text = text;
                    break;
                case StringId.PageConfigurableAreaStatus:
                    tabControl.TabPages[3].Text = text;
                    break;
                case StringId.PageSimulation:
                    // Index 4 is the simulation page appended in the constructor, so this case
                    // relies on that append order.
                    tabControl.TabPages[4].Text = text;
                    break;

                // Unlike SetDefaultTexts, this id changes only the priority boxes' caption, not
                // the Priority label in the headers.
                case StringId.AlarmCategory_Priority:
                    for (int i = 0; i < this._PriorityBox.Length; i++)
                    {
                        this._PriorityBox[i].Text = text;
                    }
                    break;

                case StringId.AlarmCategory_Enable:
                    {
                        ParameterMeaning parameterMeaning = ParameterMeaning.Enable;
                        for (int i = 0; i < _Headers.Length; i++)
                        {
                            this._Headers[i].SetLabels(parameterMeaning, text);
                        }
                    }
                    break;
                case StringId.AlarmCategory_Broadcast:
                    {
                        ParameterMeaning parameterMeaning = ParameterMeaning.Broadcast;
                        for (int i = 0; i < _Headers.Length; i++)
                        {
                            this._Headers[i].SetLabels(parameterMeaning, text);
                        }
                    }
                    break;
                case StringId.AlarmCategory_Active:
                    {
                        ParameterMeaning parameterMeaning = ParameterMeaning.Active;
                        for (int i = 0; i < _Headers.Length; i++)
                        {
                            this._Headers[i].SetLabels(parameterMeaning, text);
                        }
                    }
                    break;

                case StringId.AlarmCategory_Priority_Tooltip:
                    for (int i = 0; i < this._PriorityBox.Length; i++)
                    {
                        this._PriorityBox[i].SetTooltips(toolTip1, text);
                    }
                    break;

                case StringId.AlarmCategory_Enable_Tooltip:
                    {
                        ParameterMeaning parameterMeaning = ParameterMeaning.Enable;
                        for (int i = 0; i < _Headers.Length; i++)
                        {
                            this._Headers[i].SetTooltips(toolTip1, parameterMeaning, text);
                        }
                    }
                    break;
                case StringId.AlarmCategory_Broadcast_Tooltip:
                    {
                        ParameterMeaning parameterMeaning = ParameterMeaning.Broadcast;
                        for (int i = 0; i < _Headers.Length; i++)
                        {
                            this._Headers[i].SetTooltips(toolTip1, parameterMeaning, text);
                        }
                    }
                    break;

                case StringId.DiagnosticEvent:
                    for (int i = 0; i < this._Headers.Length; i++)
                    {
                        this._Headers[i].SetDiagnosticEventLabel(text);
                    }

                    _HeaderSimulation.SetDiagnosticEventLabel(text);
                    break;

                case StringId.AlarmCategory_Failure:
                    {
                        AlarmCategory alarmCategory = AlarmCategory.Failure;
                        for (int i = 0; i < _Headers.Length; i++)
                        {
                            this._Headers[i].SetAlarmCategoryLabel(alarmCategory, text);
                        }
                    }
                    break;
                case StringId.AlarmCategory_FunctionCheck:
                    {
                        AlarmCategory alarmCategory = AlarmCategory.FunctionCheck;
                        for (int i = 0; i < _Headers.Length; i++)
                        {
                            this._Headers[i].SetAlarmCategoryLabel(alarmCategory, text);
                        }
                    }
                    break;
                case StringId.AlarmCategory_OutOfSpecification:
                    {
                        AlarmCategory alarmCategory = AlarmCategory.OOS;
                        for (int i = 0; i < _Headers.Length; i++)
                        {
                            this._Headers[i].SetAlarmCategoryLabel(alarmCategory, text);
                        }
                    }
                    break;
                case StringId.AlarmCategory_MaintenanceRequired:
                    {
                        AlarmCategory alarmCategory = AlarmCategory.Maintenance;
                        for (int i = 0; i < _Headers.Length; i++)
                        {
                            this._Headers[i].SetAlarmCategoryLabel(alarmCategory, text);
                        }
                    }
                    break;

                // Each DiagnosticEvent_Bit_N id sets the caption on slot N - 16 of the standard
                // configuration, standard status and simulation arrays. For example, Bit_20
                // updates slot 4 in all three.
                case StringId.DiagnosticEvent_Bit_16:
                    _StandardAreaRows[0].DiagnosticEventCaption = _StandardAreaStatusRows[0].DiagnosticEventCaption = _SimulationRows[0].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_17:
                    _StandardAreaRows[1].DiagnosticEventCaption = _StandardAreaStatusRows[1].DiagnosticEventCaption = _SimulationRows[1].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_18:
                    _StandardAreaRows[2].DiagnosticEventCaption = _StandardAreaStatusRows[2].DiagnosticEventCaption = _SimulationRows[2].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_19:
                    _StandardAreaRows[3].DiagnosticEventCaption = _StandardAreaStatusRows[3].DiagnosticEventCaption = _SimulationRows[3].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_20:
                    _StandardAreaRows[4].DiagnosticEventCaption = _StandardAreaStatusRows[4].DiagnosticEventCaption = _SimulationRows[4].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_21:
                    _StandardAreaRows[5].DiagnosticEventCaption = _StandardAreaStatusRows[5].DiagnosticEventCaption = _SimulationRows[5].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_22:
                    _StandardAreaRows[6].DiagnosticEventCaption = _StandardAreaStatusRows[6].DiagnosticEventCaption = _SimulationRows[6].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_23:
                    _StandardAreaRows[7].DiagnosticEventCaption = _StandardAreaStatusRows[7].DiagnosticEventCaption = _SimulationRows[7].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_24:
                    _StandardAreaRows[8].DiagnosticEventCaption = _StandardAreaStatusRows[8].DiagnosticEventCaption = _SimulationRows[8].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_25:
                    _StandardAreaRows[9].DiagnosticEventCaption = _StandardAreaStatusRows[9].DiagnosticEventCaption = _SimulationRows[9].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_26:
                    _StandardAreaRows[10].DiagnosticEventCaption = _StandardAreaStatusRows[10].DiagnosticEventCaption = _SimulationRows[10].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_27:
                    _StandardAreaRows[11].DiagnosticEventCaption = _StandardAreaStatusRows[11].DiagnosticEventCaption = _SimulationRows[11].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_28:
                    _StandardAreaRows[12].DiagnosticEventCaption = _StandardAreaStatusRows[12].DiagnosticEventCaption = _SimulationRows[12].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_29:
                    _StandardAreaRows[13].DiagnosticEventCaption = _StandardAreaStatusRows[13].DiagnosticEventCaption = _SimulationRows[13].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_30:
                    _StandardAreaRows[14].DiagnosticEventCaption = _StandardAreaStatusRows[14].DiagnosticEventCaption = _SimulationRows[14].DiagnosticEventCaption = text;
                    break;
                case StringId.DiagnosticEvent_Bit_31:
                    _StandardAreaRows[15].DiagnosticEventCaption = _StandardAreaStatusRows[15].DiagnosticEventCaption = _SimulationRows[15].DiagnosticEventCaption = text;
                    break;

                case StringId.Simulation:
                    _HeaderSimulation.SetLabelSimulation(text);
                    break;

                case StringId.SimulationActive:
                    _HeaderSimulation.SetLabelActive(text);
                    break;

                case StringId.Apply:
                    buttonApply.Text = text;
                    break;

                case StringId.Cancel:
                    buttonCancel.Text = text;
                    break;

                // Ids such as the Priority header label reach this case and throw, so callers must
                // pass only the ids handled above.
                default:
                    throw new ArgumentException(String.Format("Setting of label '{0}' not implemented", id));
            }
        }

         #endregion

        #region Lock Control
        /// <summary>
        /// Used to lock the controls when the user is not the database owner
        /// </summary>
        /// <param name="isLocked"></param>
        public void lockGui(bool isLocked)
        {
 
            // Locking disables all five pages, so their child rows and boxes stop taking input,
            // while the tab headers stay selectable.
            pageSimulation.Enabled = !isLocked;

            pageConfigurableArea.Enabled = !isLocked;
            pageConfigurableAreaStatus.Enabled = !isLocked;
            pageStandardArea.Enabled = !isLocked;
            pageStandardAreaStatus.Enabled = !isLocked;

            // Locking disables Apply and Cancel; unlocking gives them back the state the edits set.
            buttonApply.Enabled = !isLocked && _ButtonsEnabledByEdits;
            buttonCancel.Enabled = !isLocked && _ButtonsEnabledByEdits;
        }
        #endregion
    }
}
