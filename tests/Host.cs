using System;
using System.Windows.Forms;
using Evritra.PowerManager.PWM_MI;
using Evritra.PowerManager.PWMUICtl;
using Xunit;

// The stand-in is one machine per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PWMUICtl.Tests
{
	/// <summary>Seeds the host stand-in and drives the library's modal dialogs.</summary>
	static unsafe class Host
	{
		public static _POWERSCHEME_ITEM_IBM Plan(uint id, string name, string description, uint prohibit)
		{
			// The new struct is all zeros, so any characters Text leaves unwritten stay zero.
			_POWERSCHEME_ITEM_IBM item = new _POWERSCHEME_ITEM_IBM();
			byte* p = item.Bytes;
			*(uint*)p = id;
			Text((char*)(p + 4), name);
			Text((char*)(p + 132), description);
			*(uint*)(p + 656) = prohibit;
			return item;
		}

		public static void Text(char* field, string text)
		{
			for (int i = 0; i < text.Length; i++)
				field[i] = text[i];
		}

		/// <summary>
		/// The offset counts bytes from the start of the policy record, and a 32-bit word is read
		/// there.
		/// </summary>
		public static uint Policy(int offset)
		{
			fixed (_GLOBAL_POWER_POLICY* gpp = &PwmMI.GlobalPolicy)
				return *(uint*)((byte*)gpp + offset);
		}

		public static void SetPolicy(int offset, uint value)
		{
			fixed (_GLOBAL_POWER_POLICY* gpp = &PwmMI.GlobalPolicy)
				*(uint*)((byte*)gpp + offset) = value;
		}

		public static CPwrMgrBattery* Battery(uint no, int installed)
		{
			CPwrMgrBattery* battery = NativeMethods.GetBattery(no);
			*battery = new CPwrMgrBattery();
			battery->Installed = installed;
			return battery;
		}

		public static DeviceSwitch Device(string name, int capable, uint value)
		{
			// The first call for a name creates the switch, and later calls return that same
			// object.
			DeviceSwitch device = PwmgrNative.theDevice(name);
			device.Capable = capable;
			device.Value = value;
			return device;
		}

		/// <summary>Calls show, which opens a modal dialog, and lets act drive the dialog once it is up.</summary>
		public static void Drive(Action show, Action<Form> act)
		{
			Exception failure = null;
			// The dialog's message loop keeps running this timer's ticks while show waits for the
			// dialog to close.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				FormCollection open = Application.OpenForms;
				Form form = open.Count == 0 ? null : open[open.Count - 1];
				if (form == null || !form.Modal)
					return;
				timer.Stop();
				// Closing the form ends the dialog, so show returns and the failure is rethrown
				// afterwards.
				try { act(form); }
				catch (Exception ex) { failure = ex; form.Close(); }
			};
			timer.Start();
			try { show(); }
			finally { timer.Dispose(); }
			if (failure != null)
				throw failure;
		}

		public static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		public static void Ok(Form form)
		{
			((Button)form.AcceptButton).PerformClick();
		}
	}
}
