using CrystalDecisions.CrystalReports.Engine;

namespace HosPrinter.BangKe.Reports
{
    // The project's Crystal report definitions: each names the parameter fields (and sections) that
    // its callers set. Parameter names match case-insensitively, as in the engine.

    /// <summary>Product summary of examination issues ('bk.xkbsp', 'bk.xkbsp_koGroupNhom').</summary>
    public class RptBangKeXKPSP : ReportClass
    {
        public RptBangKeXKPSP()
            : base(new[] { "ngayin", "soyte", "tenbv", "donvi", "bgd", "khoaduoc", "khoakham", "nguoigiao", "thoigianbaocao", "ngaythang", "tenbaocao", "chuky" },
                "GroupHeaderSection2", "GroupFooterSection2")
        {
        }
    }

    /// <summary>Invoice list of examination issues ('bk.xkbhd').</summary>
    public class RptBKXuatKhamBenhHD : ReportClass
    {
        public RptBKXuatKhamBenhHD()
            : base(new[] { "ngayin", "soyte", "tenbv", "donvi", "bgd", "khoaduoc", "khoakham", "nguoigiao", "thoigianbaocao", "ngaythang", "doituong", "tenbaocao" })
        {
        }
    }

    /// <summary>Retail receipt ('InToaLe2', template sdmauphieuthu=0).</summary>
    public class RptBanLe : ReportClass
    {
        public RptBanLe()
            : base(new[] { "SoYTe", "TenBV", "DonVi", "dienthoai", "title", "SoPhieu", "TongTienChu", "TongTienSo", "NgayThang", "HoTenBN", "ngayin",
                "Tuoi", "GioiTinh", "DiaChi", "BacSi", "ChanDoan", "SoCT", "makb", "mabn", "nguoimua", "nguoilap" })
        {
        }
    }

    /// <summary>Retail sales by product and prescriber ('bk.xblsp').</summary>
    public class RptBKSPTheoBS : ReportClass
    {
        public RptBKSPTheoBS()
            : base(ListingParameters)
        {
        }

        internal static readonly string[] ListingParameters =
            { "soyte", "tenbv", "donvi", "tenbaocao", "bgd", "khoaduoc", "khoakham", "nguoigiao", "thoigianbaocao", "ngaythang", "ngayin" };
    }

    /// <summary>Retail sales by product and prescriber, layout of hospital 93102.</summary>
    public class RptBKSPTheoBSSo10 : ReportClass
    {
        public RptBKSPTheoBSSo10()
            : base(RptBKSPTheoBS.ListingParameters)
        {
        }
    }

    /// <summary>Retail invoice list ('bk.xblhd').</summary>
    public class RptBKHDXuatBL : ReportClass
    {
        public RptBKHDXuatBL()
            : base(RptBKSPTheoBS.ListingParameters)
        {
        }
    }

    /// <summary>Retail invoice list, layout of hospital 93102.</summary>
    public class RptBKHDXuatBLSo10 : ReportClass
    {
        public RptBKHDXuatBLSo10()
            : base(RptBKSPTheoBS.ListingParameters)
        {
        }
    }

    /// <summary>C21 stock-issue slip.</summary>
    public class RptXuatKhoLe : ReportClass
    {
        public RptXuatKhoLe()
            : base(new[] { "soyte", "TenBV", "donvi", "mauso", "sophieu", "donvinhan", "lydo", "xuattaikho", "tongtienchu", "ngaythang",
                "nguoinhanhang", "tieudeduoi", "ngayin" })
        {
        }
    }

    /// <summary>Form no. 7 slip for narcotic and psychotropic drugs ('mauso7').</summary>
    public class RptXuatThuocNghienMau7 : ReportClass
    {
        public RptXuatThuocNghienMau7()
            : base(new[] { "tenbaocao", "soyte", "tenbv", "donvi", "coso", "diachi", "tieudeduoi", "ngaythang", "sophieu", "ngayin" })
        {
        }
    }

    /// <summary>Landscape drug-sale slip (template sdmauphieuthu=1).</summary>
    public class RptPhieuBanThuocNgang : ReportClass
    {
        public RptPhieuBanThuocNgang()
            : base(SlipParameters)
        {
        }

        internal static readonly string[] SlipParameters =
        {
            "SoYTe", "TenBV", "DonVi", "title", "nguoimua", "SoPhieu", "TongTienChu", "TongTienSo", "NgayThang", "HoTenBN",
            "Tuoi", "GioiTinh", "DiaChi", "BacSi", "ChanDoan", "SoCT", "makb", "mabn", "ngayin", "hotendn"
        };
    }

    /// <summary>Second layout of the drug-sale slip (template sdmauphieuthu=4).</summary>
    public class RptPhieuBanThuocNgang2 : ReportClass
    {
        public RptPhieuBanThuocNgang2()
            : base(RptPhieuBanThuocNgang.SlipParameters)
        {
        }
    }
}
