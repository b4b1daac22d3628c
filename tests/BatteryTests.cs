/*
 * Exercises the battery informer against two packs held in memory: the main pack discharging at
 * 55% and the second charging at 45%. The constructor sets them up again for each test through the
 * pointers it keeps. Each test builds a BatteryInformer, reads its formatted texts or drives a
 * dialog, and calls EndBatteryStatusUpdateThread before the informer is disposed. The message
 * tests set fault fields on the packs and check both the wording and the order of the combined
 * message.
 */
using System.Threading;
using System.Windows.Forms;
using Evritra.PowerManager.PWMUICtl;
using Xunit;

namespace PWMUICtl.Tests
{
	public unsafe class BatteryTests
	{
		/// <summary>
		/// These point into the host's battery records, so a write through them changes what a
		/// later informer or Refresh reads.
		/// </summary>
		private readonly CPwrMgrBattery* main;
		private readonly CPwrMgrBattery* second;

		public BatteryTests()
		{
			main = Host.Battery(1, 1);
			main->Percent = 55;
			main->Status = (int)BatteryStatus.Status.discharge;
			// The 90 remaining minutes are expected to read as "1 h 30 min".
			main->RemainingMinutes = 90;
			main->Condition = (int)BatteryCondition.Condition.Green;
			second = Host.Battery(2, 1);
			second->Percent = 45;
			second->Status = (int)BatteryStatus.Status.charge;
			second->CompletionMinutes = 40;
		}

		[Fact]
		public void InformerShowsTheBatteries()
		{
			// The test expects the three capacities back verbatim in mWh; the derived values are
			// worked out below.
			_SMART_BATTERY_STATUS* sbs = &main->Sbs;
			sbs->RemainingCapacity = 30000;
			sbs->FullChargeCapacity = 50000;
			sbs->DesignCapacity = 56000;
			// Wattage is current times voltage: -1500 mA × 11.100 V = -16650 mW.
			sbs->Current = -1500;
			sbs->Voltage = 11100;
			// Temperature is in tenths of a kelvin: 3031 − 2731 = 300 tenths, shown as 30.0 °C.
			sbs->Temperature = 3031;
			sbs->CycleCount = 12;
			sbs->DesignVoltage = 10800;
			// The date is packed as day | month << 5 | (year − 1980) << 9: day 17, month 5, 1980 +
			// 44 = 2024, read back as 2024-05-17.
			sbs->ManufactureDate = 17 | 5 << 5 | 44 << 9;
			sbs->SerialNumber = 4711;
			sbs->ChemistryPresent = 1;
			sbs->ChemistryCode = 4096;
			Host.Text(sbs->ManufactureName, "Maker");
			Host.Text(sbs->DeviceName, "Pack 6");
			Host.Text(sbs->BarCodingNumber, "BC123");
			using (BatteryInformer informer = new BatteryInformer())
			{
				Battery battery = informer.MainBattery;
				Assert.True(battery.IsInstalled);
				Assert.Equal("55%", battery.RemainingPercent.ToString());
				Assert.Equal("Discharging", battery.Status.ToString());
				Assert.Equal("1 h 30 min", battery.RemainingTime.ToString());
				// Minutes is only the minute part of the 90 minutes, so it is 30, while the text
				// also carries the hour.
				Assert.Equal(30u, battery.RemainingTime.Minutes);
				Assert.Equal("Good", battery.Condition.ToString());
				Assert.Equal("0 h 40 min", informer.SecondBattery.CompletionTime.ToString());
				Assert.Equal("Charging", informer.SecondBattery.Status.ToString());
				// Packs at 55% and 45% are expected to give 50% overall, and the overall time
				// matches the main pack's 90 minutes.
				Assert.Equal("50%", informer.RemainingPercent.ToString());
				Assert.Equal("1 h 30 min", informer.RemainingTime.ToString());
				Assert.Equal("50% (Discharging)", informer.TitleOfGauge);
				// The first-use and reconditioning dates are never set, so they are expected to
				// read N/A rather than a zero date.
				Assert.Equal(new[] { "30000 mWh", "50000 mWh", "56000 mWh", "-1500 mA", "11.10 V", "-16650 mW", "30.0 °C", "12", "10.80 V",
					"2024-05-17", "N/A", "4711", "N/A", "Maker", "Pack 6", "BC123", "Lithium ion", "Not performed" },
					new[] { battery.RemainingCapacity, battery.FullChargeCapacity, battery.DesignCapacity, battery.Current, battery.Voltage,
					battery.Wattage, battery.Temperature, battery.CycleCount, battery.DesignVoltage, battery.ManufactureDate,
					battery.FirstUsedDate, battery.SerialNumber, battery.ReconditioningDate, battery.ManufactureName, battery.DeviceName,
					battery.BarCodingNumber, battery.DeviceChemistry, battery.LastGaugeReset });
				Assert.Equal("", informer.MessageOfBattery);
				informer.EndBatteryStatusUpdateThread();
			}
			// Disposing inside the using block disposes twice; the test expects no exception.
			using (Battery own = new Battery(BatteryNo.main))
				own.Dispose();
		}

		[Fact]
		public void AbsentBatteryShowsTheInvalidTextAndNoMessage()
		{
			// A second argument of 0 leaves the second pack not installed, as the IsInstalled
			// assertion shows, and its fields read the invalid texts.
			Host.Battery(2, 0);
			using (BatteryInformer informer = new BatteryInformer())
			{
				Battery battery = informer.SecondBattery;
				Assert.False(battery.IsInstalled);
				Assert.False(battery.RemainingPercent.IsCapable());
				Assert.Equal("N/A", battery.RemainingPercent.ToString());
				Assert.Equal("Not installed", battery.Condition.ToString());
				Assert.Equal("Not attached", battery.Status.ToString());
				Assert.Equal("N/A", battery.SerialNumber);
				Assert.Equal("N/A", battery.DeviceChemistry);
				// With only the main pack present, the overall percentage is the main pack's 55%.
				Assert.Equal("55%", informer.RemainingPercent.ToString());
				Assert.Equal("", informer.MessageOfBattery);
				informer.EndBatteryStatusUpdateThread();
			}
		}

		[Fact]
		public void MessagesFollowTheErrorOrder()
		{
			// In the expected message the second pack's trickle charge error comes first, then the
			// main pack's overheat and end of life. No capacity notice appears for the Yellow
			// second pack.
			main->Overheated = 1;
			main->Condition = (int)BatteryCondition.Condition.Red;
			second->Condition = (int)BatteryCondition.Condition.Yellow;
			second->TrickleChargeError = 1;
			using (BatteryInformer informer = new BatteryInformer())
			{
				Assert.Equal("Second battery: The battery cannot be charged.\r\n\r\n"
					+ "Main battery: The battery is overheated. Remove it from the computer.\r\n\r\n"
					+ "Main battery: The battery has reached the end of its life. Replace it now.\r\n\r\n", informer.MessageOfBattery);
				informer.EndBatteryStatusUpdateThread();
			}
			// After this change the unprefixed temperature notice comes first, and the Yellow
			// second pack's capacity notice now appears last.
			main->Overheated = 0;
			main->Condition = (int)BatteryCondition.Condition.Green;
			second->TrickleChargeError = 0;
			second->HighTemperature = 1;
			main->Unsupported = 1;
			using (BatteryInformer informer = new BatteryInformer())
			{
				Assert.Equal("The battery is too warm to charge; charging resumes when it cools down.\r\n\r\n"
					+ "Main battery: This battery is not supported by this computer.\r\n\r\n"
					+ "Second battery: The battery's capacity has decreased. Plan to replace it.\r\n\r\n", informer.MessageOfBattery);
				informer.EndBatteryStatusUpdateThread();
			}
		}

		[Fact]
		public void NonGenuineBatteryInvitesOnlyWithMaintenanceBits()
		{
			// The non-genuine flag alone yields no message. After ConditionBits is set to 16 and
			// Refresh rereads the pack, the message opens with the non-genuine notice and closes
			// with a gauge reset notice.
			main->NonGenuine = 1;
			using (BatteryInformer informer = new BatteryInformer())
			{
				Assert.Equal("", informer.MessageOfBattery);
				main->ConditionBits = 16;
				informer.Refresh();
				Assert.StartsWith("Main battery: This battery is not genuine", informer.MessageOfBattery);
				Assert.EndsWith("Main battery: A gauge reset has been requested. It starts the next time the AC adapter is connected.\r\n\r\n",
					informer.MessageOfBattery);
				informer.EndBatteryStatusUpdateThread();
			}
		}

		[Fact]
		public void MaintenanceDialogSetsTheThresholds()
		{
			using (BatteryInformer informer = new BatteryInformer())
			{
				// Host.Drive runs the dialog and hands the open form to the callback. The expected
				// order is the main stop threshold, then the second pack's start and stop, then
				// the main gauge reset.
				Host.Drive(informer.ShowMaintenanceDialog, form =>
				{
					Host.Find<NumericUpDown>(form, "start2").Value = 40;
					Host.Find<NumericUpDown>(form, "stop2").Value = 80;
					Host.Find<NumericUpDown>(form, "stop1").Value = 90;
					Host.Find<CheckBox>(form, "reset1").Checked = true;
					Host.Ok(form);
				});
				Assert.Equal("Main battery: Charging stops when the charge reaches 90%.\r\n\r\n"
					+ "Second battery: Charging starts when the charge is below 40% and stops at 80%.\r\n\r\n"
					+ "Main battery: A gauge reset has been requested. It starts the next time the AC adapter is connected.\r\n\r\n",
					informer.MessageOfBattery);
				decimal start = 0;
				// On reopening, the dialog shows the stored start of 40; the stop value changed
				// before Cancel is discarded.
				Host.Drive(informer.ShowMaintenanceDialog, form =>
				{
					start = Host.Find<NumericUpDown>(form, "start2").Value;
					Host.Find<NumericUpDown>(form, "stop1").Value = 0;
					form.CancelButton.PerformClick();
				});
				Assert.Equal(40, start);
				Assert.StartsWith("Main battery: Charging stops", informer.MessageOfBattery);
				informer.EndBatteryStatusUpdateThread();
			}
		}

		[Fact]
		public void LongBatteryHealthModeGoesToTheHost()
		{
			// The device is capable and off, so checking the box and applying writes Value 1.
			Host.Device("LongBatteryHealthMode", 1, 0);
			using (BatteryInformer informer = new BatteryInformer())
			{
				informer.LongBatteryHealthMode.IsChecked = true;
				informer.Apply();
				Assert.Equal(1u, PwmgrNative.theDevice("LongBatteryHealthMode").Value);
				informer.EndBatteryStatusUpdateThread();
			}
			// Here the device is not capable and the box still reads checked; unchecking and
			// applying is expected to leave Value at 1.
			Host.Device("LongBatteryHealthMode", 0, 1);
			using (BatteryInformer informer = new BatteryInformer())
			{
				Assert.True(informer.LongBatteryHealthMode.IsChecked);
				informer.LongBatteryHealthMode.IsChecked = false;
				informer.Apply();
				Assert.Equal(1u, PwmgrNative.theDevice("LongBatteryHealthMode").Value);
				informer.EndBatteryStatusUpdateThread();
			}
		}

		[Fact]
		public void StatusThreadUpdatesUntilEnded()
		{
			using (BatteryInformer informer = new BatteryInformer())
			{
				// The thread and counter are captured before the run, so the test can detect an
				// update and later join that thread.
				Thread thread = NativeMethods.StatusThread;
				int updates = NativeMethods.StatusUpdates;
				main->Percent = 75;
				informer.RunBatteryStatusUpdateThread();
				// Polls for up to 100 × 20 ms = 2 s until the update counter moves; entry 0 is
				// then expected to hold 60, with the packs at 75% and 45%.
				for (int i = 0; i < 100 && NativeMethods.StatusUpdates == updates; i++)
					Thread.Sleep(20);
				Assert.Equal(60, NativeMethods.GetBattery(0)->Percent);
				// After End the thread must exit within 2 s, and a second End or a Run after End
				// must not throw.
				informer.EndBatteryStatusUpdateThread();
				Assert.True(thread.Join(2000));
				informer.EndBatteryStatusUpdateThread();
				informer.RunBatteryStatusUpdateThread();
			}
		}
	}
}
