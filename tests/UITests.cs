/*
 * Drives the UI classes through the static Host, PwmgrNative and EventNative helpers and the
 * extreme battery life object. Each test seeds values before creating an object, changes them
 * through the object or its dialog, then reads them back from the helpers or a fresh object.
 * Host.Drive shows a form and passes it to a callback that edits and confirms it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Evritra.PowerManager.PWMDllLib;
using Evritra.PowerManager.PWMUICtl;
using Xunit;
using HostExports = Evritra.PowerManager.PWMUICtl.PWMUICtl;

namespace PWMUICtl.Tests
{
	public class UITests
	{
		[Fact]
		public void UICustomizationsGoThroughApply()
		{
			Host.Device("ShowGauge", 1, 0);
			Host.Device("AutoNotify", 1, 1);
			Host.Device("FnF3", 1, 0);
			// Apply writes the edits, so a second informer created afterwards reads them back.
			// AutoNotify, seeded with value 1, starts checked.
			using (UICustomizationsInformer informer = new UICustomizationsInformer())
			{
				Assert.True(informer.MyAutoNotify.IsChecked);
				informer.MyShowGauge.IsChecked = true;
				informer.MyAutoNotify.IsChecked = false;
				informer.MyFnF3.MyAction = FnF3.Action.PowerOffDisplay;
				informer.Apply();
			}
			using (UICustomizationsInformer informer = new UICustomizationsInformer())
			{
				Assert.True(informer.MyShowGauge.IsChecked);
				Assert.False(informer.MyAutoNotify.IsChecked);
				Assert.Equal(FnF3.Action.PowerOffDisplay, informer.MyFnF3.MyAction);
			}
		}

		[Fact]
		public void UICustomizationsAreNotWrittenWhenNotCapable()
		{
			Host.Device("ShowGauge", 0, 0);
			Host.Device("FnF3", 0, 0);
			using (UICustomizationsInformer informer = new UICustomizationsInformer())
			{
				informer.MyShowGauge.IsChecked = true;
				informer.MyFnF3.MyAction = FnF3.Action.PowerOffDisplay;
				informer.Apply();
			}
			// Both devices are reported incapable, so Apply is expected to leave both stored
			// values at zero and their sum at 0.
			Assert.Equal(0u, PwmgrNative.theDevice("ShowGauge").Value + PwmgrNative.theDevice("FnF3").Value);
		}

		[Fact]
		public void BatteryStretchWorksThroughTheHost()
		{
			CExtremeBatteryLife life = HostExports.theExtremeBatteryLife();
			life.Capable = 1;
			life.FirstUse = 1;
			life.Enabled = 0;
			using (BatteryStretch stretch = new BatteryStretch())
			{
				Assert.True(stretch.IsCapable() && stretch.IsFirstUse());
				Assert.Equal("Off", stretch.GetStatus());
				// Enabling also clears the first use flag and turns the status text from Off to
				// On.
				stretch.Enable();
				Assert.True(stretch.IsEnable());
				Assert.False(stretch.IsFirstUse());
				Assert.Equal("On", stretch.GetStatus());
				stretch.Disable();
				Assert.False(stretch.IsEnable());
			}
		}

		[Fact]
		public void BatteryStretchEstimateShowsHoursOrMinutes()
		{
			CExtremeBatteryLife life = HostExports.theExtremeBatteryLife();
			life.EstimateStatus = 1;
			life.EstimateMinutes = 135;
			using (BatteryStretch stretch = new BatteryStretch())
			{
				// The estimate changes only on UpdateEstimateTime. 135 minutes shows as 2:15 hours
				// and 45 as plain minutes. 61 shows as 1:01 with the singular hour, and a status
				// of 0 blanks both parts.
				stretch.UpdateEstimateTime();
				Assert.Equal("2:15", stretch.GetEstimateTime());
				Assert.Equal("hours", stretch.GetEstimateTimeUnit());
				life.EstimateMinutes = 45;
				stretch.UpdateEstimateTime();
				Assert.Equal("45", stretch.GetEstimateTime());
				Assert.Equal("minutes", stretch.GetEstimateTimeUnit());
				life.EstimateMinutes = 61;
				stretch.UpdateEstimateTime();
				Assert.Equal("1:01 hour", stretch.GetEstimateTime() + " " + stretch.GetEstimateTimeUnit());
				life.EstimateStatus = 0;
				stretch.UpdateEstimateTime();
				Assert.Equal("", stretch.GetEstimateTime() + stretch.GetEstimateTimeUnit());
			}
		}

		[Fact]
		public void BatteryStretchDialogSwitchesItOn()
		{
			CExtremeBatteryLife life = HostExports.theExtremeBatteryLife();
			life.Capable = 1;
			life.Enabled = 0;
			life.EstimateStatus = 1;
			life.EstimateMinutes = 45;
			string estimate = null;
			Host.Drive(() => new BatteryStretch().ShowSettingDialog(), form =>
			{
				estimate = Host.Find<Label>(form, "estimate").Text;
				Host.Find<CheckBox>(form, "enable").Checked = true;
				Host.Ok(form);
			});
			// The label joins the estimate and its unit, and checking enable then pressing OK sets
			// Enabled to 1.
			Assert.Equal("45 minutes", estimate);
			Assert.Equal(1, life.Enabled);
		}

		[Fact]
		public void AboutDialogShowsNameAndVersion()
		{
			string text = null;
			Host.Drive(() => new PWMUICtlDll().ShowAboutDialog(), form =>
			{
				text = Host.Find<Label>(form, "about").Text;
				Host.Ok(form);
			});
			// The expected text is the name followed by the version of the assembly that holds
			// Resource.
			Assert.Equal("PWMUICtl " + typeof(Resource).Assembly.GetName().Version, text);
		}

		[Fact]
		public void SplashWindowOpensAndCloses()
		{
			using (PWMUICtlDll dll = new PWMUICtlDll())
			{
				// A second start while the splash is open must not add a form, and the extra end
				// after it closed must not throw.
				dll.StartSplashWindow();
				dll.StartSplashWindow();
				Assert.Equal(1, CountSplashes());
				dll.EndSplashWindow();
				Assert.Equal(0, CountSplashes());
				dll.EndSplashWindow();
			}
		}

		private static int CountSplashes()
		{
			int count = 0;
			foreach (Form form in Application.OpenForms)
			{
				if (form.Name == "splash")
					count++;
			}
			return count;
		}

		[Fact]
		public void HelpFileOpensAtTheTopicAndCloses()
		{
			PWMUICtlDll dll = new PWMUICtlDll();
			// A topic is kept in HelpTopic, a call without one records an empty topic, and
			// CloseHelpFile sets HelpFile to null.
			Assert.NotEqual(IntPtr.Zero, dll.ShowHelpFile("battery"));
			Assert.Equal("PWMUICtl.htm", Path.GetFileName(HostExports.HelpFile));
			Assert.Equal("battery", HostExports.HelpTopic);
			Assert.NotEqual(IntPtr.Zero, dll.ShowHelpFile());
			Assert.Equal("", HostExports.HelpTopic);
			dll.CloseHelpFile();
			Assert.Null(HostExports.HelpFile);
		}

		[Fact]
		public void RapidResumeDialogWritesToTheHostAndSetsTheEvent()
		{
			Host.Device("RapidResume", 1, 0);
			Host.Device("ResumeFromS5", 1, 2);
			// EventNative keeps its set counts in static state, so the asserts compare against
			// counts taken before the dialogs run.
			int changes = SetCount("PWMRapidResumeConfigChange"), disables = SetCount("PWMRapidResumeDisabled");
			using (RapidResume rapidResume = new RapidResume())
			{
				bool timer = false;
				Host.Drive(() => rapidResume.ShowSettingDialog(true), form =>
				{
					rapidResume.ShowSettingDialog(false);
					// ResumeFromS5 was seeded with 2, which shows as a checked timer box. Checking
					// lan as well is expected to store 3.
					timer = Host.Find<CheckBox>(form, "timer").Checked;
					Host.Find<CheckBox>(form, "rapidResume").Checked = true;
					Host.Find<CheckBox>(form, "lan").Checked = true;
					Host.Ok(form);
				});
				Assert.True(timer);
				Assert.Equal(1u, PwmgrNative.theDevice("RapidResume").Value);
				Assert.Equal(3u, PwmgrNative.theDevice("ResumeFromS5").Value);
				Assert.Equal(changes + 1, SetCount("PWMRapidResumeConfigChange"));

				Host.Drive(() => rapidResume.ShowSettingDialog(false), form =>
				{
					// Shown with false, the dialog has no lan box. Turning rapid resume off stores
					// 0 and sets the disabled event but not the config change event.
					Assert.Empty(form.Controls.Find("lan", true));
					Host.Find<CheckBox>(form, "rapidResume").Checked = false;
					Host.Ok(form);
				});
				Assert.Equal(0u, PwmgrNative.theDevice("RapidResume").Value);
				Assert.Equal(disables + 1, SetCount("PWMRapidResumeDisabled"));
				Assert.Equal(changes + 1, SetCount("PWMRapidResumeConfigChange"));
			}
		}

		[Fact]
		public void RapidResumeFreesItsEventsOnce()
		{
			// Constructing RapidResume opens two events, and disposing twice must release them
			// once, returning the count to its start.
			int open = EventNative.OpenEvents;
			RapidResume rapidResume = new RapidResume();
			Assert.Equal(open + 2, EventNative.OpenEvents);
			rapidResume.Dispose();
			rapidResume.Dispose();
			Assert.Equal(open, EventNative.OpenEvents);
		}

		private static int SetCount(string name)
		{
			// TryGetValue leaves count at 0 for a name never set, so an event that was never set
			// reads as zero sets.
			int count;
			EventNative.SetCounts.TryGetValue(name, out count);
			return count;
		}
	}
}
