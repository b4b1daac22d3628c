// Stand-in for the host's PWM_MI layer: the power plan records and the global power policy record
// as the power manager service holds them, kept in memory for one process. It starts with no plan
// and an all-zero policy; an example or a test adds records to Schemes and writes GlobalPolicy.
using System;
using System.Collections.Generic;

namespace Evritra.PowerManager.PWM_MI
{
	/// <summary>One power plan record, 772 bytes, at the offsets in shared/DESIGN.md.</summary>
	public unsafe struct _POWERSCHEME_ITEM_IBM
	{
		public fixed byte Bytes[772];
	}

	/// <summary>The global power policy record, 192 bytes (the Windows GLOBAL_POWER_POLICY layout).</summary>
	public unsafe struct _GLOBAL_POWER_POLICY
	{
		public fixed byte Bytes[192];
	}

	public static unsafe class PwmMI
	{
		public static List<_POWERSCHEME_ITEM_IBM> Schemes = new List<_POWERSCHEME_ITEM_IBM>();
		public static _GLOBAL_POWER_POLICY GlobalPolicy;

		private static uint SchemeId(_POWERSCHEME_ITEM_IBM item)
		{
			return *(uint*)item.Bytes;
		}

		public static uint GetPwrSchemeCount()
		{
			return (uint)Schemes.Count;
		}

		public static void ReadPwrSchemes(_POWERSCHEME_ITEM_IBM* items, uint count)
		{
			for (int i = 0; i < count && i < Schemes.Count; i++)
				items[i] = Schemes[i];
		}

		/// <summary>Stores each record over the held record with the same scheme id.</summary>
		public static void WritePwrSchemes(_POWERSCHEME_ITEM_IBM* items, uint count)
		{
			for (int i = 0; i < count; i++)
			{
				int at = Schemes.FindIndex(s => SchemeId(s) == *(uint*)items[i].Bytes);
				if (at >= 0)
					Schemes[at] = items[i];
			}
		}

		/// <summary>Adds a copy of the record under a new scheme id and returns that id.</summary>
		public static uint CreatePwrScheme(_POWERSCHEME_ITEM_IBM* item)
		{
			uint id = 0;
			foreach (_POWERSCHEME_ITEM_IBM s in Schemes)
				id = Math.Max(id, SchemeId(s) + 1);
			_POWERSCHEME_ITEM_IBM copy = *item;
			*(uint*)copy.Bytes = id;
			Schemes.Add(copy);
			return id;
		}

		public static void ReadGlobalPwrPolicy(_GLOBAL_POWER_POLICY* gpp)
		{
			*gpp = GlobalPolicy;
		}

		public static void WriteGlobalPwrPolicy(_GLOBAL_POWER_POLICY* gpp)
		{
			GlobalPolicy = *gpp;
		}
	}
}
