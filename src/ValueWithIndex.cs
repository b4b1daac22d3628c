/*
 * Maps setting values to texts through two parallel lists that share one index, filled only
 * through Add. Lookups that miss return INVALID_INDEX, INVALID_SETTING_VALUE or INVALID_TEXT
 * instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace Evritra.PowerManager.PWMUICtl
{
	public class ValueWithIndex : SettableValue, IDisposable
	{
		public const uint INVALID_INDEX = 0xFFFFFFFF;
		public const uint INVALID_SETTING_VALUE = 0xFFFFFFFF;
		public const string INVALID_TEXT = "Invalid";
		private List<uint> settingValues;
		private List<string> texts;

		public ValueWithIndex()
		{
			settingValues = new List<uint>();
			texts = new List<string>();
		}

		private void Destroy()
		{
			Release();
		}

		private void Release()
		{
		}

		public uint GetCount()
		{
			return (uint)settingValues.Count;
		}

		/// <summary>
		/// Scans in insertion order, so a duplicated value returns its first index.
		/// </summary>
		public uint GetIndex(uint settingValue)
		{
			for (uint index = 0u; index < (uint)settingValues.Count; index++)
			{
				if (settingValues[(int)index] == settingValue)
				{
					return index;
				}
			}
			return INVALID_INDEX;
		}

		public uint GetSettingValue(uint index)
		{
			// Bounds are checked against settingValues; texts always has the same count because
			// Add appends to both lists.
			if ((uint)settingValues.Count <= index)
			{
				return INVALID_SETTING_VALUE;
			}
			return settingValues[(int)index];
		}

		public string GetText(uint index)
		{
			if ((uint)settingValues.Count <= index)
			{
				return INVALID_TEXT;
			}
			return texts[(int)index];
		}

		public void Add(uint settingValue, string text)
		{
			settingValues.Add(settingValue);
			texts.Add(text);
		}

		/// <summary>
		/// Like GetIndex, this matches the first equal value and returns "Invalid" when there is
		/// none.
		/// </summary>
		public override string ToString(uint value)
		{
			for (uint index = 0u; index < (uint)settingValues.Count; index++)
			{
				if (settingValues[(int)index] == value)
				{
					return texts[(int)index];
				}
			}
			return INVALID_TEXT;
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
