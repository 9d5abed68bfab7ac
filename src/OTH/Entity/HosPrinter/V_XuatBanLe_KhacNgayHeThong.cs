namespace OTH.Entity.HosPrinter
{
    /// <summary>Drugstore policy when the working date differs from the system date.</summary>
    public enum V_XuatBanLe_KhacNgayHeThong
    {
        /// <summary>Adding a retail invoice is refused.</summary>
        KhongChoPhep = 0,
        /// <summary>Only a warning; the invoice may be added.</summary>
        DacBietCanhBao = 1
    }
}
