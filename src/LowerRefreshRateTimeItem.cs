/*
 * Describes the time before the refresh rate is lowered, as index lists whose values are seconds.
 * Capability is read once under "LowerRefreshRate", the same key as LowerRefreshRateItem. The AC
 * list offers only Never. The DC list offers 1 to 45 minutes, plus Never.
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class LowerRefreshRateTimeItem : ValueWithIndexItem, IDisposable
    {
        /// <summary>
        /// Values are seconds: 60 is one minute and 2700 is 45 minutes. 0 means never.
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

        private Resource res;
        private bool isCapable;
        private ValueWithIndex valueAC;
        private ValueWithIndex valueDC;

        public LowerRefreshRateTimeItem()
        {
            res = new Resource();
            valueAC = new ValueWithIndex();
            valueDC = new ValueWithIndex();
            isCapable = IsHostCapable("LowerRefreshRate");
            CreateValueAC();
            CreateValueDC();
        }

        private void CreateValueAC()
        {
            // With Never as its only entry, AC offers the single value 0, with text 400.
            valueAC.Add(TIME_NEVER, res.LoadStringW(400));
        }

        /// <summary>
        /// Ten timed entries use texts 382 to 391, one step for each entry. They are followed by
        /// Never with text 400, 11 entries in all.
        /// </summary>
        private void CreateValueDC()
        {
            valueDC.Add(TIME_1_MINUTE, res.LoadStringW(382));
            valueDC.Add(TIME_2_MINUTES, res.LoadStringW(383));
            valueDC.Add(TIME_3_MINUTES, res.LoadStringW(384));
            valueDC.Add(TIME_5_MINUTES, res.LoadStringW(385));
            valueDC.Add(TIME_10_MINUTES, res.LoadStringW(386));
            valueDC.Add(TIME_15_MINUTES, res.LoadStringW(387));
            valueDC.Add(TIME_20_MINUTES, res.LoadStringW(388));
            valueDC.Add(TIME_25_MINUTES, res.LoadStringW(389));
            valueDC.Add(TIME_30_MINUTES, res.LoadStringW(390));
            valueDC.Add(TIME_45_MINUTES, res.LoadStringW(391));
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
        /// AC and DC are distinct objects because their contents differ.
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
