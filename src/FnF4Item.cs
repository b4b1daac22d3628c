/*
 * Keeps two choice lists, value2K and valueXP, each pairing numeric codes with resource strings.
 * The AC and DC getters both return whatever GetSettableValue selects, so both sides share one
 * list. Capability is fixed to true.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public partial class FnF4Item : ValueWithIndexItem, IDisposable
    {
        private Resource res;
        private bool isCapable;
        private ValueWithIndex value2K;
        private ValueWithIndex valueXP;

        private void CheckCapability()
        {
            isCapable = true;
        }

        private void CreateValue2K()
        {
            // value2K holds the codes 2, 4 and 8 with strings 501 to 503. res and this list must
            // already exist when these Add calls run.
            value2K.Add(2u, res.LoadStringW(501));
            value2K.Add(4u, res.LoadStringW(502));
            value2K.Add(8u, res.LoadStringW(503));
        }

        private void CreateValueXP()
        {
            valueXP.Add(1u, res.LoadStringW(500));
            valueXP.Add(2u, res.LoadStringW(501));
            valueXP.Add(4u, res.LoadStringW(502));
            // valueXP gets five codes, added in this order with 128 before 16, and paired with
            // strings 500 to 504.
            valueXP.Add(128u, res.LoadStringW(503));
            valueXP.Add(16u, res.LoadStringW(504));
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
