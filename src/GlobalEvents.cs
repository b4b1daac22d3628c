using Evritra.PowerManager.PWM_MI;

namespace Evritra.PowerManager.PWMUICtl
{
	public partial class GlobalEvents
	{
		/// <summary>
		/// Action policies of 12 bytes, the action first: power button AC 4 and DC 16, sleep button
		/// (Fn+F4) AC 28 and DC 40, lid close AC 52 and DC 64. One value serves AC and DC, read from AC.
		/// </summary>
		internal unsafe void Refresh(_GLOBAL_POWER_POLICY* gpp)
		{
			valueOfPowerButton = *(uint*)((byte*)gpp + 4);
			valueOfFnf4 = *(uint*)((byte*)gpp + 28);
			valueOfLidClose = *(uint*)((byte*)gpp + 52);
		}

		internal unsafe void ToGlobalPowerSettings(_GLOBAL_POWER_POLICY* gpp)
		{
			*(uint*)((byte*)gpp + 4) = *(uint*)((byte*)gpp + 16) = valueOfPowerButton;
			*(uint*)((byte*)gpp + 28) = *(uint*)((byte*)gpp + 40) = valueOfFnf4;
			*(uint*)((byte*)gpp + 52) = *(uint*)((byte*)gpp + 64) = valueOfLidClose;
		}
	}
}
