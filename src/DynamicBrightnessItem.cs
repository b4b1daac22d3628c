/*
 * Copies four dynamic brightness flags held by native code, one each for shutdown, log off, screen
 * lock and screen saver, and keeps a combined flag beside them. Refresh first tells the native
 * side to refresh its control, then reads capability and the four flags. Apply writes the four
 * flags back, but only when the item is capable. Between those two calls the UI changes the local
 * flags through the properties.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class DynamicBrightnessItem : SettingItem, IDisposable
    {
        private bool isCapable;
        private bool isChecked;
        private bool shutDownIsChecked;
        private bool logOffIsChecked;
        private bool screenLockIsChecked;
        private bool screenSaverIsChecked;

        internal unsafe void Refresh()
        {
            // The native control is refreshed before any getter runs, so the reads below see its
            // current state. Each call fetches the control handle again through
            // theDynamicBrightnessControl.
            PwmgrNative.PwmgrInterface_RefreshDynamicBrightnessControl(PwmgrNative.theDynamicBrightnessControl());
            // Only a return of exactly 1 counts as capable, while the four flags below count any
            // nonzero return as set.
            isCapable =
                PwmgrNative.PwmgrInterface_IsDynamicBrightnessControlCapable(PwmgrNative.theDynamicBrightnessControl()) == 1;
            shutDownIsChecked =
                PwmgrNative.PwmgrInterface_GetDynamicBrightnessControlShutdown(PwmgrNative.theDynamicBrightnessControl()) != 0;
            logOffIsChecked =
                PwmgrNative.PwmgrInterface_GetDynamicBrightnessControlLogoff(PwmgrNative.theDynamicBrightnessControl()) != 0;
            screenLockIsChecked =
                PwmgrNative.PwmgrInterface_GetDynamicBrightnessControlWinlock(PwmgrNative.theDynamicBrightnessControl()) != 0;
            screenSaverIsChecked =
                PwmgrNative.PwmgrInterface_GetDynamicBrightnessControlScrsaver(PwmgrNative.theDynamicBrightnessControl()) != 0;
            // isChecked is derived and is true when any of the four flags is set. For example,
            // with only screen lock set it is true, and with none set it is false. Apply never
            // writes it, and setting IsChecked leaves the four flags unchanged.
            isChecked = shutDownIsChecked || logOffIsChecked || screenLockIsChecked || screenSaverIsChecked;
        }

        internal unsafe void Apply()
        {
            // When the item is not capable, Apply makes no native call, so local edits stay local.
            if (isCapable)
            {
                PwmgrNative.PwmgrInterface_SetDynamicBrightnessControlShutdown(PwmgrNative.theDynamicBrightnessControl(),
                    shutDownIsChecked ? 1 : 0);
                PwmgrNative.PwmgrInterface_SetDynamicBrightnessControlLogoff(PwmgrNative.theDynamicBrightnessControl(),
                    logOffIsChecked ? 1 : 0);
                PwmgrNative.PwmgrInterface_SetDynamicBrightnessControlWinlock(PwmgrNative.theDynamicBrightnessControl(),
                    screenLockIsChecked ? 1 : 0);
                PwmgrNative.PwmgrInterface_SetDynamicBrightnessControlScrsaver(PwmgrNative.theDynamicBrightnessControl(),
                    screenSaverIsChecked ? 1 : 0);
            }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        public bool ShutDownIsChecked
        {
            get { return shutDownIsChecked; }
            set { shutDownIsChecked = value; }
        }

        public bool LogOffIsChecked
        {
            get { return logOffIsChecked; }
            set { logOffIsChecked = value; }
        }

        public bool ScreenLockIsChecked
        {
            get { return screenLockIsChecked; }
            set { screenLockIsChecked = value; }
        }

        public bool ScreenSaverIsChecked
        {
            get { return screenSaverIsChecked; }
            set { screenSaverIsChecked = value; }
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
