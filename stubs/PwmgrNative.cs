// Stand-in for the host's power manager interface (PwmgrInterface): each device switch of the
// machine (video playback, dynamic brightness, beep, hibernation, always-on USB, the settings'
// features and so on) as the device holds it. Every switch starts not capable and off; an example
// or a test sets its public fields.
using System.Collections.Generic;

namespace Evritra.PowerManager.PWMUICtl
{
	/// <summary>One device switch: Capable and Enabled as the host reports them (1: yes), its Value,
	/// and Size for a device that reports one (the hibernation file's bytes, the brightness levels).</summary>
	public class DeviceSwitch
	{
		public int Capable;
		public int Enabled;
		public uint Value;
		public ulong Size;
	}

	public class DynamicBrightnessControl
	{
		public int Capable;
		public int Shutdown;
		public int Logoff;
		public int Winlock;
		public int Scrsaver;
	}

	public static class PwmgrNative
	{
		private static readonly Dictionary<string, DeviceSwitch> devices = new Dictionary<string, DeviceSwitch>();
		private static readonly DynamicBrightnessControl dynamicBrightness = new DynamicBrightnessControl();

		public static DeviceSwitch theDevice(string name)
		{
			lock (devices)
			{
				DeviceSwitch device;
				if (!devices.TryGetValue(name, out device))
					devices[name] = device = new DeviceSwitch();
				return device;
			}
		}

		public static DeviceSwitch theVideoPlayback()
		{
			return theDevice("VideoPlayback");
		}

		public static int PwmgrInterface_IsCapable(DeviceSwitch device)
		{
			return device.Capable;
		}

		public static int PwmgrInterface_IsEnabled(DeviceSwitch device)
		{
			return device.Enabled;
		}

		public static uint PwmgrInterface_GetValue(DeviceSwitch device)
		{
			return device.Value;
		}

		public static void PwmgrInterface_SetValue(DeviceSwitch device, uint value)
		{
			device.Value = value;
		}

		public static ulong PwmgrInterface_GetSize(DeviceSwitch device)
		{
			return device.Size;
		}

		public static void PwmgrInterface_SetVideoPlaybackRestoreSystemFromS3(DeviceSwitch device, uint value)
		{
			device.Value = value;
		}

		public static DynamicBrightnessControl theDynamicBrightnessControl()
		{
			return dynamicBrightness;
		}

		/// <summary>The switches are read live, so there is nothing to reload.</summary>
		public static void PwmgrInterface_RefreshDynamicBrightnessControl(DynamicBrightnessControl control)
		{
		}

		public static int PwmgrInterface_IsDynamicBrightnessControlCapable(DynamicBrightnessControl control)
		{
			return control.Capable;
		}

		public static int PwmgrInterface_GetDynamicBrightnessControlShutdown(DynamicBrightnessControl control)
		{
			return control.Shutdown;
		}

		public static int PwmgrInterface_GetDynamicBrightnessControlLogoff(DynamicBrightnessControl control)
		{
			return control.Logoff;
		}

		public static int PwmgrInterface_GetDynamicBrightnessControlWinlock(DynamicBrightnessControl control)
		{
			return control.Winlock;
		}

		public static int PwmgrInterface_GetDynamicBrightnessControlScrsaver(DynamicBrightnessControl control)
		{
			return control.Scrsaver;
		}

		public static void PwmgrInterface_SetDynamicBrightnessControlShutdown(DynamicBrightnessControl control, int value)
		{
			control.Shutdown = value;
		}

		public static void PwmgrInterface_SetDynamicBrightnessControlLogoff(DynamicBrightnessControl control, int value)
		{
			control.Logoff = value;
		}

		public static void PwmgrInterface_SetDynamicBrightnessControlWinlock(DynamicBrightnessControl control, int value)
		{
			control.Winlock = value;
		}

		public static void PwmgrInterface_SetDynamicBrightnessControlScrsaver(DynamicBrightnessControl control, int value)
		{
			control.Scrsaver = value;
		}
	}
}
