using System.Runtime.InteropServices;

namespace Evritra.PowerManager.PWMUICtl
{
	/// <summary>
	/// Common capability and access checks for one setting shown on the screen.
	/// </summary>
	public abstract class SettingItem
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool IsCapable();

		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool CanAccess();

		public SettingItem()
		{
		}
	}
}
