/*
 * Describes the hard disk timeout as index lists whose values are seconds. The AC and DC lists are
 * built separately, and they differ only in that DC also offers 30 seconds. Capability is fixed to
 * true instead of being asked from the host. Each duration uses the same text id in both lists.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class HDDTimeoutItem : ValueWithIndexItem, IDisposable
    {
        /// <summary>
        /// All values are seconds: 30 is 30 seconds, 60 is one minute, 3600 is one hour and 18000
        /// is five hours. 0 means never.
        /// </summary>
        public const uint TIME_NEVER = 0;
        public const uint TIME_30_SECONDS = 30;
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
        private ValueWithIndex valueAC;
        private ValueWithIndex valueDC;

        public HDDTimeoutItem()
        {
            res = new Resource();
            valueAC = new ValueWithIndex();
            valueDC = new ValueWithIndex();
            CheckCapability();
            CreateValueAC();
            CreateValueDC();
        }

        /// <summary>
        /// Always sets true, with no host query, unlike the items that call IsHostCapable.
        /// </summary>
        private void CheckCapability()
        {
            isCapable = true;
        }

        /// <summary>
        /// Thirteen timed entries from 3 minutes to 5 hours with texts 384 to 396 in steps of one,
        /// then Never with text 400, 14 entries in all. Entries appear in the order added.
        /// </summary>
        private void CreateValueAC()
        {
            valueAC.Add(TIME_3_MINUTES, res.LoadStringW(384));
            valueAC.Add(TIME_5_MINUTES, res.LoadStringW(385));
            valueAC.Add(TIME_10_MINUTES, res.LoadStringW(386));
            valueAC.Add(TIME_15_MINUTES, res.LoadStringW(387));
            valueAC.Add(TIME_20_MINUTES, res.LoadStringW(388));
            valueAC.Add(TIME_25_MINUTES, res.LoadStringW(389));
            valueAC.Add(TIME_30_MINUTES, res.LoadStringW(390));
            valueAC.Add(TIME_45_MINUTES, res.LoadStringW(391));
            valueAC.Add(TIME_1_HOUR, res.LoadStringW(392));
            valueAC.Add(TIME_2_HOURS, res.LoadStringW(393));
            valueAC.Add(TIME_3_HOURS, res.LoadStringW(394));
            valueAC.Add(TIME_4_HOURS, res.LoadStringW(395));
            valueAC.Add(TIME_5_HOURS, res.LoadStringW(396));
            valueAC.Add(TIME_NEVER, res.LoadStringW(400));
        }

        private void CreateValueDC()
        {
            // DC starts with 30 seconds (text 381) ahead of the 3 minute entry. After that it
            // repeats the AC list, 15 entries in all.
            valueDC.Add(TIME_30_SECONDS, res.LoadStringW(381));
            valueDC.Add(TIME_3_MINUTES, res.LoadStringW(384));
            valueDC.Add(TIME_5_MINUTES, res.LoadStringW(385));
            valueDC.Add(TIME_10_MINUTES, res.LoadStringW(386));
            valueDC.Add(TIME_15_MINUTES, res.LoadStringW(387));
            valueDC.Add(TIME_20_MINUTES, res.LoadStringW(388));
            valueDC.Add(TIME_25_MINUTES, res.LoadStringW(389));
            valueDC.Add(TIME_30_MINUTES, res.LoadStringW(390));
            valueDC.Add(TIME_45_MINUTES, res.LoadStringW(391));
            valueDC.Add(TIME_1_HOUR, res.LoadStringW(392));
            valueDC.Add(TIME_2_HOURS, res.LoadStringW(393));
            valueDC.Add(TIME_3_HOURS, res.LoadStringW(394));
            valueDC.Add(TIME_4_HOURS, res.LoadStringW(395));
            valueDC.Add(TIME_5_HOURS, res.LoadStringW(396));
            valueDC.Add(TIME_NEVER, res.LoadStringW(400));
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
        /// AC and DC return different objects, so they can hold different choices.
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
