namespace OTH.Entity.HosPrinter
{
    /// <summary>Drugstore policy for an empty customer address when a retail invoice is saved.</summary>
    public enum V_BanLe_Nhapdiachi
    {
        /// <summary>No check.</summary>
        KhongKiemTra = 0,
        /// <summary>The address is mandatory: the save is refused.</summary>
        BatBuoc = 1,
        /// <summary>A warning, then the save goes on.</summary>
        CanhBaoChapNhanLuu = 2
    }
}
