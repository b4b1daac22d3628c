/*
 * Reads a battery's remaining charge percentage at offset 4 of the host battery object on each
 * Refresh and keeps it with its formatted text. Percent is 0 and the text null until the first
 * Refresh.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
	public class BatteryRemainingPercent : SettingItem, IDisposable
	{
		private Resource res;

		private unsafe CPwrMgrBattery* myBattery;

		private bool isCapable;

		private string displayText;

		private uint percent;

		public unsafe BatteryRemainingPercent(BatteryNo batteryNo)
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
			percent = isCapable ? *(uint*)((byte*)myBattery + 4) : 0u;
			// An absent battery gives 0 and the shared text 600 instead of formatting 613.
			displayText = isCapable ? res.Format(613u, percent) : res.LoadStringW(600u);
		}

		public uint Percent
		{
			get { return this.percent; }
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
