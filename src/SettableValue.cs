/*
 * Base for the values a setting can hold; each turns a raw uint into display text through
 * ToString(uint).
 */
namespace Evritra.PowerManager.PWMUICtl
{
	public abstract class SettableValue
	{
		public abstract string ToString(uint value);

		public SettableValue()
		{
		}
	}
}
