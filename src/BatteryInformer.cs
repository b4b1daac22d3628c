/*
 * Combines both batteries and the overall battery items into one object for the UI. Refresh
 * updates each Battery (and through it their sub-items), then the shared time, percent and status
 * items and the health-mode switch. Only after that does it recompute capability, gauge title and
 * battery message from those fresh values. The error and invitation texts are built by joining
 * per-battery messages, each "" or ending in the divider. Two methods signal a host status-update
 * thread by posted messages, and Apply writes the health-mode choice back to the host.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
	public partial class BatteryInformer : IDisposable
	{
		/// <summary>
		/// Set to null by EndBatteryStatusUpdateThread, after which both thread methods do nothing.
		/// </summary>
		private unsafe CWinThread* pwrmgrThreadData;

		private Resource res;

		private Battery mainBattery;

		private Battery secondBattery;

		private BatteryRemainingTime remainingTime;

		private BatteryCompletionTime completionTime;

		private BatteryRemainingPercent remainingPercent;

		private BatteryStatus status;

		private LongBatteryHealthModeItem longBatteryHealthMode;

		private BatteryNo selectBattery;

		private uint timerElapse;

		private bool batteryMaintenaceIsCapable;

		private bool batteryMaintenaceIsEnable;

		private bool learnAboutBatteryIsCapable;

		private string titleOfGauge;

		private string messageOfBattery;

		private void Destroy()
		{
		}

		private void Release()
		{
		}

		/// <summary>
		/// The order is fixed, with main before second for each kind. High temperature is checked
		/// only for the second battery, and unsupported battery and wrong AC adapter only for main.
		/// Since each part is "" or ends in the divider, the result is "" when nothing is flagged.
		/// </summary>
		private string GetErrorMessage()
		{
			string result = "";
			result += mainBattery.GetErrorMessage();
			result += secondBattery.GetErrorMessage();
			result += mainBattery.GetTrickleChargeErrorMessage();
			result += secondBattery.GetTrickleChargeErrorMessage();
			result += secondBattery.GetHighTemperatureErrorMessage();
			result += mainBattery.GetUnsupportBatteryErrorMessage();
			result += mainBattery.GetOverheatedErrorMessage();
			result += secondBattery.GetOverheatedErrorMessage();
			result += mainBattery.GetPermanentErrorMessage();
			result += secondBattery.GetPermanentErrorMessage();
			result += mainBattery.GetNonThinkPadErrorMessage();
			result += secondBattery.GetNonThinkPadErrorMessage();
			return result + mainBattery.GetWrongACAdapterErrorMessage();
		}

		private string GetInvitationMessage()
		{
			string result = "";
			result += mainBattery.GetInvitation2Message();
			result += secondBattery.GetInvitation2Message();
			// Red invitations take precedence: Yellow ones are added only when neither battery is
			// Red. So a Red main battery and a Yellow second one give only the main's text.
			if (result == "")
			{
				result += mainBattery.GetInvitation1Message();
				result += secondBattery.GetInvitation1Message();
			}
			return result;
		}

		public void Refresh()
		{
			mainBattery.Refresh();
			secondBattery.Refresh();
			remainingTime.Refresh();
			completionTime.Refresh();
			remainingPercent.Refresh();
			status.Refresh();
			longBatteryHealthMode.Refresh();
			// These three run after every item refresh, so they work from this round's values.
			RefreshCapability();
			RefreshTitle();
			RefreshMessageOfBattery();
		}

		public void Apply()
		{
			// Only the health-mode switch is written back; the other items are read-only.
			longBatteryHealthMode.Apply();
		}

		public unsafe void RunBatteryStatusUpdateThread()
		{
			if (pwrmgrThreadData != null)
			{
				// Reads the thread id at offset 48 of the thread object and posts message 33069 to
				// it.
				NativeMethods.PostThreadMessageW((uint)*(int*)((byte*)pwrmgrThreadData + 48), 33069u, 0u, 0);
			}
		}

		public unsafe void EndBatteryStatusUpdateThread()
		{
			if (pwrmgrThreadData != null)
			{
				*(int*)((byte*)NativeMethods.AfxDynamicDownCast(NativeMethods.GetBatteryStatusThreadClass(), (CObject*)pwrmgrThreadData) + 68) = 1;
				NativeMethods.PostThreadMessageW((uint)*(int*)((byte*)pwrmgrThreadData + 48), 33070u, 0u, 0);
				pwrmgrThreadData = null;
			}
		}

		public void ShowMaintenanceDialog()
		{
			res.ShowMaintenanceDialog();
			// Recomputes the battery message once the dialog call returns.
			RefreshMessageOfBattery();
		}

		public Battery MainBattery
		{
			get { return this.mainBattery; }
		}

		public Battery SecondBattery
		{
			get { return this.secondBattery; }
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

		public LongBatteryHealthModeItem LongBatteryHealthMode
		{
			get { return this.longBatteryHealthMode; }
		}

		public uint TimerElapse
		{
			get { return this.timerElapse; }
		}

		public bool BatteryMaintenaceIsCapable
		{
			get { return this.batteryMaintenaceIsCapable; }
		}

		public bool BatteryMaintenaceIsEnable
		{
			get { return this.batteryMaintenaceIsEnable; }
		}

		public bool LearnAboutBatteryIsCapable
		{
			get { return this.learnAboutBatteryIsCapable; }
		}

		public string TitleOfGauge
		{
			get { return this.titleOfGauge; }
		}

		public string MessageOfBattery
		{
			get { return this.messageOfBattery; }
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
}
