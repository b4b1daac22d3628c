namespace Evritra.PowerManager.PWMUICtl
{
	/// <summary>
	/// Common capability and access checks for one setting shown on the screen.
	/// </summary>
	public abstract class SettingItem
	{
		public abstract bool IsCapable();

		public abstract bool CanAccess();

		public SettingItem()
		{
		}

		/// <summary>
		/// Whether the host reports the device capable; only 1 counts.
		/// </summary>
		internal static bool IsHostCapable(string device)
		{
			return PwmgrNative.PwmgrInterface_IsCapable(PwmgrNative.theDevice(device)) == 1;
		}

		/// <summary>
		/// Capability and on/off value of a host device switch.
		/// </summary>
		internal static void ReadSwitch(string device, out bool isCapable, out bool isChecked)
		{
			isCapable = IsHostCapable(device);
			isChecked = PwmgrNative.PwmgrInterface_GetValue(PwmgrNative.theDevice(device)) != 0;
		}

		/// <summary>
		/// Writes the on/off value to a host device switch; nothing when the item is not capable.
		/// </summary>
		internal static void WriteSwitch(string device, bool isCapable, bool isChecked)
		{
			if (isCapable)
			{
				PwmgrNative.PwmgrInterface_SetValue(PwmgrNative.theDevice(device), (uint)(isChecked ? 1 : 0));
			}
		}
	}
}
