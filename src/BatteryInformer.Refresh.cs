namespace Evritra.PowerManager.PWMUICtl
{
	public partial class BatteryInformer
	{
		/// <summary>
		/// Milliseconds between the screen's battery updates.
		/// </summary>
		private const uint TIMER_ELAPSE = 1000u;

		public unsafe BatteryInformer()
		{
			res = new Resource();
			mainBattery = new Battery(BatteryNo.main);
			secondBattery = new Battery(BatteryNo.second);
			remainingTime = new BatteryRemainingTime(BatteryNo.total);
			completionTime = new BatteryCompletionTime(BatteryNo.total);
			remainingPercent = new BatteryRemainingPercent(BatteryNo.total);
			status = new BatteryStatus(BatteryNo.total);
			longBatteryHealthMode = new LongBatteryHealthModeItem();
			timerElapse = TIMER_ELAPSE;
			pwrmgrThreadData = NativeMethods.theBatteryStatusThread();
			// Refresh comes last: the refresh steps read the batteries, percent and status created
			// above.
			Refresh();
		}

		private void RefreshCapability()
		{
			DeviceSwitch maintenance = PwmgrNative.theDevice("BatteryMaintenance");
			// Only a result of 1 counts as true.
			batteryMaintenaceIsCapable = PwmgrNative.PwmgrInterface_IsCapable(maintenance) == 1;
			batteryMaintenaceIsEnable = PwmgrNative.PwmgrInterface_IsEnabled(maintenance) == 1;
			learnAboutBatteryIsCapable = SettingItem.IsHostCapable("LearnAboutBattery");
		}

		/// <summary>
		/// The total percent and status, e.g. "55% (Discharging)".
		/// </summary>
		private void RefreshTitle()
		{
			// Text 614 takes the total percent and status; main at 55% and second at 45% give "50%
			// (Discharging)".
			titleOfGauge = res.Format(614u, remainingPercent.Percent, status.ToString());
		}

		private void RefreshMessageOfBattery()
		{
			// Read once, so all four battery parts use the same condition and threshold values.
			uint condition = NativeMethods.GetBatteryConditions();
			uint thresholds = NativeMethods.GetBatteryThresholds();
			messageOfBattery = GetErrorMessage() + GetInvitationMessage()
				+ mainBattery.GetThresholdsMessage(condition, thresholds)
				+ secondBattery.GetThresholdsMessage(condition, thresholds)
				+ mainBattery.GetReconditionMessage(condition)
				+ secondBattery.GetReconditionMessage(condition);
		}
	}
}
