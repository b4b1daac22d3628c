using System;
using Evritra.PowerManager.PWMDllLib;

namespace Evritra.PowerManager.PWMUICtl
{
    /// <summary>
    /// Members take the values 0, 1 and 2 in declaration order, so reordering them changes any
    /// stored or cast value.
    /// </summary>
    public enum BatteryNo
    {
        // total power use
        total, 

        // main, normal battery
        main, 

        // second battery who uses ultrabay as its input,
        second
    }


    /// <summary>
    /// This class will inform other modules when the power usage changes 
    /// </summary>
    public class PowerUseInformer : IDisposable
    {
        Resource res;

        /// <summary>
        /// No range is checked; any uint is accepted and returned unchanged.
        /// </summary>
        uint sliderPosition;

        /// <summary>
        /// constructor of class PowerUseInformer
        /// </summary>
        public PowerUseInformer()
        {
            
        }

        /// <summary>
        /// Empty body; setting SliderPosition does not notify anyone.
        /// </summary>
        private void InformPowerUsageChanged()
        {
        }

        private void RefreshPowerUsage()
        {
        }

        /// <summary>
        /// Inform the batteries performace remaining slider starting position
        /// </summary>
        public uint SliderPosition
        {
            get
            {
                return sliderPosition;
            }
            set
            {
                // Stores the value only; no refresh or notification follows.
                sliderPosition = value;
            }
        }

        #region IDisposable
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
