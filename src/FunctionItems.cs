/*
 * Builds four fixed option lists for device power settings. Each class fills a ValueWithIndex with
 * consecutive indices mapped to strings loaded from Resource, starting at its own base id. Each
 * also records once, in its constructor, whether the host supports the feature by passing a key
 * string to IsHostCapable. The same list object is handed out for both AC and DC, CanAccess always
 * returns true, and Dispose only suppresses finalization because the Dispose(bool) hook has an
 * empty body.
 */
using System;
using Evritra.PowerManager.PWM_MI;

namespace Evritra.PowerManager.PWMUICtl
{
	public class UndockActionItem : ValueWithIndexItem, IDisposable
	{
		private Resource res;
		private bool isCapable;
		private ValueWithIndex value;

		public UndockActionItem()
		{
			res = new Resource();
			value = new ValueWithIndex();
			// Capability is checked only here, and IsCapable returns this cached flag, so a later
			// change on the host is not seen by an existing item.
			isCapable = IsHostCapable("UndockAction");
			// CreateValue must run after res and value are assigned, because it loads strings
			// through res and adds them to value.
			CreateValue();
		}

		private unsafe void CreateValue()
		{
			// Index i gets string id 520 + i, so the list holds ids 520, 521 and 522.
			for (uint i = 0; i < 3; ++i)
			{
				value.Add(i, res.LoadStringW(520 + i));
			}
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

		/// <summary>
		/// AC and DC both return the same field, so an entry added through one is visible through
		/// the other.
		/// </summary>
		public override ValueWithIndex GetSettableValueAC()
		{
			return value;
		}

		public override ValueWithIndex GetSettableValueDC()
		{
			return value;
		}

		~UndockActionItem()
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

	public class CDROMSpeedItem : ValueWithIndexItem, IDisposable
	{
		private Resource res;
		private bool isCapable;
		private ValueWithIndex value;

		public CDROMSpeedItem()
		{
			res = new Resource();
			value = new ValueWithIndex();
			isCapable = IsHostCapable("CDROMSpeed");
			CreateValue();
		}

		private unsafe void CreateValue()
		{
			// Index i gets string id 530 + i, so the list holds ids 530 to 532.
			for (uint i = 0; i < 3; ++i)
			{
				value.Add(i, res.LoadStringW(530 + i));
			}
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

		~CDROMSpeedItem()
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

	public class CPUItem : ValueWithIndexItem, IDisposable
	{
		private Resource res;
		private bool isCapable;
		private ValueWithIndex value;

		public CPUItem()
		{
			res = new Resource();
			value = new ValueWithIndex();
			isCapable = IsHostCapable("CPU");
			CreateValue();
		}

		private unsafe void CreateValue()
		{
			// Only two entries here: the loop stops at 2.
			for (uint i = 0; i < 2; ++i)
			{
				// Index 0 gets string id 590 and index 1 gets 591.
				value.Add(i, res.LoadStringW(590 + i));
			}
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

		~CPUItem()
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

	public class PCIBusItem : ValueWithIndexItem, IDisposable
	{
		private Resource res;
		private bool isCapable;
		private ValueWithIndex value;

		public PCIBusItem()
		{
			res = new Resource();
			value = new ValueWithIndex();
			isCapable = IsHostCapable("PCIBus");
			CreateValue();
		}

		private unsafe void CreateValue()
		{
			for (uint i = 0; i < 2; ++i)
			{
				// Index 0 gets string id 590 and index 1 gets 591.
				value.Add(i, res.LoadStringW(590 + i));
			}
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

		~PCIBusItem()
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
