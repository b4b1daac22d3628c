/*
 * Mirrors the host's LongBatteryHealthMode switch. Refresh reads capability and on/off state, the
 * UI changes IsChecked, and Apply writes the value back. Apply does nothing when the switch is not
 * capable.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
	public class LongBatteryHealthModeItem : SettingItem, IDisposable
	{
		private bool isCapable;

		private bool isChecked;

		internal void Refresh()
		{
			ReadSwitch("LongBatteryHealthMode", out isCapable, out isChecked);
		}

		/// <summary>
		/// Writes IsChecked to the host when capable.
		/// </summary>
		internal void Apply()
		{
			WriteSwitch("LongBatteryHealthMode", isCapable, isChecked);
		}

		public bool IsChecked
		{
			get { return this.isChecked; }
			// A change reaches the host only through Apply; a Refresh before that overwrites it.
			set { this.isChecked = value; }
		}

		public override bool IsCapable()
		{
			return isCapable;
		}

		public override bool CanAccess()
		{
			return true;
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
