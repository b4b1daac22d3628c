/*
 * Groups three UI customization items: the gauge switch, the auto notify switch and the Fn+F3
 * action. Each item is read from the host once when this object is built, and again on each
 * Refresh. The getters return the live items, so callers edit them in place, and Apply then writes
 * all three back.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class UICustomizationsInformer : IDisposable
    {
        private Resource res;
        private ShowGauge myShowGauge;
        private AutoNotify myAutoNotify;
        private FnF3 myFnF3;

        public UICustomizationsInformer()
        {
            myShowGauge = new ShowGauge();
            myAutoNotify = new AutoNotify();
            myFnF3 = new FnF3();
            // Refreshing here means the items already hold host values when the constructor
            // returns.
            myShowGauge.Refresh();
            myAutoNotify.Refresh();
            myFnF3.Refresh();
        }

        public void Refresh()
        {
            myShowGauge.Refresh();
            myAutoNotify.Refresh();
            myFnF3.Refresh();
        }

        public void Apply()
        {
            // Writes in a fixed order: gauge, then notify, then Fn+F3. Each item decides for
            // itself whether to send anything.
            myShowGauge.Apply();
            myAutoNotify.Apply();
            myFnF3.Apply();
        }

        /// <summary>
        /// These return the held instances, not copies, so edits made through them are what Apply
        /// sends.
        /// </summary>
        public ShowGauge MyShowGauge { get { return myShowGauge; } }
        public AutoNotify MyAutoNotify { get { return myAutoNotify; } }
        public FnF3 MyFnF3 { get { return myFnF3; } }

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
