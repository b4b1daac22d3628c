/*
 * Checks how the setting items map values to indexes and texts, clamp stepping at range limits,
 * and read capability from devices configured through the static Host helper before an item is
 * built. NativeMethods.WindowsVersion is static state that selects between list variants. The test
 * that changes it restores it in a finally block. Failed lookups are expected to give 0xFFFFFFFF
 * or "Invalid" rather than throw.
 */
using System;
using Evritra.PowerManager.PWMUICtl;
using Xunit;

namespace PWMUICtl.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void ChoiceListsHoldTheirValuesAndTexts()
		{
			// The AC sleep list has 16 entries, from "1 minute" at index 0 to "Never" at index 15.
			// Value 600 sits at index 4, so ToString(600) gives the text at that index.
			ValueWithIndex sleep = new SuspendTimeoutItem().GetSettableValueAC();
			Assert.Equal(16u, sleep.GetCount());
			Assert.Equal("1 minute", sleep.GetText(0));
			Assert.Equal("Never", sleep.GetText(15));
			Assert.Equal(4u, sleep.GetIndex(600));
			Assert.Equal("10 minutes", sleep.ToString(600));

			HDDTimeoutItem disk = new HDDTimeoutItem();
			// The disk lists differ by power source: the DC list starts at 30 seconds and the AC
			// list at 3 minutes.
			Assert.Equal("30 seconds", disk.GetSettableValueDC().GetText(0));
			Assert.Equal("3 minutes", disk.GetSettableValueAC().GetText(0));
			Assert.Equal(17u, new HiberTimeoutItem().GetSettableValueDC().GetCount());
			Assert.Equal("Hibernate", new GlobalLowBatteryActionItem().GetSettableValueAC().ToString(4));
			Assert.Equal("Sound an alarm and display a message", new CriticalNotifyItem().GetSettableValueAC().ToString(3));
		}

		[Fact]
		public void UnknownValuesAndIndexesAreInvalid()
		{
			ValueWithIndex sleep = new SuspendTimeoutItem().GetSettableValueAC();
			// Value 7 is in no entry, so GetIndex returns the invalid index and ToString falls
			// back to "Invalid". Index 16 is one past the last of the 16 entries.
			Assert.Equal(0xFFFFFFFFu, sleep.GetIndex(7));
			Assert.Equal("Invalid", sleep.ToString(7));
			Assert.Equal("Invalid", sleep.GetText(16));
			Assert.Equal(0xFFFFFFFFu, sleep.GetSettingValue(ValueWithIndex.INVALID_INDEX));
		}

		[Fact]
		public void WindowsVersionChoosesTheXPOr2KList()
		{
			// Every item built below reads this static version, so restoring it in finally keeps
			// later tests on the system value even when an assert fails.
			Version system = NativeMethods.WindowsVersion;
			try
			{
				NativeMethods.WindowsVersion = new Version(5, 1);
				Assert.Equal("Shut down", new PowerButtonItem().GetSettableValueAC().ToString(128));
				Assert.Equal(3u, new LidCloseItem().GetSettableValueDC().GetCount());
				Assert.Equal("Adaptive", new CPUSpeedItem().GetSettableValueAC().ToString(2));

				// Under 5.0 the lists change: Shut down is value 8 instead of 128, and value 1,
				// FnF4 value 16 and CPU value 2 have no index.
				NativeMethods.WindowsVersion = new Version(5, 0);
				ValueWithIndex button = new PowerButtonItem().GetSettableValueAC();
				Assert.Equal(0xFFFFFFFFu, button.GetIndex(1));
				Assert.Equal("Shut down", button.ToString(8));
				Assert.Equal("Shut down", new LidCloseItem().GetSettableValueAC().ToString(8));
				Assert.Equal(0xFFFFFFFFu, new FnF4Item().GetSettableValueAC().GetIndex(16));
				Assert.Equal(0xFFFFFFFFu, new CPUSpeedItem().GetSettableValueAC().GetIndex(2));
			}
			finally
			{
				NativeMethods.WindowsVersion = system;
			}
		}

		[Fact]
		public void RangesStepWithinTheirLimits()
		{
			ValueWithRange level = new LowBatteryAtItem().GetSettableValue();
			Assert.Equal(0u, level.GetMin());
			Assert.Equal(100u, level.GetMax());
			Assert.Equal("5 %", level.ToString(5));
			Assert.Equal(100u, level.IncreaseCurrentValue(100));
			Assert.Equal(0u, new CriticalAtItem().GetSettableValue().DecreaseCurrentValue(0));

			// A brightness device of size 8 gives a range maximum of 7, one less than Size.
			Host.Device("Brightness", 1, 0).Size = 8;
			BrighenessItem brightness = new BrighenessItem();
			Assert.True(brightness.IsCapable());
			Assert.Equal(7u, brightness.GetSettableValue().GetMax());
		}

		[Fact]
		public void MinuteValueStepsAndShowsMinutes()
		{
			MinuteValue minutes = new MinuteValue();
			// Values are seconds stepping by 60 while SetMax takes minutes. After SetMax(10),
			// GetMax reports 10 and stepping up from 590 stops at 600.
			Assert.Equal(60u, minutes.IncreaseCurrentValue(0));
			Assert.Equal(120u, minutes.IncreaseCurrentValue(60));
			Assert.Equal("2 minutes", minutes.ToString(120));
			Assert.Equal("1 minute", minutes.ToString(60));
			Assert.Equal("Never", minutes.ToString(0));
			minutes.SetMax(10);
			Assert.Equal(10u, minutes.GetMax());
			Assert.Equal(600u, minutes.IncreaseCurrentValue(590));
			minutes.CanUse30Seconds = true;
			// With 30 seconds allowed, 30 becomes a step between 0 and 60 in both directions.
			Assert.Equal(30u, minutes.IncreaseCurrentValue(0));
			Assert.Equal(30u, minutes.DecreaseCurrentValue(60));
		}

		[Fact]
		public void CapabilityComesFromTheHost()
		{
			// AdvancedOptions is capable only while all four devices are on. Turning PCIBus off
			// alone makes it incapable.
			foreach (string device in new[] { "UndockAction", "CDROMSpeed", "CPU", "PCIBus" })
				Host.Device(device, 1, 0);
			Assert.True(new AdvancedOptions().IsCapable());
			Host.Device("PCIBus", 0, 0);
			Assert.False(new AdvancedOptions().IsCapable());

			// The value 100 entry has no index while AdvancedAtm is off. A new item is built after
			// turning it on before the entry is expected.
			Host.Device("OptiScheme", 1, 0);
			Host.Device("AdvancedAtm", 0, 0);
			OptiSchemeItem scheme = new OptiSchemeItem();
			Assert.True(scheme.IsCapable());
			Assert.Equal(0xFFFFFFFFu, scheme.GetSettableValueAC().GetIndex(100));
			Host.Device("AdvancedAtm", 1, 0);
			Assert.Equal("Advanced thermal management", new OptiSchemeItem().GetSettableValueDC().ToString(100));
		}

		[Fact]
		public void PowerActionClassifiesSettingValues()
		{
			PowerAction action = new PowerAction();
			Assert.False(action.IsDoNothing() || action.IsSleep() || action.IsShutDown());
			action.SetSettingValue(128);
			Assert.True(action.IsShutDown());
			action.SetSettingValue(action.GetSettingValueOfHibernate());
			Assert.True(action.IsHibernate());
			Assert.False(action.IsAskMeWhatToDo());
		}

		[Fact]
		public void PowerUseInformerKeepsTheSliderPosition()
		{
			using (PowerUseInformer informer = new PowerUseInformer())
			{
				informer.SliderPosition = 3;
				Assert.Equal(3u, informer.SliderPosition);
			}
		}
	}
}
