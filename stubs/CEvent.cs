// Stand-in for the host's named event object (PWMDll's CEvent): each event keeps its name, the
// host counts how often each name was set and how many events are still open.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Evritra.PowerManager.PWMDllLib
{
	public unsafe struct CEvent
	{
		public fixed char Name[64];
	}

	public static unsafe class EventNative
	{
		public static Dictionary<string, int> SetCounts = new Dictionary<string, int>();
		public static int OpenEvents;

		public static CEvent* CreateEvent(string name)
		{
			CEvent* e = (CEvent*)Marshal.AllocHGlobal(sizeof(CEvent));
			for (int i = 0; i < 64; i++)
				e->Name[i] = i < name.Length && i < 63 ? name[i] : '\0';
			OpenEvents++;
			return e;
		}

		public static void SetEvent(CEvent* e)
		{
			string name = new string(e->Name);
			int count;
			SetCounts.TryGetValue(name, out count);
			SetCounts[name] = count + 1;
		}

		public static void DeleteEvent(CEvent* e)
		{
			Marshal.FreeHGlobal((IntPtr)e);
			OpenEvents--;
		}
	}
}
