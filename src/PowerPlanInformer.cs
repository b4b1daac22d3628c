using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Evritra.PowerManager.PWM_MI;

namespace Evritra.PowerManager.PWMUICtl
{
	public partial class PowerPlanInformer
	{
		private List<PowerPlan> plans;

		public PowerPlanInformer()
		{
			res = new Resource();
			plans = new List<PowerPlan>();
			Refresh();
		}

		~PowerPlanInformer()
		{
			Dispose(false);
		}

		/// <summary>
		/// Reads the host's plan records again and makes one plan for each.
		/// </summary>
		public unsafe void Refresh()
		{
			FreePlans();
			uint count = PwmMI.GetPwrSchemeCount();
			schemeItems = (_POWERSCHEME_ITEM_IBM*)Marshal.AllocHGlobal(sizeof(_POWERSCHEME_ITEM_IBM) * (int)count);
			PwmMI.ReadPwrSchemes(schemeItems, count);
			for (uint i = 0; i < count; i++)
			{
				PowerPlan plan = new PowerPlan();
				plan.Fill(schemeItems + i);
				plans.Add(plan);
			}
		}

		public uint GetCount()
		{
			return (uint)plans.Count;
		}

		/// <summary>
		/// An invalid plan past the end, as ValueWithIndex answers an index out of range.
		/// </summary>
		public PowerPlan GetPlan(uint index)
		{
			return index < (uint)plans.Count ? plans[(int)index] : CreateInvalidPlan();
		}

		public PowerPlan GetPlanBySchemeId(uint schemeId)
		{
			foreach (PowerPlan plan in plans)
			{
				if (plan.SchemeId == schemeId)
					return plan;
			}
			return CreateInvalidPlan();
		}

		/// <summary>
		/// Writes every plan into its record and hands the records to the host.
		/// </summary>
		public unsafe void Apply()
		{
			for (int i = 0; i < plans.Count; i++)
			{
				plans[i].Apply(schemeItems + i);
			}
			PwmMI.WritePwrSchemes(schemeItems, (uint)plans.Count);
		}

		private unsafe void FreePlans()
		{
			foreach (PowerPlan plan in plans)
			{
				plan.Dispose();
			}
			plans.Clear();
			Marshal.FreeHGlobal((IntPtr)schemeItems);
			schemeItems = null;
		}

		/// <summary>
		/// The finalizer frees only the records; the plans finalize themselves.
		/// </summary>
		protected virtual unsafe void Dispose(bool disposing)
		{
			if (disposing)
			{
				FreePlans();
			}
			else
			{
				Marshal.FreeHGlobal((IntPtr)schemeItems);
			}
		}
	}
}
