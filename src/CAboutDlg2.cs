using System;

namespace Evritra.PowerManager.PWMUICtl
{
	/// <summary>
	/// The library's native handle to its splash form: a GCHandle of the form, from CreateSplashWindow.
	/// </summary>
	public struct CAboutDlg2
	{
		internal IntPtr form;
	}
}
