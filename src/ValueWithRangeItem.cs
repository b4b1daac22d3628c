/*
 * Abstract setting item whose subclasses return one ValueWithRange, not the separate AC and DC
 * values of ValueWithIndexItem.
 */
namespace Evritra.PowerManager.PWMUICtl
{
    public abstract class ValueWithRangeItem : SettingItem
	{
        public abstract ValueWithRange GetSettableValue();
	}
}
