/*
 * Builds a fixed list of four action choices in the constructor, each pairing a numeric code with
 * a resource string. The AC getter, the DC getter and the private GetSettableValue all return the
 * same list instance, so a change to it shows on every side. Capability is always true.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class CriticalActionItem : ValueWithIndexItem, IDisposable
    {
        private Resource res;
        private bool isCapable;
        private ValueWithIndex value;

        public CriticalActionItem()
        {
            // res has to be created before CreateValue runs, because every label in the list is
            // loaded through it.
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
            // The codes 1, 2, 4 and 8 are powers of two, and they are paired in order with
            // resource strings 500 to 503.
            value.Add(1u, res.LoadStringW(500));
            value.Add(2u, res.LoadStringW(501));
            value.Add(4u, res.LoadStringW(502));
            value.Add(8u, res.LoadStringW(503));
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
