/*
 * Shows one alarm category's priority as a label, a 0 to 15 spin box and a dirty marker, and
 * tracks whether the user has changed it since the last value from the device. Device values come
 * in through SetValue, which stores them in _LastValueFromDevice while _UpdatingFromDevice mutes
 * the change handler, so no event fires and the marker stays clear. A user edit runs the change
 * handler, which rejects out-of-range input, raises PriorityChanged and sets the dirty icon.
 * IsDirty reads that icon, and Synchronize or ResetValue clear it, optionally restoring the stored
 * device value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenbeFen.SDKModule.FF912Control.Observation;
using ZenbeFen.SDKModule.FF912Control.ModuleTypes;

namespace ZenbeFen.SDKModule.FF912Control.GUI
{
    internal sealed class PriorityBox: UserControl, ILastValueSynchronizable
    {
        /// <summary>
        /// Label text is cut to this many characters; the full caption is kept in the label's Tag.
        /// </summary>
        private const int labelMaxLength = 8;
        /// <summary>
        /// Raised for user changes only, not for values written by SetValue, ResetValue or
        /// Synchronize; handlers receive the category and the spin box itself.
        /// </summary>
        public event PriorityChangedDelegate PriorityChanged;
        public delegate void PriorityChangedDelegate(AlarmCategory alarmcategory, NumericUpDown numericUpDown);

        private readonly NumericUpDown _NumericUpDown;
        private readonly AlarmCategory _AlarmCategory;
        private readonly PictureBox _PbAnyModifications;
        /// <summary>
        /// True only while code writes the spin box, so numUpDownPrior_ValueChanged returns at once
        /// instead of raising the event and marking the value dirty.
        /// </summary>
        private bool _UpdatingFromDevice;
        private Label labelPriority;
        /// <summary>
        /// Value held before the latest key press; checkPriorityValue falls back to it when the
        /// value is out of range.
        /// </summary>
        private decimal _TemporaryValue;
        /// <summary>
        /// Baseline written by SetValue and restored by ResetValue and by Synchronize(true).
        /// </summary>
        private decimal _LastValueFromDevice;

        public PriorityBox(AlarmCategory alarmCategory)
        {
            _AlarmCategory = alarmCategory;
            InitializeComponent();

            this.SuspendLayout();
            // 
            // labelPriority
            // 
            this.labelPriority = new Label();
            this.labelPriority.Dock = DockStyle.Left;
            this.labelPriority.Width = 54;
            this.labelPriority.TabIndex = 14;
            this.labelPriority.Text = "Priority";
            this.labelPriority.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPriority.Parent = this;

            // 
            // numUpDownPrior
            // 
            _NumericUpDown = new NumericUpDown();
            _NumericUpDown.Minimum = 0;
            _NumericUpDown.Maximum = 15;
            _NumericUpDown.Size = new Size(32, 16);
            _NumericUpDown.KeyPress += numUpDownPrior_KeyPress;
            _NumericUpDown.KeyUp += numUpDownPrior_KeyUp;
            _NumericUpDown.ValueChanged += numUpDownPrior_ValueChanged;
            _NumericUpDown.Leave += numUpDownPrior_Leave;
            _NumericUpDown.Parent = this;
            // Carries the category, so a PriorityChanged handler can also read it from the spin
            // box it receives.
            _NumericUpDown.Tag = alarmCategory;
            _NumericUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            // Docking runs from the back of the z-order to the front, so the left label and the
            // right marker are placed first and the Fill spin box takes the width between them.
            _NumericUpDown.BringToFront();

            // 
            // pbAnyModifications
            // 
            _PbAnyModifications = new PictureBox();
            _PbAnyModifications.Dock = System.Windows.Forms.DockStyle.Right;
            _PbAnyModifications.Width = 16;
            _PbAnyModifications.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            _PbAnyModifications.Parent = this;
            _PbAnyModifications.Show();
            _PbAnyModifications.SendToBack();
            this.ResumeLayout(false);

        }

        #region ILastValueSynchronizable Members

        bool ILastValueSynchronizable.IsDirty
        {
            // The icon is the only dirty state: a user edit sets it, and SetValue, ResetValue and
            // Synchronize clear it.
            get { return _PbAnyModifications.Image != null; }
        }

        void ILastValueSynchronizable.Synchronize(bool restoreLastValues)
        {
            _PbAnyModifications.Image = null;
            if (restoreLastValues)
            {
                // The flag keeps the restore from raising PriorityChanged and from setting the
                // icon again.
                _UpdatingFromDevice = true;
                _NumericUpDown.Value = _LastValueFromDevice;
                _UpdatingFromDevice = false;

            }
        }

        #endregion


        public UInt32 Value
        {
            get
            {
                // The spin box is limited to 0 to 15, so the conversion cannot overflow.
                return Convert.ToUInt32(this._NumericUpDown.Value);
            }
        }

        public void SetValue(UInt32 value)
        {
            _UpdatingFromDevice = true;
            // Storing the same value in _LastValueFromDevice makes it the baseline that ResetValue
            // and Synchronize(true) return to.
            _NumericUpDown.Value = _LastValueFromDevice = value;
            _PbAnyModifications.Image = null;
            _UpdatingFromDevice = false;
        }
        public void ResetValue()
        {
            _UpdatingFromDevice = true;
            // Restores the last value from the device, which the cleared dirty icon stands for.
            _NumericUpDown.Value = _LastValueFromDevice;
            _PbAnyModifications.Image = null;
            _UpdatingFromDevice = false;
        }

        private void numUpDownPrior_ValueChanged(object sender, EventArgs e)
        {

            if (_UpdatingFromDevice == true)
            {
                return; // don't execute if it's renewing after HW-read
            }
            else
            {
                // The value is checked before listeners hear of it, and the icon is set last, so
                // the box counts as dirty after any user change, even one back to the device
                // value.
                checkPriorityValue();

                PriorityChangedDelegate eventDelegate = PriorityChanged;
                if (eventDelegate != null) 
                    eventDelegate(_AlarmCategory, _NumericUpDown);
                // mark the data as dirty
                _PbAnyModifications.Image = Constants.DirtyIcon;
            }
        }


        private void numUpDownPrior_KeyUp(object sender, KeyEventArgs e)
        {
            // Checks again on each key release, in addition to the checks on value change and on
            // leaving the box.
            checkPriorityValue();
        }

        private void checkPriorityValue()
        {
            // Values above Maximum or below zero are replaced by _TemporaryValue; writing Value
            // here raises ValueChanged again whenever the restored value differs.
            int valueNudp = (int)_NumericUpDown.Value;
            if (valueNudp > _NumericUpDown.Maximum || valueNudp < 0)
            {
                _NumericUpDown.ResetText();
                _NumericUpDown.Value = _TemporaryValue;
                _NumericUpDown.Refresh();
            }
        }

        private void numUpDownPrior_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress runs before the key alters the text, so this saves the value as it was
            // before the keystroke.
            _TemporaryValue = _NumericUpDown.Value;
        }

        private void numUpDownPrior_Leave(object sender, EventArgs e)
        {
            checkPriorityValue();
        }

        private void InitializeComponent()
        {
            this.Name = "PriorityBox";
        }

        /// <summary>
        /// Example: setting "PriorityHigh" (12 characters) stores the whole string in the label's
        /// Tag and displays "Priority".
        /// </summary>
        public override string Text
        {
            get
            {
                // Returns null until Text has been set, because the constructor writes the label's
                // Text but not its Tag.
                return (string)(labelPriority.Tag);
            }
            set
            {
                labelPriority.Tag = value;
                if (value.Length > labelMaxLength)
                {
                    labelPriority.Text = value.Substring(0, labelMaxLength);
                }
                else
                {
                    labelPriority.Text = value;
                }
            }

        }

        public void SetTooltips(ToolTip toolTip, string format)
        {
            // The category suffix fills placeholder {0} of format, and the same tooltip goes on
            // all three child controls.
            string tooltip = String.Format(format, Constants.GetSuffix(_AlarmCategory));
            toolTip.SetToolTip(labelPriority, tooltip);
            toolTip.SetToolTip(_NumericUpDown, tooltip);
            toolTip.SetToolTip(_PbAnyModifications, tooltip);
        }
    }
}
