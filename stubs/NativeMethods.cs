// Stand-in for the host's battery layer: the battery objects of the total, main and second slot,
// their smart battery status, the battery scale, MFC's thread and object types, and the battery
// status thread. It starts with no battery installed; an example or a test writes the main and
// second battery objects through their public fields, and the host sums them into the total.
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading;

namespace Evritra.PowerManager.PWMUICtl
{
	/// <summary>Smart battery status block, 192 bytes. Capacities in mWh, current in mA, voltages in
	/// mV, temperature in 0.1 K, dates packed as day | month &lt;&lt; 5 | (year - 1980) &lt;&lt; 9.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 192)]
	public unsafe struct _SMART_BATTERY_STATUS
	{
		[FieldOffset(0)] public int RemainingCapacity;
		[FieldOffset(4)] public int FullChargeCapacity;
		[FieldOffset(8)] public int DesignCapacity;
		[FieldOffset(12)] public int Current;
		[FieldOffset(16)] public int Voltage;
		[FieldOffset(20)] public int Temperature;
		[FieldOffset(24)] public int CycleCount;
		[FieldOffset(28)] public int DesignVoltage;
		[FieldOffset(32)] public int ManufactureDate;
		[FieldOffset(36)] public int FirstUsedDate;
		[FieldOffset(40)] public int SerialNumber;
		[FieldOffset(44)] public int ReconditioningDate;
		[FieldOffset(48)] public fixed char ManufactureName[16];
		[FieldOffset(80)] public fixed char DeviceName[16];
		[FieldOffset(120)] public int ChemistryPresent;
		[FieldOffset(124)] public int ChemistryCode;
		[FieldOffset(128)] public fixed char BarCodingNumber[32];
	}

	/// <summary>One battery object. Status and Condition hold the values of the library's
	/// BatteryStatus.Status and BatteryCondition.Condition; ConditionBits and the thresholds are the
	/// battery maintenance state of this battery.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 632)]
	public struct CPwrMgrBattery
	{
		[FieldOffset(0)] public int Installed;
		[FieldOffset(4)] public int Percent;
		[FieldOffset(8)] public int Status;
		[FieldOffset(12)] public int RemainingMinutes;
		[FieldOffset(16)] public int CompletionMinutes;
		[FieldOffset(20)] public int Condition;
		[FieldOffset(28)] public int Error;
		[FieldOffset(304)] public int TrickleChargeError;
		[FieldOffset(308)] public int HighTemperature;
		[FieldOffset(312)] public int Unsupported;
		[FieldOffset(316)] public int Overheated;
		[FieldOffset(320)] public int PermanentError;
		[FieldOffset(324)] public int NonGenuine;
		[FieldOffset(328)] public int WrongACAdapter;
		[FieldOffset(432)] public int ConditionBits;
		[FieldOffset(436)] public byte ThresholdStart;
		[FieldOffset(437)] public byte ThresholdStop;
		[FieldOffset(440)] public _SMART_BATTERY_STATUS Sbs;
	}

	public unsafe struct CPwrMgrBatteryScale
	{
		public CPwrMgrBattery* Battery;
	}

	public struct CObject
	{
		public IntPtr RuntimeClass;
	}

	[StructLayout(LayoutKind.Explicit, Size = 52)]
	public struct CWinThread
	{
		[FieldOffset(0)] public IntPtr RuntimeClass;
		[FieldOffset(48)] public int m_nThreadID;
	}

	public static unsafe class NativeMethods
	{
		private static readonly CPwrMgrBattery*[] batteries = new CPwrMgrBattery*[3];
		private static readonly IntPtr batteryStatusThreadClass = Marshal.AllocHGlobal(8);
		private static readonly ConcurrentDictionary<uint, BlockingCollection<uint>> queues =
			new ConcurrentDictionary<uint, BlockingCollection<uint>>();
		private static CWinThread* statusThreadData;
		public static Thread StatusThread;
		public static int StatusUpdates;
		public static Version WindowsVersion = Environment.OSVersion.Version;

		static NativeMethods()
		{
			for (int i = 0; i < 3; i++)
				batteries[i] = (CPwrMgrBattery*)Zeroed(sizeof(CPwrMgrBattery));
		}

		private static void* Zeroed(int size)
		{
			byte* p = (byte*)Marshal.AllocHGlobal(size);
			for (int i = 0; i < size; i++)
				p[i] = 0;
			return p;
		}

		public static Version GetWindowsVersion()
		{
			return WindowsVersion;
		}

		/// <summary>0 total, 1 main, 2 second.</summary>
		public static CPwrMgrBattery* GetBattery(uint no)
		{
			return batteries[no];
		}

		/// <summary>Reads the batteries again: the total sums the main and the second battery.</summary>
		public static void RefreshBattery(CPwrMgrBattery* battery)
		{
			CPwrMgrBattery* t = batteries[0], m = batteries[1], s = batteries[2];
			int count = m->Installed + s->Installed;
			t->Installed = count > 0 ? 1 : 0;
			t->Percent = count == 0 ? 0 : (m->Installed * m->Percent + s->Installed * s->Percent) / count;
			t->RemainingMinutes = m->Installed * m->RemainingMinutes + s->Installed * s->RemainingMinutes;
			t->CompletionMinutes = Math.Max(m->Installed * m->CompletionMinutes, s->Installed * s->CompletionMinutes);
			t->Status = m->Installed != 0 ? m->Status : s->Installed != 0 ? s->Status : 5;
			t->Condition = m->Installed != 0 ? m->Condition : s->Condition;
		}

		public static void GetSmartBatteryStatus(CPwrMgrBattery* battery, _SMART_BATTERY_STATUS* sbs)
		{
			*sbs = battery->Sbs;
		}

		public static CPwrMgrBatteryScale* NewBatteryScale(CPwrMgrBattery* battery)
		{
			CPwrMgrBatteryScale* scale = (CPwrMgrBatteryScale*)Zeroed(sizeof(CPwrMgrBatteryScale));
			scale->Battery = battery;
			return scale;
		}

		public static void DestructBatteryScale(CPwrMgrBatteryScale* scale)
		{
			scale->Battery = null;
		}

		public static _SMART_BATTERY_STATUS* NewSmartBatteryStatus()
		{
			return (_SMART_BATTERY_STATUS*)Zeroed(sizeof(_SMART_BATTERY_STATUS));
		}

		public static void delete(void* p)
		{
			if (p != null)
				Marshal.FreeHGlobal((IntPtr)p);
		}

		/// <summary>Charge condition bits of both batteries: the main battery's in bits 0-15, the
		/// second's in bits 16-31.</summary>
		public static uint GetBatteryConditions()
		{
			return (uint)(batteries[1]->ConditionBits & 0xFFFF) | (uint)batteries[2]->ConditionBits << 16;
		}

		/// <summary>Start and stop thresholds: main in bytes 0 and 1, second in bytes 2 and 3.</summary>
		public static uint GetBatteryThresholds()
		{
			CPwrMgrBattery* m = batteries[1], s = batteries[2];
			return m->ThresholdStart | (uint)m->ThresholdStop << 8 | (uint)s->ThresholdStart << 16 | (uint)s->ThresholdStop << 24;
		}

		/// <summary>Stores the thresholds (0: none) and the gauge-reset request: condition bit 0 start
		/// threshold set, bit 1 stop threshold set, bit 4 gauge reset requested.</summary>
		public static void SetBatteryMaintenance(CPwrMgrBattery* battery, uint start, uint stop, int gaugeReset)
		{
			battery->ThresholdStart = (byte)start;
			battery->ThresholdStop = (byte)stop;
			int bits = battery->ConditionBits & ~0x13;
			battery->ConditionBits = bits | (start != 0 ? 1 : 0) | (stop != 0 ? 2 : 0) | (gaugeReset != 0 ? 16 : 0);
		}

		public static void* GetBatteryStatusThreadClass()
		{
			return (void*)batteryStatusThreadClass;
		}

		public static CObject* AfxDynamicDownCast(void* runtimeClass, CObject* obj)
		{
			return obj != null && obj->RuntimeClass == (IntPtr)runtimeClass ? obj : null;
		}

		/// <summary>The battery status thread object (72 bytes: thread id at 48, stop flag at 68);
		/// started on first use and again once it has been told to stop. A stopped thread's object
		/// stays allocated, as a caller may still hold it.</summary>
		public static CWinThread* theBatteryStatusThread()
		{
			if (statusThreadData == null || *(int*)((byte*)statusThreadData + 68) != 0)
			{
				CWinThread* data = (CWinThread*)Zeroed(72);
				data->RuntimeClass = batteryStatusThreadClass;
				BlockingCollection<uint> queue = new BlockingCollection<uint>();
				Thread thread = new Thread(() => RunStatusThread(data, queue));
				thread.IsBackground = true;
				data->m_nThreadID = thread.ManagedThreadId;
				queues[(uint)thread.ManagedThreadId] = queue;
				statusThreadData = data;
				StatusThread = thread;
				thread.Start();
			}
			return statusThreadData;
		}

		private static void RunStatusThread(CWinThread* data, BlockingCollection<uint> queue)
		{
			while (true)
			{
				uint message = queue.Take();
				if (message == 33069u)
				{
					RefreshBattery(batteries[0]);
					Interlocked.Increment(ref StatusUpdates);
				}
				else if (message == 33070u && *(int*)((byte*)data + 68) != 0)
				{
					break;
				}
			}
			BlockingCollection<uint> ended;
			queues.TryRemove((uint)data->m_nThreadID, out ended);
		}

		public static int PostThreadMessageW(uint threadId, uint message, uint wParam, int lParam)
		{
			BlockingCollection<uint> queue;
			if (!queues.TryGetValue(threadId, out queue))
				return 0;
			queue.Add(message);
			return 1;
		}
	}
}
