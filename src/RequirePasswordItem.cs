/*
 * Maps one flag to bit value 4 of the 32-bit field at byte offset 172 in a _GLOBAL_POWER_POLICY
 * block passed in by pointer. Refresh reads that bit and marks the item capable. Apply and
 * ToGlobalPowerSettings write the bit back, and ToGlobalPowerSettings does so without checking
 * capability. The caller owns the block and must keep the pointer valid for each call.
 */
using System;
using Evritra.PowerManager.PWM_MI;

namespace Evritra.PowerManager.PWMUICtl
{
    public class RequirePasswordItem : SettingItem, IDisposable
    {
        private bool isCapable;
        private bool isChecked;

        internal unsafe void Refresh(_GLOBAL_POWER_POLICY* gpp)
        {
            isCapable = true;
            // Shifting right by 2 and masking with 1 isolates bit 2. For example, a field of 6
            // (binary 110) gives 1, so the flag is checked.
            isChecked = (*(int*)((byte*)gpp + 172) >> 2 & 0x1) != 0;
        }

        internal unsafe void Apply(_GLOBAL_POWER_POLICY* gpp)
        {
            if (isCapable)
            {
                // OR with 4 sets bit 2, and AND with -5 (every bit except 4) clears it. All other
                // bits of the field stay as they were.
                if (isChecked)
                {
                    *(int*)((byte*)gpp + 172) |= 4;
                }
                else
                {
                    *(int*)((byte*)gpp + 172) &= -5;
                }
            }
        }

        internal unsafe void ToGlobalPowerSettings(_GLOBAL_POWER_POLICY* gpp)
        {
            if (isChecked)
            {
                *(int*)((byte*)gpp + 172) |= 4;
            }
            else
            {
                *(int*)((byte*)gpp + 172) &= -5;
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
