/*
 * Holds a battery's time to full charge as hours, minutes and display text. Each Refresh reads the
 * minute count at offset 16 of the host battery object. Until the first Refresh the numbers are 0
 * and the text is null.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
	public class BatteryCompletionTime : SettingItem, IDisposable
	{
		private Resource res;

		private unsafe CPwrMgrBattery* myBattery;

		private bool isCapable;

		private string displayText;

		private uint hours;

		private uint minutes;

		public unsafe BatteryCompletionTime(BatteryNo batteryNo)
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
			uint value = isCapable ? *(uint*)((byte*)myBattery + 16) : 0u;
			// 135 minutes splits into 2 hours and 15 minutes. An absent battery gives 0 and 0,
			// with the shared text 600.
			hours = value / 60u;
			minutes = value % 60u;
			displayText = isCapable ? res.Format(612u, hours, minutes) : res.LoadStringW(600u);
		}

		public uint Hours
		{
			get { return this.hours; }
		}

		public uint Minutes
		{
			get { return this.minutes; }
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
