/*
 * Describes a lower refresh rate switch as an on/off index list. Capability is read once from the
 * host under "LowerRefreshRate". The same list is returned for AC and DC.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class LowerRefreshRateItem : ValueWithIndexItem, IDisposable
    {
        private Resource res;
        private bool isCapable;
        private ValueWithIndex value;

        public LowerRefreshRateItem()
        {
            res = new Resource();
            value = new ValueWithIndex();
            // LowerRefreshRateTimeItem uses the same key, so both items get the same capability
            // answer.
            isCapable = IsHostCapable("LowerRefreshRate");
            CreateValue();
        }

        /// <summary>
        /// Off (0) and on (1), with the disabled and enabled texts 371 and 372.
        /// </summary>
        private void CreateValue()
        {
            value.Add(0u, res.LoadStringW(371));
            value.Add(1u, res.LoadStringW(372));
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
        /// The same object is returned for AC and for DC, so the two power sources cannot hold
        /// different lists.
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
