using System;

namespace Evritra.PowerManager.PWMUICtl
{
    /// <summary>
    /// Always-on USB on/off setting.
    /// </summary>
    public class AlwaysOnUSBItem : SettingItem, IDisposable
    {
        private bool isCapable;
        private bool isChecked;

        /// <summary>
        /// Reads capability and value from the host.
        /// </summary>
        internal void Refresh()
        {
            ReadSwitch("AlwaysOnUSB", out isCapable, out isChecked);
        }

        /// <summary>
        /// Sends nothing when the item is not capable.
        /// </summary>
        internal void Apply()
        {
            WriteSwitch("AlwaysOnUSB", isCapable, isChecked);
        }

        /// <summary>
        /// The setter only changes the local flag; Apply writes it to the host.
        /// </summary>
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
