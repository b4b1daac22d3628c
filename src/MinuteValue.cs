/*
 * Holds a bounded time value in seconds and exposes its bounds in minutes. The Increase and
 * Decrease methods step between whole minutes, adding a 30-second stop when CanUse30Seconds is
 * set. ToString renders the value as never, seconds or minutes.
 */
namespace Evritra.PowerManager.PWMUICtl
{
	public class MinuteValue : ValueWithRange
	{
		public static uint SIXTY_SECONDS = 60u;
		/// <summary>
		/// Bounds are kept in seconds, and the getters and setters convert from and to minutes.
		/// </summary>
		private uint MAX;
		private uint MIN;
		private Resource res;
		private string unitMin;
		private string unitMins;
		private string unitNever;
		private bool canUse30Seconds;

		public MinuteValue()
		{
			// If a string load throws, the finally block runs the base cleanup before the
			// exception leaves the constructor.
			bool constructed = false;
			try
			{
				res = new Resource();
				canUse30Seconds = false;
				unitMin = res.LoadStringW(755u);
				unitMins = res.LoadStringW(754u);
				unitNever = res.LoadStringW(400u);
				// Until SetMax is called, GetMax reports 4294967295 / 60 = 71582788 minutes.
				MAX = uint.MaxValue;
				MIN = 0u;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		private void Destroy()
		{
			Release();
		}

		private void Release()
		{
		}

		public bool CanUse30Seconds
		{
			get
			{
				return canUse30Seconds;
			}
			set
			{
				canUse30Seconds = value;
			}
		}

		public override uint GetMin()
		{
			return MIN / SIXTY_SECONDS;
		}

		public override uint GetMax()
		{
			// MAX is stored in seconds; like GetMin this returns minutes.
			return MAX / SIXTY_SECONDS;
		}

		public override void SetMin(uint value)
		{
			// uint arithmetic wraps, so SetMin and SetMax are only meaningful up to 71582788
			// minutes.
			MIN = value * SIXTY_SECONDS;
		}

		public override void SetMax(uint value)
		{
			MAX = value * SIXTY_SECONDS;
		}

		public override void SetUint(string unit)
		{
		}

		public override uint IncreaseCurrentValue(uint value)
		{
			if (canUse30Seconds)
			{
				if (value < 30u)
				{
					return 30u;
				}
				if (value < SIXTY_SECONDS)
				{
					return SIXTY_SECONDS;
				}
			}
			else if (value < SIXTY_SECONDS)
			{
				return SIXTY_SECONDS;
			}
			// Caps the step at MAX when fewer than 60 seconds remain. This also keeps the addition
			// below from overflowing.
			if (MAX - value < SIXTY_SECONDS)
			{
				return MAX;
			}
			// Rounds up to the next whole minute, so both 120 and 150 become 180.
			return value + SIXTY_SECONDS - (value + SIXTY_SECONDS) % SIXTY_SECONDS;
		}

		public override uint DecreaseCurrentValue(uint value)
		{
			if (!canUse30Seconds)
			{
				if (value <= SIXTY_SECONDS)
				{
					return MIN;
				}
				// Rounds down to the previous whole minute, so 150 becomes 60 and 180 becomes 120.
				return value - SIXTY_SECONDS - (value - SIXTY_SECONDS) % SIXTY_SECONDS;
			}
			if (value <= 30u)
			{
				return MIN;
			}
			if (value <= SIXTY_SECONDS)
			{
				return 30u;
			}
			return value - SIXTY_SECONDS - (value - SIXTY_SECONDS) % SIXTY_SECONDS;
		}

		public override string ToString(uint value)
		{
			if (value == 0u)
			{
				return unitNever;
			}
			// Below 60 seconds the unit text stays null, so 30 formats as "30 ". At 60 or more,
			// integer division drops the seconds, so 150 shows as 2 with the plural unit.
			string text = null;
			if (value >= SIXTY_SECONDS)
			{
				value /= SIXTY_SECONDS;
				text = unitMin;
				if (value > 1u)
				{
					text = unitMins;
				}
			}
			return string.Format("{0} {1}", value, text);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					Destroy();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			try
			{
				Release();
			}
			finally
			{
				base.Dispose(false);
			}
		}

	}
}
