/*
 * Keeps the beep switch and the lid-close beep switch as local flags that copy host values.
 * Refresh reads both switches and an enabled state from the host. The UI then reads or changes the
 * flags through the properties, and Apply writes both switches back. Refresh overwrites any
 * unsaved edits, so the order of use is Refresh, edit, then Apply.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class BeepPowerCtlItem : SettingItem, IDisposable
    {
        private bool isCapable;
        private bool isChecked;
        private bool isEnabled;
        private bool lidCloseBeepIsCapable;
        private bool lidCloseBeepIsChecked;

        /// <summary>
        /// Reads capability and value from the host.
        /// </summary>
        internal void Refresh()
        {
            ReadSwitch("Beep", out isCapable, out isChecked);
            // isEnabled comes straight from the native call for the "Beep" device, and only a
            // return of exactly 1 counts as enabled. It has no setter, and Apply never writes it
            // back.
            isEnabled = PwmgrNative.PwmgrInterface_IsEnabled(PwmgrNative.theDevice("Beep")) == 1;
            ReadSwitch("LidCloseBeep", out lidCloseBeepIsCapable, out lidCloseBeepIsChecked);
        }

        /// <summary>
        /// Sends nothing when the item is not capable.
        /// </summary>
        internal void Apply()
        {
            WriteSwitch("Beep", isCapable, isChecked);
            WriteSwitch("LidCloseBeep", lidCloseBeepIsCapable, lidCloseBeepIsChecked);
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
        }

        public bool LidCloseBeepIsCapable
        {
            get { return lidCloseBeepIsCapable; }
        }

        public bool LidCloseBeepIsChecked
        {
            get { return lidCloseBeepIsChecked; }
            set { lidCloseBeepIsChecked = value; }
        }

        public override bool IsCapable()
        {
            return isCapable;
        }

        public override bool CanAccess()
        {
            return true;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
