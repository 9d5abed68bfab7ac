namespace OTH.Entity.HosPrinter
{
    /// <summary>Policy for unlocking a printed retail document that may already be paid.</summary>
    public enum V_AllowMoKhoaCTDathu
    {
        /// <summary>Not decided (initial value in FrmMoKhoCTXuatBL): no check.</summary>
        NoChecked = 0,
        /// <summary>No restriction.</summary>
        Default = 1,
        /// <summary>Refused when the patient's document already has a paid line (pshdxn.soctvp).</summary>
        BinhNhan_ChungTu_CaiDat = 2
    }
}
