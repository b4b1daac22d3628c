/*
 * Keeps two choice lists, value2K with codes 1, 2, 4 and 8 and valueXP with codes 1, 2 and 4, each
 * labelled by resource strings numbered from 500. The AC and DC getters both return what
 * GetSettableValue selects. Capability is fixed to true.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public partial class LidCloseItem : ValueWithIndexItem, IDisposable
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
            // res and both lists must already exist when these Add calls run. Each code takes the
            // same resource number in both lists; for example, code 2 uses 501 in each.
            value2K.Add(1u, res.LoadStringW(500));
            value2K.Add(2u, res.LoadStringW(501));
            value2K.Add(4u, res.LoadStringW(502));
            value2K.Add(8u, res.LoadStringW(503));
        }

        private void CreateValueXP()
        {
            valueXP.Add(1u, res.LoadStringW(500));
            valueXP.Add(2u, res.LoadStringW(501));
            valueXP.Add(4u, res.LoadStringW(502));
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
