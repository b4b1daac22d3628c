/*
 * Describes the CPU speed setting with index values from the SettableValue enum. Both the AC and
 * the DC getter return whatever GetSettableValue returns, so both power sources get the same list
 * logic.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public partial class CPUSpeedItem : ValueWithIndexItem, IDisposable
    {
        /// <summary>
        /// Members are declared from 4 down to 1, so the number grows as the speed falls: Highest
        /// is 1 and Lowest is 4. 0 is Undefined.
        /// </summary>
        public enum SettableValue
        {
            Undefined = 0,
            Lowest = 4,
            Low = 3,
            Adaptive = 2,
            Highest = 1,
        }

        private Resource res;
        private bool isCapable;
        private ValueWithIndex value2K;
        private ValueWithIndex valueXP;

        public override bool IsCapable()
        {
            return isCapable;
        }

        public override bool CanAccess()
        {
            return true;
        }

        public override ValueWithIndex GetSettableValueAC()
        {
            return GetSettableValue();
        }

        public override ValueWithIndex GetSettableValueDC()
        {
            return GetSettableValue();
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
