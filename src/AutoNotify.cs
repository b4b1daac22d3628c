/*
 * Holds the automatic notification switch as two cached flags, capability and checked state.
 * Refresh reads both from the host under the key "AutoNotify", and Apply writes the checked flag
 * back under the same key, together with the capability flag. IsChecked only changes the cached
 * flag, so an edit reaches the host only through a later Apply.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class AutoNotify : SettingItem, IDisposable
    {
        /// <summary>
        /// Stays false until Refresh runs, because no constructor here sets it.
        /// </summary>
        private bool isCapable;
        private bool isChecked;

        /// <summary>
        /// Reads capability and value from the host.
        /// </summary>
        internal void Refresh()
        {
            ReadSwitch("AutoNotify", out isCapable, out isChecked);
        }

        /// <summary>
        /// Sends nothing when the item is not capable.
        /// </summary>
        internal void Apply()
        {
            WriteSwitch("AutoNotify", isCapable, isChecked);
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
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
