/*
 * Gives the brightness setting as a numeric range. The capability and the upper bound are read
 * from the host once, in the constructor.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class BrighenessItem : ValueWithRangeItem, IDisposable
    {
        private bool isCapable;
        private ValueWithRange value;

        /// <summary>
        /// A range from 0 to the host's highest brightness level.
        /// </summary>
        public BrighenessItem()
        {
            value = new ValueWithRange();
            isCapable = IsHostCapable("Brightness");
            value.SetMin(0);
            // The host size is first raised to at least 1, then reduced by one. A size of 11 gives
            // a maximum of 10, and a size of 0 gives 0, not an underflow.
            value.SetMax((uint)Math.Max(PwmgrNative.PwmgrInterface_GetSize(PwmgrNative.theDevice("Brightness")), 1) - 1);
            value.SetUint("");
        }

        public override bool IsCapable()
        {
            return isCapable;
        }

        public override bool CanAccess()
        {
            return true;
        }

        public override ValueWithRange GetSettableValue()
        {
            return value;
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
