/*
 * Describes an on/off setting as an index list with two entries, 0 and 1. Capability is asked from
 * the host once, under "AutoOdd", when the object is built. The AC and DC getters hand out the
 * same list.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class AutoOddItem : ValueWithIndexItem, IDisposable
    {
        public const uint DISABLED = 0;
        public const uint ENABLED = 1;

        private Resource res;
        private bool isCapable;
        private ValueWithIndex value;

        public AutoOddItem()
        {
            res = new Resource();
            value = new ValueWithIndex();
            // Read once here and never read again, so a later change on the host is not seen by
            // this object.
            isCapable = IsHostCapable("AutoOdd");
            CreateValue();
        }

        private void CreateValue()
        {
            // Entries go in the order added: DISABLED (0) with text 373 first, then ENABLED (1)
            // with text 374.
            value.Add(DISABLED, res.LoadStringW(373));
            value.Add(ENABLED, res.LoadStringW(374));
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

        /// <summary>
        /// AC and DC return the same object, so a change made to the list through one getter also
        /// shows through the other.
        /// </summary>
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
