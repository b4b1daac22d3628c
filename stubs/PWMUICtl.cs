// Stand-in for the host's PWMUICtl exports: the extreme battery life object, the advanced thermal
// attribute check and the HTML Help viewer. The viewer keeps the file and topic it opened.
using System;
using System.IO;

namespace Evritra.PowerManager.PWMUICtl
{
	public class CExtremeBatteryLife
	{
		public int Capable;
		public int FirstUse;
		public int Enabled;
		public int EstimateStatus;
		public uint EstimateMinutes;

		public int isCapable() { return Capable; }
		public int isFirstUse() { return FirstUse; }
		public int isEnabled() { return Enabled; }
		public int estimateTimeStatus() { return EstimateStatus; }
		public uint estimateTime() { return EstimateMinutes; }

		public void enable()
		{
			Enabled = 1;
			FirstUse = 0;
		}

		public void disable()
		{
			Enabled = 0;
		}
	}

	public static class PWMUICtl
	{
		private static readonly CExtremeBatteryLife extremeBatteryLife = new CExtremeBatteryLife();
		private static int windows;
		public static string HelpFile;
		public static string HelpTopic;

		public static CExtremeBatteryLife theExtremeBatteryLife()
		{
			return extremeBatteryLife;
		}

		/// <summary>Whether the advanced thermal management attribute can be changed.</summary>
		public static int atoCanChangeAttri()
		{
			return PwmgrNative.theDevice("AdvancedAtm").Capable;
		}

		/// <summary>pszFile points to "file" or "file::topic" (UTF-16). Command 0 opens the file at the
		/// topic and returns the viewer's window, 0 when the file is missing; command 18 closes all.</summary>
		public static unsafe IntPtr HtmlHelpW(int hwndCaller, long pszFile, uint uCommand, long dwData)
		{
			if (uCommand == 18)
			{
				HelpFile = HelpTopic = null;
				return IntPtr.Zero;
			}
			string path = new string((char*)pszFile);
			int sep = path.IndexOf("::", StringComparison.Ordinal);
			string file = sep < 0 ? path : path.Substring(0, sep);
			if (!File.Exists(file))
				return IntPtr.Zero;
			HelpFile = file;
			HelpTopic = sep < 0 ? "" : path.Substring(sep + 2);
			return new IntPtr(++windows);
		}
	}
}
