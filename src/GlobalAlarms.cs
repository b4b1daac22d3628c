using Evritra.PowerManager.PWM_MI;

namespace Evritra.PowerManager.PWMUICtl
{
	public partial class GlobalAlarms
	{
		/// <summary>
		/// Discharge levels of 24 bytes: enable byte at + 0, battery level at + 4, action at + 8 and
		/// event code (the notify bits) at + 16; critical at 76, low at 100.
		/// </summary>
		internal unsafe void Refresh(_GLOBAL_POWER_POLICY* gpp)
		{
			ReadLevel((byte*)gpp + 100, out isLowBatteryEnabled, out valueOfLowBatteryAt, out valueOfLowBatteryAction, out valueOfLowBatteryNotify);
			ReadLevel((byte*)gpp + 76, out isCriticalEnabled, out valueOfCriticalAt, out valueOfCriticalAction, out valueOfCriticalNotify);
		}

		internal unsafe void ToGlobalPowerSettings(_GLOBAL_POWER_POLICY* gpp)
		{
			WriteLevel((byte*)gpp + 100, isLowBatteryEnabled, valueOfLowBatteryAt, valueOfLowBatteryAction, valueOfLowBatteryNotify);
			WriteLevel((byte*)gpp + 76, isCriticalEnabled, valueOfCriticalAt, valueOfCriticalAction, valueOfCriticalNotify);
		}

		private static unsafe void ReadLevel(byte* level, out bool enabled, out uint at, out uint action, out uint notify)
		{
			enabled = *level != 0;
			at = *(uint*)(level + 4);
			action = *(uint*)(level + 8);
			notify = *(uint*)(level + 16) & ALARM_NOTIFY_EVENT_MASK;
		}

		/// <summary>
		/// Only the notify bits of the event code change.
		/// </summary>
		private static unsafe void WriteLevel(byte* level, bool enabled, uint at, uint action, uint notify)
		{
			*level = (byte)(enabled ? 1 : 0);
			*(uint*)(level + 4) = at;
			*(uint*)(level + 8) = action;
			*(uint*)(level + 16) = (*(uint*)(level + 16) & ~ALARM_NOTIFY_EVENT_MASK) | (notify & ALARM_NOTIFY_EVENT_MASK);
		}
	}
}
