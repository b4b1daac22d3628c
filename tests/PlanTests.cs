/*
 * Tests the power plan informer against two plan records placed in PwmMI.Schemes: scheme id 3
 * named Default and scheme id 7 named My plan, each with its own flag word. Plans are read by
 * index and by scheme id, checked for what they allow, changed, applied and read back through a
 * new informer. The wizard tests go through CreatePwrScheme, which adds a copy under a new id.
 */
using System.Windows.Forms;
using Evritra.PowerManager.PWM_MI;
using Evritra.PowerManager.PWMUICtl;
using Xunit;

namespace PWMUICtl.Tests
{
	public unsafe class PlanTests
	{
		public PlanTests()
		{
			// Schemes is static, so it is cleared first to keep out records left by other tests.
			PwmMI.Schemes.Clear();
			PwmMI.Schemes.Add(Host.Plan(3, "Default", "Everyday use", 0x3));
			PwmMI.Schemes.Add(Host.Plan(7, "My plan", "Quiet", 0x4));
		}

		[Fact]
		public void InformerListsThePlans()
		{
			using (PowerPlanInformer informer = new PowerPlanInformer())
			{
				Assert.Equal(2u, informer.GetCount());
				// Index 0 is the preset with section 0, while the user's plan has no predefined
				// section and cannot be restored.
				PowerPlan preset = informer.GetPlan(0), own = informer.GetPlan(1);
				Assert.Equal("Default", preset.Name);
				Assert.Equal("Everyday use", preset.Description);
				Assert.True(preset.IsValid);
				Assert.Equal(0u, preset.SectionNumberOfPredefined);
				Assert.True(preset.IsPresetScheme() && preset.CanRestore());
				Assert.Equal("Quiet", own.Description);
				Assert.Equal(PowerPlan.INVALID_SECTION_NO, own.SectionNumberOfPredefined);
				Assert.False(own.CanRestore());
				// A lookup by scheme id returns the same object as a lookup by index.
				Assert.Same(own, informer.GetPlanBySchemeId(7));
			}
		}

		[Fact]
		public void ProhibitFlagsGuardRenameDeleteAndEdit()
		{
			using (PowerPlanInformer informer = new PowerPlanInformer())
			{
				PowerPlan preset = informer.GetPlan(0), own = informer.GetPlan(1);
				Assert.False(preset.CanDelete());
				Assert.False(preset.CanEdit());
				Assert.True(preset.CanRename());
				Assert.True(own.CanDelete() && own.CanEdit());
				Assert.False(own.CanRename());
			}
		}

		[Fact]
		public void UnknownSchemeIdGivesAnInvalidPlan()
		{
			using (PowerPlanInformer informer = new PowerPlanInformer())
			{
				// An unknown id and index 2, one past the count, both give a plan whose IsValid is
				// false.
				Assert.False(informer.GetPlanBySchemeId(99).IsValid);
				Assert.False(informer.GetPlan(2).IsValid);
			}
		}

		[Fact]
		public void ApplyWritesThePlansToTheHost()
		{
			using (PowerPlanInformer informer = new PowerPlanInformer())
			{
				// WritePwrSchemes replaces the held record whose first four bytes carry the same
				// id, so only scheme 7 changes; the DC suspend timeout and the description stay as
				// they were.
				PowerPlan plan = informer.GetPlanBySchemeId(7);
				plan.MySystemSettings.ValueOfCpuSpeedDC = (uint)CPUSpeedItem.SettableValue.Lowest;
				plan.MyIdleTimers.ValueOfSuspendTimeoutAC = 900;
				plan.Name = "Renamed";
				informer.Apply();
			}
			using (PowerPlanInformer informer = new PowerPlanInformer())
			{
				PowerPlan plan = informer.GetPlanBySchemeId(7);
				Assert.Equal(4u, plan.MySystemSettings.ValueOfCpuSpeedDC);
				Assert.Equal(900u, plan.MyIdleTimers.ValueOfSuspendTimeoutAC);
				Assert.Equal(0u, plan.MyIdleTimers.ValueOfSuspendTimeoutDC);
				Assert.Equal("Renamed", plan.Name);
				Assert.Equal("Quiet", plan.Description);
			}
		}

		[Fact]
		public void RefreshRecalculatesTheEffectLevels()
		{
			using (PowerPlanInformer informer = new PowerPlanInformer())
			{
				PowerPlan plan = informer.GetPlan(0);
				plan.MySystemSettings.ValueOfCpuSpeedAC = (uint)CPUSpeedItem.SettableValue.Highest;
				plan.MySystemSettings.ValueOfBrightnessAC = 3;
				plan.MySystemSettings.ValueOfOptiSchemeAC = (uint)OptiSchemeItem.SettableValue.MinimizeTemperature;
				plan.Refresh();
				// effects is fetched once, so each Refresh must update the same object: Highest
				// gives performance 4, Lowest gives 1, and the DC side stays 0.
				EffectSettings effects = plan.MyEffectSettings;
				Assert.Equal(4u, effects.PerformanceAC);
				Assert.Equal(7u, effects.PowerUsageAC);
				Assert.True(effects.FanSoundLevelAC > effects.SystemTempratureAC);
				plan.MySystemSettings.ValueOfCpuSpeedAC = (uint)CPUSpeedItem.SettableValue.Lowest;
				plan.Refresh();
				Assert.Equal(1u, effects.PerformanceAC);
				Assert.Equal(0u, effects.PerformanceDC);
			}
		}

		[Fact]
		public void DefaultPlanIsTheHostsSectionZeroPlan()
		{
			using (ThinkPadDefaultPlan plan = new ThinkPadDefaultPlan())
			{
				Assert.True(plan.IsValid);
				// The section 0 plan has scheme id 3, and the extra Dispose makes a double dispose
				// that must not throw.
				Assert.Equal(3u, plan.SchemeId);
				plan.Dispose();
			}
		}

		[Fact]
		public void WizardCreatesAPlanFromAnother()
		{
			uint id = 0;
			using (PowerPlanInformer informer = new PowerPlanInformer())
			{
				informer.GetPlan(1).MyIdleTimers.ValueOfHddTimeoutDC = 180;
				informer.Apply();
				// The first OK, with no name, keeps the wizard open. The second, with name Trip
				// and source index 1, creates the plan under the largest id plus one: 7 + 1 = 8.
				Host.Drive(() => id = informer.ShowNewPowerPlanWizard(), form =>
				{
					Host.Ok(form);
					Assert.True(form.Visible);
					Host.Find<TextBox>(form, "name").Text = "Trip";
					Host.Find<ComboBox>(form, "from").SelectedIndex = 1;
					Host.Ok(form);
				});
			}
			Assert.Equal(8u, id);
			using (PowerPlanInformer informer = new PowerPlanInformer())
			{
				PowerPlan plan = informer.GetPlanBySchemeId(id);
				Assert.Equal(3u, informer.GetCount());
				Assert.Equal("Trip", plan.Name);
				// The HDD timeout applied to the source plan before the wizard ran is copied into
				// the new plan.
				Assert.Equal(180u, plan.MyIdleTimers.ValueOfHddTimeoutDC);
				Assert.True(plan.CanRename() && plan.CanDelete());
			}
		}

		[Fact]
		public void WizardCancelCreatesNothing()
		{
			uint id = 0;
			// Cancel returns 0xFFFFFFFF and adds no record.
			Host.Drive(() => id = new PowerPlanInformer().ShowNewPowerPlanWizard(), form => form.CancelButton.PerformClick());
			Assert.Equal(0xFFFFFFFFu, id);
			Assert.Equal(2, PwmMI.Schemes.Count);
		}
	}
}
