/*
 * Describes the C4 setting as an on/off index list. The AC and DC lists are built separately but
 * have the same entries. Capability is read once from the host under "C4".
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class C4Item : ValueWithIndexItem, IDisposable
    {
        public const uint DISABLED = 0;
        public const uint ENABLED = 1;

        private Resource res;
        private bool isCapable;
        private ValueWithIndex valueAC;
        private ValueWithIndex valueDC;

        public C4Item()
        {
            res = new Resource();
            valueAC = new ValueWithIndex();
            valueDC = new ValueWithIndex();
            // Read only at construction; IsCapable returns this cached value.
            isCapable = IsHostCapable("C4");
            // Two separate objects are built, so a change to the AC list does not affect the DC
            // list.
            CreateValueAC();
            CreateValueDC();
        }

        private void CreateValueAC()
        {
            // DISABLED (0) with text 371 first, then ENABLED (1) with text 372. The DC list uses
            // the same pair.
            valueAC.Add(DISABLED, res.LoadStringW(371));
            valueAC.Add(ENABLED, res.LoadStringW(372));
        }

        private void CreateValueDC()
        {
            valueDC.Add(DISABLED, res.LoadStringW(371));
            valueDC.Add(ENABLED, res.LoadStringW(372));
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
        /// Returns the stored list object itself, not a copy built on each call.
        /// </summary>
        public override ValueWithIndex GetSettableValueAC()
        {
            return valueAC;
        }

        public override ValueWithIndex GetSettableValueDC()
        {
            return valueDC;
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
