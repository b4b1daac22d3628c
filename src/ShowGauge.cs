using System;

namespace Evritra.PowerManager.PWMUICtl
{
    /// <summary>
    /// Settings item for the taskbar gauge option. It holds only a checked flag and a capability
    /// flag, and access is never restricted.
    /// </summary>
    public class ShowGauge : SettingItem, IDisposable
    {
        private bool isCapable;
        private bool isChecked;

        /// <summary>
        /// Reads capability and value from the host.
        /// </summary>
        internal void Refresh()
        {
            ReadSwitch("ShowGauge", out isCapable, out isChecked);
        }

        /// <summary>
        /// Sends nothing when the item is not capable.
        /// </summary>
        internal void Apply()
        {
            WriteSwitch("ShowGauge", isCapable, isChecked);
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        /// <summary>
        /// Returns the cached flag that Refresh read from the host.
        /// </summary>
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
