namespace Evritra.PowerManager.PWMUICtl {
    using System;
    using Evritra.PowerManager.PWMDllLib;
    using Evritra.PowerManager.PWM_MI;

    /// <summary>
    /// this class provides settings about effects to be previewed, the user can change the power manager  
    /// settings, press the preview button, the effect of the settings will apply to simulator hardware
    /// </summary>
    public class EffectSettings : IDisposable
    {
        /// <summary>
        /// Every effect level starts at zero; Refresh computes them from a plan's record.
        /// </summary>
        uint performanceAC = 0;
        uint performanceDC = 0;
        uint systemTempratureAC = 0;
        uint systemTempratureDC = 0;
        uint fanSoundLevelAC    = 0;
        uint fanSoundLevelDC    = 0;
        uint powerUsageAC       = 0;
        uint powerUsageDC       = 0;
        uint cpuSpeedAC;
        uint cpuSpeedDC;
        uint brightnessAC;
        uint brightnessDC;
        uint coolingAC;
        uint coolingDC;

        /// <summary>
        /// constructor of class EffectSettings, initialize all member variyables
        /// </summary>
        public EffectSettings()
        {
        }

        /// <summary>
        /// Reads the CPU speed, brightness and cooling scheme, AC and DC, from the plan's record and
        /// computes the effect levels from them.
        /// </summary>
        internal unsafe void Refresh(_POWERSCHEME_ITEM_IBM* item)
        {
            cpuSpeedAC = *(uint*)((byte*)item + 700);
            cpuSpeedDC = *(uint*)((byte*)item + 704);
            brightnessAC = *(uint*)((byte*)item + 692);
            brightnessDC = *(uint*)((byte*)item + 696);
            coolingAC = *(uint*)((byte*)item + 708);
            coolingDC = *(uint*)((byte*)item + 712);
            CalculateEffects();
        }

        /// <summary>
        /// Performance goes from 4 (Highest CPU speed) down to 1 (Lowest), 0 when undefined. The
        /// system temperature and the fan sound level are one above it; minimizing the temperature
        /// trades a degree of temperature for fan sound, minimizing the fan speed the other way round.
        /// Power usage is performance plus the brightness level.
        /// </summary>
        private void CalculateEffects()
        {
            Calculate(cpuSpeedAC, brightnessAC, coolingAC, out performanceAC, out systemTempratureAC, out fanSoundLevelAC, out powerUsageAC);
            Calculate(cpuSpeedDC, brightnessDC, coolingDC, out performanceDC, out systemTempratureDC, out fanSoundLevelDC, out powerUsageDC);
        }

        private static void Calculate(uint cpuSpeed, uint brightness, uint cooling, out uint performance,
            out uint temperature, out uint fanSound, out uint powerUsage)
        {
            performance = (cpuSpeed >= 1 && cpuSpeed <= 4) ? 5 - cpuSpeed : 0;
            uint cooler = (cooling == (uint)OptiSchemeItem.SettableValue.MinimizeTemperature) ? 1u : 0u;
            uint quieter = (cooling == (uint)OptiSchemeItem.SettableValue.MinimizeFanSpeed) ? 1u : 0u;
            temperature = performance + 1 + quieter - cooler;
            fanSound = performance + 1 + cooler - quieter;
            powerUsage = performance + brightness;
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
        protected virtual void Dispose(bool disposing)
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
