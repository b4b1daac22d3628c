/*
 * Reads a battery's condition code at offset 20 of the host battery object on each Refresh and
 * keeps it with matching text; an absent battery reports NotInstalled. Battery uses MyCondition to
 * choose its Red or Yellow invitation.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
	public class BatteryCondition : SettingItem, IDisposable
	{
		public enum Condition
		{
			Yellow = 5,
			NotInstalled = 1,
			Invalid = 0,
			Green = 4,
			Red = 3,
			error = 2
		}

		private Resource res;

		private unsafe CPwrMgrBattery* myBattery;

		private bool isCapable;

		private string displayText;

		private Condition myCondition;

		public unsafe BatteryCondition(BatteryNo batteryNo)
		{
			res = new Resource();
			myBattery = NativeMethods.GetBattery((uint)batteryNo);
		}

		/// <summary>
		/// Reads the host's battery object; not capable when the battery is absent.
		/// </summary>
		internal unsafe void Refresh()
		{
			isCapable = *(int*)myBattery != 0;
			// The raw int is cast without a range check, so a value outside the enum is kept as it
			// is.
			myCondition = isCapable ? (Condition)(*(int*)((byte*)myBattery + 20)) : Condition.NotInstalled;
			// Text ids follow the enum numbers: Red (3) gives 643 and NotInstalled (1) gives 641.
			displayText = res.LoadStringW(640u + (uint)myCondition);
		}

		public Condition MyCondition
		{
			get { return this.myCondition; }
		}

		public override bool IsCapable()
		{
			return isCapable;
		}

		public override bool CanAccess()
		{
			return true;
		}

		public override string ToString()
		{
			return displayText;
		}

		private void Destroy()
		{
		}

		private void Release()
		{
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
