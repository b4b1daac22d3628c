namespace Evritra.PowerManager.PWMUICtl
{
    public partial class CPUSpeedItem
    {
        public CPUSpeedItem()
        {
            res = new Resource();
            value2K = new ValueWithIndex();
            valueXP = new ValueWithIndex();
            isCapable = IsHostCapable("CPUSpeed");
            // Both lists are built up front and GetSettableValue picks one on each call, so a
            // changed Windows version takes effect without a new item.
            CreateValue2K();
            CreateValueXP();
        }

        /// <summary>
        /// Windows 2000 has no adaptive speed: Highest, Low and Lowest, with texts 539 plus the value.
        /// </summary>
        private void CreateValue2K()
        {
            // With no Adaptive entry, that value gets the invalid index from this list.
            value2K.Add((uint)SettableValue.Highest, res.LoadStringW(540));
            value2K.Add((uint)SettableValue.Low, res.LoadStringW(542));
            value2K.Add((uint)SettableValue.Lowest, res.LoadStringW(543));
        }

        private void CreateValueXP()
        {
            valueXP.Add((uint)SettableValue.Highest, res.LoadStringW(540));
            valueXP.Add((uint)SettableValue.Adaptive, res.LoadStringW(541));
            valueXP.Add((uint)SettableValue.Low, res.LoadStringW(542));
            valueXP.Add((uint)SettableValue.Lowest, res.LoadStringW(543));
        }

        private ValueWithIndex GetSettableValue()
        {
            // Version 5.1 gives the XP list, 5.0 the 2K one.
            return res.IsWindowsXPOrLater() ? valueXP : value2K;
        }
    }
}
