using System;
using System.Drawing;
using System.Windows.Forms;

using ZenbeFen.SDKModule.FF912Control.ModuleTypes;

namespace ZenbeFen.SDKModule.FF912Control.GUI
{
	/// <summary>
	/// class for Behavior.Configuration: includes 2 CheckBox elements;
	/// class for Behavior.Status: includes 1 CheckBox element;
	/// class for Behavior.Simulation: includes 2 CheckBox elements;
	/// </summary>
	/// <example>
	/// [__] [__] : [col1] [col2]
	/// [__] [__] : [col3] [col4]
	/// [__] [__] : ...... ......
	///            .... more lines of the same type here ...
	/// [__] [__]
	/// </example>
	internal sealed class SingleCell : UserControl, ILastValueSynchronizable
	{
		//Data Members
		public readonly int BitNumber;
		private readonly AlarmCategory _AlarmCategory;
		private readonly EventHandler _EhCheckedChanged;
		private readonly Panel _PanelSeparator;
		private readonly CheckBox _CheckBoxEnabled;
		private readonly CheckBox _CheckBoxActive;
		private readonly CheckBox _CheckBoxBroadcast;
		private readonly CheckBox _CheckBoxSimulateValue;
		private readonly CheckBox _CheckBoxSimulateStatus;
		/// <summary>
		/// Depending on this property SingleCell instance decides 
		/// what should be displayed - checkboxes Enable, Broadcast and SimulationValue 
		/// or checkboxes State, Active, SimulationStatus
		/// </summary>
		private readonly Behavior _Behavior;
		/// <summary>
		/// Differentiate changes in check boxes and synchronization of set/restore of initial values
		/// </summary>
		private bool _IsDirty;
		/// <summary>
		/// differentiate single change done by user action from change done in bulk by program in SetControlViewFromConfiguration
		/// </summary>
		/// <remarks>
		/// this state is needed to avoid recursive processing of 'chekbox_CheckedChanged' event handler
		/// </remarks>
		private bool _UpdatingFromDevice;
		/// <summary>
		/// Specific indexes to operate by CheckBox
		/// </summary>
		public enum CheckBoxIndex
		{
			Undefined = -1,
			Enable = 0,
			Broadcast = 1,
			Active = 2,
			SimulationValue = 3,
			SimulationStatus = 4
		}
		private bool _LastStateOfEnabled;
		private bool _LastStateOfBroadcasting;
		private bool _LastStateOfSimulation;

		//Delegate
		public delegate void OnChangedDelegate(SingleCell sender, AlarmCategory alarmCategory, ParameterMeaning meaning, bool isChecked);

		//Event

		private OnChangedDelegate _EvChecked;
		public event OnChangedDelegate OnCheckedChanged
		{
			add { _EvChecked += value; }
			remove { _EvChecked -= value; }
		}

		//Construstors
		/// <summary>
		/// construct singe cell accordingly it's behavior
		/// </summary>
		/// <remarks>
		/// the first cell in a line always for a enable/state property
		/// the second cell in a line always for a broadcasting/active property
		/// the third cell in a line always for a simulating property
		/// </remarks>
		/// <param name="behavior">Configuration | Simulation | Status (any possible combination will be ignored)</param>
		public SingleCell(Behavior behavior, AlarmCategory alarmCategory, int bitNumber)
		{
			_AlarmCategory = alarmCategory;
			_Behavior = behavior;
			BitNumber = bitNumber;
			InitializeComponent();
			this.SuspendLayout();
			// This overrides the size set in InitializeComponent. It must come before the
			// checkboxes are placed, because their positions are computed from this.Width.
			this.Size = Constants.CellSize;

			// One handler instance is shared by every checkbox. The sender tells them apart.
			_EhCheckedChanged = new EventHandler(checkBox_CheckedChanged);

			_PanelSeparator = new Panel();
			_PanelSeparator.Parent = this;
			// This draws a thin full-height separator strip at the left edge of the cell.
			_PanelSeparator.Bounds = new Rectangle(0, 0, Constants.SeparatorWidth, Constants.CellSize.Height);
			_PanelSeparator.BackColor = SystemColors.ControlDark;

			switch (_Behavior)
			{
				case Behavior.Configuration:
					_CheckBoxEnabled = new CheckBox();
					_CheckBoxEnabled.Size = Constants.CheckBoxSize;
					// The left box starts one checkbox width plus three separator widths in from
					// the left edge.
					_CheckBoxEnabled.Location = new Point(Constants.CheckBoxSize.Width + (Constants.SeparatorWidth * 3), 0);
					_CheckBoxEnabled.Parent = this;
					_CheckBoxEnabled.TabStop = false;
					_CheckBoxEnabled.CheckedChanged += _EhCheckedChanged;

					_CheckBoxBroadcast = new CheckBox();
					_CheckBoxBroadcast.Size = Constants.CheckBoxSize;
					// The right box starts at two thirds of the cell width plus three separator
					// widths. For example, a width of 96 gives 64 plus the separator offset.
					_CheckBoxBroadcast.Location = new Point(((this.Width / 3) * 2) + (Constants.SeparatorWidth * 3), 0);
					_CheckBoxBroadcast.Parent = this;
					_CheckBoxBroadcast.TabStop = false;
					_CheckBoxBroadcast.CheckedChanged += _EhCheckedChanged;

					break;

				case Behavior.Status:
					_CheckBoxActive = new CheckBox();
					_CheckBoxActive.Parent = this;
					_CheckBoxActive.TabStop = false;
					_CheckBoxActive.CheckedChanged += _EhCheckedChanged;
					_CheckBoxActive.Size = Constants.CheckBoxSize;
					// The box is centred in the cell, then shifted right by the same three
					// separator widths used by the other layouts.
					_CheckBoxActive.Location = new Point(((this.Width - _CheckBoxActive.Width) / 2) + (Constants.SeparatorWidth * 3), 0);
					// Active is display only: the user cannot click it, and its value changes only
					// through SetCellValue.
					_CheckBoxActive.Enabled = false;
					break;

				case Behavior.Simulation:
					_CheckBoxSimulateValue = new CheckBox();
					_CheckBoxSimulateValue.Parent = this;
					_CheckBoxSimulateValue.TabStop = false;
					_CheckBoxSimulateValue.CheckedChanged += _EhCheckedChanged;
					_CheckBoxSimulateValue.Size = Constants.CheckBoxSize;
					_CheckBoxSimulateValue.Location = new Point(Constants.CheckBoxSize.Width + (Constants.SeparatorWidth * 3), 0);
					_CheckBoxSimulateValue.Enabled = true;

					_CheckBoxSimulateStatus = new CheckBox();
					_CheckBoxSimulateStatus.Parent = this;
					_CheckBoxSimulateStatus.TabStop = false;
					_CheckBoxSimulateStatus.CheckedChanged += _EhCheckedChanged;
					_CheckBoxSimulateStatus.Size = Constants.CheckBoxSize;
					_CheckBoxSimulateStatus.Location = new Point(((this.Width / 3) * 2) + (Constants.SeparatorWidth * 3), 0);
					// Simulate status starts disabled, so it is changed only through SetCellValue.
					_CheckBoxSimulateStatus.Enabled = false;
					break;
			}
			this.ResumeLayout(false);
		}
		//Events Processing
		private void InitializeComponent()
		{
			this.Name = "SingleCell";
			this.Size = new System.Drawing.Size(96, 20);
		}

		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			// SetCellValue and Synchronize(true) change Checked in code, which also raises
			// CheckedChanged. This guard keeps those changes from marking the cell dirty and from
			// being reported to subscribers as user edits.
			if (_UpdatingFromDevice)
			{
				return;
			}
			// The dirty flag is set even when nobody subscribes, so unsaved edits are tracked
			// independently of notification.
			_IsDirty = true;

			// The delegate is copied to a local so that a handler removed between the null check
			// and the call cannot leave a null to invoke.
			OnChangedDelegate d = _EvChecked;
			CheckBox o = sender as CheckBox;
			if (d != null)
			{
				if (sender == _CheckBoxEnabled)
				{
					d(this, _AlarmCategory, ParameterMeaning.Enable, o.Checked);
				}
				else if (sender == _CheckBoxBroadcast)
				{
					d(this, _AlarmCategory, ParameterMeaning.Broadcast, o.Checked);
				}
				else if (sender == _CheckBoxSimulateValue)
				{
					d(this, _AlarmCategory, ParameterMeaning.Simulation, o.Checked);
				}
				else
				{
					throw new ArgumentException("Call of 'checkBox_CheckedChanged' expected only as chage in 3 check boxes:_CheckBoxEnabled, _CheckBoxBroadcast and _CheckBoxSimulation");
				}
			}
		}

		//Public Methods
		public bool IsAnyDirty
		{
			// This is set by any user change and stays true even if the box is toggled back, until
			// Synchronize runs.
			get { return _IsDirty; }
		}

		public bool IsDirty(ParameterMeaning parameterMeaning)
		{
			bool isDirty = false;
			switch (parameterMeaning)
			{
				case ParameterMeaning.Enable:
					// This compares against the last synchronized value and not against _IsDirty,
					// so toggling a box back to its saved state reads as not dirty here. A meaning
					// not listed returns false.
					isDirty = !(_LastStateOfEnabled == _CheckBoxEnabled.Checked);
					break;
				case ParameterMeaning.Broadcast:
					isDirty = !(_LastStateOfBroadcasting == _CheckBoxBroadcast.Checked);
					break;
				case ParameterMeaning.Simulation:
					isDirty = !(_LastStateOfSimulation == _CheckBoxSimulateValue.Checked);
					break;
			}
			return isDirty;
		}

		/// <summary>
		/// assume that this class instanse has Behavior==Simulation,
		/// other behaviors have no simulation check box
		/// </summary>
		public bool IsDirtySimulation
		{
			get
			{
				// As with IsDirty(Simulation), this compares the current state with the last
				// synchronized state.
				return (_LastStateOfSimulation == _CheckBoxSimulateValue.Checked) == false;
			}
		}

		#region ILastValueSynchronizable Members
		/// <summary>
		/// With true, the checkboxes are put back to the last synchronized values. With false, the
		/// current checkbox states become the new last values. Both ways clear the dirty flag.
		/// </summary>
		void ILastValueSynchronizable.Synchronize(bool restoreLastValues)
		{
			if (restoreLastValues)
			{
				// The flag must be set before assigning Checked, or each restored box would
				// re-mark the cell dirty and fire OnCheckedChanged.
				_UpdatingFromDevice = true;
				if (_CheckBoxEnabled != null) { _CheckBoxEnabled.Checked = _LastStateOfEnabled; }
				if (_CheckBoxBroadcast != null) { _CheckBoxBroadcast.Checked = _LastStateOfBroadcasting; }
				if (_CheckBoxSimulateValue != null) { _CheckBoxSimulateValue.Checked = _LastStateOfSimulation; }
				// Behavior.Status dose not have recorded state.
				_UpdatingFromDevice = false;
			}
			else
			{
				// Only checkboxes that exist for this behavior are recorded. Active and
				// SimulationStatus have no stored last value.
				if (_CheckBoxEnabled != null) { _LastStateOfEnabled = _CheckBoxEnabled.Checked; }
				if (_CheckBoxBroadcast != null) { _LastStateOfBroadcasting = _CheckBoxBroadcast.Checked; }
				if (_CheckBoxSimulateValue != null) { _LastStateOfSimulation = _CheckBoxSimulateValue.Checked; }
			}
			_IsDirty = false;
		}

		bool ILastValueSynchronizable.IsDirty
		{
			get { return _IsDirty; }
		}
		#endregion ILastValueSynchronizable Members
		/// <summary>
		/// use this functions while synchronize configuration with system checkbox state when alarm value is changing outside
		/// </summary>
		/// <param name="checkBoxIndex"></param>
		/// <param name="newValue"></param>
		/// <returns></returns>
		public bool SetCellValue(int checkBoxIndex, bool newValue)
		{
			// This sets the checkbox and also its last value, so a change coming from outside is
			// taken as the new baseline and not as an unsaved user edit.
			_UpdatingFromDevice = true;

			CheckBox checkBoxToUpdate = null;
			switch (checkBoxIndex)
			{
				case (int)CheckBoxIndex.Enable:
					checkBoxToUpdate = _CheckBoxEnabled;
					_LastStateOfEnabled = newValue;
					break;
				case (int)CheckBoxIndex.Broadcast:
					checkBoxToUpdate = _CheckBoxBroadcast;
					_LastStateOfBroadcasting = newValue;
					break;
				// Active and SimulationStatus have no last value to update; only the view changes.
				case (int)CheckBoxIndex.Active:
					checkBoxToUpdate = _CheckBoxActive;
					break;
				case (int)CheckBoxIndex.SimulationValue:
					checkBoxToUpdate = _CheckBoxSimulateValue;
					_LastStateOfSimulation = newValue;
					break;
				case (int)CheckBoxIndex.SimulationStatus:
					checkBoxToUpdate = _CheckBoxSimulateStatus;
					break;
			}
			// The result is true only when the checkbox really changes. Assigning the same value
			// again is skipped.
			bool ret = (checkBoxToUpdate.Checked != newValue);
			if (ret)
			{
				checkBoxToUpdate.Checked = newValue;
				checkBoxToUpdate.Invalidate();
			}
			_UpdatingFromDevice = false;

			return ret;
		}
		/// <summary>
		/// not to expose control for external for reading state (state of the control shold be taken into account in _DeviceConfig)
		/// </summary>
		public Boolean IsEnabledChecked
		{
			// This is valid only for Configuration cells, since the enable checkbox is created
			// only for that behavior.
			get { return _CheckBoxEnabled.Checked; }
		}

		/// <summary>
		/// not to expose control for external for reading state (state of the control shold be taken into account in _DeviceConfig)
		/// </summary>
		public Boolean IsBroadcastingChecked
		{
			// This is valid only for Configuration cells, since the broadcast checkbox is created
			// only for that behavior.
			get { return _CheckBoxBroadcast.Checked; }
		}

		/// <summary>
		/// not to expose control for external for reading state (state of the control shold be taken into account in _DeviceConfig)
		/// </summary>
		public Boolean IsSimulateValueChecked
		{
			// This is valid only for Simulation cells, since the simulate value checkbox is
			// created only for that behavior.
			get { return _CheckBoxSimulateValue.Checked; }
		}
	}
}
