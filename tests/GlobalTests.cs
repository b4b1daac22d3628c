/*
 * Tests the global power settings informer against the in-memory policy record, which the
 * constructor zeroes and then fills at byte offsets through Host.SetPolicy. Each test builds an
 * informer, changes values and calls Apply, then reads the result through a fresh informer or from
 * the raw record. The switch tests use Host.Device to make devices capable or not, and check that
 * Apply writes only to capable ones.
 */
using System.Windows.Forms;
using Evritra.PowerManager.PWM_MI;
using Evritra.PowerManager.PWMUICtl;
using Xunit;

namespace PWMUICtl.Tests
{
	public unsafe class GlobalTests
	{
		public GlobalTests()
		{
			// PwmMI.GlobalPolicy is static, so each test starts from a zeroed record. Offsets left
			// unset, such as the critical alarm's, read as off.
			PwmMI.GlobalPolicy = new _GLOBAL_POWER_POLICY();
			Host.SetPolicy(172, 4);          // password on resume
			Host.SetPolicy(100, 1);          // low battery alarm on
			// This is read back as ValueOfLowBatteryAt 10.
			Host.SetPolicy(104, 10);
			Host.SetPolicy(108, 4);          // hibernate
			// Apply replaces only the low part of this field, so setting notify to 2 later yields
			// 0x10002.
			Host.SetPolicy(116, 0x10001);    // notify with a message, other event bits kept
			Host.SetPolicy(52, 2);           // lid close: sleep
		}

		[Fact]
		public void InformerReadsThePolicyRecord()
		{
			using (GlobalPowerSettingInformer informer = new GlobalPowerSettingInformer())
			{
				GlobalAlarms alarms = informer.MyGlobalAlarms;
				Assert.True(informer.MyPowerManagementOptions.RequirePassword.IsChecked);
				Assert.True(alarms.LowBatteryIsEnabled);
				Assert.Equal(10u, alarms.ValueOfLowBatteryAt);
				Assert.Equal("Hibernate", new GlobalLowBatteryActionItem().GetSettableValueAC().ToString(alarms.ValueOfLowBatteryAction));
				Assert.Equal("Display a message", new LowBatteryNotifyItem().GetSettableValueAC().ToString(alarms.ValueOfLowBatteryNotify));
				// The critical alarm is off because the constructor left its bytes zero.
				Assert.False(alarms.CriticalIsEnabled);
				Assert.Equal("Sleep", new LidCloseItem().GetSettableValueAC().ToString(informer.MyGlobalEvents.ValueOfLidClose));
			}
		}

		[Fact]
		public void ApplyWritesThePolicyRecord()
		{
			using (GlobalPowerSettingInformer informer = new GlobalPowerSettingInformer())
			{
				// These values are written through one informer and Apply, then read back by a new
				// informer from the stored record.
				informer.MyGlobalEvents.ValueOfLidClose = 4;
				informer.MyGlobalEvents.ValueOfFnf4 = 16;
				informer.MyGlobalAlarms.CriticalIsEnabled = true;
				informer.MyGlobalAlarms.ValueOfCriticalAt = 3;
				informer.MyGlobalAlarms.ValueOfLowBatteryNotify = 2;
				informer.MyPowerManagementOptions.RequirePassword.IsChecked = false;
				informer.Apply();
			}
			using (GlobalPowerSettingInformer informer = new GlobalPowerSettingInformer())
			{
				Assert.Equal(4u, informer.MyGlobalEvents.ValueOfLidClose);
				Assert.Equal(16u, informer.MyGlobalEvents.ValueOfFnf4);
				Assert.True(informer.MyGlobalAlarms.CriticalIsEnabled);
				Assert.Equal(3u, informer.MyGlobalAlarms.ValueOfCriticalAt);
				// The low battery level is not touched here and keeps the constructor's 10 through
				// the write.
				Assert.Equal(10u, informer.MyGlobalAlarms.ValueOfLowBatteryAt);
				Assert.False(informer.MyPowerManagementOptions.RequirePassword.IsChecked);
			}
			// The lid close value set once is expected at offset 64 as well as at the 52 the
			// constructor used.
			Assert.Equal(4u, Host.Policy(64));
			Assert.Equal(0x10002u, Host.Policy(116));
		}

		[Fact]
		public void SwitchesGoToTheHostAndComeBack()
		{
			// Host.Device returns the switch itself, so Enabled and Size can be set on it
			// directly.
			Host.Device("Beep", 1, 0).Enabled = 1;
			Host.Device("LidCloseBeep", 1, 0);
			Host.Device("Hibernation", 1, 0).Size = 1 << 30;
			Host.Device("AlwaysOnUSB", 1, 0);
			Host.Device("VideoPlayback", 1, 0);
			PwmgrNative.theDynamicBrightnessControl().Capable = 1;
			using (GlobalPowerSettingInformer informer = new GlobalPowerSettingInformer())
			{
				PowerManagementOptions options = informer.MyPowerManagementOptions;
				Assert.True(options.BeepPowerCtl.IsEnabled);
				options.BeepPowerCtl.IsChecked = true;
				options.BeepPowerCtl.LidCloseBeepIsChecked = true;
				options.Hibernation.IsChecked = true;
				options.AlwaysOnUSB.IsChecked = true;
				options.VideoPlayback.IsChecked = true;
				options.DynamicBrightness.ScreenLockIsChecked = true;
				informer.Apply();
			}
			// The screen lock box maps to the dynamic brightness control's Winlock switch.
			Assert.Equal(1, PwmgrNative.theDynamicBrightnessControl().Winlock);
			using (GlobalPowerSettingInformer informer = new GlobalPowerSettingInformer())
			{
				PowerManagementOptions options = informer.MyPowerManagementOptions;
				Assert.True(options.BeepPowerCtl.IsChecked && options.BeepPowerCtl.LidCloseBeepIsChecked);
				Assert.True(options.Hibernation.IsChecked && options.AlwaysOnUSB.IsChecked && options.VideoPlayback.IsChecked);
				Assert.True(options.DynamicBrightness.IsChecked);
			}
		}

		[Fact]
		public void ApplyWritesNothingWhenNotCapable()
		{
			// With every switch not capable, Apply is expected to leave each Value and Logoff at
			// zero, even with every box checked.
			foreach (string device in new[] { "Beep", "LidCloseBeep", "Hibernation", "AlwaysOnUSB", "VideoPlayback" })
				Host.Device(device, 0, 0);
			PwmgrNative.theDynamicBrightnessControl().Capable = 0;
			PwmgrNative.theDynamicBrightnessControl().Logoff = 0;
			using (GlobalPowerSettingInformer informer = new GlobalPowerSettingInformer())
			{
				PowerManagementOptions options = informer.MyPowerManagementOptions;
				Assert.False(options.Hibernation.IsCapable());
				options.BeepPowerCtl.IsChecked = options.BeepPowerCtl.LidCloseBeepIsChecked = true;
				options.Hibernation.IsChecked = options.AlwaysOnUSB.IsChecked = options.VideoPlayback.IsChecked = true;
				options.DynamicBrightness.LogOffIsChecked = true;
				informer.Apply();
			}
			Assert.Equal(0u, PwmgrNative.theDevice("Beep").Value + PwmgrNative.theDevice("LidCloseBeep").Value
				+ PwmgrNative.theDevice("Hibernation").Value + PwmgrNative.theDevice("AlwaysOnUSB").Value + PwmgrNative.theVideoPlayback().Value);
			Assert.Equal(0, PwmgrNative.theDynamicBrightnessControl().Logoff);
		}

		[Fact]
		public void LidClosedDialogSetsTheLidCloseBeep()
		{
			// With lid close left at sleep by the constructor, the beep box is expected to be
			// enabled, and OK stores it as checked.
			Host.Device("Beep", 1, 1).Enabled = 1;
			Host.Device("LidCloseBeep", 1, 0);
			using (GlobalPowerSettingInformer informer = new GlobalPowerSettingInformer())
			{
				bool enabled = false;
				Host.Drive(informer.ShowAdvancedLidClosedDialog, form =>
				{
					CheckBox beep = Host.Find<CheckBox>(form, "beep");
					enabled = beep.Enabled;
					beep.Checked = true;
					Host.Ok(form);
				});
				Assert.True(enabled);
				Assert.True(informer.MyPowerManagementOptions.BeepPowerCtl.LidCloseBeepIsChecked);

				// With lid close set to 1 the box is expected to be disabled, and Cancel keeps the
				// earlier checked state.
				informer.MyGlobalEvents.ValueOfLidClose = 1;
				Host.Drive(informer.ShowAdvancedLidClosedDialog, form =>
				{
					enabled = Host.Find<CheckBox>(form, "beep").Enabled;
					Host.Find<CheckBox>(form, "beep").Checked = false;
					form.CancelButton.PerformClick();
				});
				Assert.False(enabled);
				Assert.True(informer.MyPowerManagementOptions.BeepPowerCtl.LidCloseBeepIsChecked);
			}
		}

		[Fact]
		public void HibernationDialogShowsTheDriveAndFile()
		{
			// 3 × 2^29 bytes is 1.5 × 2^30, shown as "1.5 GB".
			Host.Device("Hibernation", 1, 1).Size = 3UL << 29;
			using (GlobalPowerSettingInformer informer = new GlobalPowerSettingInformer())
			{
				string drive = null, created = null, fileSize = null;
				Host.Drive(informer.MyPowerManagementOptions.Hibernation.ShowHiberDetailDialog, form =>
				{
					drive = Host.Find<Label>(form, "drive").Text;
					created = Host.Find<Label>(form, "created").Text;
					fileSize = Host.Find<Label>(form, "fileSize").Text;
					Host.Ok(form);
				});
				Assert.False(string.IsNullOrEmpty(drive));
				Assert.Equal("Created", created);
				Assert.Equal("1.5 GB", fileSize);
			}
		}
	}
}
