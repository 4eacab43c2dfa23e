namespace ZenbeFen.SDKModule.FF912Control.GUI
{
    using ZenbeFen.SDKModule.FF912Control;
    using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// One row for one bit number: a cell per alarm category, the bit's diagnostic event as a combo
    /// box or a label, and an icon shown once anything is edited. As ILastValueSynchronizable it
    /// keeps the last values apart from the edits until Synchronize accepts or restores them.
    /// </summary>
    internal sealed class SingleRow : UserControl, ILastValueSynchronizable
    {
        public readonly byte BitNumber;
        private Panel panelLeft;
        private readonly ZenbeFen.SDKModule.FF912Control.ModuleTypes.Behavior _Behavior;
        private readonly EventHandler _OnIndexChangedEvent;
        private readonly SingleCell.OnChangedDelegate _EhOnCellChanged;
        private readonly SingleCell[] _Cells;
        private readonly Panel _PanelDirty;
        private readonly PictureBox _PbAnyModifications;
        private readonly Hashtable _MapEventNumberToEvent;
        private Label labelDiagnosticEvent;
        private Label labelBitNumber;
        private ComboBox _DiagnosticEvents;
        private const int labelMaxLength = 30;
        private OnDiagnosticAssignmentChangedDelegate _DiagnosticAssignmentChanged;
        private OnAssignmentToCategoryChangedDelegate _AssignmentToCategoryChanged;
        /// <summary>
        /// Starts at 0x7fffffff until SetDiagnosticEvent or a list update sets it.
        /// LookupLastDiagnosticEventText finds an event for it only if a listed event has that
        /// number.
        /// </summary>
        private uint _LastDiagnosticEventIndex;
        /// <summary>
        /// While true, selection changes come from SetDiagnosticEvent or a list update. They are
        /// stored as last values instead of being reported as edits.
        /// </summary>
        private bool _UpdatingFromDevice;
        /// <summary>
        /// The first list has no earlier selection to keep, so it selects its first entry.
        /// </summary>
        private bool _FirstUpdateReceivedForList;
        /// <summary>
        /// _LastDiagnosticEvent is the last device or accepted event, and _CurrentDiagnosticEvent
        /// is the one chosen in the row. The event is dirty while they are different objects.
        /// </summary>
        private ZenbeFen.SDKModule.FF912Control.ModuleTypes.DiagnosticEvent _LastDiagnosticEvent;
        private ZenbeFen.SDKModule.FF912Control.ModuleTypes.DiagnosticEvent _CurrentDiagnosticEvent;

        /// <summary>
        /// Synchronized locks this instance while adding or removing, so concurrent subscriptions
        /// cannot lose a handler.
        /// </summary>
        public event OnDiagnosticAssignmentChangedDelegate OnDiagnosticAssignmentChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._DiagnosticAssignmentChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._DiagnosticAssignmentChanged -= value;
            }
        }

        public event OnAssignmentToCategoryChangedDelegate OnAssignmentToCategoryChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._AssignmentToCategoryChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._AssignmentToCategoryChanged -= value;
            }
        }

        public ModuleTypes.DiagnosticEvent CurrentDiagnosticEvent
        {
            get
            {
                return this._CurrentDiagnosticEvent;
            }
        }

        public ZenbeFen.SDKModule.FF912Control.ModuleTypes.Behavior Behavior
        {
            get
            {
                return this._Behavior;
            }
        }

        /// <summary>
        /// Configuration rows of Configurable origin get a selectable combo box wired to the change
        /// handler. Other rows get no handler, since += with null adds nothing, and Status rows
        /// show the label instead. Only this constructor creates the event map, so
        /// ReplaceDiagnosticEventList and SetDiagnosticEvent need a row built here.
        /// </summary>
        public SingleRow(ZenbeFen.SDKModule.FF912Control.ModuleTypes.Origin origin, ZenbeFen.SDKModule.FF912Control.ModuleTypes.Behavior behavior, int bitNumber) : this(behavior)
        {
            // Convert.ToByte throws OverflowException for values outside 0 to 255.
            this.BitNumber = Convert.ToByte(bitNumber);
            this._MapEventNumberToEvent = new Hashtable();
            this._OnIndexChangedEvent = null;
            switch (this._Behavior)
            {
                case ModuleTypes.Behavior.Configuration:
                {
                    this.labelDiagnosticEvent.Visible = false;
                    if (origin != ModuleTypes.Origin.Standard)
                    {
                        if (origin == ModuleTypes.Origin.Configurable)
                        {
                            this.labelDiagnosticEvent.Visible = false;
                            this._OnIndexChangedEvent = new EventHandler(this._DiagnosticEvents_SelectedIndexChanged);
                            this._DiagnosticEvents.Location = new Point(Constants.WidthOfBitNumberWithSeparator, 0);
                            this._DiagnosticEvents.Height = Constants.CellSize.Height;
                            this._DiagnosticEvents.Width = this.panelLeft.Width - Constants.WidthOfBitNumberWithSeparator;
                            // For example, a 120-pixel box opens a 360-pixel list.
                            this._DiagnosticEvents.DropDownWidth = this._DiagnosticEvents.Width * 3;
                        }
                    }
                    break;
                }

                case ModuleTypes.Behavior.Status:
                    this.labelDiagnosticEvent.Visible = true;
                    this._DiagnosticEvents.Visible = false;
                    break;

                default:
                    break;
            }
            this._DiagnosticEvents.SelectedIndexChanged += this._OnIndexChangedEvent;
            this.labelBitNumber.Text = this.BitNumber.ToString();
            // The array must exist before CreateCells, which fills one cell per category.
            this._Cells = new SingleCell[Constants.AlarmCategoriesCount];
            this.CreateCells();
            // At the back of the z-order, the dirty panel is docked before panelLeft and so keeps
            // the right edge.
            this._PanelDirty.SendToBack();
        }

        /// <summary>
        /// Builds a row for a standard alarm bit. Its text is the localized standard text for the
        /// bit number, cut by Truncate to labelMaxLength. This constructor creates no event map.
        /// </summary>
        public SingleRow(ZenbeFen.SDKModule.FF912Control.ModuleTypes.Behavior behavior, int bitNumber) : this(behavior)
        {
            this.BitNumber = Convert.ToByte(bitNumber);
            base.SuspendLayout();
            this._DiagnosticEvents.Visible = false;
            this.labelBitNumber.Text = this.BitNumber.ToString();
            this.labelDiagnosticEvent.Visible = true;
            string standardAlarmText = Observation.LocalizableString.GetStandardAlarmText(this.BitNumber);
            this.labelDiagnosticEvent.Text = Observation.LocalizableString.Truncate(standardAlarmText, labelMaxLength);
            this._Cells = new SingleCell[Constants.AlarmCategoriesCount];
            this.CreateCells();
            // The combo is hidden here; it is enabled only for Configuration rows.
            this._DiagnosticEvents.Enabled = behavior == ModuleTypes.Behavior.Configuration;
            this._PanelDirty.SendToBack();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Shared setup. The public constructors chain here first because they use the controls it
        /// creates.
        /// </summary>
        private SingleRow(ZenbeFen.SDKModule.FF912Control.ModuleTypes.Behavior behavior)
        {
            this._Behavior = behavior;
            this._UpdatingFromDevice = false;
            this._LastDiagnosticEventIndex = 0x7fffffff;
            this._FirstUpdateReceivedForList = false;
            this.InitializeComponent();
            // Width must be set before CreateCells, which places the cells from the right edge.
            base.Width = Constants.PageSize.Width;
            base.Height = Constants.CellSize.Height;
            this.panelLeft.Width = Constants.ColumnDiagnosticEventWidth;
            this._PanelDirty = new Panel();
            this._PanelDirty.Parent = this;
            this._PanelDirty.Dock = DockStyle.Right;
            this._PanelDirty.Size = new Size(Constants.DirtyColumnWidth, Constants.CellSize.Height);
            this._PanelDirty.BringToFront();
            this._PanelDirty.Visible = true;
            this._PbAnyModifications = new PictureBox();
            this._PbAnyModifications.Dock = DockStyle.Fill;
            this._PbAnyModifications.Location = new Point(0x2c0, 0);
            this._PbAnyModifications.Size = new Size(Constants.DirtyColumnWidth, Constants.CellSize.Height);
            this._PbAnyModifications.SizeMode = PictureBoxSizeMode.CenterImage;
            this._PbAnyModifications.Parent = this._PanelDirty;
            this._PbAnyModifications.Image = Constants.DirtyIcon;
            // Hidden until the first edit; Synchronize hides it again.
            this._PbAnyModifications.Hide();
            this._PbAnyModifications.SendToBack();
            this._EhOnCellChanged = new SingleCell.OnChangedDelegate(this.cell_OnBitAssignmentChanged);
            this.labelDiagnosticEvent.Parent = this.panelLeft;
            this.labelDiagnosticEvent.Location = new Point(Constants.WidthOfBitNumberWithSeparator, 0);
            this.labelDiagnosticEvent.Height = Constants.CellSize.Height;
            this.labelDiagnosticEvent.Width = this.panelLeft.Width - Constants.WidthOfBitNumberWithSeparator;
            this.labelBitNumber.Location = new Point(0, 0);
            this.labelBitNumber.Size = new Size(Constants.WidthOfBitNumber, Constants.CellSize.Height);
        }

        private void InitializeComponent()
        {
            this.panelLeft = new Panel();
            this._DiagnosticEvents = new ComboBox();
            this.labelDiagnosticEvent = new Label();
            this.labelBitNumber = new Label();
            this.panelLeft.SuspendLayout();
            base.SuspendLayout();
            this.panelLeft.Controls.Add(this._DiagnosticEvents);
            this.panelLeft.Controls.Add(this.labelDiagnosticEvent);
            this.panelLeft.Controls.Add(this.labelBitNumber);
            this.panelLeft.Dock = DockStyle.Left;
            this.panelLeft.Location = new Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new Size(350, 0x30);
            this.panelLeft.TabIndex = 0x10;
            this._DiagnosticEvents.DropDownStyle = ComboBoxStyle.DropDownList;
            this._DiagnosticEvents.Location = new Point(0xe8, 0);
            this._DiagnosticEvents.MaxDropDownItems = 20;
            this._DiagnosticEvents.Name = "_DiagnosticEvents";
            this._DiagnosticEvents.Size = new Size(0x70, 0x15);
            this._DiagnosticEvents.TabIndex = 0;
            this.labelDiagnosticEvent.Location = new Point(0x38, 8);
            this.labelDiagnosticEvent.Name = "labelDiagnosticEvent";
            this.labelDiagnosticEvent.Size = new Size(0x8f, 0x1f);
            this.labelDiagnosticEvent.TabIndex = 4;
            this.labelDiagnosticEvent.Text = "Diagnostic event text";
            this.labelDiagnosticEvent.TextAlign = ContentAlignment.MiddleLeft;
            this.labelBitNumber.Location = new Point(8, 8);
            this.labelBitNumber.Name = "labelBitNumber";
            this.labelBitNumber.Size = new Size(0x1a, 0x18);
            this.labelBitNumber.TabIndex = 3;
            this.labelBitNumber.Text = "15";
            this.labelBitNumber.TextAlign = ContentAlignment.MiddleRight;
            base.Controls.Add(this.panelLeft);
            base.Name = "SingleRow";
            base.Size = new Size(0x2e0, 0x30);
            this.panelLeft.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void CreateCells()
        {
            for (int i = 0; i < this._Cells.Length; i++)
            {
                // The cell index equals the category's value. IsDirty, GetCellByCategory and
                // SetCellValues rely on that.
                ZenbeFen.SDKModule.FF912Control.ModuleTypes.AlarmCategory alarmCategory = (ZenbeFen.SDKModule.FF912Control.ModuleTypes.AlarmCategory) i;
                SingleCell cell = new SingleCell(this._Behavior, alarmCategory, this.BitNumber);
                cell.BackColor = Constants.Colors.FromAlarmCategory(alarmCategory);
                cell.Parent = this;
                base.Controls.Add(cell);
                // Point(int) takes x from the low 16 bits and y from the high 16, so y stays 0
                // only while this sum lies between 0 and 32767. Cells line up from the right
                // against the dirty column. For example, with a width of 736, 48-pixel cells, 4
                // categories and a 24-pixel dirty column, cell 0 sits at 736 - 192 - 24 = 520 and
                // cell 3 at 664.
                cell.Location = new Point((base.Width - (Constants.CellSize.Width * (Constants.AlarmCategoriesCount - i))) - Constants.DirtyColumnWidth);
                cell.Visible = true;
                cell.OnCheckedChanged += this._EhOnCellChanged;
                this._Cells[i] = cell;
            }
        }

        /// <summary>
        /// A selection made while _UpdatingFromDevice becomes both the last and the current event,
        /// so it never counts as an edit. A null item leaves _LastDiagnosticEventIndex unchanged.
        /// </summary>
        private void _DiagnosticEvents_SelectedIndexChanged(object sender, EventArgs e)
        {
            ModuleTypes.DiagnosticEvent diagnosticEvent = this._DiagnosticEvents.SelectedItem as ModuleTypes.DiagnosticEvent;
            if (this._UpdatingFromDevice)
            {
                this._CurrentDiagnosticEvent = this._LastDiagnosticEvent = diagnosticEvent;
                if (diagnosticEvent != null)
                {
                    this._LastDiagnosticEventIndex = diagnosticEvent.EventNumber;
                }
            }
            else
            {
                // Items are compared by reference, so picking the already current event raises
                // nothing. Once shown, the icon stays even if the user goes back to the last
                // event; only Synchronize hides it.
                if (this._CurrentDiagnosticEvent != diagnosticEvent)
                {
                    this._CurrentDiagnosticEvent = diagnosticEvent;
                    if (this._DiagnosticAssignmentChanged != null)
                    {
                        this._DiagnosticAssignmentChanged(this, diagnosticEvent);
                    }
                    this._PbAnyModifications.Show();
                }
            }
        }

        private void cell_OnBitAssignmentChanged(SingleCell cell, ZenbeFen.SDKModule.FF912Control.ModuleTypes.AlarmCategory alarmCategory, ZenbeFen.SDKModule.FF912Control.ModuleTypes.ParameterMeaning parameterMeaning, bool isChecked)
        {
            // Shown for every cell change, even one that undoes an earlier change.
            this._PbAnyModifications.Show();
            if (this._AssignmentToCategoryChanged != null)
            {
                this._AssignmentToCategoryChanged(this, alarmCategory, parameterMeaning, isChecked);
            }
        }

        public bool IsDirtyDiagnosticEvent()
        {
            return (this._LastDiagnosticEvent != this.CurrentDiagnosticEvent);
        }

        public bool IsDirty(ZenbeFen.SDKModule.FF912Control.ModuleTypes.AlarmCategory category, ZenbeFen.SDKModule.FF912Control.ModuleTypes.ParameterMeaning parameterMeaning)
        {
            // A category outside the cell range throws IndexOutOfRangeException.
            return this._Cells[(int) category].IsDirty(parameterMeaning);
        }

        bool ILastValueSynchronizable.IsDirty
        {
            get
            {
                // The row is dirty if any cell is. The event is checked only when no cell is
                // dirty.
                bool isDirty = false;
                for (int i = 0; i < this._Cells.Length; i++)
                {
                    isDirty = this._Cells[i].IsAnyDirty;
                    if (isDirty)
                    {
                        break;
                    }
                }
                if (!isDirty)
                {
                    isDirty = this.IsDirtyDiagnosticEvent();
                }
                return isDirty;
            }
        }

        void ILastValueSynchronizable.Synchronize(bool restoreLastValues)
        {
            for (int i = 0; i < this._Cells.Length; i++)
            {
                ((ILastValueSynchronizable) this._Cells[i]).Synchronize(restoreLastValues);
            }
            // The icon is hidden in both cases because the row now holds its last values.
            this._PbAnyModifications.Hide();
            if (restoreLastValues)
            {
                // Current is set before SelectedItem. The change handler this assignment may raise
                // then sees no difference, so it neither raises OnDiagnosticAssignmentChanged nor
                // shows the icon.
                this._CurrentDiagnosticEvent = this._LastDiagnosticEvent;
                this._DiagnosticEvents.SelectedItem = this._CurrentDiagnosticEvent;
            }
            else
            {
                // The combo's selection becomes the last value, so the edit is kept.
                this._LastDiagnosticEvent = this._CurrentDiagnosticEvent = this._DiagnosticEvents.SelectedItem as ModuleTypes.DiagnosticEvent;
            }
        }

        public void ReplaceDiagnosticEventList(ModuleTypes.DiagnosticEvent[] diagnosticEvents, ToolTip toolTip)
        {
            // The flag is set before Items.Clear because clearing and reselecting raise
            // SelectedIndexChanged. While it is set, the handler stores each selection as the last
            // value and reports no edit.
            this._UpdatingFromDevice = true;
            ModuleTypes.DiagnosticEvent selectedItem = this._DiagnosticEvents.SelectedItem as ModuleTypes.DiagnosticEvent;
            // The earlier choice is looked up again in the new list by its event number. With
            // nothing selected, uint.MaxValue is looked up, which is found only if an event has
            // that number.
            uint selectedEventNumber = uint.MaxValue;
            if (selectedItem != null)
            {
                selectedEventNumber = selectedItem.EventNumber;
            }
            this._DiagnosticEvents.Items.Clear();
            this._DiagnosticEvents.Items.AddRange(diagnosticEvents);
            this._MapEventNumberToEvent.Clear();
            for (int i = 0; i < diagnosticEvents.Length; i++)
            {
                // Keys are event numbers as strings. A repeated number makes Hashtable.Add throw
                // ArgumentException after the items have already been replaced.
                this._MapEventNumberToEvent.Add(diagnosticEvents[i].EventNumber.ToString(), diagnosticEvents[i]);
            }
            ModuleTypes.DiagnosticEvent eventToSelect = null;
            bool hasEventToSelect = false;
            if (!this._FirstUpdateReceivedForList)
            {
                this._FirstUpdateReceivedForList = true;
                if (diagnosticEvents.Length != 0)
                {
                    eventToSelect = diagnosticEvents[0];
                }
                hasEventToSelect = eventToSelect != null;
            }
            else
            {
                hasEventToSelect = this._MapEventNumberToEvent.ContainsKey(selectedEventNumber.ToString());
                // The Hashtable indexer gives null for a missing key rather than throwing.
                eventToSelect = this._MapEventNumberToEvent[selectedEventNumber.ToString()] as ModuleTypes.DiagnosticEvent;
            }
            // Items.Clear left nothing selected. So when the earlier event is not in the new list,
            // the first entry is taken, unless the list is empty.
            if ((!hasEventToSelect && (this._DiagnosticEvents.SelectedItem == null)) && (diagnosticEvents.Length != 0))
            {
                eventToSelect = diagnosticEvents[0];
                hasEventToSelect = true;
            }
            string text;
            if (hasEventToSelect)
            {
                text = eventToSelect.Text;
                // Last, current and the combo selection are set together, so the new selection is
                // not dirty.
                this._DiagnosticEvents.SelectedItem = this._CurrentDiagnosticEvent = this._LastDiagnosticEvent = eventToSelect;
                this._LastDiagnosticEventIndex = eventToSelect.EventNumber;
            }
            else
            {
                text = string.Empty;
                this._DiagnosticEvents.SelectedItem = this._CurrentDiagnosticEvent = this._LastDiagnosticEvent = null;
            }
            this.SetDiagnosticEventText(text, toolTip);
            this._UpdatingFromDevice = false;
        }

        /// <summary>
        /// Gives an empty string until the first list has arrived, and for a number the list does
        /// not hold.
        /// </summary>
        public string LookupLastDiagnosticEventText()
        {
            ModuleTypes.DiagnosticEvent lastEvent = null;
            if (this._FirstUpdateReceivedForList)
            {
                string key = this._LastDiagnosticEventIndex.ToString();
                if (this._MapEventNumberToEvent.ContainsKey(key))
                {
                    lastEvent = this._MapEventNumberToEvent[key] as ModuleTypes.DiagnosticEvent;
                }
            }
            return ((lastEvent != null) ? lastEvent.Text : string.Empty);
        }

        /// <summary>
        /// The number is kept even when it is unknown or the row is a Status row, so
        /// LookupLastDiagnosticEventText finds it once a list holds it. Last and current follow
        /// only through the change handler, which only Configurable rows subscribe. Selecting the
        /// item that is already selected raises no change.
        /// </summary>
        public void SetDiagnosticEvent(uint indexOfDiagnosticEvent)
        {
            this._UpdatingFromDevice = true;
            this._LastDiagnosticEventIndex = indexOfDiagnosticEvent;
            string key = indexOfDiagnosticEvent.ToString();
            bool isKnownEvent = this._MapEventNumberToEvent.ContainsKey(key);
            if (this._Behavior == ModuleTypes.Behavior.Configuration)
            {
                if (isKnownEvent)
                {
                    this._DiagnosticEvents.SelectedItem = this._MapEventNumberToEvent[key] as ModuleTypes.DiagnosticEvent;
                }
                else
                {
                    // An unknown number clears the selection and shows the text of
                    // DiagnosticEvent.Empty.
                    this._DiagnosticEvents.SelectedItem = null;
                    this._DiagnosticEvents.Text = ModuleTypes.DiagnosticEvent.Empty.Text;
                }
            }
            this._UpdatingFromDevice = false;
        }

        public void SetCellValues(int cellIndex, int checkBoxIndex, bool newValue)
        {
            // cellIndex is the category's value. checkBoxIndex is passed to the cell unchecked.
            this._Cells[cellIndex].SetCellValue(checkBoxIndex, newValue);
        }

        public SingleCell GetCellByCategory(ZenbeFen.SDKModule.FF912Control.ModuleTypes.AlarmCategory alarmCategory)
        {
            return this._Cells[(int) alarmCategory];
        }

        public string DiagnosticEventCaption
        {
            set
            {
                // Sets the label only, leaving the tooltips unchanged.
                this.labelDiagnosticEvent.Text = Observation.LocalizableString.Truncate(value, labelMaxLength);
            }
        }

        /// <summary>
        /// toolTip must not be null. The tooltips carry the full text that the label may cut short.
        /// </summary>
        public void SetDiagnosticEventText(string text, ToolTip toolTip)
        {
            this.labelDiagnosticEvent.Text = Observation.LocalizableString.Truncate(text, labelMaxLength);
            toolTip.SetToolTip(this._DiagnosticEvents, text);
            toolTip.SetToolTip(this.labelBitNumber, text);
            toolTip.SetToolTip(this.labelDiagnosticEvent, text);
        }

        public delegate void OnAssignmentToCategoryChangedDelegate(SingleRow sender, ZenbeFen.SDKModule.FF912Control.ModuleTypes.AlarmCategory alarmCategory, ZenbeFen.SDKModule.FF912Control.ModuleTypes.ParameterMeaning parameterMeaning, bool isChecked);

        public delegate void OnDiagnosticAssignmentChangedDelegate(SingleRow sender, ZenbeFen.SDKModule.FF912Control.ModuleTypes.DiagnosticEvent diagnosticEvent);
    }
}
