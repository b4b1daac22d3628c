namespace Evritra.PowerManager.PWMUICtl
{
	/// <summary>
	/// Subclasses supply separate mains (AC) and battery (DC) values.
	/// </summary>
	public abstract class ValueWithIndexItem : SettingItem
	{
        /// <summary>
        /// Get setting of perference on AC
        /// </summary>
        public abstract ValueWithIndex GetSettableValueAC();

        /// <summary>
        /// Get setting of perference on DC
        /// </summary>
        public abstract ValueWithIndex GetSettableValueDC();
	}

}
