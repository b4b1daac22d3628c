/*
 * Offers the low-battery action choices by taking the AC action list of a newly built
 * CriticalActionItem. The item always reports itself as capable and accessible. The list is
 * fetched once in the constructor, and the same object is returned for both AC and DC.
 */
using System;
using Evritra.PowerManager.PWM_MI;


namespace Evritra.PowerManager.PWMUICtl
{
	public class GlobalLowBatteryActionItem : ValueWithIndexItem, IDisposable
	{
		/// <summary>
		/// Equals uint.MaxValue, with all 32 bits set.
		/// </summary>
		public const uint MAX_BATTERY_SETTING_VALUE = 0xFFFFFFFF;

		private Resource res;
		private bool isCapable;
		private ValueWithIndex value;

		public GlobalLowBatteryActionItem()
		{
			res = new Resource();
			// The same actions as the critical-battery list.
			value = new CriticalActionItem().GetSettableValueAC();
			CheckCapability();
		}

		private unsafe void CheckCapability()
		{
			isCapable = true;
		}

		private unsafe ValueWithIndex GetSettableValue()
		{
			return value;
		}
		
		public override bool IsCapable()
		{
			return isCapable;
		}

		public override bool CanAccess()
		{
			return true;
		}

		public override ValueWithIndex GetSettableValueAC()
		{
			return value;
		}

		public override ValueWithIndex GetSettableValueDC()
		{
			return value;
		}

		~GlobalLowBatteryActionItem()
		{
			Dispose(false);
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
