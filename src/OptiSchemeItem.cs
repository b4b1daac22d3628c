/*
 * Describes the thermal scheme setting as index lists, one for AC and one for DC. Both lists hold
 * schemes 1 to 4. They also hold AdvancedAtm (100) when the native side reports that it can be
 * changed. Capability is read once from the host under "OptiScheme".
 */
using System;

namespace Evritra.PowerManager.PWMUICtl
{
    public class OptiSchemeItem : ValueWithIndexItem, IDisposable
    {
        /// <summary>
        /// Scheme numbers run from MaximizePerformance (1) to MinimizeTemperature (4). AdvancedAtm
        /// uses 100, apart from that run, and 0 is Undefined.
        /// </summary>
        public enum SettableValue
        {
            Undefined = 0,
            AdvancedAtm = 100,
            MinimizeTemperature = 4,
            MinimizeFanSpeed = 3,
            BallanceAllParam = 2,
            MaximizePerformance = 1,
        }

        private Resource res;
        private bool isCapable;
        private ValueWithIndex valueOptiSchemeAC;
        private ValueWithIndex valueOptiSchemeDC;
        private ValueWithIndex valueFanSpeed;

        public OptiSchemeItem()
        {
            res = new Resource();
            valueOptiSchemeAC = new ValueWithIndex();
            valueOptiSchemeDC = new ValueWithIndex();
            isCapable = IsHostCapable("OptiScheme");
            // Each call asks the native side again, so the two lists are built from two separate
            // capability checks.
            CreateValue(valueOptiSchemeAC);
            CreateValue(valueOptiSchemeDC);
        }

        /// <summary>
        /// The schemes 1 to 4 with texts 550 to 553, then AdvancedAtm (554) when it can be changed.
        /// </summary>
        private void CreateValue(ValueWithIndex value)
        {
            for (uint scheme = (uint)SettableValue.MaximizePerformance; scheme <= (uint)SettableValue.MinimizeTemperature; scheme++)
            {
                // The text id is 549 plus the scheme. For example, scheme 1 gives 550 and scheme 4
                // gives 553.
                value.Add(scheme, res.LoadStringW(549 + scheme));
            }
            if (AdvancedATMIsCapable())
            {
                // Added after the loop, so when present it is the last entry.
                value.Add((uint)SettableValue.AdvancedAtm, res.LoadStringW(554));
            }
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
            return valueOptiSchemeAC;
        }

        public override ValueWithIndex GetSettableValueDC()
        {
            return valueOptiSchemeDC;
        }

        /// <summary>
        /// Any native value other than 0 counts as true.
        /// </summary>
        public bool AdvancedATMIsCapable()
        {
            return PWMUICtl.atoCanChangeAttri() != 0;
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
