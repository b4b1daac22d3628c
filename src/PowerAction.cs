/*
 * Holds one power-action setting code and tests it against fixed codes. The Get methods return
 * those codes for writing back.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
	public class PowerAction : IDisposable
	{
		public const uint INVALID_SETTING_VALUE = 0xFFFFFFFF;
		private uint settingValue;

		public PowerAction()
		{
			// Until SetSettingValue is called, every Is test returns false.
			settingValue = INVALID_SETTING_VALUE;
		}

		private void Destroy()
		{
			Release();
		}

		private void Release()
		{
		}

		public void SetSettingValue(uint value)
		{
			settingValue = value;
		}

		public bool IsDoNothing()
		{
			return (settingValue == 1u);
		}

		public bool IsSleep()
		{
			return (settingValue == 2u);
		}

		public bool IsHibernate()
		{
			return (settingValue == 4u);
		}

		public bool IsShutDown()
		{
			// Both 8 and 128 count as shutting down.
			return settingValue == 8u || settingValue == 128u;
		}

		public bool IsAskMeWhatToDo()
		{
			return (settingValue == 16u);
		}

		public uint GetSettingValueOfDoNothing()
		{
			return 1u;
		}

		public uint GetSettingValueOfSleep()
		{
			return 2u;
		}

		public uint GetSettingValueOfHibernate()
		{
			return 4u;
		}

		public uint GetSettingValueOfAskMeWhatToDo()
		{
			return 16u;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Release();
				return;
			}
			Release();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

	}
}
