using System;
using System.Runtime.InteropServices;

namespace Evritra.PowerManager.PWMUICtl
{
	/// <summary>
	/// Dispose pattern with empty cleanup hooks; Dispose(true) followed by SuppressFinalize so
	/// callers may dispose it like any other resource holder.
	/// </summary>
	public class Resource : IDisposable
	{
		public Resource()
		{
		}

		private void Destroy()
		{
		}

		private void Release()
		{
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

	}
}
