/*
 * Maps power-plan data held in one unmanaged _POWERSCHEME_ITEM_IBM block onto managed properties.
 * PowerPlan owns the block through its item pointer. UpdateInternalData reads the header (id,
 * name, description, prohibit flags) and has the three settings groups refresh from fixed byte
 * offsets, and Dispose frees the block with Marshal.FreeHGlobal. SystemSettings and IdleTimers
 * each copy AC/DC pairs of uint values out of the block in Refresh and back into it in
 * ToPowerSchemeItemIBM, at matching offsets. The two sealed subclasses pass disposal to the base.
 */
using System;
using System.Runtime.InteropServices;
using Evritra.PowerManager.PWM_MI;

namespace Evritra.PowerManager.PWMUICtl
{
	/// <summary>
	/// Ten uint fields stored as AC/DC pairs at byte offsets 692 to 739 of the scheme block; each
	/// DC value sits 4 bytes after its AC value.
	/// </summary>
	public class SystemSettings : IDisposable
	{
		private uint valueOfCpuSpeedAC;
		private uint valueOfCpuSpeedDC;
		private uint valueOfC4AC;
		private uint valueOfC4DC;
		private uint valueOfOptiSchemeAC;
		private uint valueOfOptiSchemeDC;
		private uint valueOfBrightnessAC;
		private uint valueOfBrightnessDC;
		private uint valueOfAutoOddAC;
		private uint valueOfAutoOddDC;

		public unsafe SystemSettings()
		{
		}

		~SystemSettings()
		{
			Dispose(false);
		}

		// Refresh from _POWERSCHEME_ITEM_IBM object
		internal unsafe void Refresh(_POWERSCHEME_ITEM_IBM* item)
		{
			// Offsets in block order: Brightness 692/696, CpuSpeed 700/704, OptiScheme 708/712, C4
			// 724/728, AutoOdd 732/736. Bytes 716 to 723 are neither read nor written by this
			// class, so any offset changed here must also change in ToPowerSchemeItemIBM.
			valueOfCpuSpeedAC = *(uint*)((byte*)item + 700);
			valueOfCpuSpeedDC = *(uint*)((byte*)item + 704);
			valueOfC4AC = *(uint*)((byte*)item + 724);
			valueOfC4DC = *(uint*)((byte*)item + 728);
			valueOfOptiSchemeAC = *(uint*)((byte*)item + 708);
			valueOfOptiSchemeDC = *(uint*)((byte*)item + 712);
			valueOfBrightnessAC = *(uint*)((byte*)item + 692);
			valueOfBrightnessDC = *(uint*)((byte*)item + 696);
			valueOfAutoOddAC = *(uint*)((byte*)item + 732);
			valueOfAutoOddDC = *(uint*)((byte*)item + 736);
		}

		internal unsafe void Apply(_POWERSCHEME_ITEM_IBM* item)
		{
			// Same effect as ToPowerSchemeItemIBM; neither method touches the header or the
			// IdleTimers offsets.
			ToPowerSchemeItemIBM(item);
		}

		// Update parent's object
		internal unsafe void ToPowerSchemeItemIBM(_POWERSCHEME_ITEM_IBM* item)
		{
			*(uint*)((byte*)item + 700) = valueOfCpuSpeedAC;
			*(uint*)((byte*)item + 704) = valueOfCpuSpeedDC;
			*(uint*)((byte*)item + 724) = valueOfC4AC;
			*(uint*)((byte*)item + 728) = valueOfC4DC;
			*(uint*)((byte*)item + 708) = valueOfOptiSchemeAC;
			*(uint*)((byte*)item + 712) = valueOfOptiSchemeDC;
			*(uint*)((byte*)item + 692) = valueOfBrightnessAC;
			*(uint*)((byte*)item + 696) = valueOfBrightnessDC;
			*(uint*)((byte*)item + 732) = valueOfAutoOddAC;
			*(uint*)((byte*)item + 736) = valueOfAutoOddDC;
		}

		public uint ValueOfCpuSpeedAC
		{
			get { return valueOfCpuSpeedAC; }
			set { valueOfCpuSpeedAC = value; }
		}

		public uint ValueOfCpuSpeedDC
		{
			get { return valueOfCpuSpeedDC; }
			set { valueOfCpuSpeedDC = value; }
		}

		public uint ValueOfC4AC
		{
			get { return valueOfC4AC; }
			set { valueOfC4AC = value; }
		}

		public uint ValueOfC4DC
		{
			get { return valueOfC4DC; }
			set { valueOfC4DC = value; }
		}

		public uint ValueOfOptiSchemeAC
		{
			get { return valueOfOptiSchemeAC; }
			set { valueOfOptiSchemeAC = value; }
		}

		public uint ValueOfOptiSchemeDC
		{
			get { return valueOfOptiSchemeDC; }
			set { valueOfOptiSchemeDC = value; }
		}

		public uint ValueOfBrightnessAC
		{
			get { return valueOfBrightnessAC; }
			set { valueOfBrightnessAC = value; }
		}

		public uint ValueOfBrightnessDC
		{
			get { return valueOfBrightnessDC; }
			set { valueOfBrightnessDC = value; }
		}

		public uint ValueOfAutoOddAC
		{
			get { return valueOfAutoOddAC; }
			set { valueOfAutoOddAC = value; }
		}

		public uint ValueOfAutoOddDC
		{
			get { return valueOfAutoOddDC; }
			set { valueOfAutoOddDC = value; }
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

	/// <summary>
	/// Sixteen uint fields as AC/DC pairs covering offsets 660 to 691 and 740 to 771, on either
	/// side of the SystemSettings range.
	/// </summary>
	public class IdleTimers : IDisposable
	{
		private uint valueOfLowerBrightnessTimeAC;
		private uint valueOfLowerBrightnessTimeDC;
		private uint valueOfLowerBrightnessAC;
		private uint valueOfLowerBrightnessDC;
		private uint valueOfLowerRefreshRateTimeAC;
		private uint valueOfLowerRefreshRateTimeDC;
		private uint valueOfLowerRefreshRateAC;
		private uint valueOfLowerRefreshRateDC;
		private uint valueOfVideoTimeoutAC;
		private uint valueOfVideoTimeoutDC;
		private uint valueOfHddTimeoutAC;
		private uint valueOfHddTimeoutDC;
		private uint valueOfSuspendTimeoutAC;
		private uint valueOfSuspendTimeoutDC;
		private uint valueOfHiberTimeoutAC;
		private uint valueOfHiberTimeoutDC;

		public unsafe IdleTimers()
		{
		}

		~IdleTimers()
		{
			Dispose(false);
		}

		// Refresh from _POWERSCHEME_ITEM_IBM object
		internal unsafe void Refresh(_POWERSCHEME_ITEM_IBM* item)
		{
			// Offset map: SuspendTimeout 660/664, HddTimeout 668/672, VideoTimeout 676/680,
			// HiberTimeout 684/688, LowerBrightness 740/744, its time 748/752, LowerRefreshRate
			// 756/760, its time 764/768. Each value is 4 bytes, and the write-back in
			// ToPowerSchemeItemIBM must use the same offsets.
			valueOfLowerBrightnessTimeAC = *(uint*)((byte*)item + 748);
			valueOfLowerBrightnessTimeDC = *(uint*)((byte*)item + 752);
			valueOfLowerBrightnessAC = *(uint*)((byte*)item + 740);
			valueOfLowerBrightnessDC = *(uint*)((byte*)item + 744);
			valueOfLowerRefreshRateTimeAC = *(uint*)((byte*)item + 764);
			valueOfLowerRefreshRateTimeDC = *(uint*)((byte*)item + 768);
			valueOfLowerRefreshRateAC = *(uint*)((byte*)item + 756);
			valueOfLowerRefreshRateDC = *(uint*)((byte*)item + 760);
			valueOfVideoTimeoutAC = *(uint*)((byte*)item + 676);
			valueOfVideoTimeoutDC = *(uint*)((byte*)item + 680);
			valueOfHddTimeoutAC = *(uint*)((byte*)item + 668);
			valueOfHddTimeoutDC = *(uint*)((byte*)item + 672);
			valueOfSuspendTimeoutAC = *(uint*)((byte*)item + 660);
			valueOfSuspendTimeoutDC = *(uint*)((byte*)item + 664);
			valueOfHiberTimeoutAC = *(uint*)((byte*)item + 684);
			valueOfHiberTimeoutDC = *(uint*)((byte*)item + 688);
		}

		internal unsafe void Apply(_POWERSCHEME_ITEM_IBM* item)
		{
			ToPowerSchemeItemIBM(item);
		}

		// Update parent's object
		internal unsafe void ToPowerSchemeItemIBM(_POWERSCHEME_ITEM_IBM* item)
		{
			*(uint*)((byte*)item + 748) = valueOfLowerBrightnessTimeAC;
			*(uint*)((byte*)item + 752) = valueOfLowerBrightnessTimeDC;
			*(uint*)((byte*)item + 740) = valueOfLowerBrightnessAC;
			*(uint*)((byte*)item + 744) = valueOfLowerBrightnessDC;
			*(uint*)((byte*)item + 764) = valueOfLowerRefreshRateTimeAC;
			*(uint*)((byte*)item + 768) = valueOfLowerRefreshRateTimeDC;
			*(uint*)((byte*)item + 756) = valueOfLowerRefreshRateAC;
			*(uint*)((byte*)item + 760) = valueOfLowerRefreshRateDC;
			*(uint*)((byte*)item + 676) = valueOfVideoTimeoutAC;
			*(uint*)((byte*)item + 680) = valueOfVideoTimeoutDC;
			*(uint*)((byte*)item + 668) = valueOfHddTimeoutAC;
			*(uint*)((byte*)item + 672) = valueOfHddTimeoutDC;
			*(uint*)((byte*)item + 660) = valueOfSuspendTimeoutAC;
			*(uint*)((byte*)item + 664) = valueOfSuspendTimeoutDC;
			*(uint*)((byte*)item + 684) = valueOfHiberTimeoutAC;
			*(uint*)((byte*)item + 688) = valueOfHiberTimeoutDC;
		}

		public uint ValueOfLowerBrightnessTimeAC
		{
			get { return valueOfLowerBrightnessTimeAC; }
			set { valueOfLowerBrightnessTimeAC = value; }
		}

		public uint ValueOfLowerBrightnessTimeDC
		{
			get { return valueOfLowerBrightnessTimeDC; }
			set { valueOfLowerBrightnessTimeDC = value; }
		}

		public uint ValueOfLowerBrightnessAC
		{
			get { return valueOfLowerBrightnessAC; }
			set { valueOfLowerBrightnessAC = value; }
		}

		public uint ValueOfLowerBrightnessDC
		{
			get { return valueOfLowerBrightnessDC; }
			set { valueOfLowerBrightnessDC = value; }
		}

		public uint ValueOfLowerRefreshRateTimeAC
		{
			get { return valueOfLowerRefreshRateTimeAC; }
			set { valueOfLowerRefreshRateTimeAC = value; }
		}

		public uint ValueOfLowerRefreshRateTimeDC
		{
			get { return valueOfLowerRefreshRateTimeDC; }
			set { valueOfLowerRefreshRateTimeDC = value; }
		}

		public uint ValueOfLowerRefreshRateAC
		{
			get { return valueOfLowerRefreshRateAC; }
			set { valueOfLowerRefreshRateAC = value; }
		}

		public uint ValueOfLowerRefreshRateDC
		{
			get { return valueOfLowerRefreshRateDC; }
			set { valueOfLowerRefreshRateDC = value; }
		}

		public uint ValueOfVideoTimeoutAC
		{
			get { return valueOfVideoTimeoutAC; }
			set { valueOfVideoTimeoutAC = value; }
		}

		public uint ValueOfVideoTimeoutDC
		{
			get { return valueOfVideoTimeoutDC; }
			set { valueOfVideoTimeoutDC = value; }
		}

		public uint ValueOfHddTimeoutAC
		{
			get { return valueOfHddTimeoutAC; }
			set { valueOfHddTimeoutAC = value; }
		}

		public uint ValueOfHddTimeoutDC
		{
			get { return valueOfHddTimeoutDC; }
			set { valueOfHddTimeoutDC = value; }
		}

		public uint ValueOfSuspendTimeoutAC
		{
			get { return valueOfSuspendTimeoutAC; }
			set { valueOfSuspendTimeoutAC = value; }
		}

		public uint ValueOfSuspendTimeoutDC
		{
			get { return valueOfSuspendTimeoutDC; }
			set { valueOfSuspendTimeoutDC = value; }
		}

		public uint ValueOfHiberTimeoutAC
		{
			get { return valueOfHiberTimeoutAC; }
			set { valueOfHiberTimeoutAC = value; }
		}

		public uint ValueOfHiberTimeoutDC
		{
			get { return valueOfHiberTimeoutDC; }
			set { valueOfHiberTimeoutDC = value; }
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

	public partial class PowerPlanInformer : IDisposable
	{
		private Resource res;
		private unsafe _POWERSCHEME_ITEM_IBM* schemeItems;

		private PowerPlan CreateInvalidPlan()
		{
			return new PowerPlan();
		}

		/// <summary>
		/// Returns the wizard's uint result straight to the caller.
		/// </summary>
		public uint ShowNewPowerPlanWizard()
		{
			return res.ShowNewPowerPlanWizard();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public partial class PowerPlan : IDisposable
	{
		/// <summary>
		/// IsPresetScheme and CanRestore treat this all-bits-set value as meaning the plan is not
		/// predefined.
		/// </summary>
		public const uint INVALID_SECTION_NO = 0xFFFFFFFF;

		/// <summary>
		/// Has no setter; UpdateInternalData sets it to true.
		/// </summary>
		private bool isValid;
		private uint schemeId;
		private uint sectionNumberOfPredefined;
		/// <summary>
		/// These are filled from item in UpdateInternalData. SystemSettings and IdleTimers keep
		/// copies that reach item again only through ToPowerSchemeItemIBM or Apply.
		/// </summary>
		private EffectSettings myEffectSettings;
		private SystemSettings mySystemSettings;
		private IdleTimers myIdleTimers;

		// Resources
		protected Resource res;
		/// <summary>
		/// Unmanaged block owned by the plan: it is freed with Marshal.FreeHGlobal when the plan is
		/// disposed or finalized, then set to null. Refresh, UpdateInternalData and the group
		/// methods all dereference it.
		/// </summary>
		protected unsafe _POWERSCHEME_ITEM_IBM* item;
		private string name;
		private string description;
		/// <summary>
		/// Bit flags: bit 0 blocks delete, bit 1 blocks edit and bit 2 blocks rename, as tested in
		/// CanDelete, CanEdit and CanRename.
		/// </summary>
		private uint prohibit;

		/// <summary>
		/// The finalizer path also frees item, through FreeItem.
		/// </summary>
		~PowerPlan()
		{
			Dispose(false);
		}

		private unsafe void FreeItem()
		{
			Marshal.FreeHGlobal((IntPtr)item);
		}

		/// <summary>
		/// Call only after item holds a filled block; it reads the header, then lets the three
		/// groups refresh from the same pointer.
		/// </summary>
		internal unsafe void UpdateInternalData()
		{
			isValid = true;

			// Header layout: offset 0 is the scheme id, 4 the name, 132 the description and 656
			// prohibit. The name therefore has 128 bytes, or 64 UTF-16 chars, before the
			// description starts.
			schemeId = *(uint*)item;
			// new string(char*) copies up to the first null char, so the name must be
			// null-terminated inside its 128 bytes.
			name = new string((char*)((byte*)item + 4));
			// The section number comes from the name read here; the Name setter changes only the
			// managed string and does not recompute it.
			sectionNumberOfPredefined = GetSectionNoOfPredefinedScheme(name);
			description = new string((char*)((byte*)item + 132));
			prohibit = *(uint*)((byte*)item + 656);

			myEffectSettings.Refresh(item);
			mySystemSettings.Refresh(item);
			myIdleTimers.Refresh(item);
		}

		public bool IsPresetScheme()
		{
			return sectionNumberOfPredefined != INVALID_SECTION_NO;
		}

		public bool CanRename()
		{
			// Example: prohibit 5 (binary 101) gives CanRename false, CanDelete false and CanEdit
			// true.
			return ((prohibit >> 2) & 0x1) != 0x1;
		}

		public bool CanDelete()
		{
			return (prohibit & 0x1) != 0x1;
		}

		public bool CanEdit()
		{
			return ((prohibit >> 1) & 0x1) != 0x1;
		}

		/// <summary>
		/// Virtual; the base answer is the same test as IsPresetScheme.
		/// </summary>
		public virtual bool CanRestore()
		{
			return sectionNumberOfPredefined != INVALID_SECTION_NO;
		}

		/// <summary>
		/// Writes the system and idle-timer values into item, and only EffectSettings reads from
		/// it. Name, Description and Prohibit are not written back.
		/// </summary>
		public unsafe void Refresh()
		{
			mySystemSettings.ToPowerSchemeItemIBM(item);
			myIdleTimers.ToPowerSchemeItemIBM(item);
			myEffectSettings.Refresh(item);
		}

		/// <summary>
		/// The Name, Description and Prohibit setters change only the managed copies; the block at
		/// item is not updated from them.
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		public uint Prohibit
		{
			get { return prohibit; }
			set { prohibit = value; }
		}

		public bool IsValid
		{
			get { return isValid; }
		}

		public uint SchemeId
		{
			get { return schemeId; }
		}

		public uint SectionNumberOfPredefined
		{
			get { return sectionNumberOfPredefined; }
		}

		public EffectSettings MyEffectSettings
		{
			get { return myEffectSettings; }
		}

		public SystemSettings MySystemSettings
		{
			get { return mySystemSettings; }
		}

		public IdleTimers MyIdleTimers
		{
			get { return myIdleTimers; }
		}

		/// <summary>
		/// Both branches free the same native block; item is cleared so a second call frees nothing.
		/// </summary>
		protected virtual unsafe void Dispose(bool disposing)
		{
			if (disposing)
			{
				Marshal.FreeHGlobal((IntPtr)item);
			}
			else
			{
				FreeItem();
			}
			item = null;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public sealed class ThinkPadDefaultPlan : PowerPlan
	{
		/// <summary>
		/// Filled from the host's record of the predefined plan of section 0.
		/// </summary>
		public unsafe ThinkPadDefaultPlan()
		{
			// For each plan whose section number is 0, that plan's Apply receives this plan's
			// item, and UpdateInternalData then re-reads the block. With several matches, the last
			// one is applied last. The informer is disposed when the using block ends.
			using (PowerPlanInformer informer = new PowerPlanInformer())
			{
				// GetCount() is evaluated again on every pass of the loop.
				for (uint i = 0; i < informer.GetCount(); i++)
				{
					if (informer.GetPlan(i).SectionNumberOfPredefined == 0)
					{
						informer.GetPlan(i).Apply(item);
						UpdateInternalData();
					}
				}
			}
		}

		/// <summary>
		/// Only forwards to the base, which frees item and clears the pointer.
		/// </summary>
		protected sealed override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}

	public sealed class NewPowerPlan : PowerPlan
	{
		protected sealed override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
