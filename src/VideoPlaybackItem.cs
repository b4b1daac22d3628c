/*
 * Copies one flag of the native video playback object. Refresh reads capability and value, the UI
 * edits the flag through IsChecked, and Apply writes it back only when the item is capable.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class VideoPlaybackItem : SettingItem, IDisposable
    {
        private bool isCapable;
        private bool isChecked;

        internal unsafe void Refresh()
        {
            // Capability needs a return of exactly 1, while any nonzero value counts as checked.
            isCapable = PwmgrNative.PwmgrInterface_IsCapable(PwmgrNative.theVideoPlayback()) == 1;
            isChecked = PwmgrNative.PwmgrInterface_GetValue(PwmgrNative.theVideoPlayback()) != 0;
        }

        internal unsafe void Apply()
        {
            if (isCapable)
            {
                // The flag is sent as the uint 1 or 0, and nothing is sent when the item is not
                // capable.
                PwmgrNative.PwmgrInterface_SetVideoPlaybackRestoreSystemFromS3(PwmgrNative.theVideoPlayback(), (uint)(isChecked ? 1 : 0));
            }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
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
