/*
 * Groups the machine-wide power settings into four holders that GlobalPowerSettingInformer creates
 * and exposes: power-management items, global events, alarms and advanced options. The event,
 * alarm and advanced holders keep plain uint and bool values behind public setters.
 * PowerManagementOptions forwards Refresh and Apply to its six items and passes the
 * _GLOBAL_POWER_POLICY pointer only to the password item. AdvancedOptions fixes its capability
 * once at construction from four short-lived items, and the informer's lid-close dialog reads and
 * writes the beep item's state.
 */
using System;
using Evritra.PowerManager.PWM_MI;

namespace Evritra.PowerManager.PWMUICtl
{
	public class PowerManagementOptions : IDisposable
	{
		private BeepPowerCtlItem beepPowerCtl;
		private RequirePasswordItem requirePassword;
		private HibernationItem hibernation;
		private AlwaysOnUSBItem alwaysOnUSB;
		private VideoPlaybackItem videoPlayback;
		private DynamicBrightnessItem dynamicBrightness;

		public unsafe PowerManagementOptions()
		{
			beepPowerCtl = new BeepPowerCtlItem();
			requirePassword = new RequirePasswordItem();
			hibernation = new HibernationItem();
			alwaysOnUSB = new AlwaysOnUSBItem();
			videoPlayback = new VideoPlaybackItem();
			dynamicBrightness = new DynamicBrightnessItem();
		}

		~PowerManagementOptions()
		{
			Dispose(false);
		}

		/// <summary>
		/// The five parameterless items refresh themselves, and only RequirePassword reads from
		/// gpp; it runs last, in the same order that Apply uses.
		/// </summary>
		internal unsafe void Refresh(_GLOBAL_POWER_POLICY* gpp)
		{
			beepPowerCtl.Refresh();
			hibernation.Refresh();
			alwaysOnUSB.Refresh();
			videoPlayback.Refresh();
			dynamicBrightness.Refresh();
			requirePassword.Refresh(gpp);
		}

		/// <summary>
		/// Mirrors Refresh item for item; gpp is passed unchanged to the password item and to no
		/// other item.
		/// </summary>
		internal unsafe void Apply(_GLOBAL_POWER_POLICY* gpp)
		{
			beepPowerCtl.Apply();
			hibernation.Apply();
			alwaysOnUSB.Apply();
			videoPlayback.Apply();
			dynamicBrightness.Apply();
			requirePassword.Apply(gpp);
		}

		/// <summary>
		/// Unlike Apply, this touches only the password setting in gpp and leaves the other five
		/// items alone.
		/// </summary>
		internal unsafe void ToGlobalPowerSettings(_GLOBAL_POWER_POLICY* gpp)
		{
			requirePassword.ToGlobalPowerSettings(gpp);
		}

		public BeepPowerCtlItem BeepPowerCtl
		{
			get { return beepPowerCtl; }
		}

		public RequirePasswordItem RequirePassword
		{
			get { return requirePassword; }
		}

		public HibernationItem Hibernation
		{
			get { return hibernation; }
		}

		public AlwaysOnUSBItem AlwaysOnUSB
		{
			get { return alwaysOnUSB; }
		}

		public VideoPlaybackItem VideoPlayback
		{
			get { return videoPlayback; }
		}

		public DynamicBrightnessItem DynamicBrightness
		{
			get { return dynamicBrightness; }
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}


	public partial class GlobalAlarms : IDisposable
	{
		/// <summary>
		/// The value 0x3 selects the two lowest bits.
		/// </summary>
		public const uint ALARM_NOTIFY_EVENT_MASK = 0x00000003;

		/// <summary>
		/// Each alarm, low battery and critical, has an enabled flag, an "At" level, a notify value
		/// and an action value; the setters store values with no range checks.
		/// </summary>
		private bool isLowBatteryEnabled;
		private uint valueOfLowBatteryAt;
		private uint valueOfLowBatteryNotify;
		private uint valueOfLowBatteryAction;
		private bool isCriticalEnabled;
		private uint valueOfCriticalAt;
		private uint valueOfCriticalNotify;
		private uint valueOfCriticalAction;

		public unsafe GlobalAlarms()
		{
		}

		~GlobalAlarms()
		{
			Dispose(false);
		}

		/// <summary>
		/// Apply only forwards gpp to ToGlobalPowerSettings; nothing in this method reads the
		/// fields back from gpp.
		/// </summary>
		internal unsafe void Apply(_GLOBAL_POWER_POLICY* gpp)
		{
			ToGlobalPowerSettings(gpp);
		}

		public bool LowBatteryIsEnabled
		{
			get { return isLowBatteryEnabled; }
			set { isLowBatteryEnabled = value; }
		}

		public uint ValueOfLowBatteryAt
		{
			get { return valueOfLowBatteryAt; }
			set { valueOfLowBatteryAt = value; }
		}

		public uint ValueOfLowBatteryNotify
		{
			get { return valueOfLowBatteryNotify; }
			set { valueOfLowBatteryNotify = value; }
		}

		public uint ValueOfLowBatteryAction
		{
			get { return valueOfLowBatteryAction; }
			set { valueOfLowBatteryAction = value; }
		}

		public bool CriticalIsEnabled
		{
			get { return isCriticalEnabled; }
			set { isCriticalEnabled = value; }
		}

		public uint ValueOfCriticalAt
		{
			get { return valueOfCriticalAt; }
			set { valueOfCriticalAt = value; }
		}

		public uint ValueOfCriticalNotify
		{
			get { return valueOfCriticalNotify; }
			set { valueOfCriticalNotify = value; }
		}

		public uint ValueOfCriticalAction
		{
			get { return valueOfCriticalAction; }
			set { valueOfCriticalAction = value; }
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public partial class GlobalEvents : IDisposable
	{
		/// <summary>
		/// ValueOfLidClose is also read by ShowAdvancedLidClosedDialog, where a value of 1 makes it
		/// pass enabled = false.
		/// </summary>
		private uint valueOfFnf4;
		private uint valueOfPowerButton;
		private uint valueOfLidClose;

		public unsafe GlobalEvents()
		{
		}

		~GlobalEvents()
		{
			Dispose(false);
		}

		internal unsafe void Apply(_GLOBAL_POWER_POLICY* gpp)
		{
			ToGlobalPowerSettings(gpp);
		}

		public uint ValueOfFnf4
		{
			get { return valueOfFnf4; }
			set { valueOfFnf4 = value; }
		}

		public uint ValueOfPowerButton
		{
			get { return valueOfPowerButton; }
			set { valueOfPowerButton = value; }
		}

		public uint ValueOfLidClose
		{
			get { return valueOfLidClose; }
			set { valueOfLidClose = value; }
		}

		protected virtual void Dispose(bool disposing)
		{
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public class AdvancedOptions : IDisposable
	{
		/// <summary>
		/// isCapable is fixed in the constructor, and the four uint values are independent of it,
		/// so they can still be set when it is false.
		/// </summary>
		private bool isCapable;
		private uint valueOfUndockAction;
		private uint valueOfCDROMSpeed;
		private uint valueOfCPU;
		private uint valueOfPCIBus;

		public AdvancedOptions()
		{
			CheckCapability();
		}

		~AdvancedOptions()
		{
			Dispose(false);
		}

		private unsafe void CheckCapability()
		{
			// The locals start as null so that the finally block disposes only the items actually
			// built if one of the constructors throws part way.
			UndockActionItem uai = null;
			CDROMSpeedItem csi = null;
			CPUItem ci = null;
			PCIBusItem pbi = null;

			try
			{
				uai = new UndockActionItem();
				csi = new CDROMSpeedItem();
				ci = new CPUItem();
				pbi = new PCIBusItem();
				// All four items must report capable. The && operator stops at the first false,
				// which skips the later IsCapable calls, though all four items are already
				// constructed by then.
				isCapable = uai.IsCapable() && csi.IsCapable() && ci.IsCapable() && pbi.IsCapable();
			}
			finally
			{
				if (uai != null)
					uai.Dispose();

				if (csi != null)
					csi.Dispose();

				if (ci != null)
					ci.Dispose();

				if (pbi != null)
					pbi.Dispose();
			}
		}

		public bool IsCapable()
		{
			return isCapable;
		}

		public uint ValueOfUndockAction
		{
			get { return valueOfUndockAction; }
			set { valueOfUndockAction = value; }
		}

		public uint ValueOfCDROMSpeed
		{
			get { return valueOfCDROMSpeed; }
			set { valueOfCDROMSpeed = value; }
		}

		public uint ValueOfCPU
		{
			get { return valueOfCPU; }
			set { valueOfCPU = value; }
		}

		public uint ValueOfPCIBus
		{
			get { return valueOfPCIBus; }
			set { valueOfPCIBus = value; }
		}

		protected virtual void Dispose(bool disposing)
		{
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public partial class GlobalPowerSettingInformer : IDisposable
	{
		private Resource res;
		private PowerManagementOptions myPowerManagementOptions;
		private GlobalEvents myGlobalEvents;
		private GlobalAlarms myGlobalAlarms;
		private AdvancedOptions myAdvancedOptions;

		/// <summary>
		/// res is created first, and Refresh runs last, after all four holders have been assigned.
		/// </summary>
		public unsafe GlobalPowerSettingInformer()
		{
			res = new Resource();
			myPowerManagementOptions = new PowerManagementOptions();
			myGlobalEvents = new GlobalEvents();
			myGlobalAlarms = new GlobalAlarms();
			myAdvancedOptions = new AdvancedOptions();
			Refresh();
		}

		~GlobalPowerSettingInformer()
		{
			Dispose(false);
		}

		public unsafe void ShowAdvancedLidClosedDialog()
		{
			// Worked case: with beep checked and ValueOfLidClose 2, enabled is true; with
			// ValueOfLidClose 1, or with beep unchecked, enabled is false.
			bool enabled = myPowerManagementOptions.BeepPowerCtl.IsChecked && myGlobalEvents.ValueOfLidClose != 1;
			bool initChecked = myPowerManagementOptions.BeepPowerCtl.LidCloseBeepIsChecked;
			// initChecked goes in by ref, and whatever the dialog leaves in it is always written
			// back to the beep item on the next line.
			res.ShowAdvancedLidClosedDialog(myPowerManagementOptions.BeepPowerCtl.LidCloseBeepIsCapable, enabled, ref initChecked);
			myPowerManagementOptions.BeepPowerCtl.LidCloseBeepIsChecked = initChecked;
		}

		public PowerManagementOptions MyPowerManagementOptions
		{
			get { return myPowerManagementOptions; }
		}

		public GlobalEvents MyGlobalEvents
		{
			get { return myGlobalEvents; }
		}

		public GlobalAlarms MyGlobalAlarms
		{
			get { return myGlobalAlarms; }
		}

		public AdvancedOptions MyAdvancedOptions
		{
			get { return myAdvancedOptions; }
		}

		protected virtual void Dispose(bool disposing)
		{
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
