using System;

namespace Evritra.PowerManager.PWMUICtl
{
    /// <summary>
    /// Settings item for automatic notification. It keeps the same checked-flag and capability
    /// shape as ShowGauge.
    /// </summary>
    public class AutoNotify : SettingItem, IDisposable
    {
        private bool isCapable;
        private bool isChecked;

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        /// <summary>
        /// Returns the cached capability flag without querying anything.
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
