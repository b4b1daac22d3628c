/*
 * Wraps one numbered battery of the host power manager and turns its native data into display
 * strings. The constructor takes the host's battery object and allocates a scale object and a
 * status block, which Dispose frees. Refresh must run before the properties hold anything but
 * null, and it also refreshes five sub-items built for the same battery number. When the battery
 * is installed, Refresh decodes the status block at fixed byte offsets into formatted text;
 * otherwise every detail becomes the invalid text. The Get...Message methods each return either ""
 * or text ending in MSG_DIVIDER, so callers join them by plain concatenation.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
	public class Battery : IDisposable
	{
		/// <summary>
		/// Ends every non-empty message, so joined messages are separated by one blank line.
		/// </summary>
		public const string MSG_DIVIDER = "\r\n\r\n";

		private Resource res;

		private BatteryNo batteryNo;

		/// <summary>
		/// Host battery object read through raw offsets; nothing in this class deletes it.
		/// </summary>
		private unsafe CPwrMgrBattery* myBattery;

		/// <summary>
		/// Allocated in the constructor, then destructed and deleted in Dispose.
		/// </summary>
		private unsafe CPwrMgrBatteryScale* batteryScale;

		/// <summary>
		/// Status block filled by GetSmartBatteryStatus on each Refresh of an installed battery and
		/// deleted in Dispose.
		/// </summary>
		private unsafe _SMART_BATTERY_STATUS* sbs;

		/// <summary>
		/// Resource string 600, used for every detail that is missing or unreadable.
		/// </summary>
		private string invalidString;

		private string titleMessage;

		private string invitation1Message;

		private string invitation2Message;

		private string invitation3Message;

		private bool isInstalled;

		private BatteryCondition condition;

		private BatteryRemainingTime remainingTime;

		private BatteryCompletionTime completionTime;

		private BatteryRemainingPercent remainingPercent;

		private BatteryStatus status;

		private string remainingCapacity = default(string);

		private string fullChargeCapacity = default(string);

		private string designCapacity = default(string);

		private string wattage = default(string);

		private string current = default(string);

		private string voltage = default(string);

		private string temperature = default(string);

		private string cycleCount = default(string);

		private string manufactureName = default(string);

		private string manufactureDate = default(string);

		private string firstUsedDate = default(string);

		private string serialNumber = default(string);

		private string barCodingNumber = default(string);

		private string deviceName = default(string);

		private string designVoltage = default(string);

		private string deviceChemistry = default(string);

		private string lastGaugeReset = default(string);

		private string reconditioningDate = default(string);

		/// <summary>
		/// Besides the offsets above, the battery object holds installed (+ 0), percent (+ 4), status
		/// (+ 8), remaining minutes (+ 12), completion minutes (+ 16) and condition (+ 20); the status
		/// block holds remaining, full-charge and design capacity (+ 0, 4, 8, mWh), current (+ 12, mA),
		/// voltage (+ 16, mV), temperature (+ 20, 0.1 K), cycle count (+ 24), design voltage (+ 28,
		/// mV), manufacture, first-used and reconditioning dates (+ 32, 36, 44, packed as day | month
		/// &lt;&lt; 5 | (year - 1980) &lt;&lt; 9), serial number (+ 40), manufacture name (+ 48, 16
		/// chars), device name (+ 80, 16 chars) and bar-coding number (+ 128, 32 chars).
		/// </summary>
		public unsafe Battery(BatteryNo batteryNo)
		{
			this.res = new Resource();
			this.batteryNo = batteryNo;
			// Each sub-item below fetches the battery with the same number for itself, so they all
			// read the object that Refresh updates.
			this.myBattery = NativeMethods.GetBattery((uint)batteryNo);
			this.batteryScale = NativeMethods.NewBatteryScale(this.myBattery);
			this.sbs = NativeMethods.NewSmartBatteryStatus();
			this.condition = new BatteryCondition(batteryNo);
			this.remainingTime = new BatteryRemainingTime(batteryNo);
			this.completionTime = new BatteryCompletionTime(batteryNo);
			this.remainingPercent = new BatteryRemainingPercent(batteryNo);
			this.status = new BatteryStatus(batteryNo);
			this.invalidString = this.res.LoadStringW(600u);
			// 601 for the main battery, 602 for the second.
			this.titleMessage = this.res.LoadStringW(600u + (uint)batteryNo);
			// Each invitation starts with the battery's title, so a joined message names the
			// battery it concerns.
			this.invitation1Message = this.titleMessage + this.res.LoadStringW(603u);
			this.invitation2Message = this.titleMessage + this.res.LoadStringW(606u);
			this.invitation3Message = this.titleMessage + this.res.LoadStringW(706u);
		}

		internal unsafe void Refresh()
		{
			// Updates the native object first, since the installed flag, the sub-items and the
			// status read below all depend on it.
			NativeMethods.RefreshBattery(this.myBattery);
			this.isInstalled = *(int*)this.myBattery != 0;
			this.condition.Refresh();
			this.remainingTime.Refresh();
			this.completionTime.Refresh();
			this.remainingPercent.Refresh();
			this.status.Refresh();
			// The sub-items are refreshed before this test, so they show their own unavailable
			// state for an absent battery too.
			if (!this.isInstalled)
			{
				// For an absent battery every detail string becomes the invalid text, and the
				// status block is not read.
				this.remainingCapacity = this.fullChargeCapacity = this.designCapacity = this.wattage = this.current =
					this.voltage = this.temperature = this.cycleCount = this.manufactureName = this.manufactureDate =
					this.firstUsedDate = this.serialNumber = this.barCodingNumber = this.deviceName = this.designVoltage =
					this.deviceChemistry = this.lastGaugeReset = this.reconditioningDate = this.invalidString;
				return;
			}
			NativeMethods.GetSmartBatteryStatus(this.myBattery, this.sbs);
			byte* s = (byte*)this.sbs;
			this.remainingCapacity = this.res.Format(607u, *(int*)s);
			this.fullChargeCapacity = this.res.Format(607u, *(int*)(s + 4));
			this.designCapacity = this.res.Format(607u, *(int*)(s + 8));
			this.current = this.res.Format(609u, *(int*)(s + 12));
			// Converts millivolts to volts and keeps the decimals: 12345 becomes 12.345.
			this.voltage = this.res.Format(610u, *(int*)(s + 16) / 1000.0);
			// Millivolts times milliamps gives microwatts, and dividing by 1000 gives milliwatts.
			// The long cast keeps the product from overflowing int: 12000 mV and 1500 mA give
			// 18000000 / 1000 = 18000, and the sign of the current carries through.
			this.wattage = this.res.Format(608u, (long)*(int*)(s + 16) * *(int*)(s + 12) / 1000);
			// Converts tenths of a kelvin to degrees Celsius with one decimal: 2981 gives (2981 -
			// 2731) / 10.0 = 25.0.
			this.temperature = this.res.Format(611u, (*(int*)(s + 20) - 2731) / 10.0);
			this.cycleCount = (*(int*)(s + 24)).ToString();
			this.designVoltage = this.res.Format(610u, *(int*)(s + 28) / 1000.0);
			this.manufactureDate = this.GetDate(*(int*)(s + 32));
			this.firstUsedDate = this.GetDate(*(int*)(s + 36));
			this.serialNumber = (*(int*)(s + 40)).ToString();
			this.reconditioningDate = this.GetDate(*(int*)(s + 44));
			// These are fixed-size UTF-16 fields. 16 chars take 32 bytes, so the name at 48 ends
			// where the device name at 80 begins.
			this.manufactureName = this.GetText((char*)(s + 48), 16);
			this.deviceName = this.GetText((char*)(s + 80), 16);
			this.barCodingNumber = this.GetText((char*)(s + 128), 32);
			// Both helpers read the status block, so they must come after GetSmartBatteryStatus.
			this.SetDeviceChemistry();
			this.SetLastGaugeReset();
		}

		/// <summary>
		/// The invalid text for a date of 0.
		/// </summary>
		private string GetDate(int date)
		{
			if (date == 0)
			{
				return this.invalidString;
			}
			// Bits 0-4 hold the day, bits 5-8 the month and bits 9 upward the years after 1980.
			// For example, 15567 gives 30 + 1980 = 2010, (15567 >> 5) & 15 = 6 and day 15. A
			// non-zero value whose month or day is out of range makes the DateTime constructor
			// throw ArgumentOutOfRangeException.
			return this.res.Format(615u, new DateTime(1980 + (date >> 9), date >> 5 & 15, date & 31));
		}

		/// <summary>
		/// Text up to the first null within size characters; the invalid text when empty.
		/// </summary>
		private unsafe string GetText(char* text, int size)
		{
			int length = 0;
			// Stopping at size keeps the read inside the field when it has no terminating null.
			while (length < size && text[length] != '\0')
			{
				length++;
			}
			return length == 0 ? this.invalidString : new string(text, 0, length);
		}

		/// <summary>
		/// The stronger invitation, for a Red condition.
		/// </summary>
		internal string GetInvitation2Message()
		{
			// Any other condition yields "", so callers can append the result without a check.
			return this.condition.MyCondition == BatteryCondition.Condition.Red ? this.invitation2Message + MSG_DIVIDER : "";
		}

		/// <summary>
		/// The milder invitation, for a Yellow condition.
		/// </summary>
		internal string GetInvitation1Message()
		{
			return this.condition.MyCondition == BatteryCondition.Condition.Yellow ? this.invitation1Message + MSG_DIVIDER : "";
		}

		private unsafe void Destroy()
		{
			if (this.batteryScale != null)
			{
				NativeMethods.DestructBatteryScale(this.batteryScale);
				NativeMethods.delete(this.batteryScale);
			}
			NativeMethods.delete(sbs);
		}

		private unsafe void Release()
		{
			if (this.batteryScale != null)
			{
				NativeMethods.DestructBatteryScale(this.batteryScale);
				NativeMethods.delete(this.batteryScale);
			}
			NativeMethods.delete(sbs);
		}

		private unsafe void SetDeviceChemistry()
		{
			// Starts as the invalid text, so a clear flag at +120 leaves it that way.
			this.deviceChemistry = this.invalidString;
			if (*(int*)((byte*)this.sbs + 120) != 0)
			{
				// The word at +124 is matched against the single-bit codes 1, 16, 256, 4096 and
				// 65536, plus all ones, and each has its own text. Any other value gets text 617.
				switch (*(uint*)((byte*)this.sbs + 124))
				{
					case 1u:
						this.deviceChemistry = this.res.LoadStringW(618u);
						break;
					case 16u:
						this.deviceChemistry = this.res.LoadStringW(619u);
						break;
					case 256u:
						this.deviceChemistry = this.res.LoadStringW(620u);
						break;
					case 4096u:
						this.deviceChemistry = this.res.LoadStringW(621u);
						break;
					case 65536u:
						this.deviceChemistry = this.res.LoadStringW(623u);
						break;
					case 4294967295u:
						this.deviceChemistry = this.res.LoadStringW(622u);
						break;
					default:
						this.deviceChemistry = this.res.LoadStringW(617u);
						break;
				}
			}
		}

		private unsafe void SetLastGaugeReset()
		{
			// Reads the same word at +124 as the chemistry, even when the +120 flag is clear. A
			// value of 16 selects text 605, and anything else selects 604.
			int resId = ((*(int*)((byte*)this.sbs + 124) == 16) ? 1 : 0) + 604;
			this.lastGaugeReset = this.res.LoadStringW((uint)resId);
		}

		/// <summary>
		/// The error getters share one shape. Each reads one int of the battery object (offset 28
		/// here, 304 to 328 below) as of the last RefreshBattery, and returns "" when it is clear
		/// or the message plus MSG_DIVIDER when it is set. Here only the exact value -1 triggers
		/// text 700.
		/// </summary>
		internal unsafe string GetErrorMessage()
		{
			string result;
			if (*(int*)((byte*)this.myBattery + 28) != -1)
			{
				result = "";
			}
			else
			{
				result = this.titleMessage + this.res.LoadStringW(700u) + MSG_DIVIDER;
			}
			return result;
		}

		internal unsafe string GetTrickleChargeErrorMessage()
		{
			string result;
			if (*(int*)((byte*)this.myBattery + 304) == 0)
			{
				result = "";
			}
			else
			{
				result = this.titleMessage + this.res.LoadStringW(701u) + MSG_DIVIDER;
			}
			return result;
		}

		internal unsafe string GetHighTemperatureErrorMessage()
		{
			string result;
			// This one has no title prefix.
			if (*(int*)((byte*)this.myBattery + 308) == 0)
			{
				result = "";
			}
			else
			{
				result = this.res.LoadStringW(702u) + MSG_DIVIDER;
			}
			return result;
		}

		internal unsafe string GetUnsupportBatteryErrorMessage()
		{
			string result;
			if (*(int*)((byte*)this.myBattery + 312) == 0)
			{
				result = "";
			}
			else
			{
				result = this.titleMessage + this.res.LoadStringW(703u) + MSG_DIVIDER;
			}
			return result;
		}

		internal unsafe string GetOverheatedErrorMessage()
		{
			string result;
			if (*(int*)((byte*)this.myBattery + 316) == 0)
			{
				result = "";
			}
			else
			{
				result = this.titleMessage + this.res.LoadStringW(704u) + MSG_DIVIDER;
			}
			return result;
		}

		internal unsafe string GetPermanentErrorMessage()
		{
			string result;
			if (*(int*)((byte*)this.myBattery + 320) == 0)
			{
				result = "";
			}
			else
			{
				result = this.titleMessage + this.res.LoadStringW(705u) + MSG_DIVIDER;
			}
			return result;
		}

		internal unsafe string GetNonThinkPadErrorMessage()
		{
			string result;
			if (*(int*)((byte*)this.myBattery + 324) == 0)
			{
				result = "";
			}
			else
			{
				// Offset 432 holds a bit set. Bits 0, 1, 2 and 4 (masks 1, 6 and 16, together 23)
				// each trigger the message, so 4 shows it and 8 does not. invitation3Message
				// already carries the title.
				int condition = *(int*)((byte*)this.myBattery + 432);
				if ((condition & 1) == 0 && (condition & 6) == 0 && (condition & 16) == 0)
				{
					result = "";
				}
				else
				{
					result = this.invitation3Message + MSG_DIVIDER;
				}
			}
			return result;
		}

		internal unsafe string GetWrongACAdapterErrorMessage()
		{
			string result;
			if (*(int*)((byte*)this.myBattery + 328) == 0)
			{
				result = "";
			}
			else
			{
				// Like the high-temperature message, this text carries no battery title.
				result = this.res.LoadStringW(707u) + MSG_DIVIDER;
			}
			return result;
		}

		/// <summary>
		/// The main battery uses bit 4 as the flag and bit 12 to choose text 673 or 674; the second
		/// battery uses bits 20 and 28 the same way. For main, 0x1010 has bit 4 set and (0x1010
		/// &gt;&gt; 12) &amp; 1 = 1, so it picks text 674. Any other battery number leaves resId at
		/// 0 and returns the title with text 0.
		/// </summary>
		internal string GetReconditionMessage(uint condition)
		{
			uint resId = 0u;
			if (batteryNo != BatteryNo.main)
			{
				if (batteryNo == BatteryNo.second)
				{
					if ((condition & 1048576u) == 0u)
					{
						return "";
					}
					resId = (condition >> 28 & 1u) + 673u;
				}
			}
			else
			{
				if ((condition & 16u) == 0u)
				{
					return "";
				}
				resId = (condition >> 12 & 1u) + 673u;
			}
			return this.titleMessage + this.res.LoadStringW(resId) + MSG_DIVIDER;
		}

		/// <summary>
		/// Each battery reads its own slice. Main uses condition bits 0-12, with the start
		/// threshold in byte 0 and the stop threshold in byte 1 of thresholds. Second uses bits
		/// 16-28 with bytes 2 and 3. For main, thresholds 0x5028 gives start 40 and stop 80.
		/// </summary>
		internal string GetThresholdsMessage(uint condition, uint thresholds)
		{
			string ms = "";
			if (batteryNo != BatteryNo.main)
			{
				if (batteryNo == BatteryNo.second)
				{
					ms = this.GetConditionString(condition >> 16 & 0x1fffu, thresholds >> 16 & 255u, thresholds >> 24);
				}
			}
			else
			{
				ms = this.GetConditionString(condition & 0x1fffu, thresholds & 255u, thresholds >> 8 & 255u);
			}
			// An empty condition string means there is nothing to report, so no title is added.
			if (ms == "")
			{
				return "";
			}
			return this.titleMessage + ms + MSG_DIVIDER;
		}

		internal string GetConditionString(uint condition, uint thresholdStart, uint thresholdStop)
		{
			// 8175 is 0x1FEF, which is all 13 bits except bit 4. The mask drops the reconditioning
			// flag (bit 4 for main, or bit 20 after the shift for second), so 19 becomes 3.
			uint temp = condition & 8175u;
			string result;
			// Only 1 (start), 2 (stop) and 3 (both) produce text; every other masked value gives
			// "".
			if (temp != 1u)
			{
				if (temp != 2u)
				{
					if (temp != 3u)
					{
						result = "";
					}
					else
					{
						// The start is shown one higher than stored, so start 40 and stop 80
						// format text 672 with 41 and 80.
						result = this.res.Format(672u, thresholdStart + 1u, thresholdStop);
					}
				}
				else
				{
					result = this.res.Format(671u, thresholdStop);
				}
			}
			else
			{
				result = this.res.Format(670u, thresholdStart + 1u);
			}
			return result;
		}

		public bool IsInstalled
		{
			get { return this.isInstalled; }
		}

		public BatteryCondition Condition
		{
			get { return this.condition; }
		}

		public BatteryRemainingTime RemainingTime
		{
			get { return this.remainingTime; }
		}

		public BatteryCompletionTime CompletionTime
		{
			get { return this.completionTime; }
		}

		public BatteryRemainingPercent RemainingPercent
		{
			get { return this.remainingPercent; }
		}

		public BatteryStatus Status
		{
			get { return this.status; }
		}

		public string RemainingCapacity
		{
			get { return this.remainingCapacity; }
		}

		public string FullChargeCapacity
		{
			get { return this.fullChargeCapacity; }
		}

		public string DesignCapacity
		{
			get { return this.designCapacity; }
		}

		public string Wattage
		{
			get { return this.wattage; }
		}

		public string Current
		{
			get { return this.current; }
		}

		public string Voltage
		{
			get { return this.voltage; }
		}

		public string Temperature
		{
			get { return this.temperature; }
		}

		public string CycleCount
		{
			get { return this.cycleCount; }
		}

		public string ManufactureName
		{
			get { return this.manufactureName; }
		}

		public string ManufactureDate
		{
			get { return this.manufactureDate; }
		}

		public string FirstUsedDate
		{
			get { return this.firstUsedDate; }
		}

		public string SerialNumber
		{
			get { return this.serialNumber; }
		}

		public string BarCodingNumber
		{
			get { return this.barCodingNumber; }
		}

		public string DeviceName
		{
			get { return this.deviceName; }
		}

		public string DesignVoltage
		{
			get { return this.designVoltage; }
		}

		public string DeviceChemistry
		{
			get { return this.deviceChemistry; }
		}

		public string LastGaugeReset
		{
			get { return this.lastGaugeReset; }
		}

		public string ReconditioningDate
		{
			get { return this.reconditioningDate; }
		}

		/// <summary>
		/// With disposing true, the scale is destructed and deleted and sbs is deleted. Both
		/// pointers are then nulled, so a later call does not destruct the scale again. With
		/// disposing false, Release does the same freeing. myBattery is left alone in both cases.
		/// </summary>
		protected virtual unsafe void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.batteryScale != null)
				{
					NativeMethods.DestructBatteryScale(this.batteryScale);
					NativeMethods.delete(this.batteryScale);
				}
				NativeMethods.delete(sbs);
				this.batteryScale = null;
				this.sbs = null;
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
