/*
 * Describes a percentage setting as a range from 0 to 100 with "%" as its unit, set up once in the
 * constructor. Capability is fixed to true, and GetSettableValue returns the same range object on
 * every call.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class CriticalAtItem : ValueWithRangeItem, IDisposable
    {
        private bool isCapable;
        private ValueWithRange value;

        public CriticalAtItem()
        {
            // The range object must exist before CreateValue runs, because CreateValue writes the
            // minimum, the maximum and the unit into it.
            value = new ValueWithRange();
            CheckCapability();
            CreateValue();
        }

        private void CheckCapability()
        {
            isCapable = true;
        }

        private void CreateValue()
        {
            value.SetMin(0);
            value.SetMax(100);
            value.SetUint("%");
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
