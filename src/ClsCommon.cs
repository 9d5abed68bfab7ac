/*
 * Static helpers for a WinForms stock module that talks to PostgreSQL. One group builds SQL text:
 * stock checks, closing-stock lists and lookups of month and workday locks. In that text every
 * string argument goes through PgText, which turns it into an escaped literal. The lock and status
 * checks run their SQL through CmdPgSQL and report to the user with MsgBoxAdv warnings. Other
 * helpers turn dates and numbers into display text, map database exception text to Vietnamese
 * messages, and set read-only state, colours, styles and permissions on WinForms and Janus
 * controls. GetSQLTonKho leaves :mahh, :giavat, :giaban and :soluong placeholders in its text, and
 * the caller must bind them before running it.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Printing;

using OTH;
using OTH.XForms;
using OTH.ClsPostgres;
using OTH.Common;
using OTH.Entity;
using OTH.Entity.HosPrinter;
using Janus.Windows.GridEX;
using ControlButton;

namespace HosPrinter.BangKe
{
    /// <summary>
    /// Every member is static or constant, so callers use the class without creating an instance,
    /// and no state passes between calls apart from the public SCHEMA field.
    /// </summary>
    public class ClsCommon
    {
        /// <summary>
        /// Schema prefix text. It ends in a dot so a table name can follow it directly.
        /// </summary>
        public static string SCHEMA = "current.";

        /// <summary>
        /// The key constants re-export System.Windows.Forms.Keys values, so forms can compare key
        /// codes through ClsCommon. KeyEnterGrid is the same key as F5.
        /// </summary>
        public const Keys KeyEnterGrid = Keys.F5;
        public const Keys F4 = Keys.F4;
        public const Keys F2 = Keys.F2;
        public const Keys ENTER = Keys.Enter;

        /// <summary>
        /// No values are assigned, so they run from TongHop = 0 to KhoLeSC = 5, in declaration
        /// order.
        /// </summary>
        public enum Kho : int
        {
            TongHop,
            KhoChan,
            KhoLe,
            TuTruc,
            TramYTe,
            KhoLeSC
        }

       

        /// <summary>
        /// Only the first two values are set. Each later member is one more than the one before, so
        /// xuatc21 is 2, bcnxt is 8 and phieutrathuocnb is 12.
        /// </summary>
        public enum ReportsConfig : int
        {
            nhaphdnb = 0,
            nhaphangsc = 1
        ,
            xuatc21,
            xuatdieuve,
            bcsdthuoc,
            bkxuatkhoasp,
            bkxuatkbsp,
            bbkiemnhap,
            bcnxt,
            xtxnb,
            bkxuatql,
            bknhaphangsc,
            phieutrathuocnb 


        }

        /// <summary>
        /// CatchException searches the exception's full text for this substring to decide whether
        /// to show the disconnect message.
        /// </summary>
        public const string ErrConnBreak = "The Connection is broken";
        public const string MESS_DISCONNECT = "Kết nối đến Server đã bị đứt.\nVui lòng khởi động lại chương trình.";
        public const string MESS_OTHERS = "Lỗi khi cập nhật dữ liệu.";
        public const string MESS_DELETEREF = "";
        public const string MESS_ASKDELETE = "Anh (Chị) có chắc chắn xóa không?";
        public const string MESS_SoLuongXuat = "Số lượng xuất phải <= số lượng tồn.";
        public const string MESS_SelectData = "Lỗi khi chọn dữ liệu.";
        public const string MESS_CompareDate = "Từ ngày không thể lớn hơn đến ngày được.";
        public const string MESS_DelProDetail = "Anh (Chị) có chắc xóa hàng hóa khỏi phiếu?";
        public const string MESS_Copyright = "Bản quyền © Sample Vendor 2008";
        public const string MESS_DataUpdate = "Dữ liệu đang cập nhật.\nBạn phải hoàn thành thao tác.";
        public const string MESS_SoLuongGreatZero = "Số lượng phải lớn hơn 0.";
        public const string MESS_XuLyError = "Lỗi khi xử lý dữ liệu.";
        public const string MESS_KetXuatBC = "Đang kết xuất ra báo cáo.....";

        //Vd: Ngày 07 tháng 05 năm 2008
        public static string TextNgay(DateTime pDay)
        {
            // Day and month are padded with zeros to two digits, but the year is written as is, so
            // a year below 1000 comes out with fewer than four digits.
            return "Ngày " + pDay.Day.ToString().PadLeft(2, '0') + " tháng " + pDay.Month.ToString().PadLeft(2, '0') + " năm " + pDay.Year.ToString();
        }
        /// <summary>
        /// Builds a PostgreSQL escape-string literal (E'...'). Inside such a literal a backslash
        /// starts an escape, so each backslash is doubled, and each single quote is doubled so it
        /// cannot end the literal. For example a\b'c becomes E'a\\b''c', and null becomes E''.
        /// </summary>
        private static string PgText(string pValue)
        {
            return "E'" + (pValue ?? "").Replace("\\", "\\\\").Replace("'", "''") + "'";
        }

         /// <summary>
         /// Builds a stock-check query. With pCapNhat 0 (adding) it returns one boolean per
         /// matching stock row: true when opening stock plus receipts, minus issues, minus :soluong
         /// is below zero. With 1 (editing) it returns one row with the total issued. Any other
         /// value gives an empty string. The lot option decides how solo is handled. KhongQuanly
         /// replaces solo with empty text. QuanlyDongBo also filters on pSolo. Any other value
         /// keeps the real lot column without filtering it.
         /// </summary>
         public static string GetSQLTonKho(int pCapNhat
          ,string pThang,string pNam,string pMaKhoCP,string pHanDung,string pSolo
          ,V_QuanlyKhoTheoLoHangHoa v_QuanlyKhoTheoLoHangHoa
          )
        {
            string sql = "";
            if (pCapNhat == 0)//kiem tra ton kho khi them moi
            {
                sql = sql ?? "";
                // Worked example: tondau 10, nhap 5, thucxuat 12 and :soluong 4 give 10 + 5 - 12 -
                // 4 = -1. That is below zero, so the query returns true, meaning the requested
                // quantity is more than what is left.
                sql+= " select case when coalesce(a.tondau,0) + coalesce(a.nhap,0) - coalesce(b.thucxuat,0) - ";
                sql+= "         :soluong  < 0 then true else false end ";
                sql+= " from ( ";
                sql+= "    select mahh, giavat, giaxuat, handung, tondau, nhap, ";
                // Under KhongQuanly the lot becomes constant empty text on both sides of the join,
                // so every lot of an item merges into one row and the solo join condition always
                // matches on ''.
                if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.KhongQuanly) sql+= " ''::text AS solo "; else sql+= " COALESCE(solo,'') AS solo ";
                sql+= "    from current.pstonkho ";
                sql+= "    where thangkt = "+PgText(pThang);
                sql+= "      and namkt   = "+PgText(pNam);
                sql+= "      and khocp   = "+PgText(pMaKhoCP);
                // Only stock rows with an empty madv that are not deleted count as stock for this
                // warehouse.
                sql+= "      and current.isnull(madv,'') = '' ";
                sql+= "      and xoa     =  0 ";
                // The stock side matches its giaxuat column against :giaban, while the issue side
                // below matches its giaban column against the same placeholder.
                sql+= "      and mahh    = :mahh and giavat = :giavat and giaxuat = :giaban ";
                // Expiry is compared after coalesce, so a null handung in the table matches a
                // pHanDung of "".
                sql+= "      and coalesce(handung,'') = "+PgText(pHanDung);
                if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.QuanlyDongBo) sql+= "      and coalesce(solo,'') = "+PgText(pSolo);

                sql+= " ) a ";

                // A left join keeps stock rows that have no issues yet. Their thucxuat is then
                // null and is treated as 0 by the coalesce in the outer select.
                sql+= " left join ( ";
                // The outer grouping adds the three union branches into one issued total per item,
                // VAT price, sale price, expiry and lot.
                sql+= "   SELECT mahh,giavat,giaban,handung, SUM(thucxuat) AS thucxuat, COALESCE(solo,'') AS solo ";
                sql+= "   FROM ( ";
                sql+= "    select mahh, giavat, giaban, coalesce(handung,'') as handung, coalesce(sum(soluong),0) as thucxuat, ";
                if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.KhongQuanly) sql+= " ''::text AS solo "; else sql+= " COALESCE(solo,'') AS solo ";
                sql+= "    from current.pshdxn ";
                sql+= "    where  thangkt  = "+PgText(pThang)+" and namkt   = "+PgText(pNam);
                sql+= "       and khole   = "+PgText(pMaKhoCP);
                // The first branch counts these document types with no extra flag. In every branch
                // toatutruc <> 1 also drops rows where toatutruc is null, because a null
                // comparison is not true in SQL.
                sql+= "       and loaixn in ('xbl','xkp','nkl','xhb','xkh','xtx','xtt','xth') ";
                sql+= "       and xoa     = 0 and toatutruc <> 1 ";
                sql+= "       and mahh    = :mahh and giavat = :giavat and giaban = :giaban ";
                sql+= "       and coalesce(handung,'') = "+PgText(pHanDung);
                if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.QuanlyDongBo) sql+= "      and coalesce(solo,'') = "+PgText(pSolo);

                sql+= "    group by mahh, giavat, giaban,handung,solo ";
                sql+= "    UNION ALL ";
                sql+= "    select mahh, giavat, giaban, coalesce(handung,'') as handung, coalesce(sum(soluong),0) as thucxuat, ";
                if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.KhongQuanly) sql+= " ''::text AS solo "; else sql+= " COALESCE(solo,'') AS solo ";
                sql+= "    from current.pshdxn ";
                sql+= "    where  thangkt  = "+PgText(pThang)+" and namkt   = "+PgText(pNam);
                sql+= "       and khole   = "+PgText(pMaKhoCP);
                // Documents of type xql count only when tamin is 0 or null.
                sql+= "       and loaixn in ('xql') and coalesce(tamin,0) = 0  ";
                sql+= "       and xoa     = 0 and toatutruc <> 1 ";
                sql+= "       and mahh    = :mahh and giavat = :giavat and giaban = :giaban ";
                sql+= "       and coalesce(handung,'') = "+PgText(pHanDung);
                if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.QuanlyDongBo) sql+= "      and coalesce(solo,'') = "+PgText(pSolo);

                sql+= "    group by mahh, giavat, giaban,handung,solo ";
                sql+= "    UNION ALL ";
                sql+= "    select mahh, giavat, giaban, coalesce(handung,'') as handung, coalesce(sum(soluong),0) as thucxuat, ";
                if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.KhongQuanly) sql+= " ''::text AS solo "; else sql+= " COALESCE(solo,'') AS solo ";
                sql+= "    from current.pshdxn ";
                sql+= "    where thangkt = "+PgText(pThang)+" and namkt   = "+PgText(pNam);
                sql+= "      and khole   = "+PgText(pMaKhoCP);
                // Documents of type xbb count only when dain is 1.
                sql+= "      and loaixn in ('xbb') and coalesce(dain,0) = 1 ";
                sql+= "      and xoa     = 0 and toatutruc <> 1 ";
                sql+= "      and mahh    = :mahh and giavat = :giavat and giaban = :giaban ";
                sql+= "      and coalesce(handung,'') = "+PgText(pHanDung);
                if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.QuanlyDongBo) sql+= "      and coalesce(solo,'') = "+PgText(pSolo);

                sql+= "    group by mahh, giavat, giaban,handung,solo ";
                sql+= "   ) X ";
                sql+= "   GROUP BY mahh,giavat,giaban,handung,solo ";
                // Expiry and lot are trimmed on both sides before comparing, so trailing spaces do
                // not stop a stock row from matching its issues.
                sql+= " ) b on a.mahh = b.mahh and a.giavat = b.giavat and a.giaxuat = b.giaban ";
                sql+= "            and trim(current.isnull(a.handung,'')) = trim(current.isnull(b.handung,'')) ";
                sql+= "            and trim(current.isnull(a.solo,'')) = trim(current.isnull(b.solo,'')) ";
                sql+= " ";
             }
             else if (pCapNhat == 1)//kiem tra ton kho khi sua
             {
                sql = sql ?? "";
                sql+= " select coalesce(sum(thucxuat),0) as thucxuat ";
                sql+= " from ( ";
                sql+= "    select coalesce(sum(soluong),0) as thucxuat ";
                sql+= "    from current.pshdxn ";
                sql+= "    where  thangkt  = "+PgText(pThang)+" and namkt   = "+PgText(pNam);
                sql+= "       and khole   = "+PgText(pMaKhoCP);
                sql+= "       and loaixn in ('xbl','xkp','nkl','xhb','xkh','xtx','xtt','xth') ";
                sql+= "       and xoa     = 0 and toatutruc <> 1 ";
                sql+= "       and mahh    = :mahh and giavat = :giavat and giaban = :giaban ";
                sql+= "       and coalesce(handung,'') = "+PgText(pHanDung);
                if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.QuanlyDongBo) sql+= "      and coalesce(solo,'') = "+PgText(pSolo);

                sql+= "    UNION ALL ";
                sql+= "    select coalesce(sum(soluong),0) as thucxuat ";
                sql+= "    from current.pshdxn ";
                sql+= "    where  thangkt  = "+PgText(pThang)+" and namkt   = "+PgText(pNam);
                sql+= "       and khole   = "+PgText(pMaKhoCP);
                sql+= "       and loaixn in ('xql') and coalesce(tamin,0) = 0 ";
                sql+= "       and xoa     = 0 and toatutruc <> 1 ";
                sql+= "       and mahh    = :mahh and giavat = :giavat and giaban = :giaban ";
                sql+= "       and coalesce(handung,'') = "+PgText(pHanDung);
                if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.QuanlyDongBo) sql+= "      and coalesce(solo,'') = "+PgText(pSolo);

                sql+= "    UNION ALL ";
                sql+= "    select coalesce(sum(soluong),0) as thucxuat ";
                sql+= "    from current.pshdxn ";
                sql+= "    where  thangkt  = "+PgText(pThang)+" and namkt   = "+PgText(pNam);
                sql+= "       and khole    = "+PgText(pMaKhoCP);
                sql+= "       and loaixn in ('xbb') and coalesce(dain,0) = 1 ";
                sql+= "       and xoa      = 0 and toatutruc <> 1 ";
                sql+= "       and mahh     = :mahh and giavat = :giavat and giaban = :giaban ";
                sql+= "       and coalesce(handung,'') = "+PgText(pHanDung);
                if (v_QuanlyKhoTheoLoHangHoa == V_QuanlyKhoTheoLoHangHoa.QuanlyDongBo) sql+= "      and coalesce(solo,'') = "+PgText(pSolo);

                sql+= "   ) X ";
                sql+= " ";
            }

            // The result is still "" when pCapNhat is neither 0 nor 1.
            return sql;
        }
        /// <summary>
        /// Expects the grid's DataSource to be a DataTable and at least one sort key to exist, and
        /// reads only the first key. The sort is set on the bound table's DefaultView, which it
        /// keeps afterwards. ToTable then copies the rows in that order into a new table; for
        /// example key mahh sorted descending sets the sort to "mahh desc ".
        /// </summary>
        public static DataTable SortDataTable(GridEX pGrid)
        {
            DataTable dt= (DataTable)pGrid.DataSource;
            if (pGrid.RootTable.SortKeys[0].Column.SortOrder == Janus.Windows.GridEX.SortOrder.Ascending)
            {
                dt.DefaultView.Sort = pGrid.RootTable.SortKeys[0].Column.Key + " asc ";
            }
            else
            { dt.DefaultView.Sort = pGrid.RootTable.SortKeys[0].Column.Key + " desc "; }


            return dt.DefaultView.ToTable();

        }
        //Vd: Ngày 07/05/2008 10:55:58 AM 
        public static string TextNgayDMYHMS(DateTime pDay)
        {
            // HH is the 24-hour clock, while tt adds the AM/PM designator of the current culture.
            // The / in the pattern is replaced by the culture's date separator.
            return pDay.ToString("dd/MM/yyyy HH:mm:ss tt");
        }
        //Vd: Ngày 07/05/2008 
        public static string TextNgayDMY(DateTime pDay)
        {
            // In a .NET custom format the / character prints the current culture's date separator,
            // so the output depends on the thread culture.
            return pDay.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Hàm dùng để chuyển hình ảnh qua byte []
        /// </summary>
        /// <param name="img">Ảnh cần chuyển</param>
        /// <returns>byte []</returns>
        public static byte[] ConvertImageToByte(Image img)
        {
            byte[] byteStream = null;
            if (img != null)
            {
                // The memory stream only collects the encoded bytes. Saving with RawFormat keeps
                // the image's own encoding.
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                img.Save(ms, img.RawFormat);
                // ToArray returns the image data alone. The result is null when img is null.
                byteStream = ms.ToArray();
                ms.Close();
            }

            return byteStream;
        }

        public static object CheckNullObject(object pObject)
        {
            // Only DBNull.Value is replaced, with a boxed int 0. A plain null and every other
            // value are returned unchanged.
            return (pObject == DBNull.Value ? 0 : pObject);
        }

        public static int Ngay2Number(DateTime pDay)
        {
            // Produces yyyymmdd as text and then parses it as an int. Month 9 and day 3 become 09
            // and 03, so the number is the year followed by 0903. For four-digit years, comparing
            // these numbers gives the same order as comparing the dates.
            string ngay = pDay.Year.ToString() + pDay.Month.ToString().PadLeft(2, '0') + pDay.Day.ToString().PadLeft(2, '0');
            return Convert.ToInt32(ngay);
        }

        //Chuyen chuoi thanh chuoi ki tu dau tien viet hoa
        public static string ProperString(string mText)
        {
            string Result = "";
            try
            {
                // Uses the current thread culture. .NET's ToTitleCase leaves words that are
                // entirely in capitals unchanged. A null mText throws, so the catch returns the
                // input as it was.
                Result = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(mText);
            }
            catch
            {
                Result = mText;
            }
            return Result;
        }

        //Lay ra ngay dau thang va cuoi thang hien thoi
        public static DateTime[] GetSandEofMonth(string pThang,string pNam,DateTime pNgayDangNhap)
        {
            // Reads the start and end dates of the accounting month identified by pThang and pNam.
            string sql = "    select ngaybd,ngaykt" +
                         "    from current.thangkt" +
                         "    where thangkt = " + PgText(pThang) +
                         "     and namkt   = " + PgText(pNam) + "  ";
            DataTable dtable = CmdPgSQL.GetDataTable(sql);
            DateTime ngaybd, ngaykt;
            // If no row matches, both bounds fall back to pNgayDangNhap. If the row has an empty
            // ngaykt, only the end falls back to it.
            if (dtable.Rows.Count > 0)
            {
                ngaybd = Convert.ToDateTime(dtable.Rows[0]["ngaybd"]);
                // DBNull.ToString() gives "", so a null ngaykt takes the fallback branch.
                if ((dtable.Rows[0]["ngaykt"]?.ToString() ?? "") != "")
                {
                    ngaykt = Convert.ToDateTime(dtable.Rows[0]["ngaykt"]);
                }
                else
                {
                    ngaykt = pNgayDangNhap;
                }
            }
            else
            {
                ngaybd = pNgayDangNhap;
                ngaykt = pNgayDangNhap;
            }
            // Index 0 is the start date and index 1 the end date.
            return new DateTime[] { ngaybd, ngaykt };

        }

        //Check dain hay chua, True: la da dain, False: la chua dain
        public static bool CheckDain(string pThang,string pNam,string pSoHD,string pLoaixn)
        {
            // Selects dain = 1 as a boolean named khoa for the non-deleted, non-inpatient document
            // with this number and type in the given month.
            string sql = "    select case when dain = 1 then true else false end as khoa" +
                        "    from current.chungtu" +
                        "    where thangkt = " + PgText(pThang) +
                        "     and namkt   = " + PgText(pNam) +
                        "     and xoa     = 0 " + "     and sohd    = {0} ".toVFormat(pSoHD.toPgVAR()) +
                        "     and current.isnull(noitru,0)  = 0 " +
                        "     and loaixn  = " + PgText(pLoaixn) + "  ";
            object dain = CmdPgSQL.GetString(sql);
            // A DBNull result counts as false. Any other value goes through Convert.ToBoolean, and
            // true means the document is marked as printed.
            return Convert.ToBoolean(dain == DBNull.Value ? false : dain);
        }

        //Check da thu hay chua, True: la da thu, False: la chua thu
        public static bool CheckDaThu(string pThang, string pNam, string pSoHD, string pLoaixn)
        {
            // Looks for detail rows of the document whose soctvp is not empty.
            string sql = "    select COALESCE(soctvp,'') as soctvp" +
                        "    from current.pshdxn" +
                        "    where thangkt = " + PgText(pThang) +
                        "     and namkt   = " + PgText(pNam) +
                        "     and xoa     = 0 " + "     and sohd    = {0} ".toVFormat(pSoHD.toPgVAR()) +
                        "     and current.isnull(noitru,0)  = 0 " +
                        "     and loaixn  = " + PgText(pLoaixn) +
                        "     and COALESCE(soctvp,'')<>''   ";
            // Returns true as soon as at least one such row exists.
            return CmdPgSQL.GetDataTable(sql).IsRowCountGreater0();
        }

        //Check khoa thang  va ngay lam viec
        public static string CheckLockMonthDay(string pThang,string pNam,DateTime pNgayLV)
        {
            // Returns "0" when both the month and the day are open, "1" when the month is locked,
            // and "2" when only the day is locked. It shows the matching warning before returning,
            // and checks the day only when the month is open.
            string sql = "    select current.isnull(dakhoa,false) as dakhoa" +
                        "    from current.thangkt" +
                        "    where thangkt = " + PgText(pThang) +
                        "     and namkt   = " + PgText(pNam) + "  ";
            object dakhoa = CmdPgSQL.GetString(sql);
            if (Convert.ToBoolean(dakhoa == DBNull.Value ? false : dakhoa))
            {
                MsgBoxAdv.Warning("Tháng làm việc này đã bị khóa.");
                return "1";
            }
            else
            {
                // Matches the day, month and year parts of ngay separately, so any time-of-day
                // part is ignored. The thang column is compared with the text pThang/pNam, so
                // pThang 09 and pNam Y become E'09/Y'.
                sql = "  select current.isnull(dakhoa,false) as dakhoa" +
                      "  from current.ngaylv" +
                      "  where date_part('day',ngay)  = " + pNgayLV.Day.ToString() +
                      "   and date_part('month',ngay)= " + pNgayLV.Month.ToString() +
                      "   and date_part('year',ngay) = " + pNgayLV.Year.ToString() +
                      "   and thang = " + PgText(pThang + "/" + pNam) + " ";
                dakhoa = CmdPgSQL.GetString(sql);
                if (Convert.ToBoolean(dakhoa == DBNull.Value ? false : dakhoa))
                {
                    MsgBoxAdv.Warning("Ngày làm việc này đã bị khóa.");
                    return "2";
                }
                else
                {
                    return "0";
                }
            }
        }

        public static void setAttrGridEX(GridEX dgData)
        {
            // Selected rows get a pale blue background with black text. The focused cell uses the
            // system highlight colours, so it stays visible inside a selected row.
            dgData.SelectedFormatStyle.BackColor = System.Drawing.Color.AliceBlue;
            dgData.SelectedFormatStyle.ForeColor = System.Drawing.Color.Black;

            dgData.FocusCellFormatStyle.BackColor = System.Drawing.SystemColors.Highlight;
            dgData.FocusCellFormatStyle.ForeColor = System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// The add, edit and delete buttons follow pNhap, pChinh and pXoa. For an admin nothing is
        /// changed, so the buttons keep whatever state they already had.
        /// </summary>
        public static void PhanQuyen(ControlButton.ControlButton pCtrl, bool pXem, bool pNhap, bool pXuat, bool pXoa, bool pChinh,bool pAdmin)
        {
            if (!pAdmin)
            {
                pCtrl.btnThem.Enabled = pNhap;
                pCtrl.btnSua.Enabled = pChinh;
                pCtrl.btnXoa.Enabled = pXoa;
            }
        }

        /// <summary>
        /// Lists closing stock per item for one warehouse and month, adding up every stock row of
        /// an item. T_pstonkho is placed into the text unquoted, as a table name. The left join to
        /// dmthuoc keeps items that have no catalogue row, with null names. Rows whose uutien is
        /// '2' are left out.
        /// </summary>
        public static string TonKhoSQL(string pThang, string pNam, string T_dmkho, string T_pstonkho, string pMadvCP, string pMaKhoCP)
        {
            string sql = 
                "  select k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom," +
                "          current.zero2null(sum(k.toncuoi)) as toncuoi" +
                "  from " + T_pstonkho + " k" +
                "  left join current.dmthuoc b on k.mahh = b.mahh" +
                "  where k.khocp   = " + PgText(pMaKhoCP) +
                "   and k.thangkt = " + PgText(pThang) +
                "   and k.namkt   = " + PgText(pNam) +
                "   and k.uutien != '2'" +
                "  group by k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom" +
                "  order by k.mahh ";
            return sql;
        }

        /// <summary>
        /// With pLoaiKho "06" only items whose catalogue kho is '06' are listed, and with "01" only
        /// the others; any other value lists all items. Both filters compare b.kho in the WHERE
        /// clause, so items with no catalogue row (null kho) drop out of both filtered lists.
        /// </summary>
        public static string TonKhoSQLDongvaTanDuoc(string pThang, string pNam, string T_dmkho,string pLoaiKho, string T_pstonkho, string pMadvCP, string pMaKhoCP)
        {
            string sql = " ";
            if (pLoaiKho == "06") // dong y
            {
                sql = 
                "  select k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom," +
                "          current.zero2null(sum(k.toncuoi)) as toncuoi" +
                "  from " + T_pstonkho + " k" +
                "  left join current.dmthuoc b on k.mahh = b.mahh" +
                "  where k.khocp   = " + PgText(pMaKhoCP) +
                "   and k.thangkt = " + PgText(pThang) +
                "   and k.namkt   = " + PgText(pNam) +
                "   and k.uutien != '2' " +
			"   and b.kho     = '06'" +
                "  group by k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom" +
                "  order by k.mahh ";
            }
            else if (pLoaiKho == "01")
            {
                sql =
                "  select k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom," +
                "          current.zero2null(sum(k.toncuoi)) as toncuoi" +
                "  from " + T_pstonkho + " k" +
                "  left join current.dmthuoc b on k.mahh = b.mahh" +
                "  where k.khocp   = " + PgText(pMaKhoCP) +
                "   and k.thangkt = " + PgText(pThang) +
                "   and k.namkt   = " + PgText(pNam) +
                "   and k.uutien != '2' " +
            "   and b.kho    != '06'" +
                "  group by k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom" +
                "  order by k.mahh ";
            }
            else //tat ca
            {
                sql =
                "  select k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom," +
                "          current.zero2null(sum(k.toncuoi)) as toncuoi" +
                "  from " + T_pstonkho + " k" +
                "  left join current.dmthuoc b on k.mahh = b.mahh" +
                "  where k.khocp   = " + PgText(pMaKhoCP) +
                "   and k.thangkt = " + PgText(pThang) +
                "   and k.namkt   = " + PgText(pNam) +
                "   and k.uutien != '2'" +
                "  group by k.mahh,b.tenhh,b.tenhc,b.dvt,b.kho,b.manhom" +
                "  order by k.mahh ";
            }
            return sql;
        }
        /// <summary>
        /// Starts from the item list in T_dmkho for warehouse pMadvCP, so items with no stock rows
        /// still appear, with a null total. The month and warehouse filter sits inside the joined
        /// subquery; placing it in the outer WHERE would remove those items.
        /// </summary>
        public static string TonKhoSQL111(string pThang, string pNam, string T_dmkho, string T_pstonkho, string pMadvCP, string pMaKhoCP)
        {
            string sql = "  select c.mahh,b.tenhh,b.tenhc,b.dvt, sum(toncuoi) as toncuoi" +
                        "  from " + T_dmkho + " c" +
                        "  left join ( select * from " + T_pstonkho +
                        "             where khocp = " + PgText(pMaKhoCP) +
                        "               and thangkt = " + PgText(pThang) + " and namkt = " + PgText(pNam) +
                        "           ) a on c.mahh = a.mahh" +
                        "  left join current.dmthuoc b on c.mahh = b.mahh" +
                        "  where c.makho = " + PgText(pMadvCP) + " group by c.mahh,b.tenhh,b.tenhc,b.dvt" +
                        "  order by c.mahh ";
            return sql;
        }

        /// <summary>
        /// Matches substrings in ex.ToString(), which includes inner exceptions. The checks run in
        /// a fixed order: broken connection, duplicate key in either of two wordings, foreign key
        /// on insert or update, foreign key on update or delete, and finally a generic message that
        /// carries the exception. pTenTs names the record in the duplicate and referenced messages.
        /// </summary>
        public static void CatchException(Exception ex, string pTenTs)
        {
            if (ex.ToString().IndexOf(ErrConnBreak) != -1)
            {
                MsgBoxAdv.Error(ClsCommon.MESS_DISCONNECT);
            }
            else if ((ex.ToString().IndexOf("duplicate key value violates unique constraint") != -1) || (ex.ToString().IndexOf("duplicate key violates unique constraint") != -1))
            {
                MsgBoxAdv.Error(pTenTs + " đã bị trùng.\nVui lòng kiểm tra lại.");
            }
            else if ((ex.ToString().IndexOf("insert or update") != -1) && (ex.ToString().IndexOf("violates foreign key constraint") != -1))
            {
               MsgBoxAdv.Error("Dữ liệu thêm vào hoặc chỉnh không đúng.");
            }
            else if ((ex.ToString().IndexOf("update or delete") != -1) && (ex.ToString().IndexOf("violates foreign key constraint") != -1))
            {
                MsgBoxAdv.Error(pTenTs + " này đã bị tham chiếu.\nBạn không thể xóa được.");
            }
            else
            {
              MsgBoxAdv.Error(ClsCommon.MESS_OTHERS, ex);
            }
        }

        /// <summary>
        /// Same order of checks as the overload above, but with fixed wording instead of a record
        /// name. The foreign-key insert/update message also appends the exception text.
        /// </summary>
        public static void CatchException(Exception ex)
        {
            if (ex.ToString().IndexOf(ErrConnBreak) != -1)
            {
              MsgBoxAdv.Error(ClsCommon.MESS_DISCONNECT);
            }
            else if ((ex.ToString().IndexOf("duplicate key value violates unique constraint") != -1) || (ex.ToString().IndexOf("duplicate key violates unique constraint") != -1))
            {
                MsgBoxAdv.Error("Dữ liệu cập nhật đã bị trùng.\nVui lòng kiểm tra lại.");
            }
            else if ((ex.ToString().IndexOf("insert or update") != -1) && (ex.ToString().IndexOf("violates foreign key constraint") != -1))
            {
              MsgBoxAdv.Error("Dữ liệu thêm vào hoặc chỉnh không đúng." + ex);
            }
            else if ((ex.ToString().IndexOf("update or delete") != -1) && (ex.ToString().IndexOf("violates foreign key constraint") != -1))
            {
               MsgBoxAdv.Error("Dữ liệu này đã bị tham chiếu.\nBạn không thể xóa được.");
            }
            else
            {
               MsgBoxAdv.Error(MESS_OTHERS, ex);
            }
        }

        /// <summary>
        /// Returns true when the control's text is empty or only whitespace, after warning with str
        /// and moving focus to the control, so callers stop on true. sender must be a Control, or
        /// the cast throws.
        /// </summary>
        public static bool StringField(object sender,string str)
        {
            Control ctrl = (Control)sender;
            if (ctrl.Text.Trim() == "")
            {
              MsgBoxAdv.Warning(str);
                ctrl.Focus();
              return true;
            }
            return false;
        }

        /// <summary>
        /// pStatus true makes the control editable with the Window background. false makes it
        /// read-only with the grey Control background. Buttons only have Enabled toggled, and types
        /// not listed are left alone. The type checks run in order, so a subclass matches the first
        /// branch for its base type.
        /// </summary>
        public static void setAttrControl(object sender, bool pStatus)
        {
            if (sender is TextBox)
            {
                ((TextBox)sender).ReadOnly = !pStatus;
                if (pStatus == true)
                {
                    ((TextBox)sender).BackColor = SystemColors.Window;
                }
                else
                {
                    ((TextBox)sender).BackColor = SystemColors.Control;
                }
            }
            else if (sender is Janus.Windows.GridEX.EditControls.EditBox)
            {
                ((Janus.Windows.GridEX.EditControls.EditBox)sender).ReadOnly = !pStatus;
                if (pStatus == true)
                {
                    ((Janus.Windows.GridEX.EditControls.EditBox)sender).BackColor = SystemColors.Window;
                }
                else
                {
                    ((Janus.Windows.GridEX.EditControls.EditBox)sender).BackColor = SystemColors.Control;
                }
            }
            else if (sender is Janus.Windows.CalendarCombo.CalendarCombo)
            {
                ((Janus.Windows.CalendarCombo.CalendarCombo)sender).ReadOnly = !pStatus;
                if (pStatus == false)
                {
                    ((Janus.Windows.CalendarCombo.CalendarCombo)sender).BackColor = SystemColors.Control;
                }
                else
                {
                    ((Janus.Windows.CalendarCombo.CalendarCombo)sender).BackColor = SystemColors.Window;
                }
            }
            else if (sender  is Janus.Windows.GridEX.EditControls.NumericEdit)
            {
                ((Janus.Windows.GridEX.EditControls.NumericEdit)sender).ReadOnly = !pStatus;
                if (pStatus == true)
                {
                    ((Janus.Windows.GridEX.EditControls.NumericEdit)sender).BackColor = SystemColors.Window;
                }
                else
                {
                    ((Janus.Windows.GridEX.EditControls.NumericEdit)sender).BackColor = SystemColors.Control;
                }
            }
            else if (sender is Janus.Windows.GridEX.EditControls.NumericEditBox)
            {
                ((Janus.Windows.GridEX.EditControls.NumericEditBox)sender).ReadOnly = !pStatus;
                if (pStatus == true)
                {
                    ((Janus.Windows.GridEX.EditControls.NumericEditBox)sender).BackColor = SystemColors.Window;
                }
                else
                {
                    ((Janus.Windows.GridEX.EditControls.NumericEditBox)sender).BackColor = SystemColors.Control;
                }
            }
            else if (sender is Janus.Windows.GridEX.EditControls.MultiColumnCombo)
            {
                ((Janus.Windows.GridEX.EditControls.MultiColumnCombo)sender).ReadOnly = !pStatus;
                if (pStatus == false)
                {
                    ((Janus.Windows.GridEX.EditControls.MultiColumnCombo)sender).BackColor = SystemColors.Control;
                }
                else
                {
                    ((Janus.Windows.GridEX.EditControls.MultiColumnCombo)sender).BackColor = SystemColors.Window;
                }
            }
            else if (sender is Janus.Windows.GridEX.EditControls.IntegerUpDown)
            {
                ((Janus.Windows.GridEX.EditControls.IntegerUpDown)sender).ReadOnly = !pStatus;
                if (pStatus == false)
                {
                    ((Janus.Windows.GridEX.EditControls.IntegerUpDown)sender).BackColor = SystemColors.Control;
                }
                else
                {
                    ((Janus.Windows.GridEX.EditControls.IntegerUpDown)sender).BackColor = SystemColors.Window;
                }
            }
            else if (sender is Button)
            {
                ((Button)sender).Enabled = pStatus;
            }


        }

        public static void setBackControl(object sender, bool pStatus)
        {
        }

        /// <summary>
        /// Parses with the current culture and formats as "n1": one decimal place with group
        /// separators. For example 1234.56 in a culture that uses a dot for decimals gives 1,234.6.
        /// null or text that cannot be parsed gives "".
        /// </summary>
        public static string DoubleNum(object Num)
        {
            System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();
            numberFormat.NumberDecimalSeparator = ",";
            numberFormat.NumberGroupSizes = new int[] { 3 };
            double rs = 0;
            try
            {
                rs = double.Parse((Num == null ? "" : Num.ToString()));
                return rs.ToString("n1");//#,##0.00
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Same parsing as DoubleNum, but pSoThapPhan sets the number of decimal places, so 2 gives
        /// format n2. Input that cannot be parsed gives "".
        /// </summary>
        public static string DoubleNum(object Num, int pSoThapPhan)
        {
            System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();
            numberFormat.NumberGroupSizes = new int[] { 3 };
            double rs = 0;
            try
            {
                rs = double.Parse((Num == null ? "" : Num.ToString()));
                return rs.ToString("n" + pSoThapPhan.ToString());
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Produces the same output as the two-argument DoubleNum for the same input.
        /// </summary>
        public static string DoubleNum1(object Num, int pSoThapPhan)
        {
            System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();
            numberFormat.NumberDecimalSeparator = ",";
            numberFormat.NumberGroupSizes = new int[] { 3 };
            
            double rs = 0;
            try
            {
                rs = double.Parse((Num == null ? "" : Num.ToString()));
                return rs.ToString("n" + pSoThapPhan.ToString());
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Builds eight report-period rows with string codes "1" to "8": four quarters, two halves,
        /// nine months and the whole year.
        /// </summary>
        public static DataTable fillLoaiBC()
        {
            DataTable tbLoaiBC = new DataTable();
            tbLoaiBC.Columns.Add("loaibc");
            tbLoaiBC.Columns.Add("tenloaibc");
            DataRow newrow = tbLoaiBC.NewRow();
            newrow["loaibc"] = "1";
            newrow["tenloaibc"] = "Quí 1";
            tbLoaiBC.Rows.Add(newrow);
            newrow = tbLoaiBC.NewRow();
            newrow["loaibc"] = "2";
            newrow["tenloaibc"] = "Quí 2";
            tbLoaiBC.Rows.Add(newrow);
            newrow = tbLoaiBC.NewRow();
            newrow["loaibc"] = "3";
            newrow["tenloaibc"] = "Quí 3";
            tbLoaiBC.Rows.Add(newrow);
            newrow = tbLoaiBC.NewRow();
            newrow["loaibc"] = "4";
            newrow["tenloaibc"] = "Quí 4";
            tbLoaiBC.Rows.Add(newrow);
            newrow = tbLoaiBC.NewRow();
            newrow["loaibc"] = "5";
            newrow["tenloaibc"] = "6 tháng đầu năm";
            tbLoaiBC.Rows.Add(newrow);
            newrow = tbLoaiBC.NewRow();
            newrow["loaibc"] = "6";
            newrow["tenloaibc"] = "6 tháng cuối năm";
            tbLoaiBC.Rows.Add(newrow);
            newrow = tbLoaiBC.NewRow();
            newrow["loaibc"] = "7";
            newrow["tenloaibc"] = "9 tháng";
            tbLoaiBC.Rows.Add(newrow);
            newrow = tbLoaiBC.NewRow();
            newrow["loaibc"] = "8";
            newrow["tenloaibc"] = "Cả năm";
            tbLoaiBC.Rows.Add(newrow);
            // AcceptChanges marks the rows Unchanged instead of Added, so a table bound later does
            // not report them as new edits.
            tbLoaiBC.AcceptChanges();
            return tbLoaiBC;
        }

        /// <summary>
        /// Walks the control tree depth first, styling each child's descendants before the child
        /// itself; the control passed in is not styled, only its descendants. Any control whose
        /// type name contains "Janus." gets vsm assigned through reflection on a VisualStyleManager
        /// property. An exception for one control, for example a Janus type without that property,
        /// is swallowed so the walk continues. With the Office2007 scheme, nested forms and
        /// UIGroupBox controls also get the GradientInactiveCaption background.
        /// </summary>
        public static void visualStyle(Control form, Janus.Windows.Common.VisualStyleManager vsm)
        {
            if (form.HasChildren)
            {
                foreach (Control control in form.Controls)
                {
                    visualStyle(control,vsm);
                    try
                    {
                        if (control.GetType().ToString().Contains("Janus."))
                        {
                            control.GetType().GetProperty("VisualStyleManager").SetValue(control, vsm, null);
                        }

                        if (vsm.DefaultColorScheme == "Office2007")
                        {
                            if(control is Form || control is Janus.Windows.EditControls.UIGroupBox) control.BackColor = SystemColors.GradientInactiveCaption;
                        }
                    }
                    catch { }
                }
            }
        }
    }
}
