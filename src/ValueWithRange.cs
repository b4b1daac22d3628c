using System;

namespace Evritra.PowerManager.PWMUICtl
{
	/// <summary>
	/// Keeps a uint with min and max bounds and steps it by one within them. The bounds start at 0
	/// and the unit at null until the setters run, so before SetMax any increase yields 0.
	/// </summary>
	public class ValueWithRange : SettableValue, IDisposable
	{
		private string unit;
		private uint min;
		private uint max;

		private void Destroy()
		{
			Release();
		}

		private void Release()
		{
		}

		public virtual void SetMax(uint max)
		{
			this.max = max;
		}

		public virtual void SetMin(uint min)
		{
			this.min = min;
		}

		public virtual void SetUint(string unit)
		{
			this.unit = unit;
		}

		public virtual uint GetMin()
		{
			return min;
		}

		public virtual uint GetMax()
		{
			return max;
		}

		public virtual uint IncreaseCurrentValue(uint value)
		{
			// Clamps at max. A value already above max is pulled back to it.
			if (value >= max)
			{
				return max;
			}
			// This cannot overflow, because value is below max here.
			return value + 1u;
		}

		public virtual uint DecreaseCurrentValue(uint value)
		{
			if (value <= min)
			{
				return min;
			}
			return value - 1u;
		}

		public override string ToString(uint value)
		{
			// A null unit formats as empty, so 5 becomes "5 ".
			return string.Format("{0} {1}", value, unit);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Release();
				return;
			}
			Release();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

	}
}
