/*
 * Holds the action of the Fn+F3 key as a cached capability flag and an Action value. Refresh reads
 * both from the host under "FnF3", and MyAction edits the value only in memory. Apply writes it
 * back, so an edit takes effect only after Apply.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class FnF3 : SettingItem, IDisposable
    {
        public enum Action
        {
            PowerOffDisplay = 1,
            ChoosePowerPlanMenu = 0,
        }

        private bool isCapable;
        private Action myAction;

        /// <summary>
        /// Reads capability and action from the host.
        /// </summary>
        internal void Refresh()
        {
            isCapable = IsHostCapable("FnF3");
            // The raw host value is cast without checking. A value other than 0 or 1 keeps its
            // number but matches no named member.
            myAction = (Action)PwmgrNative.PwmgrInterface_GetValue(PwmgrNative.theDevice("FnF3"));
        }

        /// <summary>
        /// Sends nothing when the item is not capable.
        /// </summary>
        internal void Apply()
        {
            if (isCapable)
            {
                // Sends the enum's number: 1 for PowerOffDisplay and 0 for ChoosePowerPlanMenu.
                PwmgrNative.PwmgrInterface_SetValue(PwmgrNative.theDevice("FnF3"), (uint)myAction);
            }
        }

        public Action MyAction
        {
            get { return myAction; }
            set { myAction = value; }
        }

        public override bool IsCapable()
        {
            return isCapable;
        }

        public override bool CanAccess()
        {
            return true;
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
