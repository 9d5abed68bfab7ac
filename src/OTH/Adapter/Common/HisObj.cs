using System;
using OTH.Common;
using OTH.Entity.HosPrinter;
using OTH.Model;

namespace OTH.Adapter.Common
{
    /// <summary>The option objects of the application.</summary>
    public static class HisObj
    {
        private static readonly OptionPrinterSettings optionPrinter = new OptionPrinterSettings();

        /// <summary>Options of the printer module, one set per run mode.</summary>
        public static OptionPrinterSettings OptionPrinter
        {
            get { return optionPrinter; }
        }
    }

    /// <summary>Options of the printer module: one set for each run mode.</summary>
    public class OptionPrinterSettings
    {
        private readonly OptionPrinterRunMode khoaduoc = new OptionPrinterRunMode("khoaduoc");
        private readonly OptionPrinterRunMode nhathuoc = new OptionPrinterRunMode("nhathuoc");

        /// <summary>Options when running as the pharmacy department (keys "khoaduoc.*").</summary>
        public OptionPrinterRunMode Khoaduoc
        {
            get { return khoaduoc; }
        }

        /// <summary>Options when running as the drugstore (keys "nhathuoc.*").</summary>
        public OptionPrinterRunMode Nhathuoc
        {
            get { return nhathuoc; }
        }
    }

    /// <summary>
    /// The options of one run mode, each read from current.system when it is read (key
    /// "&lt;mode&gt;.&lt;option name&gt;"; enum values by name or number; a missing or unknown
    /// value gives the default named below).
    /// </summary>
    public class OptionPrinterRunMode
    {
        private readonly string prefix;

        internal OptionPrinterRunMode(string prefix)
        {
            this.prefix = prefix;
        }

        /// <summary>QR payment for retail sales ("1"/"true"); default off.</summary>
        public bool IsUseQRCodeBanLe
        {
            get { return HOSSytem.GetThamSo(prefix + ".IsUseQRCodeBanLe").toBool(); }
        }

        /// <summary>Unlock policy for printed retail documents; default Default (no restriction).</summary>
        public V_AllowMoKhoaCTDathu V_AllowMoKhoaCTDathu
        {
            get { return Read("V_AllowMoKhoaCTDathu", V_AllowMoKhoaCTDathu.Default); }
        }

        /// <summary>Empty-address policy; default KhongKiemTra (no check).</summary>
        public V_BanLe_Nhapdiachi V_BanLe_Nhapdiachi
        {
            get { return Read("V_BanLe_Nhapdiachi", V_BanLe_Nhapdiachi.KhongKiemTra); }
        }

        /// <summary>Lot tracking; default Khong.</summary>
        public V_QuanlyKhoTheoLoHangHoa V_QuanlyKhoTheoLoHangHoa
        {
            get { return Read("V_QuanlyKhoTheoLoHangHoa", V_QuanlyKhoTheoLoHangHoa.Khong); }
        }

        /// <summary>Working date different from the system date; default KhongChoPhep (refused).</summary>
        public V_XuatBanLe_KhacNgayHeThong V_XuatBanLe_KhacNgayHeThong
        {
            get { return Read("V_XuatBanLe_KhacNgayHeThong", V_XuatBanLe_KhacNgayHeThong.KhongChoPhep); }
        }

        private T Read<T>(string name, T defaultValue) where T : struct
        {
            string text = HOSSytem.GetThamSo(prefix + "." + name).Trim();
            T value;
            if (Enum.TryParse(text, true, out value) && Enum.IsDefined(typeof(T), value))
                return value;
            return defaultValue;
        }
    }
}
