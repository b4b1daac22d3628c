/*
 * Builds a fixed list of four notification choices in the constructor, pairing the codes 0 to 3
 * with resource strings. The AC getter, the DC getter and the private GetSettableValue all return
 * the same list instance. Capability is always true.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class LowBatteryNotifyItem : ValueWithIndexItem, IDisposable
    {
        private Resource res;
        private bool isCapable;
        private ValueWithIndex value;

        public LowBatteryNotifyItem()
        {
            // res is created first because CreateValue loads every label through it. If these
            // constructor lines were reordered, res would still be null when CreateValue runs.
            res = new Resource();
            value = new ValueWithIndex();
            CheckCapability();
            CreateValue();
        }

        private void CheckCapability()
        {
            isCapable = true;
        }

        private void CreateValue()
        {
            // Code 0 takes resource string 500, and codes 1 to 3 take strings 510 to 512 in order.
            value.Add(0u, res.LoadStringW(500));
            value.Add(1u, res.LoadStringW(510));
            value.Add(2u, res.LoadStringW(511));
            value.Add(3u, res.LoadStringW(512));
        }

        private ValueWithIndex GetSettableValue()
        {
            return value;
        }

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
            return value;
        }

        public override ValueWithIndex GetSettableValueDC()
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
