/*
 * Offers a fixed list of standby timeout choices in seconds, each paired with a display string
 * from resources. The constructor creates the resource loader and the list, then fills the list.
 * The AC getter, the DC getter and the private GetSettableValue return the same list instance.
 * Capability is always true.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class SuspendTimeoutItem : ValueWithIndexItem, IDisposable
    {
        /// <summary>
        /// The constants count seconds: TIME_1_MINUTE is 60, TIME_45_MINUTES is 45 × 60 = 2700, and
        /// TIME_5_HOURS is 5 × 3600 = 18000. TIME_NEVER is 0.
        /// </summary>
        public const uint TIME_NEVER = 0;
        public const uint TIME_1_MINUTE = 60;
        public const uint TIME_2_MINUTES = 120;
        public const uint TIME_3_MINUTES = 180;
        public const uint TIME_5_MINUTES = 300;
        public const uint TIME_10_MINUTES = 600;
        public const uint TIME_15_MINUTES = 900;
        public const uint TIME_20_MINUTES = 1200;
        public const uint TIME_25_MINUTES = 1500;
        public const uint TIME_30_MINUTES = 1800;
        public const uint TIME_45_MINUTES = 2700;
        public const uint TIME_1_HOUR = 3600;
        public const uint TIME_2_HOURS = 7200;
        public const uint TIME_3_HOURS = 10800;
        public const uint TIME_4_HOURS = 14400;
        public const uint TIME_5_HOURS = 18000;

        private Resource res;
        private bool isCapable;
        private ValueWithIndex value;

        public SuspendTimeoutItem()
        {
            // res and value are created before CreateValue, because CreateValue loads labels
            // through res and adds them to value.
            res = new Resource();
            value = new ValueWithIndex();
            CheckCapability();
            CreateValue();
        }

        private void CheckCapability()
        {
            isCapable = true;
        }

        private void CreateValue()
        {
            // Entries are added from shortest to longest, and resource numbers 382 to 396 follow
            // the same order. For example, TIME_10_MINUTES (600) takes 386.
            value.Add(TIME_1_MINUTE, res.LoadStringW(382));
            value.Add(TIME_2_MINUTES, res.LoadStringW(383));
            value.Add(TIME_3_MINUTES, res.LoadStringW(384));
            value.Add(TIME_5_MINUTES, res.LoadStringW(385));
            value.Add(TIME_10_MINUTES, res.LoadStringW(386));
            value.Add(TIME_15_MINUTES, res.LoadStringW(387));
            value.Add(TIME_20_MINUTES, res.LoadStringW(388));
            value.Add(TIME_25_MINUTES, res.LoadStringW(389));
            value.Add(TIME_30_MINUTES, res.LoadStringW(390));
            value.Add(TIME_45_MINUTES, res.LoadStringW(391));
            value.Add(TIME_1_HOUR, res.LoadStringW(392));
            value.Add(TIME_2_HOURS, res.LoadStringW(393));
            value.Add(TIME_3_HOURS, res.LoadStringW(394));
            value.Add(TIME_4_HOURS, res.LoadStringW(395));
            value.Add(TIME_5_HOURS, res.LoadStringW(396));
            // The 0 entry is added last and takes string 400, so in add order it comes after
            // TIME_5_HOURS even though its value is the smallest.
            value.Add(TIME_NEVER, res.LoadStringW(400));
        }

        private ValueWithIndex GetSettableValue()
        {
            return value;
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
            return value;
        }

        public override ValueWithIndex GetSettableValueDC()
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
