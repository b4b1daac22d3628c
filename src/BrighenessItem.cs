using System;

namespace Evritra.PowerManager.PWMUICtl
{
    /// <summary>
    /// Brightness uses a range, not an indexed list of choices.
    /// </summary>
    public class BrighenessItem : ValueWithRangeItem, IDisposable
    {
        private bool isCapable;
        private ValueWithRange value;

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
