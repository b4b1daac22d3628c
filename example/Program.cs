// Seeds the host stand-in (stubs/) with a main battery and two power plans, then uses the library
// as a settings screen would.
using System;
using Evritra.PowerManager.PWM_MI;
using Evritra.PowerManager.PWMUICtl;

static class Program
{
	/// <summary>
	/// Writes a plan record by byte offset. Name and description go in as UTF-16 with no
	/// terminator, so the zeroed new item ends them; bytes 4 to 132 leave room for 64 name
	/// characters.
	/// </summary>
	static unsafe _POWERSCHEME_ITEM_IBM Plan(uint id, string name, string description, uint cpuSpeedAC)
	{
		_POWERSCHEME_ITEM_IBM item = new _POWERSCHEME_ITEM_IBM();
		byte* p = item.Bytes;
		*(uint*)p = id;
		for (int i = 0; i < name.Length; i++) ((char*)(p + 4))[i] = name[i];
		for (int i = 0; i < description.Length; i++) ((char*)(p + 132))[i] = description[i];
		*(uint*)(p + 660) = 600;        // sleep after 10 minutes on AC
		*(uint*)(p + 700) = cpuSpeedAC;
		return item;
	}

	static unsafe void Main()
	{
		PwmMI.Schemes.Add(Plan(0, "Default", "Balanced for everyday use", 2));
		PwmMI.Schemes.Add(Plan(1, "Long trip", "Longest battery life", 4));
		CPwrMgrBattery* main = NativeMethods.GetBattery(1);
		main->Installed = 1;
		main->Percent = 72;
		main->Status = 1;               // discharging
		main->RemainingMinutes = 154;
		// GlobalPolicy is a static field, so its address can only be taken while it is pinned.
		fixed (_GLOBAL_POWER_POLICY* gpp = &PwmMI.GlobalPolicy)
		{
			*(uint*)((byte*)gpp + 52) = 2;    // lid close: sleep
		}

		using (PowerPlanInformer plans = new PowerPlanInformer())
		{
			for (uint i = 0; i < plans.GetCount(); i++)
			{
				PowerPlan plan = plans.GetPlan(i);
				// The suspend list turns seconds into text, e.g. 600 gives "10 minutes".
				Console.WriteLine("Plan {0}: {1} - {2}, sleep on AC after {3}, performance {4}", plan.SchemeId, plan.Name,
					plan.Description, new SuspendTimeoutItem().GetSettableValueAC().ToString(plan.MyIdleTimers.ValueOfSuspendTimeoutAC),
					plan.MyEffectSettings.PerformanceAC);
			}
		}
		using (BatteryInformer battery = new BatteryInformer())
		{
			Console.WriteLine("Battery: {0}, {1}, {2} left ({3})", battery.RemainingPercent, battery.Status, battery.RemainingTime,
				battery.TitleOfGauge);
			// The status thread is ended before the informer is disposed, as in every test.
			battery.EndBatteryStatusUpdateThread();
		}
		LidCloseItem lidClose = new LidCloseItem();
		using (GlobalPowerSettingInformer settings = new GlobalPowerSettingInformer())
		{
			Console.WriteLine("Lid close: {0}, password on resume: {1}", lidClose.GetSettableValueAC().ToString(settings.MyGlobalEvents.ValueOfLidClose),
				settings.MyPowerManagementOptions.RequirePassword.IsChecked);
			settings.MyGlobalEvents.ValueOfLidClose = 4;
			settings.Apply();
		}
		// A fresh informer rereads the record, showing what Apply stored.
		using (GlobalPowerSettingInformer settings = new GlobalPowerSettingInformer())
		{
			Console.WriteLine("Lid close after Apply: {0}", lidClose.GetSettableValueAC().ToString(settings.MyGlobalEvents.ValueOfLidClose));
		}
	}
}
