namespace OTH.Adapter.HosPrinter
{
    public static class ClsFilter
    {
        /// <summary>
        /// DataView.RowFilter on column tienich for the TienIchHangHoa choice: 1 = regular goods
        /// ("tienich = 0"), 2 = convenience goods ("tienich = 1"), anything else = all ("").
        /// </summary>
        public static string FilterTienich(int tienIchChon)
        {
            if (tienIchChon == 1)
                return "tienich = 0";
            if (tienIchChon == 2)
                return "tienich = 1";
            return "";
        }
    }
}
