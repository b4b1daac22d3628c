using Evritra.PowerManager.PWM_MI;

namespace Evritra.PowerManager.PWMUICtl
{
	public partial class GlobalPowerSettingInformer
	{
		/// <summary>
		/// Reads the host's global power policy record into the options, alarms and events.
		/// </summary>
		public unsafe void Refresh()
		{
			_GLOBAL_POWER_POLICY gpp;
			PwmMI.ReadGlobalPwrPolicy(&gpp);
			myPowerManagementOptions.Refresh(&gpp);
			myGlobalAlarms.Refresh(&gpp);
			myGlobalEvents.Refresh(&gpp);
		}

		/// <summary>
		/// Lets the options, alarms and events write into the host's record and writes it back.
		/// </summary>
		public unsafe void Apply()
		{
			_GLOBAL_POWER_POLICY gpp;
			PwmMI.ReadGlobalPwrPolicy(&gpp);
			myPowerManagementOptions.Apply(&gpp);
			myGlobalAlarms.Apply(&gpp);
			myGlobalEvents.Apply(&gpp);
			PwmMI.WriteGlobalPwrPolicy(&gpp);
		}
	}
}
