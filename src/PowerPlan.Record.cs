using System.Collections.Generic;
using System.Runtime.InteropServices;
using Evritra.PowerManager.PWM_MI;

namespace Evritra.PowerManager.PWMUICtl
{
	public partial class PowerPlan
	{
		private static List<string> predefinedPlans;

		/// <summary>
		/// Owns an empty record from AllocHGlobal; the plan is not valid until Fill reads one.
		/// </summary>
		public unsafe PowerPlan()
		{
			res = new Resource();
			myEffectSettings = new EffectSettings();
			mySystemSettings = new SystemSettings();
			myIdleTimers = new IdleTimers();
			name = "";
			description = "";
			sectionNumberOfPredefined = INVALID_SECTION_NO;
			item = (_POWERSCHEME_ITEM_IBM*)Marshal.AllocHGlobal(sizeof(_POWERSCHEME_ITEM_IBM));
			*item = default(_POWERSCHEME_ITEM_IBM);
		}

		/// <summary>
		/// Copies the record into the plan's own and reads it.
		/// </summary>
		internal unsafe void Fill(_POWERSCHEME_ITEM_IBM* record)
		{
			*item = *record;
			UpdateInternalData();
		}

		/// <summary>
		/// Writes the name, description, prohibit flags, settings and timers into the plan's own
		/// record and copies it to record.
		/// </summary>
		internal unsafe void Apply(_POWERSCHEME_ITEM_IBM* record)
		{
			WriteText((char*)((byte*)item + 4), name, 64);
			WriteText((char*)((byte*)item + 132), description, 262);
			*(uint*)((byte*)item + 656) = prohibit;
			mySystemSettings.Apply(item);
			myIdleTimers.Apply(item);
			*record = *item;
		}

		/// <summary>
		/// Null-terminated UTF-16 in a field of size characters; longer text is cut.
		/// </summary>
		private static unsafe void WriteText(char* field, string text, int size)
		{
			for (int i = 0; i < size; i++)
			{
				field[i] = i < text.Length && i < size - 1 ? text[i] : '\0';
			}
		}

		/// <summary>
		/// The line number of the name in the predefined plans (PredefinedPlans.txt, read once).
		/// </summary>
		private uint GetSectionNoOfPredefinedScheme(string name)
		{
			if (predefinedPlans == null)
			{
				predefinedPlans = Resource.ReadLines("PredefinedPlans.txt");
			}
			int section = predefinedPlans.IndexOf(name);
			return section < 0 ? INVALID_SECTION_NO : (uint)section;
		}
	}
}
