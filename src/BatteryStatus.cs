/*
 * Reads a battery's status code at offset 8 of the host battery object on each Refresh and keeps
 * it with its text. An absent battery reports detach.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
	public class BatteryStatus : SettingItem, IDisposable
	{
		public enum Status
		{
			charge,
			discharge,
			dischargeAC,
			noActive,
			error,
			detach
		}

		private Resource res;

		private unsafe CPwrMgrBattery* myBattery;

		private bool isCapable;

		private string displayText;

		private Status myStatus;

		public unsafe BatteryStatus(BatteryNo batteryNo)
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
			myStatus = isCapable ? (Status)(*(int*)((byte*)myBattery + 8)) : Status.detach;
			// Texts 630-635 follow the enum order, so charge is 630 and detach is 635. A raw value
			// outside the enum still picks 630 plus that value.
			displayText = res.LoadStringW(630u + (uint)myStatus);
		}

		public Status MyStatus
		{
			get { return this.myStatus; }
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
