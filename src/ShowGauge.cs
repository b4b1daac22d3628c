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

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        /// <summary>
        /// Returns the cached flag. This class does not query the hardware itself.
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
