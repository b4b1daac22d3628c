namespace Evritra.PowerManager.PWMUICtl
{
    public partial class FnF4Item
    {
        public FnF4Item()
        {
            res = new Resource();
            value2K = new ValueWithIndex();
            valueXP = new ValueWithIndex();
            CheckCapability();
            CreateValue2K();
            CreateValueXP();
        }

        /// <summary>
        /// The XP list on Windows XP and later, the 2K list on Windows 2000.
        /// </summary>
        private ValueWithIndex GetSettableValue()
        {
            return res.IsWindowsXPOrLater() ? valueXP : value2K;
        }
    }
}
