namespace OTH.Entity.HosPrinter
{
    /// <summary>
    /// Whether stock is tracked per lot (số lô). Two states; the other names are the spellings the
    /// callers use: a branch that compares or filters lot numbers reads Co, one that ignores them
    /// reads Khong. Setting value: the state's name or number.
    /// </summary>
    public enum V_QuanlyKhoTheoLoHangHoa
    {
        /// <summary>Lots not tracked.</summary>
        Khong = 0,
        /// <summary>Lots tracked.</summary>
        Co = 1,
        KhongQuanly = Khong,
        TheoLoHangHoa = Khong,
        QuanlyDongBo = Co,
        /// <summary>Default parameter value of XKXuatBLAdapter.Delete / UpdateTKWhenUpdate.</summary>
        HuyChinh = Khong
    }
}
