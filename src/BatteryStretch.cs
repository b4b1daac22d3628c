/*
 * Wraps the native extreme battery life object for the UI. Each query turns the native integer
 * flag into a bool, and Enable and Disable check the current state before they act.
 * UpdateEstimateTime turns the native estimate in minutes into a time string and a unit text. It
 * stores both in fields, which GetEstimateTime and GetEstimateTimeUnit then return, so it has to
 * run before they give fresh values.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class BatteryStretch : IDisposable
    {
        private Resource res;
        /// <summary>
        /// Empty from construction until UpdateEstimateTime finds a valid estimate.
        /// </summary>
        private string estimateTime;
        private string estimateTimeUnit;

        public BatteryStretch()
        {
            res = new Resource();
            estimateTime = "";
            estimateTimeUnit = "";
        }

        public unsafe bool IsCapable()
        {
            // Only a native result of exactly 1 counts as true; any other value gives false.
            return PWMUICtl.theExtremeBatteryLife().isCapable() == 1;
        }

        public unsafe bool IsFirstUse()
        {
            return PWMUICtl.theExtremeBatteryLife().isFirstUse() == 1;
        }

        public unsafe bool IsEnable()
        {
            return PWMUICtl.theExtremeBatteryLife().isEnabled() == 1;
        }

        public unsafe string GetStatus()
        {
            int i;
            // A native value of 0 selects text 713, and any other value selects 712.
            if (PWMUICtl.theExtremeBatteryLife().isEnabled() == 0)
            {
                i = 713;
            }
            else
            {
                i = 712;
            }

            return res.LoadStringW((uint)i);
        }

        public unsafe void Enable()
        {
            // The state is checked first, so enable is only called while the feature is off.
            // Disable mirrors this.
            if (PWMUICtl.theExtremeBatteryLife().isEnabled() == 0)
            {
                PWMUICtl.theExtremeBatteryLife().enable();
            }
        }

        public unsafe void Disable()
        {
            if (PWMUICtl.theExtremeBatteryLife().isEnabled() != 0)
            {
                PWMUICtl.theExtremeBatteryLife().disable();
            }
        }

        public unsafe void UpdateEstimateTime()
        {
            // A status of 0 clears both strings, so the getters return "" until a later update
            // gets a valid estimate.
            if (PWMUICtl.theExtremeBatteryLife().estimateTimeStatus() == 0)
            {
                estimateTime = "";
                estimateTimeUnit = "";
            }
            else
            {
                uint minutes;
                uint hours;

                // The estimate in minutes is split into hours and minutes. For example, 135 gives
                // 2 and 15, shown as "2:15". A value of 45 gives 0 and 45, shown as "45".
                uint time = PWMUICtl.theExtremeBatteryLife().estimateTime();
                hours = time / 60;
                minutes = time - hours * 60;

                // When there are no hours, only the minutes are shown. Unit 714 (minute) is used
                // for values up to 1, and 715 (minutes) for larger ones.
                if (hours == 0)
                {
                    if (minutes <= 1)
                    {
                        estimateTimeUnit = res.LoadStringW(714);
                    }
                    else
                    {
                        estimateTimeUnit = res.LoadStringW(715);
                    }

                    estimateTime = minutes.ToString();
                }
                else
                {
                    // Chooses unit 716 (hour) or 717 (hours) by the hours.
                    if (hours <= 1)
                    {
                        estimateTimeUnit = res.LoadStringW(716);
                    }
                    else
                    {
                        estimateTimeUnit = res.LoadStringW(717);
                    }

                    // The minutes are padded to two digits, so 7 is shown as "07".
                    estimateTime = string.Format("{0}:{1}", hours, minutes.ToString("D2"));
                }
            }
        }

        /// <summary>
        /// Returns the value stored by the last UpdateEstimateTime, or "" before the first call.
        /// </summary>
        public string GetEstimateTime()
        {
            return estimateTime;
        }

        public string GetEstimateTimeUnit()
        {
            return estimateTimeUnit;
        }

        public void ShowSettingDialog()
        {
            res.ShowBatteryStretchDialog();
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
