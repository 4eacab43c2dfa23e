using System;
using System.Windows.Forms;
using ZenbeFen.SDKModule.FF912Control.GUI;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;
using ZenbeFen.SDKModule.FF912Control.Observation;

namespace ZenbeFen.SDKModule.FF912Control.GUIBO
{
    /// <summary>
    /// Simulation logic. Holds the rows of the simulation page (<see cref="GUI.SimulationRow"/>).
    /// Also holds the combo box and label that select the simulation mode.
    /// </summary>
    sealed internal class SimulationLogic : ILastValueSynchronizable
    {
        /// <summary>
        /// Value that stands for no selection
        /// </summary>
        private const byte C_UninitializedValue = 255;
        /// <summary>
        /// The count of bits
        /// </summary>
        private const int C_CountOfBits = 32;
        /// <summary>
        /// Number of simulation rows (bits on the setup tab)
        /// </summary>
        private const int C_CountOfBitsForSetupTab = 16;

        #region Event

        /// <summary>
        /// Occurs when on mode changed.
        /// </summary>
        public event EventHandler OnModeChanged;
        /// <summary>
        /// Occurs when on bits changed.
        /// </summary>
        public event EventHandler OnBitsChanged;

        #endregion

        #region internals check

        /// <summary>
        /// Checks the range.
        /// </summary>
        /// <param name="bitNumber">The bit number.</param>
        /// <exception cref="System.ArgumentException">Expected bitNumber in range[0,{0}] received {1}.ToFormat(CountOfBits,value)</exception>
        private static void CheckRange(int bitNumber)
        {
            // Bit numbers run from 0 to 31, the indexes of the 32-element arrays.
            if ((0 > bitNumber) || (bitNumber >= C_CountOfBits))
            {
                throw new ArgumentException(string.Format("Expected bitNumber in range[0,{0}] received {1}", C_CountOfBits - 1, bitNumber));
            }
        }

        /// <summary>
        /// Creates the exception.
        /// </summary>
        /// <param name="meaning">The meaning.</param>
        /// <returns></returns>
        private ArgumentException CreateException(SimulationMeaning meaning)
        {
            return new ArgumentException(string.Format("Unhandled case. Allowed only values SimulateValue or Value. Received value {0}", meaning), "maning");
        }
        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="SimulationLogic" /> class.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="comboBox">The combo box.</param>
        /// <param name="simulationRows">The simulation rows.</param>
        public SimulationLogic(Label label, ComboBox comboBox, PictureBox pictureBox, SimulationRow[] simulationRows)
        {
            // The caller owns these controls; this class only repositions them, fills them and
            // subscribes to their events.
            _Label = label;
            _ComboBox = comboBox;
            _PictureBox = pictureBox;
            _SimulationRows = simulationRows;
            _Initialized = false;
            _DisableEventProcessing = false;
            _EditedByUser = false;
            _LastValue = C_UninitializedValue;
            // The combo stays hidden until UpdateChoice supplies its items, so an empty selector
            // is never shown.
            _ComboBox.Hide();
            _ComboBox.Text = "";
            _ComboBox.Items.Clear();
            // Programmatic selections are made with _DisableEventProcessing set, so only user
            // picks reach this handler.
            _ComboBox.SelectedIndexChanged += _ComboBox_SelectedIndexChanged;

            _Label.AutoSize = true;
            // Only the first 16 rows are subscribed, so simulationRows must hold at least 16
            // entries or this loop throws.
            for (int i = 0; i < C_CountOfBitsForSetupTab; i++)
            {
                simulationRows[i].OnSimulationChanged += row_OnSimulationChanged;
            }
            // Bit states are kept for all 32 bits, though the rows expose 16 of them on each of
            // two origins.
            _SimulateValue = new bool[C_CountOfBits];
            _SimulateValueLast = new bool[C_CountOfBits];
            _Value = new bool[C_CountOfBits];
            for (int i = 0; i < C_CountOfBits; i++)
            {
                _SimulateValue[i] = _SimulateValueLast[i] = _Value[i] = false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="SimulationLogic"/> is initialized.
        /// </summary>
        /// <value>
        ///   <c>true</c> if initialized; otherwise, <c>false</c>.
        /// </value>
        public bool Initialized
        {
            get { return _Initialized; }
        }
        #endregion

        /// <summary>
        /// Sets the label.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetLabel(string value)
        {
            // Label and combo are centred as one group in the parent, with a 10-pixel gap between
            // them. Example: parent 400, label 80, combo 150 gives a label left of (400 - 240) / 2
            // = 80.
            _Label.Text = value + ":";
            int offset = 10;
            int top = _ComboBox.Height;
            int expectedLabelLeft = (_Label.Parent.Width - (_Label.Width + _ComboBox.Width + offset)) / 2;
            // Math.Max keeps a label that is wider than the parent from getting a negative left
            // edge.
            _Label.Location = new System.Drawing.Point(Math.Max(0, expectedLabelLeft), top + ((_ComboBox.Height - _Label.Height) / 2));
            _ComboBox.Location = new System.Drawing.Point(_Label.Left + _Label.Width + offset, top);
            // The picture box is a square as tall as the combo, placed half a gap to its right.
            _PictureBox.Bounds = new System.Drawing.Rectangle(_ComboBox.Left + _ComboBox.Width + offset / 2,
            top, _ComboBox.Height, _ComboBox.Height);
        }
        /// <summary>
        /// Updates the selected value of the choice.
        /// </summary>
        /// <param name="value">The value.</param>
        public void UpdateChoiceSelectedItem(byte value)
        {
            // Device updates are ignored while the user has unsaved edits, so incoming values
            // never overwrite them.
            if (_EditedByUser)
            {
                return;
            }
            _DisableEventProcessing = true;
            // If no item matches, _LastValue keeps the raw device value, so a later UpdateChoice
            // can still select it.
            _LastValue = value;
            var item = LookupItem(value);
            if (item != null)
            {
                _ComboBox.SelectedItem = item;
                _ComboBox.Text = item.Label;
                _LastValue = item.Value;
            }
            else
            {
                _ComboBox.Text = string.Empty;
            }
            // The picture box marks a pending user change; a value from the device clears that
            // mark.
            _PictureBox.Hide();
            _DisableEventProcessing = false;
        }
        /// <summary>
        /// Updates the elements of the combobox.
        /// </summary>
        /// <param name="choices">The choices.</param>
        public void UpdateChoice(SimulationChoiceItem[] choices)
        {
            // The item list is left unchanged during a user edit, so the pending selection
            // survives.
            if (_EditedByUser)
            {
                return;
            }
            _Initialized = true;
            _DisableEventProcessing = true;
            // The selection is read before Items.Clear, because clearing drops it.
            var currentSelectedItem = _ComboBox.SelectedItem as SimulationChoiceItem;
            SimulationChoiceItem selectedItem;
            _ComboBox.Items.Clear();
            _ComboBox.Items.AddRange(choices);
            if (currentSelectedItem != null)
            {
                // An item is matched by its Value rather than by reference, because the new
                // choices are new objects.
                selectedItem = LookupItem(currentSelectedItem.Value);
                if (selectedItem != null)
                {
                    _ComboBox.SelectedItem = selectedItem;
                    _ComboBox.Text = selectedItem.Label;
                    _LastValue = selectedItem.Value;
                }
                else
                {
                    _ComboBox.SelectedItem = null;
                    _ComboBox.Text = string.Empty;
                    _LastValue = C_UninitializedValue;
                }
            }
            else
            {
                // With nothing selected, the value stored by an earlier UpdateChoiceSelectedItem
                // is tried next, then the first item.
                selectedItem = LookupItem(_LastValue);
                if (selectedItem != null)
                {
                    _ComboBox.SelectedItem = selectedItem;
                    _ComboBox.Text = selectedItem.Label;
                    _LastValue = selectedItem.Value;
                }
                else if (_ComboBox.Items.Count != 0)
                {
                    selectedItem = _ComboBox.Items[0] as SimulationChoiceItem;
                    _ComboBox.SelectedItem = selectedItem;
                    _ComboBox.Text = selectedItem.Label;
                    _LastValue = selectedItem.Value;
                }
                else
                {
                    _ComboBox.SelectedItem = null;
                    _ComboBox.Text = string.Empty;
                    _LastValue = C_UninitializedValue;
                }
            }
            _ComboBox.Show();
            _DisableEventProcessing = false;
        }

        /// <summary>
        /// Updates the handling.
        /// </summary>
        public void UpdateChoiceHandling(bool isEnable)
        {
            _ComboBox.Enabled = isEnable;
        }

        /// <summary>
        /// Updates the rows of simulation.
        /// </summary>
        /// <param name="meaning">The meaning.</param>
        /// <param name="value">The value.</param>
        public void UpdateCheckBoxes(SimulationMeaning meaning, uint value)
        {
            if (_EditedByUser)
            {
                return;
            }
            // Bit 0 has no visible cell, but it is kept too, so CurrentBitsValue writes it back.
            for (int i = GUIController.s_NumberOfBitsInBitEnum - 1; i >= 0; i--)
            {
                // A bit counts as set only when its single-bit mask is fully present in value.
                bool bitEnabled = (value & Constants.Uint32ValuesForSingleBits[i]) == Constants.Uint32ValuesForSingleBits[i];
                int cellNumber;
                switch (meaning)
                {
                    // SimulateValue updates both the current and the last-saved copy, so a device
                    // value never counts as a pending change.
                    case SimulationMeaning.SimulateValue:
                        _SimulateValue[i] = _SimulateValueLast[i] = bitEnabled;
                        cellNumber = (int)SimulationRow.ConfiguratorCellMeaning.SimulateValue;
                        break;
                    case SimulationMeaning.Value:
                        _Value[i] = bitEnabled;
                        cellNumber = (int)SimulationRow.ConfiguratorCellMeaning.Value;
                        break;
                    default:
                        throw CreateException(meaning);
                }
                // Bits 0 to 15 go to the configurable half of the rows; bits 16 and up go to the
                // standard half of the same rows. Example: bit 20 goes to row 4, Origin.Standard.
                if (i < C_CountOfBitsForSetupTab)
                {
                    var simulationRow = _SimulationRows[i];
                    simulationRow[Origin.Configurable].SetCellValue(cellNumber, bitEnabled);
                }
                else
                {
                    // This assumes s_NumberOfBitsInBitEnum is at most 32, so the row index stays
                    // below 16.
                    var simulationRow = _SimulationRows[i - C_CountOfBitsForSetupTab];
                    simulationRow[Origin.Standard].SetCellValue(cellNumber, bitEnabled);
                }
            }
        }
        #region event processing

        /// <summary>
        /// Handles the SelectedIndexChanged event of the _ComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void _ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_DisableEventProcessing)
            {
                return;
            }
            // Any user pick marks the logic as edited, which blocks device updates until
            // Synchronize runs.
            _EditedByUser = true;
            _PictureBox.Show();
            if (OnModeChanged != null)
            {
                OnModeChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Handles the OnSimulationChanged event of the row control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="bitNumber">The bit number.</param>
        /// <param name="isChecked">if set to <c>true</c> [is checked].</param>
        void row_OnSimulationChanged(SimulationRow sender, int bitNumber, bool isChecked)
        {
            CheckRange(bitNumber);
            _EditedByUser = true;
            _SimulateValue[bitNumber] = isChecked;

            if (OnBitsChanged != null)
            {
                OnBitsChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// Gets the current mode value.
        /// </summary>
        /// <value>
        /// The current mode value.
        /// </value>
        public byte CurrentModeValue
        {
            get
            {
                // 255 is returned when nothing is selected; callers must treat it as "no mode".
                byte result = C_UninitializedValue;
                var item = _ComboBox.SelectedItem as SimulationChoiceItem;
                if (item != null)
                {
                    result = item.Value;
                }
                return result;
            }
        }
        /// <summary>
        /// Gets the current bits value.
        /// </summary>
        /// <returns></returns>
        public uint CurrentBitsValue()
        {
            uint result = 0;
            for (int i = 0; i < C_CountOfBits; i++)
            {
                if (_SimulateValue[i])
                {
                    // Each bit is added at most once, so the sum is the same as a bitwise OR of
                    // the set bits.
                    result += Constants.Uint32ValuesForSingleBits[i];
                }
            }
            return result;
        }
        #region interfaces impl

        /// <summary>
        /// true rolls the edits back to the last values; false accepts the current values as the
        /// new baseline. Either way, user editing ends.
        /// </summary>
        void ILastValueSynchronizable.Synchronize(bool restoreLastValues)
        {
            _EditedByUser = false;
            _PictureBox.Hide();
            if (restoreLastValues)
            {
                for (int i = 0; i < C_CountOfBits; i++)
                {
                    _SimulateValue[i] = _SimulateValueLast[i];
                }
                _DisableEventProcessing = true;
                // _LastValue holds an item Value, so the item with that Value is selected again.
                _ComboBox.SelectedItem = LookupItem(_LastValue);
                _DisableEventProcessing = false;
            }
            else
            {
                for (int i = 0; i < C_CountOfBits; i++)
                {
                    _SimulateValueLast[i] = _SimulateValue[i];
                }
                // With nothing selected this stores the uninitialized value.
                _LastValue = CurrentModeValue;
            }
            // Every row must implement ILastValueSynchronizable; otherwise the as-cast yields null
            // and IsDirty throws.
            for (int i = 0; i < _SimulationRows.Length; i++)
            {
                var iLast = _SimulationRows[i] as ILastValueSynchronizable;
                if (iLast.IsDirty)
                {
                    iLast.Synchronize(restoreLastValues);
                }
            }
        }

        bool ILastValueSynchronizable.IsDirty
        {
            get
            {
                // Mode dirtiness compares the stored item Value with the selected item's Value.
                return _LastValue != CurrentModeValue;
            }
        }
        #endregion
        /// <summary>
        /// Determines whether this instance is bits dirty.
        /// </summary>
        public bool IsBitsDirty()
        {
            bool result = false;
            for (int i = 0; i < _SimulationRows.Length; i++)
            {
                // The loop stops at the first dirty row; with no rows the result is false.
                result = (_SimulationRows[i] as ILastValueSynchronizable).IsDirty;
                if (result)
                {
                    break;
                }
            }
            return result;
        }

        private SimulationChoiceItem LookupItem(byte value)
        {
            SimulationChoiceItem result = null;
            // The first item with a matching Value wins; entries that are not SimulationChoiceItem
            // are skipped.
            foreach (var item in _ComboBox.Items)
            {
                var si = item as SimulationChoiceItem;
                if (si != null)
                {
                    if (si.Value == value)
                    {
                        result = si;
                        break;
                    }
                }
            }
            return result;
        }

        //fields
        #region fields
        /// <summary>
        /// The label
        /// </summary>
        private readonly Label _Label;
        /// <summary>
        /// The combo box
        /// </summary>
        private readonly ComboBox _ComboBox;
        /// <summary>
        /// The picture box
        /// </summary>
        private readonly PictureBox _PictureBox;
        /// <summary>
        /// The simulation rows
        /// </summary>
        private readonly SimulationRow[] _SimulationRows;
        /// <summary>
        /// The simulate value
        /// </summary>
        private readonly bool[] _SimulateValue;
        /// <summary>
        /// The simulate value last
        /// </summary>
        private readonly bool[] _SimulateValueLast;
        /// <summary>
        /// The value
        /// </summary>
        private readonly bool[] _Value;
        /// <summary>
        /// The last value
        /// </summary>
        private byte _LastValue;
        /// <summary>
        /// Disable event processing
        /// </summary>
        private bool _DisableEventProcessing;
        /// <summary>
        /// The initialized
        /// </summary>
        private bool _Initialized;
        /// <summary>
        /// Whether the user made a change
        /// </summary>
        private bool _EditedByUser;
        #endregion
    }
}
