namespace Evritra.PowerManager.PWMUICtl {
    using System;
    using Evritra.PowerManager.PWMDllLib;

    /// <summary>
    /// this class provides settings about effects to be previewed, the user can change the power manager  
    /// settings, press the preview button, the effect of the settings will apply to simulator hardware
    /// </summary>
    public class EffectSettings : IDisposable
    {
        /// <summary>
        /// Every effect level starts at zero and no shown code assigns it, so each getter below
        /// returns 0 until something sets these fields.
        /// </summary>
        uint performanceAC = 0;
        uint performanceDC = 0;
        uint systemTempratureAC = 0;
        uint systemTempratureDC = 0;
        uint fanSoundLevelAC    = 0;
        uint fanSoundLevelDC    = 0;
        uint powerUsageAC       = 0;
        uint powerUsageDC       = 0;

        /// <summary>
        /// constructor of class EffectSettings, initialize all member variyables
        /// </summary>
        public EffectSettings()
        {
        }

        /// <summary>
        /// Empty body; it has no callers here, so previewing settings does not change any effect
        /// value yet.
        /// </summary>
        private void CalculateEffects()
        {

        }

        /// <summary>
        /// Empty body with no callers; there is no saved state for it to restore.
        /// </summary>
        private void RestoreEffects()
        {
        }

        /// <summary>
        /// get performance on AC which on the simulator
        /// </summary>
        public uint PerformanceAC
        {
            // Read-only: the AC and DC values can only change through the fields inside this
            // class.
            get
            {
                return performanceAC;
            }
        }

        /// <summary>
        /// get performance on DC which on the simulator
        /// </summary>
        public uint PerformanceDC
        {
            get
            {
                return performanceDC;
            }
        }

        /// <summary>
        /// get system temprature on AC which on the simulator
        /// </summary>
        public uint SystemTempratureAC
        {
            get
            {
                return systemTempratureAC;
            }
        }

        /// <summary>
        /// get system temprature on DC which on the simulator
        /// </summary>
        public uint SystemTempratureDC
        {
            get
            {
                return systemTempratureDC;
            }
        }

        /// <summary>
        /// get fan sound level on AC which on the simulator
        /// </summary>
        public uint FanSoundLevelAC
        {
            get
            {
                return fanSoundLevelAC;
            }
            
        }

        /// <summary>
        /// get fan sound level on DC which on the simulator
        /// </summary>
        public uint FanSoundLevelDC
        {
            get
            {
                return fanSoundLevelDC;
            }
        }

        /// <summary>
        /// get power usage on AC which on the simulator
        /// </summary>
        public uint PowerUsageAC
        {
            get
            {
                return powerUsageAC;
            }
        }

        /// <summary>
        /// get power usage on DC which on the simulator
        /// </summary>
        public uint PowerUsageDC
        {
            get
            {
                return powerUsageDC;
            }
        }

        #region IDisposable
        /// <summary>
        /// Holds no resources, so the disposing flag has no effect; subclasses can override this to
        /// release their own.
        /// </summary>
        protected virtual void Dispose(bool p)
        {
        }

        /// <summary>
        /// Suppressing finalization is harmless here because the class declares no finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
