/*
 * Builds and runs PostgreSQL statements for issue documents whose loaixn is fixed to "xbl", scoped
 * to the month, year, store and machine name given to the constructor. Headers live in
 * current.chungtu and lines in current.pshdxn. While a document is edited, its lines are staged
 * through the base-class temp helpers, and stock changes are collected as SQL text from CNTonKho
 * and sent in one ExecuteSQL batch. The allocators fill a requested quantity lot by lot into the
 * caller's detail table, which ExecuteInsert or Update later writes, clearing temp rows and
 * refreshing stock through ACheckTonKho. SP_XuatKhamBenh is a separate summary query over "xbl"
 * and "xbb" lines.
 */
using Npgsql;
using OTH;
using OTH.Entity.HosPrinter;
using OTH.Entity.current;
using OTH.ClsPostgres;
using OTH.Common;
using OTH.Adapter.HosMed;
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Linq;
using System.Net;

namespace HosPrinter.BangKe.Classes
{
    /// <summary>
    /// Inherits bsConn and the SQL-building helpers (CNTonKho, AddTemp, UpdStatusTemp, DeleteTemp,
    /// GetTable, GetOneRow) from PgFunctionsBangKe. Every method reads the scope fields set by the
    /// constructor, so one instance serves exactly one month, year, store and machine name.
    /// </summary>
    public class XKXuatBLAdapter : PgFunctionsBangKe
    {
        /// <summary>
        /// Column names paired index by index with aFieldTypeCT below. Both arrays hold 27 entries
        /// in the same order (stt is Numeric, giolap Timestamp, ngayhd Date, and so on), so adding,
        /// removing or moving a name needs the same change in the type array.
        /// </summary>
        private string[] aFieldCT = new String[] {"stt", "tienvat", "mabn", "dain", "giolap", "visa", "solo", "taikhoan", "madv", 
        "khochan", "khole", "makh", "loaixn", "sohd", "ngayhd", "mahh", "giavat", "giaban", "handung", "soluong", "ThanhTien", "tenmay", 
        "thangkt","namkt","loaitoa", "userin", "ptbanle"};
        /// <summary>
        /// Entry i is the database type for aFieldCT[i]; the two arrays must keep equal length.
        /// </summary>
        private NpgsqlTypes.NpgsqlDbType[] aFieldTypeCT = new NpgsqlTypes.NpgsqlDbType[] {NpgsqlTypes.NpgsqlDbType.Numeric, NpgsqlTypes.NpgsqlDbType.Numeric, 
        NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Numeric, NpgsqlTypes.NpgsqlDbType.Timestamp, NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Varchar,
        NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Varchar,
        NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Date, NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Numeric, 
        NpgsqlTypes.NpgsqlDbType.Numeric, NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Numeric, NpgsqlTypes.NpgsqlDbType.Numeric,NpgsqlTypes.NpgsqlDbType.Varchar,          
        NpgsqlTypes.NpgsqlDbType.Varchar,NpgsqlTypes.NpgsqlDbType.Varchar,NpgsqlTypes.NpgsqlDbType.Numeric,NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Numeric};
	

        /// <summary>
        /// Same pairing rule as the CT arrays, here six names against six types. The names are the
        /// key columns of current.capsoct that Insert matches on (thangkt, namkt, loaixn, tenmay,
        /// maloai), plus its counter stt.
        /// </summary>
        private string[] aFieldHD = new String[] {"thangkt", "namkt", "loaixn", "tenmay", "stt", "maloai"};
        private NpgsqlTypes.NpgsqlDbType[] aFieldTypeHD = new NpgsqlTypes.NpgsqlDbType[] {NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Varchar, 
        NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Varchar, NpgsqlTypes.NpgsqlDbType.Numeric, NpgsqlTypes.NpgsqlDbType.Varchar};

        /// <summary>
        /// Month and year of the period as strings. Nearly every query compares them with thangkt
        /// and namkt as quoted literals, so they must be in the exact text form stored in those
        /// columns.
        /// </summary>
        private string strThang = "";
        private string strNam = "";
        private string strMadvCP = "";
        /// <summary>
        /// Always "xbl" after construction. It filters every read and write of chungtu and pshdxn
        /// in this class, except the report, which lists its own kinds.
        /// </summary>
        private string strLoaixn = "";
        /// <summary>
        /// Always "9" after construction. It goes to generatesohd as the last argument and is the
        /// maloai key of the current.capsoct counter row.
        /// </summary>
        private string strLoaixnSTT = "";
        /// <summary>
        /// Store code matched against khole in chungtu and pshdxn and against khocp in pstonkho.
        /// </summary>
        private string strMaKhoCP = "";
        /// <summary>
        /// Only written out, as khochan on headers and lines.
        /// </summary>
        private string strMaKhoCPCha = "";
        /// <summary>
        /// Machine name chosen by the caller; it keys the number counter and the temp rows.
        /// strTenMayWin below is the host name of the computer running the code, and AddTemp
        /// receives both.
        /// </summary>
        private string strTenMay = "";
        private string strTaiKhoan = "";
        private int iLoai = 0;

        /// <summary>
        /// Read once, when the instance is created.
        /// </summary>
        private string strTenMayWin = Dns.GetHostName();

        /// <summary>
        /// Built in the constructor. ExecuteInsert and Update run its refresh SQL after their main
        /// batch has run.
        /// </summary>
        private ACheckTonKho checkTonKho = null;

        /// <summary>
        /// Fixes the scope for the life of the instance; nothing later changes these fields, so a
        /// different month or store needs a new adapter. bsConn is the shared CmdPgSQL.conn, so
        /// commands built here on bsConn and the CmdPgSQL calls work on the same connection object.
        /// </summary>
        public XKXuatBLAdapter(string pThang, string pNam, string pMadvCP, string pMaKhoCP, string pMaKhoCPCha, string pTaiKhoan, string pTenMay, int pLoai, V_QuanlyKhoTheoLoHangHoa v_QuanlyKhoTheoLoHangHoa)
        {
            bsConn = OTH.ClsPostgres.CmdPgSQL.conn;
            strThang = pThang;
            strNam = pNam;
            strTenMay = pTenMay;
            strLoaixn = "xbl";
            strMadvCP = pMadvCP;
            strMaKhoCP = pMaKhoCP;
            strMaKhoCPCha = pMaKhoCPCha;
            strLoaixnSTT = "9";
            strTaiKhoan = pTaiKhoan;
            iLoai = pLoai;
            // ACheckTonKho receives the year before the month, the reverse of the order used
            // elsewhere in this class.
            checkTonKho = new ACheckTonKho(OTH.XForms.HosPrinter.callForm.login, pMaKhoCP, pNam, pThang, v_QuanlyKhoTheoLoHangHoa);

        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, and turns
        /// null into an empty string. For example, O'Hara becomes O''Hara, which PostgreSQL reads
        /// back as O'Hara.
        /// </summary>
        private static string EscapeSql(string pValue)
        {
            return (pValue ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Returns one row per item, sale price a.giaban, kind and product group, with quantity and
        /// amount split into four buckets by the patient object's d.bhyt and the line's a.bhyt
        /// flag, plus totals. The WHERE clause is up to three parenthesised branches joined by OR:
        /// "xbl" lines, a second "xbl" branch that depends on the product name, and "xbb" lines.
        /// Each branch repeats the period and store checks, because OR would otherwise let rows
        /// from other periods through.
        /// </summary>
        public DataTable SP_XuatKhamBenh(bool pTatCa, DateTime pTuNgay, DateTime pDenNgay, int pNoiTru, int pNgoaiTru,
            int pBANT, string pMadv, int pDaIn, bool pToaKB, bool pToaMoTinhPhi, bool pToaMoKoTinhPhi, string pUserIn)
        {
            string strSQL = "";
            
            // Both bounds are compared with ngayhd rendered through to_char as a yyyyMMdd number.
            // The range is inclusive at both ends and is skipped entirely when pTatCa is true.
            int iTuNgay = pTuNgay.toLibraryAppNgay2Number();
            int iDenNgay = pDenNgay.toLibraryAppNgay2Number();

            // d.bhyt 1, 2 or 3 with a.bhyt = 1 go to the bhyt, treem and mienphi columns; d.bhyt
            // 0, or any d.bhyt with a.bhyt 0, goes to thuphi. A line with d.bhyt 2, a.bhyt 1,
            // soluong 5 and thanhtien 50000 adds 5 and 50000 to sltreem/tttreem and to the totals.
            // A line with another d.bhyt value and a.bhyt 1 matches no bucket and stays out of the
            // totals. Per-bucket sums stay NULL when empty; the totals coalesce each sum, so they
            // come out 0.
            strSQL = " select  b.khoql, k.diengiai as tenkhoql, a.mahh,b.tenhh,b.dvt,b.kho,'[' || b.kho||'] ' || c.diengiai as diengiai, " +
                "        a.giaban as dongia, s.tennhom, " +
                "         sum(case when COALESCE(d.bhyt,0)=1 and COALESCE(a.bhyt,0) = 1 " +
                "                then soluong    end) as slbhyt, " +
                "        sum(case when COALESCE(d.bhyt,0)=1 and COALESCE(a.bhyt,0) = 1 " +
                "                then a.thanhtien  end) as ttbhyt, " +
                " " +
                "         sum(case when COALESCE(d.bhyt,0)=2 and COALESCE(a.bhyt,0) = 1 " +
                "                then soluong  end)   as sltreem, " +
                "        sum(case when COALESCE(d.bhyt,0)=2 and COALESCE(a.bhyt,0) = 1 " +
                "                then a.thanhtien  end) as tttreem, " +
                " " +
                "        sum(case when COALESCE(d.bhyt,0)=3 " +
                "                and COALESCE(a.bhyt,0) = 1 " +
                "                then soluong  end)   as slmienphi, " +
                "        sum(case when COALESCE(d.bhyt,0)=3 " +
                "                and COALESCE(a.bhyt,0) = 1 " +
                "                then a.thanhtien  end) as ttmienphi, " +
                " " +
                "         sum(case when COALESCE(d.bhyt,0) = 0 " +
                "                or (COALESCE(d.bhyt,0) != 0 and COALESCE(a.bhyt,0) = 0) " +
                "                then soluong  end)   as slthuphi, " +
                "        sum(case when COALESCE(d.bhyt,0) = 0  " +
                "                  or (COALESCE(d.bhyt,0) != 0 and COALESCE(a.bhyt,0) = 0) " +
                "                then a.thanhtien  end) as ttthuphi, " +
                " " +
                "         coalesce(sum(case when COALESCE(d.bhyt,0) = 1 and COALESCE(a.bhyt,0) = 1 then soluong end),0) + " +
                "         coalesce(sum(case when COALESCE(d.bhyt,0) = 2 and COALESCE(a.bhyt,0) = 1 then soluong end),0) + " +
                "         coalesce(sum(case when COALESCE(d.bhyt,0) = 3 and COALESCE(a.bhyt,0) = 1 then soluong end),0) + " +
                "         coalesce(sum(case when COALESCE(d.bhyt,0) = 0 or (COALESCE(d.bhyt,0) != 0 and COALESCE(a.bhyt,0) = 0) " +
                "                then soluong  end),0)  as sltongcong, " +
                " " +
                "        coalesce(sum(case when COALESCE(d.bhyt,0) = 1 and COALESCE(a.bhyt,0) = 1 then a.thanhtien end),0) + " +
                "         coalesce(sum(case when COALESCE(d.bhyt,0) = 2 and COALESCE(a.bhyt,0) = 1 then a.thanhtien end),0) + " +
                "         coalesce(sum(case when COALESCE(d.bhyt,0) = 3 and COALESCE(a.bhyt,0) = 1 then a.thanhtien end),0) + " +
                "         coalesce(sum(case when COALESCE(d.bhyt,0) = 0 or (COALESCE(d.bhyt,0) != 0 and COALESCE(a.bhyt,0) = 0) " +
                "                then a.thanhtien  end),0)  as tttongcong, " +
                " " +
                "        case when a.loaixn in ('xbb') " +
                "              then 'Xuất khám bệnh' " +
                "              when a.loaixn in ('xbl') " +
                "              then 'Xuất bán lẻ' " +
                "         end as loaixn " +
                "  from     " +
                "   (  " +
                "        select * " +
                "        from current.pshdxn  " +
                "          where  xoa = 0  " +
                "          and  thangkt = '" + strThang + "' " +
                "         and  namkt   = '" + strNam + "' " +
                "         and  khole   = '" + strMaKhoCP + "' " +
                "    ) a  " +
                "  left  join  " +
                "   (  " +
                "       select distinct loaixn, sohd, tenkhbl " +
                "        from current.chungtu  " +
                "          where  xoa = 0  " +
                "          and  thangkt = '" + strThang + "' " +
                "         and  namkt   = '" + strNam + "' " +
                "         and  khole   = '" + strMaKhoCP + "' " +
                "         and  loaixn IN ('xbb', 'xbl') " +
                "    ) x on a.sohd = x.sohd and a.loaixn = x.loaixn " +
                "   left  join current.dmdoituong  d on a.madt = d.madt  " +
                "  left  join current.dmthuoc     b on a.mahh = b.mahh  " +
                "  left  join current.dmloaikhoql c on b.kho = c.kho  " +
                "  left  join current.dmkhoql     k on b.khoql = k.khoql  " +
                "  left  join current.dmnhomsp    s on b.manhom = s.manhom  " +
                "  where (a.loaixn  in ('xbl') " +
                "    and  a.xoa     = 0 " +
                "    and  a.thangkt = '" + strThang + "' " +
                "   and  a.namkt   = '" + strNam + "' " +
                "   and  a.khole   = '" + strMaKhoCP + "' " +
                "   and  coalesce(a.toatutruc,0) = 0 ";
            // An empty pUserIn means no user filter. The check is repeated for the "xbb" branch
            // but not for the second "xbl" branch.
            if (pUserIn != "")
            {
                strSQL += "  and a.userin = '" + EscapeSql(pUserIn) + "'";
            }

            // On the first "xbl" branch, pDaIn 0 or 2 keeps only lines whose dain is 9; any other
            // pDaIn adds no dain condition here. The "xbb" branch treats pDaIn differently further
            // down.
            if (pDaIn == 0 || pDaIn == 2)
            {
                strSQL += "  and  coalesce(a.dain,0)   = 9 ";
            }

            // The two flags are read as 0/1 counts: 2 means both sides, 1 means only the side
            // given by pNoiTru, 0 means neither. With pNoiTru 1, pNgoaiTru 0 and pBANT 0 the
            // branch gets noitru = 1 and vat = 0; with pBANT 1 it gets noitru = 1 or vat = 1. The
            // block is repeated verbatim in all three branches, so a change must be made in each.
            if (pNgoaiTru + pNoiTru == 2)//hai bên
            {
                if (pBANT == 1)//hãng
                {
                    // Both sides with pBANT 1 appends only a space, so no noitru or vat condition
                    // applies.
                    strSQL += " ";//vat = 1, noitru =0 and vat=0               
                }
                else//bán lẻ
                {
                    strSQL += " and coalesce(a.vat,0) = 0 ";// noitru = 0/1, vat = 0 
                }
            }
            else if (pNgoaiTru + pNoiTru == 1)//1 bên
            {
                if (pBANT == 1)//hãng
                {
                    strSQL += " and ( coalesce(a.noitru,0) = " + pNoiTru.ToString() + " or coalesce(a.vat,0) = 1 ) ";//noitru = 1
                }
                else//bán lẻ
                {
                    strSQL += " and coalesce(a.noitru,0) = " + pNoiTru.ToString() + " and coalesce(a.vat,0) = 0 ";// noitru = 0/1, vat = 0 
                }
            }
            else
            {
                if (pBANT == 1)//hãng
                {
                    strSQL += " and coalesce(a.noitru,0) = 0 and coalesce(a.vat,0) = 1 ";
                }
                else//bán lẻ
                {
                    // 1 = 0 empties this branch while keeping the parentheses and the following OR
                    // valid, so the other branches still return rows.
                    strSQL += " and 1 = 0 ";// noitru = 0/1, vat = 0 
                }
            }

            // kyhieu rules for "xbl": pToaKB alone drops TVT/TMO lines, and pToaMoTinhPhi alone
            // keeps only them. Both true adds no condition, and both false empties the branch.
            // pToaMoKoTinhPhi plays no part in the "xbl" branches.
            if (pToaKB && !pToaMoTinhPhi)
            {
                strSQL += " and coalesce(a.kyhieu,'') not in ('TVT','TMO') ";
            }
            if (!pToaKB && pToaMoTinhPhi)
            {
                strSQL += " and coalesce(a.kyhieu,'') in ('TVT','TMO') ";
            }
            if (!pToaKB && !pToaMoTinhPhi)
            {
                strSQL += " and 1 = 0 ";
            }

            if (pMadv != "")  // Trường hợp load toàn viện --> không cần điều kiện này
            {
                strSQL += " and a.madv = '" + EscapeSql(pMadv) + "'";
            }

            if (!pTatCa)
            {
                strSQL = strSQL + "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) >= " + iTuNgay.ToString();
                strSQL = strSQL + "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) <= " + iDenNgay.ToString();
            }
            // Closes the first branch. The trailing OR means another branch must always follow,
            // which the "xbb" branch below provides.
            strSQL += " ) OR ";
            // The second "xbl" branch is added only when Application.ProductName differs from the
            // literal compared here. It requires a non-empty mabn and a toatutruc of exactly 0,
            // without coalesce, so rows with NULL toatutruc fail it. It carries no userin or dain
            // condition, and its rows add to those of the first branch.
            if (Application.ProductName != "MIRORIA.Hospital Printer")
            {
                strSQL = strSQL + "        (a.loaixn  in ('xbl') " +
                    "    and  a.xoa     = 0 " +
                    "    and  a.thangkt = '" + strThang + "' " +
                    "   and  a.namkt   = '" + strNam + "' " +
                    "   and  a.khole   = '" + strMaKhoCP + "' " +
                    "  and  a.toatutruc = 0 and coalesce(a.mabn,'') != '' ";
                if (pNgoaiTru + pNoiTru == 2)//hai bên
                {
                    if (pBANT == 1)//hãng
                    {
                        strSQL += " ";//vat = 1, noitru =0 and vat=0               
                    }
                    else//bán lẻ
                    {
                        strSQL += " and coalesce(a.vat,0) = 0 ";// noitru = 0/1, vat = 0 
                    }
                }
                else if (pNgoaiTru + pNoiTru == 1)//1 bên
                {
                    if (pBANT == 1)//hãng
                    {
                        strSQL += " and ( coalesce(a.noitru,0) = " + pNoiTru.ToString() + " or coalesce(a.vat,0) = 1 ) ";//noitru = 1
                    }
                    else//bán lẻ
                    {
                        strSQL += " and coalesce(a.noitru,0) = " + pNoiTru.ToString() + " and coalesce(a.vat,0) = 0 ";// noitru = 0/1, vat = 0 
                    }
                }
                else
                {
                    if (pBANT == 1)//hãng
                    {
                        strSQL += " and coalesce(a.noitru,0) = 0 and coalesce(a.vat,0) = 1 ";
                    }
                    else//bán lẻ
                    {
                        strSQL += " and 1 = 0 ";// noitru = 0/1, vat = 0 
                    }
                }

                if (pToaKB && !pToaMoTinhPhi)
                {
                    strSQL += " and coalesce(a.kyhieu,'') not in ('TVT','TMO') ";
                }
                if (!pToaKB && pToaMoTinhPhi)
                {
                    strSQL += " and coalesce(a.kyhieu,'') in ('TVT','TMO') ";
                }
                if (!pToaKB && !pToaMoTinhPhi)
                {
                    strSQL += " and 1 = 0 ";
                }

                if (pMadv != "")  // Trường hợp load toàn viện --> không cần điều kiện này
                {
                    strSQL += " and a.madv = '" + EscapeSql(pMadv) + "'";
                }

                if (!pTatCa)
                {
                    strSQL = strSQL + "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) >= " + iTuNgay.ToString();
                    strSQL = strSQL + "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) <= " + iDenNgay.ToString();
                }
                strSQL += " ) OR ";
            }
            // The "xbb" branch is always present, so the SQL ends correctly whether or not the
            // second "xbl" branch was added.
            strSQL += "        (a.loaixn  in ('xbb')  " +
                "   and  coalesce(a.xoa,0)     = 0 " +
                "   and  a.thangkt = '" + strThang + "'" +
                "  and  a.namkt   = '" + strNam + "' " +
                "   and  a.khole   = '" + strMaKhoCP + "' " +
                "  and  coalesce(a.toatutruc,0) = 0 ";
            
            if (pUserIn != "")
            {
                strSQL += "  and a.userin = '" + EscapeSql(pUserIn) + "'";
            }
            if (pMadv != "")  // Trường hợp load toàn viện --> không cần điều kiện này
            {
                strSQL += " and a.madv = '" + EscapeSql(pMadv) + "'";
            }
            // pDaIn 9 means no dain filter on "xbb", and 2 keeps dain 2 or 3. Any other value must
            // match exactly, so pDaIn 0 keeps lines whose dain is 0 or NULL.
            if (pDaIn != 9)
            {
                if (pDaIn == 2)
                {
                    strSQL += "  and  coalesce(a.dain,0) IN (2,3) ";
                }
                else
                {
                    strSQL += "  and  coalesce(a.dain,0) = " + pDaIn.ToString();
                }
                
            }

            // With pToaKB set, plain lines (empty kyhieu) are kept alongside the chosen kinds.
            // When pToaMoTinhPhi and pToaMoKoTinhPhi are both true, none of the three ifs fires,
            // so no kyhieu condition is added and every "xbb" line passes.
            if (pToaKB)
            {
                if (!pToaMoTinhPhi && !pToaMoKoTinhPhi)
                {
                    // Neither flag set: only lines without TVT/TMO and with an empty thanhtoan
                    // pass.
                    strSQL += " and coalesce(a.kyhieu,'') not in ('TVT','TMO')" +
                        " and coalesce(a.thanhtoan,'') = '' ";
                }
                // Only pToaMoTinhPhi: outpatient TVT lines with loaitoa 0, inpatient lines with
                // thanhtoan '1', or plain lines with empty kyhieu and thanhtoan. a.noitru is
                // compared without coalesce, so a NULL noitru matches neither of the first two
                // alternatives.
                if (pToaMoTinhPhi && !pToaMoKoTinhPhi)
                {
                    strSQL += " and (" +
                              "          (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT') and a.loaitoa   = 0)" +
                              "       OR (a.noitru = 1 and a.thanhtoan = '1')" +
                              "       OR (coalesce(a.kyhieu,'') in ('') and coalesce(a.thanhtoan,'') = '' )" +
                              "      ) ";
                }
                // Only pToaMoKoTinhPhi: outpatient TVT lines with loaitoa 1, inpatient TMO lines,
                // or plain lines. An outpatient TVT line therefore falls into exactly one of these
                // two cases, by its loaitoa.
                if (!pToaMoTinhPhi && pToaMoKoTinhPhi)
                {
                    strSQL += " and (" +
                              "          (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT') and a.loaitoa = 1     )" +
                              "       OR (a.noitru = 1 and coalesce(a.kyhieu,'') in ('TMO')  )" +
                              "       OR (coalesce(a.kyhieu,'') in ('') and coalesce(a.thanhtoan,'') = '' )" +
                              "      ) ";
                }
            }
            else
            {
            	// Without pToaKB the plain-line alternative is gone and neither flag empties the
            	// branch. Both flags together keep outpatient TVT of any loaitoa, inpatient TMO,
            	// and inpatient lines with empty kyhieu whose thanhtoan is '1'.
            	if (!pToaMoTinhPhi && !pToaMoKoTinhPhi)
                {
                    strSQL += " and 0 = 1 ";
                }
                if (pToaMoTinhPhi && !pToaMoKoTinhPhi)
                {
                    strSQL += " and (" +
                              "          (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT') and a.loaitoa   = 0)" +
                              "       OR (a.noitru = 1 and a.thanhtoan = '1')" +
                              "      ) ";
                }
                if (!pToaMoTinhPhi && pToaMoKoTinhPhi)
                {
                    strSQL += " and (" +
                              "          (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT') and a.loaitoa = 1     )" +
                              "       OR (a.noitru = 1 and coalesce(a.kyhieu,'') in ('TMO')  )" +
                              "      ) ";
                }
                if (pToaMoTinhPhi && pToaMoKoTinhPhi)
                {
                    strSQL += " and (" +
                              "          (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT')     )" +
                              "       OR (a.noitru = 1 and coalesce(a.kyhieu,'') in ('TMO')  )" +
                              "       OR (a.noitru = 1 and coalesce(a.kyhieu,'') in ('')  and coalesce(a.thanhtoan,'') = '1' )" +
                              "      ) ";
                }
            }

            if (!pTatCa)
            {
                strSQL = strSQL + "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) >= " + iTuNgay.ToString();
                strSQL = strSQL + "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) <= " + iDenNgay.ToString();
            }
            // Same side/BANT block as in the first branch, applied to the "xbb" lines.
            if (pNgoaiTru + pNoiTru == 2)//hai bên
            {
                if (pBANT == 1)//hãng
                {
                    strSQL += " ";//vat = 1, noitru =0 and vat=0               
                }
                else//bán lẻ
                {
                    strSQL += " and coalesce(a.vat,0) = 0 ";// noitru = 0/1, vat = 0 
                }
            }
            else if (pNgoaiTru + pNoiTru == 1)//1 bên
            {
                if (pBANT == 1)//hãng
                {
                    strSQL += " and ( coalesce(a.noitru,0) = " + pNoiTru.ToString() + " or coalesce(a.vat,0) = 1 ) ";//noitru = 1
                }
                else//bán lẻ
                {
                    strSQL += " and coalesce(a.noitru,0) = " + pNoiTru.ToString() + " and coalesce(a.vat,0) = 0 ";// noitru = 0/1, vat = 0 
                }
            }
            else
            {
                if (pBANT == 1)//hãng
                {
                    strSQL += " and coalesce(a.noitru,0) = 0 and coalesce(a.vat,0) = 1 ";
                }
                else//bán lẻ
                {
                    strSQL += " and 1 = 0 ";// noitru = 0/1, vat = 0 
                }
            }
            // Closes the last branch and groups the rows. Because the group key includes a.giaban
            // and a.loaixn, one item sold at two prices, or under both kinds, yields separate
            // rows, ordered by item name.
            strSQL += ")  group by b.khoql, k.diengiai,a.mahh,b.tenhh,b.dvt,b.kho,c.diengiai, a.giaban,a.loaixn,s.tennhom " +
                "    order by b.tenhh ";
            // DefaultView.ToTable() returns a new table built from the default view of the fetched
            // rows.
            return OTH.ClsPostgres.CmdPgSQL.GetDataTable(strSQL).DefaultView.ToTable();
        }

        /// <summary>
        /// Takes period and store from the instance fields and forwards to the base overload.
        /// </summary>
        public double GetHangHoaTonCuoi(string pMshh)
        {
            return GetHangHoaTonCuoi(strThang, strNam, pMshh, strMaKhoCP);
        }
        /// <summary>
        /// This overload takes month and year from its arguments, which hide the fields of the same
        /// names, but takes the store from strMaKhoCP. GetCacLoHangHoa(string) further down uses
        /// the fields for all three.
        /// </summary>
        public DataTable GetCacLoHangHoa(string strThang, string strNam, string pMaHH)
        {
            return GetCacLoHangHoa(strThang, strNam, pMaHH, strMaKhoCP);
        }
        /// <summary>
        /// Checks the instance period through the base method.
        /// </summary>
        public bool CheckKhoaThang()
        {
            return base.CheckKhoaThang(strThang, strNam);
        }

        /// <summary>
        /// Calls the stored function current.generatesohd with month, year, machine name, "xbl" and
        /// "9", and returns its single value unchanged; the caller converts it. Failures are
        /// rethrown.
        /// </summary>
        public Object GenerateSoHD()
        {

            try
            {
                return base.GetOneValueStore("current.generatesohd", new
                object[] { strThang, strNam, strTenMay, strLoaixn, strLoaixnSTT });
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Returns false as soon as one row asks for more than the stock of its exact lot key:
        /// mahh, giavat, giaban matched to giaxuat, and handung with NULL read as ''. Otherwise it
        /// returns true, and an empty table also gives true. For example, toncuoi 3 against soluong
        /// 5 stops the loop and returns false.
        /// </summary>
        public bool CheckTonKho(DataTable pData)
        {
            string strSQL = "  ";
            bool pStatus = true;
            foreach (DataRow r in pData.Rows)
            {
                strSQL = "  select toncuoi from current.pstonkho " +
                    "  where thangkt = '" + strThang + "'  " +
                    "   and namkt   = '" + strNam + "'  " +
                    "   and khocp   = '" + strMaKhoCP + "'  " +
                    "   and mahh    = :mahh  " +
                    "   and giavat  = :giavat    " +
                    "   and giaxuat = :giaxuat   " +
                    "   and current.isnull(handung,'') = :handung ";
                // A new command per row, disposed after its scalar is read.
                NpgsqlCommand cmd = new NpgsqlCommand(strSQL, bsConn);
                cmd.Parameters.AddWithValue(":mahh", r["mahh"]?.ToString() ?? "");
                cmd.Parameters.AddWithValue(":handung", r["handung"]?.ToString() ?? "");
                cmd.Parameters.AddWithValue(":giavat", r["giavat"]);
                cmd.Parameters.AddWithValue(":giaxuat", r["giaban"]);
                cmd.Parameters.AddWithValue(":soluong", r["soluong"]);
                object objTonCuoi = cmd.ExecuteScalar();
                cmd.Dispose();
                double dTonCuoi = 0;
                // A missing row gives null and a NULL column gives DBNull, whose ToString is
                // empty; both are read as 0 stock.
                if ((objTonCuoi?.ToString() ?? "") == "")
                {
                    dTonCuoi = 0;
                }
                else
                {
                    dTonCuoi = Convert.ToDouble(objTonCuoi);
                }
                if (dTonCuoi < Convert.ToDouble(r["soluong"]))
                {
                    pStatus = false;
                    break;
                }
            }
            return pStatus;
        }

        /// <summary>
        /// Lists the headers of this kind in the instance period and store. With pTatca false both
        /// bounds are pNgayLV, so it returns one day, and pNgayLV must be a yyyyMMdd number to
        /// match the to_char form. CASE turns gender, age unit and kho into labels: a kho other
        /// than the two listed yields NULL tenkho, and an age unit other than 1 or 2 shows as
        /// 'Ngày'.
        /// </summary>
        public DataTable GetDsChungTu(int pNgayLV, bool pTatca)
        {
            try
            {
                string pSQL = " ";
	                	pSQL = "  SELECT sohd, ngayhd, nhanct,a.makh,a.dain,    cast(to_char(ngayhd,'yyyyMMdd') as numeric) as ingayhd,   " +
                               "    maicd, kqcdoan, tenkhbl , tenbsbl,    cast(coalesce(a.gioitinhbl,0) as numeric) as gioitinh,   " +
                               "    CASE  WHEN coalesce(a.gioitinhbl,0) = 1 THEN 'Nam'         " +
                               "         WHEN coalesce(a.gioitinhbl,0) = 0 THEN 'Nữ' end as  tengioitinh,    tuoibl,   " +
                               "   CASE  WHEN dvttuoibl  = 1 THEN 'Tuổi'         " +
                               "         WHEN dvttuoibl  = 2 THEN 'Tháng'         " +
                               "         ELSE 'Ngày'    END as dvttuoibl, a.dvttuoibl as id, ngaysinhbl, diachibl,    a.manv," +
                               "   b.holot || ' ' || b.ten as hoten, a.thanhtien, a.tenmay, a.kho,   " +
	                           "   case when a.kho = '01' then 'Toa Tây Y' " +
                               "        when a.kho = '06' then 'Toa Đông Y' end as tenkho,   " +
                               "   a.ngayuong, a.taikhoan, a.ptbanle " +
                               "  FROM  " +
                               "    current.chungtu a  " +
                               "  LEFT JOIN current.dmnhanvien b on a.manv = b.manv " +
                               "  WHERE a.loaixn  = '" + strLoaixn + "' " +
                               "  AND a.thangkt = '" + strThang + "' " +
                               "  AND a.namkt   = '" + strNam + "' " +
                               "  AND a.khole   = '" + strMaKhoCP + "' " +
                               "  AND COALESCE(a.xoa,0)     = 0 ";
                if (!pTatca)
                {
                    pSQL += "   and cast(to_char(ngayhd,'yyyyMMdd') as numeric) >= " + pNgayLV.ToString() +
                            "   and cast(to_char(ngayhd,'yyyyMMdd') as numeric) <= " + pNgayLV.ToString() + "    ";
                }
                pSQL += " order by a.ngayhd ";
                return GetTable("", pSQL);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// True when a non-deleted header with this number already exists for the same kind, period
        /// and store. The number is bound as a parameter; the other values come from the instance
        /// fields.
        /// </summary>
        public bool CheckSoHD(string pSoHD)
        {
            string pSQL = "  select sohd " +
                          "  from current.chungtu a" +
                          "  where a.loaixn  = '" + strLoaixn + "' " +
                          "   AND a.thangkt = '" + strThang + "' " +
                          "   AND a.namkt   = '" + strNam + "' " +
                          "   AND a.khole   = '" + strMaKhoCP + "' " +
                          "   AND a.sohd    = :sohd " +
                          "   AND a.xoa     = 0 ";
            NpgsqlCommand exeSQL = new NpgsqlCommand(pSQL, bsConn);
            exeSQL.Parameters.Add(":sohd", NpgsqlTypes.NpgsqlDbType.Varchar).Value = pSoHD;
            string result = exeSQL.ExecuteScalar()?.ToString() ?? "";
            if (result != "")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared WHERE for GetChungTuDetail and CheckQRStatus; both queries must alias pshdxn as
        /// a. With pTatca false both bounds equal pNgayLV, so only lines dated that day match.
        /// </summary>
        private string GetChungTuDetailWHERE(string pSoHD, int pNgayLV, bool pTatca)
        {
            string strWhere = "";
            strWhere += " WHERE a.loaixn  = '" + strLoaixn + "'";
            strWhere += "   and a.thangkt = '" + strThang + "'";
            strWhere += "   and a.namkt   = '" + strNam + "'";
            strWhere += "   and a.khole   = '" + strMaKhoCP + "'";
            strWhere += "   and a.xoa     = 0 ";
            strWhere += "   and a.sohd    = '" + EscapeSql(pSoHD) + "'";
            if (!pTatca)
            {
                strWhere += "   and cast(to_char(ngayhd,'yyyyMMdd') as numeric) >= " + pNgayLV.ToString();
                strWhere += "   and cast(to_char(ngayhd,'yyyyMMdd') as numeric) <= " + pNgayLV.ToString();
            }
            return strWhere;
        }

        /// <summary>
        /// Loads the lines of one document with the working columns the editing methods rely on.
        /// trangthai and change start as '0', soluongcu keeps the loaded quantity, chenhlech is 1
        /// when soluong differs from theodon (NULL read as 0), and solohandung joins lot and expiry
        /// as 'solo; handung'. trangthai is a varchar here, which is why the methods compare its
        /// ToString() with "2"; a number 2 written later compares the same.
        /// </summary>
        public DataTable GetChungTuDetail(string pSoHD, int pNgayLV, bool pTatca)
        {
            string pSQL = "";
	                	pSQL = "  SELECT a.sohd, a.ngayhd, a.mahh, a.giavat," +
                               "        a.giaban, a.handung,a.visa, a.solo, a.soluong, a.thanhtien, b.tenhh, b.dvt, b.hamluong," +
                               "        cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) as ingayhd," +
	                           "        cast(0 as varchar) as trangthai, cast(0 as varchar) as change," +
	                           "        case when coalesce(a.soluong,0) <> coalesce(a.theodon,0) then 1 else 0 end as chenhlech," +
                               "       cast(0 as numeric) as mark, a.soluong as soluongcu, b.maloai, ''::text as tenloaikho, " +
                               "        d.tennhom, coalesce(a.solo,'') || '; ' || coalesce(a.handung,'') as solohandung, " +
                               "        coalesce(b.nhasx,'') || '; ' || coalesce(e.tenqg,'') as nhasxnuocsx, " +
                               "        a.tienvat, COALESCE(a.soctvp,'') AS soctvp, COALESCE(a.cachuong,'') AS cachuong," +
                               "        b.tenhc, b.hamluong, COALESCE(b.dachat,0) AS dachat, " +
                               "        COALESCE(a.pay_type,'') AS pay_type, a.khochan, a.khole, a.mabn, a.makh, a.makh AS makb," +
                               "        a.oid, a.thangkt, a.namkt, COALESCE(b.tienich,0) AS tienich, COALESCE(a.pay_payid,'') AS pay_payid" +
                               "  FROM  " +
                               "     current.pshdxn a " +
                               " LEFT JOIN current.dmthuoc     b on a.mahh = b.mahh " +
                               " LEFT JOIN current.dmquocgia   e on b.nuocsx = e.maqg" +
                               " LEFT JOIN current.dmloaikhoql c on b.kho = c.kho " +
                               " LEFT JOIN current.dmnhomsp    d on b.manhom = d.manhom ";
            pSQL += GetChungTuDetailWHERE(pSoHD, pNgayLV, pTatca);
            // Ordered by stt, which Insert numbers 1, 2, 3 over the lines it keeps.
            pSQL += " ORDER BY a.stt ";
            return GetTable(pSQL);
        }

        /// <summary>
        /// True when at least one line of the document has a non-empty pay_type; an empty result
        /// string means none.
        /// </summary>
        public bool CheckQRStatus(string pSoHD, int pNgayLV, bool pTatca)
        {
            try
            {
                string strsql = " SELECT COALESCE(a.pay_type,'') AS pay_type FROM current.pshdxn AS a ";
                strsql += GetChungTuDetailWHERE(pSoHD, pNgayLV, pTatca);
                strsql += " AND COALESCE(a.pay_type,'') <> '' ";
                return CmdPgSQL.GetString(strsql).IsNotEmpty();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills in the instance period and keeps the caller's store.
        /// </summary>
        public Hashtable GetHangHoaTonKho(string pMaHH, string pKhoCP)
        {
            return GetHangHoaTonKho(strThang, strNam, pMaHH, pKhoCP);
        }

        public DataTable GetCacLoHangHoa(string pMaHH)
        {
            return GetCacLoHangHoa(strThang, strNam, pMaHH, strMaKhoCP);
        }

        /// <summary>
        /// Forwards kind, machine name and store to the base CheckTemp.
        /// </summary>
        public DataTable CheckTemp()
        {
            return CheckTemp(strLoaixn, strTenMay, strMaKhoCP);
        }

        /// <summary>
        /// Adds pSoLuong of item pMaHang to the detail table, spreading it over lots. With pSuaHang
        /// it first retires the current lines of pMaHangUpdate; otherwise it retires lines that
        /// match a lot in pDtLoHH exactly and adds their quantity back to the request. Retired
        /// lines get a negated CNTonKho and trangthai 2, and that SQL runs before the lots are
        /// reread. Each new lot line then gets a positive CNTonKho and an AddTemp row, run in a
        /// second batch.
        /// </summary>
        public void AddHangHoa(string pMakhoCP, bool pSuaHang, string pStatus, DateTime pNgayLV, string pSoHD, string pMaHangUpdate,
            string pMaHang, double pSoLuong, DataTable pDtLoHH, DataTable pDtChiTiet, V_QuanlyKhoTheoLoHangHoa v_QuanlyKhoTheoLoHangHoa
            , string cachuong)
        {
            try
            {
                string pSQL = "";
                if (pSuaHang)
                {
                    double dSLDoi = 0;
                    foreach (DataRow r in pDtChiTiet.Rows)
                    {
                        string status = r["trangthai"]?.ToString() ?? "";
                        string sMaHH = r["mahh"]?.ToString() ?? "";
                        double dGiaVat = Convert.ToDouble(r["giavat"]);
                        double dGiaBan = Convert.ToDouble(r["giaban"]);
                        string sHD = r["handung"]?.ToString() ?? "";
                        // Negated quantity: CNTonKho gets minus soluong for a line being replaced,
                        // and plus the allocated amount for each new lot line.
                        double dSoLuong = -Convert.ToDouble(r["soluong"]);
                        string sSolo = (r["solo"]?.ToString() ?? "").toVString();

                        // Rows already at trangthai 2 are skipped, so a line is never retired
                        // twice.
                        if (status != "2")
                        {
                            if (sMaHH == pMaHangUpdate)
                            {
                                pSQL += CNTonKho(sMaHH, dGiaVat, dGiaBan, sHD, dSoLuong,
                                    strThang, strNam, strMaKhoCP, sSolo, v_QuanlyKhoTheoLoHangHoa);
                                pSQL += UpdStatusTemp(sMaHH, pSoHD, pNgayLV, "2", "1", strLoaixn, pMakhoCP, strTenMay);
                                r["trangthai"] = 2;
                            }
                        }
                    }
                    // The old lines' stock is given back first, so the lots are read with it.
                    CmdPgSQL.ExecuteSQL(pSQL, null);
                    pSQL = "";
                    // Lots are read fresh for pMaHang in pMakhoCP after the retirement batch has
                    // run; pDtLoHH is not consulted in this branch.
                    DataTable dtLoHH = GetCacLoHangHoa(strThang, strNam, pMaHang, pMakhoCP);
                    foreach (DataRow r in dtLoHH.Rows)
                    {
                        double dTonCuoi = Convert.ToDouble(r["toncuoi"]);
                        // Lots with no stock are skipped. Asking for 10 against toncuoi 4, 0 and 8
                        // gives a line of 4 (6 left), skips the empty lot, takes 6 from the third
                        // lot, then stops. If the lots together hold less than asked, the loop
                        // ends after the last lot and only the stock found is added.
                        if (dTonCuoi > 0)
                        {
                            DataRow nDr;
                            nDr = pDtChiTiet.NewRow();
                            nDr["mahh"] = r["mahh"];
                            nDr["tenhh"] = r["tenhh"];
                            nDr["dvt"] = r["dvt"];
                            nDr["giavat"] = r["giavat"];
                            nDr["giaban"] = r["giaxuat"];
                            nDr["handung"] = r["handung"];
                            nDr["visa"] = r["visa"];
                            nDr["solo"] = r["solo"];
                            nDr["trangthai"] = 1;
                            nDr["change"] = 1;
                            nDr["cachuong"] = cachuong;
                            if (dTonCuoi >= pSoLuong)
                            {
                                nDr["soluong"] = pSoLuong;
                                // The "0" prefix turns a NULL price into 0 and leaves a number
                                // unchanged ("012.5" parses as 12.5). Math.Round with no mode
                                // rounds halves to even: 3 × 12.5 = 37.5 gives 38, and 1 × 2.5
                                // gives 2.
                                double dThanhTien = Math.Round(pSoLuong * Convert.ToDouble("0" + r["giaxuat"]?.ToString()), 0);
                                nDr["thanhtien"] = dThanhTien;
                                dSLDoi = pSoLuong;
                                pSoLuong = 0;
                            }
                            else
                            {
                                nDr["soluong"] = dTonCuoi;
                                double dThanhTien = Math.Round(dTonCuoi * Convert.ToDouble("0" + r["giaxuat"]?.ToString()), 0);
                                nDr["thanhtien"] = dThanhTien;
                                dSLDoi = dTonCuoi;
                                pSoLuong = pSoLuong - dTonCuoi;
                            }
                            pDtChiTiet.Rows.Add(nDr);
                            // AcceptChanges after each add marks every row of the table unchanged,
                            // so no Added or Modified states are left pending in the caller's
                            // table.
                            pDtChiTiet.AcceptChanges();

                            // The stock entry and the temp row use the lot row's own key values,
                            // the same ones copied into nDr, so temp row, stock change and detail
                            // line agree.
                            pSQL += CNTonKho(r["mahh"]?.ToString() ?? "", r["giavat"], r["giaxuat"], r["handung"]?.ToString() ?? "", dSLDoi,
                                strThang, strNam, strMaKhoCP, r["solo"]?.ToString() ?? "", v_QuanlyKhoTheoLoHangHoa);
                            pSQL += AddTemp(pStatus, pSoHD, pNgayLV, r["mahh"]?.ToString() ?? "", r["giavat"], r["giaxuat"], r["handung"]?.ToString() ?? "", r["visa"]?.ToString() ?? "", r["solo"]?.ToString() ?? "", dSLDoi, "1", "1", pMakhoCP, strLoaixn, strTenMay, strTenMayWin);
                        }
                        // Stops once the request is fully placed; otherwise moves on to the next
                        // lot.
                        if (pSoLuong == 0)
                            break;
                    }
                }
                else
                {
                    // Without pSuaHang, every detail line matching a lot of pDtLoHH on item,
                    // giavat, price and expiry is retired, and its quantity is summed into
                    // dTongSLDoi and later added to the request. For example, a line of 3 on lot A
                    // plus a new request of 2 becomes one allocation of 5.
                    double dSLDoi = 0;
                    double dTongSLDoi = 0;
                    dTongSLDoi = 0;
                    foreach (DataRow r in pDtLoHH.Rows)
                    {
                        string shh = r["mahh"]?.ToString() ?? "";
                        double vat = Convert.ToDouble(r["giavat"]);
                        double xuat = Convert.ToDouble(r["giaxuat"]);
                        string hd = r["handung"]?.ToString() ?? "";
                        double toncuoi = Convert.ToDouble(r["toncuoi"]);
                        foreach (DataRow tmp in pDtChiTiet.Rows)
                        {
                            string hh = tmp["mahh"]?.ToString() ?? "";
                            double gv = Convert.ToDouble(tmp["giavat"]);
                            double gx = Convert.ToDouble(tmp["giaban"]);
                            double sl = -Convert.ToDouble(tmp["soluong"]);
                            string hd2 = tmp["handung"]?.ToString() ?? "";
                            string solo = tmp["solo"]?.ToString() ?? "";
                            string status = tmp["trangthai"]?.ToString() ?? "";
                            // Marking trangthai 2 right after a match keeps the line from being
                            // counted again when another lot row has the same key.
                            if (status != "2")
                            {
                                if (shh == hh && vat == gv && xuat == gx && hd == hd2)
                                {
                                    pSQL += CNTonKho(hh, gv, gx, hd, sl, strThang, strNam, strMaKhoCP, solo, v_QuanlyKhoTheoLoHangHoa);
                                    pSQL += UpdStatusTemp(hh, pSoHD, pNgayLV, "2", "1", strLoaixn, pMakhoCP, strTenMay);

                                    dTongSLDoi += Convert.ToDouble(tmp["soluong"]);
                                    tmp["trangthai"] = 2;
                                }
                            }
                        }
                    }
                    CmdPgSQL.ExecuteSQL(pSQL, null);
                    pSQL = "";
                    DataTable dtLoHH = GetCacLoHangHoa(strThang, strNam, pMaHang, pMakhoCP);
                    // The old quantity is added back here, after the lots were reread with the
                    // retired stock returned, so the whole amount is spread again over the current
                    // lots.
                    pSoLuong += dTongSLDoi;
                    foreach (DataRow r in dtLoHH.Rows)
                    {
                        double dTonCuoi = Convert.ToDouble(r["toncuoi"]);
                        if (dTonCuoi > 0)
                        {
                            DataRow nDr;
                            nDr = pDtChiTiet.NewRow();
                            nDr["mahh"] = r["mahh"];
                            nDr["tenhh"] = r["tenhh"];
                            nDr["dvt"] = r["dvt"];
                            nDr["giavat"] = r["giavat"];
                            nDr["giaban"] = r["giaxuat"];
                            nDr["handung"] = r["handung"];
                            nDr["visa"] = r["visa"];
                            nDr["solo"] = r["solo"];
                            nDr["trangthai"] = 1;
                            nDr["change"] = 1;
                            nDr["cachuong"] = cachuong;
                            if (dTonCuoi >= pSoLuong)
                            {
                                nDr["soluong"] = pSoLuong;
                                double dThanhTien = Math.Round(pSoLuong * Convert.ToDouble("0" + r["giaxuat"]?.ToString()), 0);
                                nDr["thanhtien"] = dThanhTien;
                                dSLDoi = pSoLuong;
                                pSoLuong = 0;
                            }
                            else
                            {
                                nDr["soluong"] = dTonCuoi;
                                double dThanhTien = Math.Round(dTonCuoi * Convert.ToDouble("0" + r["giaxuat"]?.ToString()), 0);
                                nDr["thanhtien"] = dThanhTien;
                                dSLDoi = dTonCuoi;
                                pSoLuong = pSoLuong - dTonCuoi;
                            }
                            pDtChiTiet.Rows.Add(nDr);
                            pDtChiTiet.AcceptChanges();

                            pSQL += CNTonKho(r["mahh"]?.ToString() ?? "", r["giavat"], r["giaxuat"], r["handung"]?.ToString() ?? "", dSLDoi,
                                strThang, strNam, strMaKhoCP, r["solo"]?.ToString() ?? "", v_QuanlyKhoTheoLoHangHoa);
                            pSQL += AddTemp(pStatus, pSoHD, pNgayLV, r["mahh"]?.ToString() ?? "", r["giavat"], r["giaxuat"], r["handung"]?.ToString() ?? "", r["visa"]?.ToString() ?? "", r["solo"]?.ToString() ?? "", dSLDoi, "1", "1", pMakhoCP, strLoaixn, strTenMay, strTenMayWin);
                        }
                        if (pSoLuong == 0)
                            break;
                    }
                }
                // Runs the allocation batch. When no line matched in the non-pSuaHang branch, it
                // holds only the new lot lines.
                CmdPgSQL.ExecuteSQL(pSQL, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Like AddHangHoa, but changes only temp rows and the caller's detail table and builds no
        /// CNTonKho; Update handles stock from the old and new line sets. It allocates from pDtLoHH
        /// as passed and copies sltanggiam from each lot row, so both tables need that column.
        /// </summary>
        public void AddHangHoaWhenUpdate(bool pSuaHang, string pStatus, DateTime pNgayLV, string pSoHD, string pMakh, string pMaHangUpdate,
          string pMaHang, string pTenhh, string pDvt, double pSoLuong, DataTable pDtLoHH, DataTable pDtChiTiet)
        {
            double dSLDoi = 0;
            try
            {
                string pSQL = "";
                if (pSuaHang)
                {
                    foreach (DataRow r in pDtChiTiet.Rows)
                    {
                        string status = r["trangthai"]?.ToString() ?? "";
                        string sMaHH = r["mahh"]?.ToString() ?? "";
                        double dGiaVat = Convert.ToDouble(r["giavat"]);
                        double dGiaBan = Convert.ToDouble(r["giaban"]);
                        string sHD = r["handung"]?.ToString() ?? "";
                        double dSoLuong = Convert.ToDouble(r["soluong"]);
                        dSLDoi = 0;
                        if (status != "2")
                        {
                            if (sMaHH == pMaHangUpdate)
                            {
                                // Called with strMaKhoCP here, where AddHangHoa passes its
                                // pMakhoCP argument.
                                pSQL += UpdStatusTemp(sMaHH, pSoHD, pNgayLV, "2", "1", strLoaixn, strMaKhoCP, strTenMay);
                                r["trangthai"] = 2;
                            }
                        }
                    }
                    foreach (DataRow r in pDtLoHH.Rows)
                    {
                        double dTonCuoi = Convert.ToDouble(r["toncuoi"]);
                        if (dTonCuoi > 0)
                        {
                            DataRow nDr;
                            nDr = pDtChiTiet.NewRow();
                            nDr["mahh"] = pMaHang;
                            nDr["tenhh"] = pTenhh;
                            nDr["dvt"] = pDvt;
                            nDr["giavat"] = r["giavat"];
                            nDr["giaban"] = r["giaxuat"];
                            nDr["handung"] = r["handung"];
                            nDr["visa"] = r["visa"];
                            nDr["solo"] = r["solo"];
                            nDr["trangthai"] = 1;
                            nDr["change"] = 1;
                            nDr["sltanggiam"] = r["sltanggiam"];
                            if (dTonCuoi >= pSoLuong)
                            {
                                nDr["soluong"] = pSoLuong;
                                // Convert.ToInt64 also rounds halves to even, so 2 × 12.25 = 24.5
                                // gives 24.
                                Int64 dThanhTien = Convert.ToInt64(pSoLuong * Convert.ToDouble("0" + r["giaxuat"]?.ToString()));
                                nDr["thanhtien"] = dThanhTien;
                                dSLDoi = pSoLuong;
                                pSoLuong = 0;
                            }
                            else
                            {
                                nDr["soluong"] = dTonCuoi;
                                Int64 dThanhTien = Convert.ToInt64(dTonCuoi * Convert.ToDouble("0" + r["giaxuat"]?.ToString()));
                                nDr["thanhtien"] = dThanhTien;
                                dSLDoi = dTonCuoi;
                                pSoLuong = pSoLuong - dTonCuoi;
                            }
                            pDtChiTiet.Rows.Add(nDr);
                            pDtChiTiet.AcceptChanges();
                            pSQL += AddTemp(pStatus, pSoHD, pNgayLV, pMaHang, r["giavat"], r["giaxuat"], r["handung"]?.ToString() ?? "", r["visa"]?.ToString() ?? "", r["solo"]?.ToString() ?? "", dSLDoi, "1", "1", strMaKhoCP, strLoaixn, strTenMay, strTenMayWin);
                        }
                        if (pSoLuong == 0)
                            break;
                    }

                }
                else
                {
                    // Without pSuaHang, lines are matched on item code only, so all current lines
                    // of pMaHang are retired whatever their lot, and their sum is re-added. Lines
                    // of 2 and 3 plus a request of 4 become one allocation of 9.
                    double dSLDaXuat = 0;
                    foreach (DataRow r in pDtChiTiet.Rows)
                    {
                        string status = r["trangthai"]?.ToString() ?? "";
                        string sMaHH = r["mahh"]?.ToString() ?? "";
                        double dGiaVat = Convert.ToDouble(r["giavat"]);
                        double dGiaBan = Convert.ToDouble(r["giaban"]);
                        string sHD = r["handung"]?.ToString() ?? "";
                        double dSoLuong = Convert.ToDouble(r["soluong"]);
                        dSLDoi = 0;
                        if (status != "2")
                        {
                            if (sMaHH == pMaHang)
                            {
                                pSQL += UpdStatusTemp(sMaHH, pSoHD, pNgayLV, "2", "1", strLoaixn, strMaKhoCP, strTenMay);
                                r["trangthai"] = 2;
                                dSLDaXuat += dSoLuong;
                            }
                        }
                    }
                    pSoLuong += dSLDaXuat;
                    foreach (DataRow r in pDtLoHH.Rows)
                    {
                        double dTonCuoi = Convert.ToDouble(r["toncuoi"]);
                        if (dTonCuoi > 0)
                        {
                            DataRow nDr;
                            nDr = pDtChiTiet.NewRow();
                            nDr["mahh"] = pMaHang;
                            nDr["tenhh"] = pTenhh;
                            nDr["dvt"] = pDvt;
                            nDr["giavat"] = r["giavat"];
                            nDr["giaban"] = r["giaxuat"];
                            nDr["handung"] = r["handung"];
                            nDr["visa"] = r["visa"];
                            nDr["solo"] = r["solo"];
                            nDr["trangthai"] = 1;
                            nDr["change"] = 1;
                            nDr["sltanggiam"] = r["sltanggiam"];
                            if (dTonCuoi >= pSoLuong)
                            {
                                nDr["soluong"] = pSoLuong;
                                long dThanhTien = (long)Math.Round(pSoLuong * Convert.ToDouble("0" + r["giaxuat"]?.ToString()), 0);
                                nDr["thanhtien"] = dThanhTien;
                                dSLDoi = pSoLuong;
                                pSoLuong = 0;
                            }
                            else
                            {
                                nDr["soluong"] = dTonCuoi;
                                long dThanhTien = (long)Math.Round(dTonCuoi * Convert.ToDouble("0" + r["giaxuat"]?.ToString()), 0);
                                nDr["thanhtien"] = dThanhTien;
                                dSLDoi = dTonCuoi;
                                pSoLuong = pSoLuong - dTonCuoi;
                            }
                            pDtChiTiet.Rows.Add(nDr);
                            pDtChiTiet.AcceptChanges();
                            pSQL += AddTemp(pStatus, pSoHD, pNgayLV, pMaHang, r["giavat"], r["giaxuat"], r["handung"]?.ToString() ?? "", r["visa"]?.ToString() ?? "", r["solo"]?.ToString() ?? "", dSLDoi, "1", "1", strMaKhoCP, strLoaixn, strTenMay, strTenMayWin);
                        }
                        if (pSoLuong == 0)
                            break;
                    }
                }

                CmdPgSQL.ExecuteSQL(pSQL, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// True when a counter row exists for this period, machine and kind, read within pTrans
        /// when one is given. It matches without maloai, so any counter row of this kind counts,
        /// unlike the lookup in Insert.
        /// </summary>
        public bool SelectCapsoCT(NpgsqlTransaction pTrans)
        {
            string strSQL = "select * from current.capsoct  a" +
                       "  where a.thangkt = '" + strThang + "'  " +
                       "   and a.namkt     = '" + strNam + "'  " +
                       "   and a.tenmay    = '" + strTenMay + "'  " +
                       "   and a.loaixn    = '" + strLoaixn + "'";
            Hashtable result = GetOneRow(strSQL, pTrans);

            if (result != null && result.Count > 0) return true;
            else return false;
        }
	
        /// <summary>
        /// Saves a new document. Insert(true, …) builds header, counter step, kept lines and temp
        /// cleanup as one SQL string, which runs in a single ExecuteSQL call. The stock refresh
        /// runs only afterwards, so it sees the saved lines; its item list is built from the mahh
        /// column of pDtChiTiet.
        /// </summary>
        public void ExecuteInsert(string pSTT, int pLoaiToa, string pTenBS, string pSoHD, DateTime pNgayLV, DateTime pNgayHD,
            string pMakh, string pKQCDoan, string pTenKH, object pGioiTinh, object pTuoi, object pDVTTuoi, DateTime pNgaySinh,
            string pDiaChi, object pThanhTien, string pKho, double pNgayUong, DataTable pDtChiTiet)
        {
            try
            {
                string pSQL = "";
                pSQL += Insert(true, pSTT, pLoaiToa, pTenBS, pSoHD, pNgayHD, pMakh,
                    pKQCDoan, pTenKH, pGioiTinh, pTuoi, pDVTTuoi, pNgaySinh, pDiaChi, pThanhTien, pKho, pNgayUong, pDtChiTiet);
                pSQL += ";" + DeleteTemp(pSoHD, strMaKhoCP, strLoaixn, strTenMay, null);
                CmdPgSQL.ExecuteSQL(pSQL, null);

                CmdPgSQL.ExecuteSQL(checkTonKho.createSQLRefeshTonKho(pDtChiTiet.toSQLJoin("mahh"), ""));

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds, but does not run, the SQL that writes one header and its lines. It does read the
        /// database along the way, for the system time, the banleluukhoa setting, the store's
        /// khoaduoc flag and the counter row. pDtChiTiet must have at least one row, since ptbanle
        /// is taken from row 0.
        /// </summary>
        private string Insert(bool pStatus, string pSTT, int pLoaiToa, string pTenBS, string pSoHD, DateTime pNgayHD,
            string pMakh, string pKQCDoan, string pTenKH, object pGioiTinh, object pTuoi, object pDVTTuoi, DateTime pNgaySinh,
            string pDiaChi, object pThanhTien, string pKho, double pNgayUong, DataTable pDtChiTiet)
        {


            try
            {
                string pSQL = "";
                DateTime dateSys = CmdPgSQL.DATESYS;
                // dain is 1 when the banleluukhoa setting is "1", else 0, and loaitoa is 1 when
                // the store's khoaduoc is "1". Both values are copied onto every line below, so
                // all lines of a document share them.
                chungtu pChungTu = new chungtu
                {
                    mabn = pMakh,
                    dain = OTH.Model.HOSSytem.GetThamSo("banleluukhoa") == "1" ? 1 : 0,
                    taikhoan = strTaiKhoan,
                    loaitoa = (CmdPgSQL.GetString("SELECT khoaduoc FROM current.dmkhocp WHERE khocp = {0}".toVFormat(strMaKhoCP.toPgVAR())) == "1" ? 1 : 0),
                    tenbsbl = pTenBS,
                    xoa = 0,
                    thanhtien = pThanhTien.toDecimal(),
                    khochan = strMaKhoCPCha,
                    khole = strMaKhoCP,
                    sohd = pSoHD,
                    ngayhd = pNgayHD,
                    madv = strMadvCP,
                    makh = pMakh,
                    kqcdoan = pKQCDoan,
                    tenkhbl = pTenKH,
                    gioitinhbl = pGioiTinh.toDecimal(),
                    tuoibl = pTuoi.toDecimal(),
                    dvttuoibl = pDVTTuoi.toDecimal(),
                    ngaysinhbl = pNgaySinh,
                    diachibl = pDiaChi,
                    loaixn = strLoaixn,
                    tenmay = strTenMay,
                    thangkt = strThang,
                    namkt = strNam,
                    userin = strTaiKhoan,
                    kho = pKho,
                    ngayuong = pNgayUong.toDecimal(),
                    ptbanle = pDtChiTiet.Rows[0]["ptbanle"].toDecimal(),
                    giolap = CmdPgSQL.DATESYS
                };
                pSQL += CmdSQL.getCMDInsert(pChungTu) + ";";

                // Only a new document moves the counter. pStatus true inserts a capsoct row with
                // stt 1 when none exists for this period, kind, machine and maloai, and otherwise
                // adds 1. Update passes false, so an edit never changes stt.
                if (pStatus)
                {
                    string strsql = "";
                    strsql += " SELECT stt FROM current.capsoct ";
                    strsql += " WHERE thangkt = {0} ".toVFormat(strThang.toPgVAR());
                    strsql += "   and namkt   = {0} ".toVFormat(strNam.toPgVAR());
                    strsql += "   and loaixn  = {0} ".toVFormat(strLoaixn.toPgVAR());
                    strsql += "   and tenmay  = {0} ".toVFormat(strTenMay.toPgVAR());
                    strsql += "   and maloai = {0} ".toVFormat(strLoaixnSTT.toPgVAR());
                    if (CmdPgSQL.GetString(strsql).IsEmpty())
                    {
                        capsoct cts = new capsoct
                        {
                            loaixn = strLoaixn,
                            maloai = strLoaixnSTT,
                            namkt = strNam,
                            thangkt = strThang,
                            stt = 1,
                            tenmay = strTenMay,
                        };
                        pSQL += CmdSQL.getCMDInsert(cts) + ";";
                    }
                    else
                    {
                        strsql = "";
                        strsql += " UPDATE current.capsoct SET stt = stt + 1 ";
                        strsql += " WHERE thangkt = {0} ".toVFormat(strThang.toPgVAR());
                        strsql += "   and namkt   = {0} ".toVFormat(strNam.toPgVAR());
                        strsql += "   and loaixn  = {0} ".toVFormat(strLoaixn.toPgVAR());
                        strsql += "   and tenmay  = {0} ".toVFormat(strTenMay.toPgVAR());
                        strsql += "   and maloai = {0} ".toVFormat(strLoaixnSTT.toPgVAR());
                        pSQL += strsql + ";";
                    }
                }
                // iDem numbers only the lines actually written; rows at trangthai 1, 2, 1 are
                // saved with stt 1 and 2.
                int iDem = 1;
                foreach (DataRow r in pDtChiTiet.Rows)
                {
                    // Skips a row with no item code whose sohd differs from this document.
                    if ((r["mahh"]?.ToString() ?? "") == "" && (r["sohd"]?.ToString() ?? "") != pSoHD)
                    {
                        continue;
                    }
                    if ((r["trangthai"]?.ToString() ?? "") != "2")
                    {
                        // tienvat rounds giavat × soluong with halves away from zero, so 2 × 10.25
                        // = 20.5 becomes 21; the allocators' thanhtien rounds halves to even
                        // instead. cachuong is written to both cachuong and lieu_dung.
                        pshdxn ni_chitiet_thuoc = new pshdxn
                        {
                            stt = iDem,
                            tienvat = Math.Round(r["giavat"].toDecimal() * r["soluong"].toDecimal(), MidpointRounding.AwayFromZero),
                            thanhtien = r["thanhtien"].toDecimal(),
                            mabn = pMakh,
                            dain = pChungTu.dain.toDecimal(),
                            giolap = dateSys,
                            visa = r["visa"].toVString(),
                            solo = r["solo"].toVString(),
                            taikhoan = strTaiKhoan,
                            madv = strMadvCP,
                            khochan = strMaKhoCPCha,
                            khole = strMaKhoCP,
                            makh = pMakh,
                            loaixn = strLoaixn,
                            sohd = pSoHD,
                            ngayhd = pNgayHD,
                            mahh = r["mahh"].toVString(),
                            giavat = r["giavat"].toDecimal(),
                            giaban = r["giaban"].toDecimal(),
                            handung = r["handung"].toVString(),
                            soluong = r["soluong"].toDecimal(),
                            tenmay = strTenMay,
                            thangkt = strThang,
                            namkt = strNam,
                            loaitoa = pChungTu.loaitoa.toDecimal(),
                            userin = strTaiKhoan,
                            ptbanle = r["ptbanle"].toDecimal(),
                            xoa = 0,
                            cachuong = r["cachuong"].toVString(),
                            lieu_dung = r["cachuong"].toVString(),
                        };
                        pSQL += CmdSQL.getCMDInsert(ni_chitiet_thuoc) + ";";
                        pSQL += ";";
                        iDem++;
                    }
                }
                pSQL += DeleteTemp(pSoHD, strMaKhoCP, strLoaixn, strTenMay, null) + ";";

                return pSQL + ";";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the SQL from ClsCommon.GetSQLTonKho (mode 0) for this period, store, expiry, lot
        /// and lot-tracking mode, binding item, quantity and both prices. A NULL result counts as
        /// false, and a missing row gives null, which Convert.ToBoolean also reads as false.
        /// </summary>
        public bool CheckStock(string pMshh, object pGiaVat, object pGiaBan, string pHanDung, object pSoLuong, string pSolo, V_QuanlyKhoTheoLoHangHoa v_QuanlyKhoTheoLoHangHoa)
        {
            string strSQL = ClsCommon.GetSQLTonKho(0, strThang, strNam, strMaKhoCP, pHanDung, pSolo, v_QuanlyKhoTheoLoHangHoa);
            NpgsqlCommand cmd = new NpgsqlCommand(strSQL, bsConn);
            cmd.Parameters.AddWithValue(":mahh", pMshh);
            cmd.Parameters.AddWithValue(":soluong", pSoLuong);
            cmd.Parameters.AddWithValue(":giavat", pGiaVat);
            cmd.Parameters.AddWithValue(":giaban", pGiaBan);
            object obj = cmd.ExecuteScalar();
            return Convert.ToBoolean(obj == DBNull.Value ? false : obj);
        }

        /// <summary>
        /// Returns stock for every row of pDtFilter with a negated quantity and updates the
        /// matching temp rows with "0" as the last flag, where the allocators pass "1". The item
        /// code is always pMahh, not the row's own mahh, so pDtFilter must hold lines of that one
        /// item. NULL prices and quantities pass through CheckNullObject before conversion.
        /// </summary>
        public void DeleteDetail(string pMakhoCP, DateTime pNgayLV, string pSoHD, string pMahh, DataTable pDtFilter, V_QuanlyKhoTheoLoHangHoa v_QuanlyKhoTheoLoHangHoa)
        {
            string strSQL = "";
            try
            {

                foreach (DataRow r in pDtFilter.Rows)
                {
                    double dGiaVat = Convert.ToDouble(CheckNullObject(r["giavat"]));

                    double dGiaBan = Convert.ToDouble(CheckNullObject(r["giaban"]));

                    string shd = r["handung"]?.ToString() ?? "";

                    double dSoLuong = -Convert.ToDouble(CheckNullObject(r["soluong"]));
                    strSQL += CNTonKho(pMahh, dGiaVat, dGiaBan, shd, dSoLuong, strThang, strNam, strMaKhoCP, r["solo"]?.ToString() ?? "", v_QuanlyKhoTheoLoHangHoa);
                    strSQL += UpdStatusTemp(pMahh, pSoHD, pNgayLV, "2", "0", strLoaixn, pMakhoCP, strTenMay);
                }
                CmdPgSQL.ExecuteSQL(strSQL, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Second AddHangHoaWhenUpdate, which also stamps cachuong on each new line. Like the first
        /// overload it changes only temp rows and the detail table and builds no CNTonKho.
        /// </summary>
        public void AddHangHoaWhenUpdate(string pMakhoCP, bool pSuaHang, string pStatus, DateTime pNgayLV, string pSoHD, string pMaHangUpdate,
          string pMaHang, string pTenhh, string pDvt, double pSoLuong, double pGiaVatSua, double pGiaBanSua, string pHandungSua, string pVisaSua,
          string pSoloSua, DataTable pDtSua, DataTable pDtLoHH, DataTable pDtChiTiet
            , string cachuong)
        {
            double dSLDoi = 0;
            string pSQL = "";
            try
            {
                if (pSuaHang)
                {
                    foreach (DataRow r in pDtChiTiet.Rows)
                    {
                        string status = r["trangthai"]?.ToString() ?? "";
                        string sMaHH = r["mahh"]?.ToString() ?? "";
                        double dGiaVat = Convert.ToDouble(r["giavat"]);
                        double dGiaBan = Convert.ToDouble(r["giaban"]);
                        string sHD = r["handung"]?.ToString() ?? "";
                        double dSoLuong = Convert.ToDouble(r["soluong"]);
                        dSLDoi = 0;
                        if (status != "2")
                        {
                            if (sMaHH == pMaHangUpdate)
                            {
                                pSQL += UpdStatusTemp(sMaHH, pSoHD, pNgayLV, "2", "1", strLoaixn, pMakhoCP, strTenMay);
                                r["trangthai"] = 2;
                            }
                        }
                    }
                    // Lots available: allocate from them exactly as the other allocators do.
                    if (pDtLoHH.Rows.Count > 0)
                    {
                        foreach (DataRow r in pDtLoHH.Rows)
                        {
                            double dTonCuoi = Convert.ToDouble(r["toncuoi"]);
                            if (dTonCuoi > 0)
                            {
                                DataRow nDr;
                                nDr = pDtChiTiet.NewRow();

                                nDr["mahh"] = pMaHang;
                                nDr["tenhh"] = pTenhh;
                                nDr["dvt"] = pDvt;
                                nDr["giavat"] = r["giavat"];
                                nDr["giaban"] = r["giaxuat"];
                                nDr["handung"] = r["handung"];
                                nDr["visa"] = r["visa"];
                                nDr["solo"] = r["solo"];
                                nDr["trangthai"] = 1;
                                nDr["change"] = 1;
                                nDr["cachuong"] = cachuong;
                                if (dTonCuoi >= pSoLuong)
                                {
                                    nDr["soluong"] = pSoLuong;
                                    double dThanhTien = Math.Round(pSoLuong * Convert.ToDouble("0" + r["giaxuat"]?.ToString()), 0);
                                    nDr["thanhtien"] = dThanhTien;
                                    dSLDoi = pSoLuong;
                                    pSoLuong = 0;
                                }
                                else
                                {
                                    nDr["soluong"] = dTonCuoi;
                                    double dThanhTien = Math.Round(dTonCuoi * Convert.ToDouble("0" + r["giaxuat"]?.ToString()), 0);
                                    nDr["thanhtien"] = dThanhTien;
                                    dSLDoi = dTonCuoi;
                                    pSoLuong = pSoLuong - dTonCuoi;
                                }
                                pDtChiTiet.Rows.Add(nDr);
                                pDtChiTiet.AcceptChanges();
                                pSQL += AddTemp(pStatus, pSoHD, pNgayLV, pMaHang, r["giavat"], r["giaxuat"], r["handung"]?.ToString() ?? "", r["visa"]?.ToString() ?? "", r["solo"]?.ToString() ?? "", dSLDoi, "1", "1", pMakhoCP, strLoaixn, strTenMay, strTenMayWin);
                            }
                            if (pSoLuong == 0)
                                break;
                        }
                    }
                    else
                    {
                        // With no lots, each pDtSua row's soluong serves as the available amount.
                        // The temp row takes the caller's *Sua values, while the detail line takes
                        // the pDtSua row's values. thanhtien uses pGiaBanSua when the request fits
                        // and the row's giaban when it does not: a row of 4, a request of 3 and
                        // pGiaBanSua 1000 give a line of 3 with thanhtien 3000.
                        foreach (DataRow r in pDtSua.Rows)
                        {
                            // There is no positive-stock check in this loop, so a pDtSua row with
                            // soluong 0 still produces a line of 0 while the request is not yet
                            // placed.
                            double dTonCuoi = Convert.ToDouble("0" + r["soluong"]?.ToString());
                            DataRow nDr;
                            nDr = pDtChiTiet.NewRow();

                            nDr["mahh"] = pMaHang;
                            nDr["tenhh"] = pTenhh;
                            nDr["dvt"] = pDvt;
                            nDr["giavat"] = r["giavat"];
                            nDr["giaban"] = r["giaban"];
                            nDr["handung"] = r["handung"];
                            nDr["visa"] = r["visa"];
                            nDr["solo"] = r["solo"];
                            nDr["trangthai"] = 1;
                            nDr["change"] = 1;
                            nDr["cachuong"] = cachuong;
                            if (dTonCuoi >= pSoLuong)
                            {
                                nDr["soluong"] = pSoLuong;
                                double dThanhTien = Math.Round(pSoLuong * Convert.ToDouble("0" + pGiaBanSua.ToString()), 0);
                                nDr["thanhtien"] = dThanhTien;
                                dSLDoi = pSoLuong;
                                pSoLuong = 0;
                            }
                            else
                            {
                                nDr["soluong"] = dTonCuoi;
                                double dThanhTien = Math.Round(dTonCuoi * Convert.ToDouble("0" + r["giaban"]?.ToString()), 0);
                                nDr["thanhtien"] = dThanhTien;
                                dSLDoi = dTonCuoi;
                                pSoLuong = pSoLuong - dTonCuoi;
                            }
                            pDtChiTiet.Rows.Add(nDr);
                            pDtChiTiet.AcceptChanges();
                            pSQL += AddTemp(pStatus, pSoHD, pNgayLV, pMaHang, pGiaVatSua, pGiaBanSua, pHandungSua, pVisaSua, pSoloSua, dSLDoi, "1", "1", pMakhoCP, strLoaixn, strTenMay, strTenMayWin);
                            if (pSoLuong == 0)
                                break;
                        }
                    }

                }
                else
                {
                    // Without pSuaHang, all current lines of pMaHang are retired. Each one's
                    // quantity is added back to the toncuoi of the pDtLoHH row with the same item,
                    // giavat, price and expiry, so the in-memory lots show that stock as free
                    // again. For example, lot A at 1 with a line of 3 on A and a request of 2
                    // becomes lot A at 4 and a request of 5: 4 from A, 1 from the next lot.
                    double dSLDaXuat = 0;
                    foreach (DataRow r in pDtChiTiet.Rows)
                    {
                        string status = r["trangthai"]?.ToString() ?? "";
                        string sMaHH = r["mahh"]?.ToString() ?? "";
                        double dGiaVat = Convert.ToDouble(r["giavat"]);
                        double dGiaBan = Convert.ToDouble(r["giaban"]);
                        string sHD = r["handung"]?.ToString() ?? "";

                        double dSoLuong = Convert.ToDouble(r["soluong"]);
                        dSLDoi = 0;
                        if (status != "2")
                        {
                            if (sMaHH == pMaHang)
                            {
                                pSQL += UpdStatusTemp(sMaHH, pSoHD, pNgayLV, "2", "1", strLoaixn, pMakhoCP, strTenMay);
                                r["trangthai"] = 2;
                                dSLDaXuat += dSoLuong;
                                foreach (DataRow tmp in pDtLoHH.Rows)
                                {
                                    string shhTmp = tmp["mahh"]?.ToString() ?? "";
                                    double gvTmp = Convert.ToDouble(tmp["giavat"]);
                                    double gxTmp = Convert.ToDouble(tmp["giaxuat"]);
                                    string hdTmp = tmp["handung"]?.ToString() ?? "";
                                    double dCuTonCuoi = Convert.ToDouble("0" + tmp["toncuoi"]?.ToString());
                                    if (shhTmp == sMaHH && gvTmp == dGiaVat && gxTmp == dGiaBan && hdTmp == sHD)
                                    {
                                        tmp["toncuoi"] = dCuTonCuoi + dSoLuong;
                                        pDtLoHH.AcceptChanges();
                                    }
                                }
                            }
                        }
                    }

                    pSoLuong += dSLDaXuat;

                    foreach (DataRow r in pDtLoHH.Rows)
                    {
                        double dTonCuoi = Convert.ToDouble(r["toncuoi"]);
                        if (dTonCuoi > 0)
                        {
                            DataRow nDr;
                            nDr = pDtChiTiet.NewRow();
                            nDr["mahh"] = pMaHang;
                            nDr["tenhh"] = pTenhh;
                            nDr["dvt"] = pDvt;
                            nDr["giavat"] = r["giavat"];
                            nDr["giaban"] = r["giaxuat"];
                            nDr["handung"] = r["handung"];
                            nDr["visa"] = r["visa"];
                            nDr["solo"] = r["solo"];
                            nDr["trangthai"] = 1;
                            nDr["change"] = 1;
                            nDr["cachuong"] = cachuong;
                            if (dTonCuoi >= pSoLuong)
                            {
                                nDr["soluong"] = pSoLuong;
                                double dThanhTien = Math.Round(pSoLuong * Convert.ToDouble("0" + r["giaxuat"]?.ToString()), 0);
                                nDr["thanhtien"] = dThanhTien;
                                dSLDoi = pSoLuong;
                                pSoLuong = 0;
                            }
                            else
                            {
                                nDr["soluong"] = dTonCuoi;
                                double dThanhTien = Math.Round(dTonCuoi * Convert.ToDouble("0" + r["giaxuat"]?.ToString()), 0);
                                nDr["thanhtien"] = dThanhTien;
                                dSLDoi = dTonCuoi;
                                pSoLuong = pSoLuong - dTonCuoi;
                            }
                            pDtChiTiet.Rows.Add(nDr);
                            pDtChiTiet.AcceptChanges();
                            pSQL += AddTemp(pStatus, pSoHD, pNgayLV, pMaHang, r["giavat"], r["giaxuat"], r["handung"]?.ToString() ?? "", r["visa"]?.ToString() ?? "", r["solo"]?.ToString() ?? "", dSLDoi, "1", "1", pMakhoCP, strLoaixn, strTenMay, strTenMayWin);
                        }
                        if (pSoLuong == 0)
                            break;
                    }
                }

                CmdPgSQL.ExecuteSQL(pSQL, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
	
        /// <summary>
        /// Builds the soft-delete and stock-return SQL, writes the log entry through GhiNhatKy,
        /// then runs the SQL. The log call is made before the delete SQL is executed.
        /// </summary>
        public void Delete(string pSoHD, DateTime pNgayHD, DataTable pDtChiTiet, V_QuanlyKhoTheoLoHangHoa v_QuanlyKhoTheoLoHangHoa)
        {
            try
            {
                string pSQL = Delete(true, pSoHD, pNgayHD, pDtChiTiet, null, v_QuanlyKhoTheoLoHangHoa);
                string strNhatKy = "Xuất bán lẻ : " + "[Kho " + strMaKhoCP + "]";
                strNhatKy += " - Xóa chứng từ";
                CmdPgSQL.GhiNhatKy(strTaiKhoan, strTenMay, "Xóa", pSoHD, Application.ProductName, strNhatKy, null);
                OTH.ClsPostgres.CmdPgSQL.ExecuteSQL(pSQL, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds SQL that marks the lines and header of pSoHD deleted, with ngayxoa set to the
        /// database's LOCALTIMESTAMP. Rows must match the calendar day of pNgayHD, the period and
        /// the kind, and still be at xoa 0, so running it twice changes nothing more. With pStatus
        /// true each line of pDtChiTiet also gets a negated CNTonKho, with a NULL quantity counted
        /// as 0.
        /// </summary>
        private string Delete(bool pStatus, string pSoHD, DateTime pNgayHD, DataTable pDtChiTiet, NpgsqlTransaction pTrans = null, V_QuanlyKhoTheoLoHangHoa v_QuanlyKhoTheoLoHangHoa = V_QuanlyKhoTheoLoHangHoa.HuyChinh)
        {
            try
            {
                string strSQL = " ";
                strSQL += " update current.pshdxn  set ";
	                	strSQL += "   xoa = 1, ngayxoa  = LOCALTIMESTAMP ";
                strSQL += " where sohd = '" + EscapeSql(pSoHD) + "'";
                strSQL += "   and date_part('day',ngayhd)   = " + pNgayHD.Day.ToString();
                strSQL += "   and date_part('month',ngayhd) = " + pNgayHD.Month.ToString();
                strSQL += "   and date_part('year',ngayhd)  = " + pNgayHD.Year.ToString();
                strSQL += "   and thangkt = '" + strThang + "'";
                strSQL += "   and namkt   = '" + strNam + "'";
                strSQL += "   and loaixn  = '" + strLoaixn + "'";
                strSQL += "   and xoa     = 0 ";
                strSQL += ";";
                strSQL += " update current.chungtu set ";
	                	strSQL += "    xoa = 1, ngayxoa = LOCALTIMESTAMP ";
                strSQL += " where sohd = '" + EscapeSql(pSoHD) + "'";
                strSQL += "   and date_part('day',ngayhd)   = " + pNgayHD.Day.ToString();
                strSQL += "   and date_part('month',ngayhd) = " + pNgayHD.Month.ToString();
                strSQL += "   and date_part('year',ngayhd)  = " + pNgayHD.Year.ToString();
                strSQL += "   and thangkt = '" + strThang + "'";
                strSQL += "   and namkt   = '" + strNam + "'";
                strSQL += "   and loaixn  = '" + strLoaixn + "'";
                strSQL += "   and xoa     = 0 ";
                strSQL += ";";
                if (pStatus == true)
                {
                    foreach (DataRow r in pDtChiTiet.Rows)
                    {
                        double dSoLuong = -Convert.ToDouble((r["soluong"]) == DBNull.Value ? 0 : r["soluong"]);
                        strSQL += CNTonKho(r["mahh"]?.ToString() ?? "", r["giavat"], r["giaban"], r["handung"]?.ToString() ?? "", dSoLuong, strThang, strNam, strMaKhoCP, r["solo"]?.ToString() ?? "", v_QuanlyKhoTheoLoHangHoa);
                    }
                }
                return strSQL;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds positive CNTonKho entries for the kept lines of the new set. Update pairs it with
        /// Delete, which negates the old set, so a line going from 5 to 3 yields entries of −5 and
        /// +3.
        /// </summary>
        public string UpdateTKWhenUpdate(string pMakhoCP, string pSoHD, DataTable pData, NpgsqlTransaction pTrans = null, V_QuanlyKhoTheoLoHangHoa v_QuanlyKhoTheoLoHangHoa = V_QuanlyKhoTheoLoHangHoa.HuyChinh)
        {
            string pSQL = "";
            foreach (DataRow r in pData.Rows)
            {
                // Replaced lines (trangthai 2) are not saved by Insert, so they take no stock.
                if ((r["trangthai"]?.ToString() ?? "") == "2") continue;
                double dSoLuong = Convert.ToDouble((r["soluong"]) == DBNull.Value ? 0 : r["soluong"]);
                pSQL += CNTonKho(r["mahh"]?.ToString() ?? "", r["giavat"], r["giaban"], r["handung"]?.ToString() ?? "", dSoLuong,
                    strThang, strNam, strMaKhoCP, r["solo"]?.ToString() ?? "", v_QuanlyKhoTheoLoHangHoa);
            }
            return pSQL; 
        }

        /// <summary>
        /// Edits a saved document in one batch. Delete negates stock for pDtChinh and marks the old
        /// header and lines deleted, UpdateTKWhenUpdate adds stock for the kept new lines, and
        /// Insert(false, …) rewrites header and lines under the same number without moving the
        /// counter. The log SQL is appended, and the stock refresh runs after the batch; failures
        /// are rethrown.
        /// </summary>
        public bool Update(int pLoaiToa, string pTenBS, string pSoHD, DateTime pNgayHD,
            string pMakh, string pKQCDoan, string pTenKH, object pGioiTinh, object pTuoi, object pDVTTuoi, DateTime pNgaySinh,
           string pDiaChi, object pThanhTien, string pKho, double pNgayUong, DataTable pDtChinh, DataTable pDtChiTiet, V_QuanlyKhoTheoLoHangHoa v_QuanlyKhoTheoLoHangHoa)
        {
            string strThayDoi = "";
            bool pStatus;
            try
            {
                string pSQL = "";
                pSQL += Delete(true, pSoHD, pNgayHD, pDtChinh, null, v_QuanlyKhoTheoLoHangHoa);
                strThayDoi = "- Trước chỉnh";
                // Each line is logged as [mahh]name.SL:qty.Tiền:amount. "###,###" groups thousands
                // by the current culture (1234567 gives 1,234,567) and renders 0 as an empty
                // string.
                foreach (DataRow r in pDtChinh.Rows)
                    strThayDoi += "\n  + [" + r["mahh"] + "]" + r["tenhh"] + ".SL:" + Ctrl.Number.ToDecimal(r["soluong"]).ToString("###,###") + ".Tiền:" + Ctrl.Number.ToDecimal(r["thanhtien"]).ToString("###,###");
                strThayDoi += "\n- Sau chỉnh";
                foreach (DataRow r in pDtChiTiet.Rows)
                    strThayDoi += "\n  + [" + r["mahh"] + "]" + r["tenhh"] + ".SL:" + Ctrl.Number.ToDecimal(r["soluong"]).ToString("###,###") + ".Tiền:" + Ctrl.Number.ToDecimal(r["thanhtien"]).ToString("###,###");

                pSQL += UpdateTKWhenUpdate(strMaKhoCP, pSoHD, pDtChiTiet);

                pSQL += Insert(false, "", pLoaiToa, pTenBS, pSoHD, pNgayHD, pMakh, pKQCDoan, pTenKH, pGioiTinh, pTuoi, pDVTTuoi, pNgaySinh, pDiaChi, pThanhTien, pKho, pNgayUong, pDtChiTiet);
                string strNhatKy = "Xuất bán lẻ : " + "[Kho " + strMaKhoCP + "]";
                // Field<decimal> requires thanhtien to be a non-null decimal column in both
                // tables. A NULL or another type makes Sum throw here, before any SQL of the edit
                // runs.
                strNhatKy += " - Chỉnh sửa chứng từ (" + Ctrl.Number.ToDecimal(pDtChinh.AsEnumerable().Sum(x => x.Field<decimal>("thanhtien"))).ToString("###,###");
                strNhatKy += "->" + Ctrl.Number.ToDecimal(pDtChiTiet.AsEnumerable().Sum(x => x.Field<decimal>("thanhtien"))).ToString("###,###") + ")\n";
                strNhatKy += strThayDoi;
                pSQL += OTH.ClsPostgres.CmdPgSQL.GetSQLGhiNhatKy(strTaiKhoan, strTenMay, "Chỉnh", pSoHD, Application.ProductName, strNhatKy, "");
                // Sets the filter on the caller's own table, so after the save its default view
                // hides the retired lines.
                pDtChiTiet.DefaultView.RowFilter = "trangthai <> '2'";
                CmdPgSQL.ExecuteSQL(pSQL, null);
                CmdPgSQL.ExecuteSQL(checkTonKho.createSQLRefeshTonKho(pDtChiTiet.toSQLJoin("mahh"), ""));
                pStatus = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return pStatus;
        }

        /// <summary>
        /// Copies each saved line into temp under status "S" with both flags "0", keyed by the
        /// row's own sohd and the instance store, kind and machine. A NULL quantity becomes 0
        /// through the "0" prefix, and stock is not touched.
        /// </summary>
        public void FillTempChinh(DateTime pNgayLV, DataTable pDtChiTiet)
        {
            string strSQL = "";
            try
            {
                foreach (DataRow r in pDtChiTiet.Rows)
                {
                    double dbSoLuong = Convert.ToDouble("0" + r["soluong"]?.ToString());
                    strSQL += AddTemp("S", r["sohd"].ToString(), pNgayLV, r["mahh"].ToString(), r["giavat"], r["giaban"], r["handung"]?.ToString() ?? "", r["visa"]?.ToString() ?? "", r["solo"]?.ToString() ?? "", dbSoLuong, "0", "0", strMaKhoCP, strLoaixn, strTenMay, strTenMayWin);
                    strSQL += ";";
                }
                CmdPgSQL.ExecuteSQL(strSQL, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Undoes an unsaved document. Every row with trangthai 1 and change 1, which the
        /// allocators set on new lines, gets a negated CNTonKho, and DeleteTemp is called with an
        /// empty document number. The batch commits only when it succeeds; any failure rolls back
        /// and rethrows.
        /// </summary>
        public void CancelAddNew(DateTime pNgayLV, DataTable pData, V_QuanlyKhoTheoLoHangHoa v_QuanlyKhoTheoLoHangHoa)
        {
            // The transaction is begun on bsConn and passed to both DeleteTemp and ExecuteSQL.
            NpgsqlTransaction pTrans = bsConn.BeginTransaction();
            string strSQL = "";
            try
            {
                foreach (DataRow r in pData.Rows)
                {
                    if ((r["trangthai"]?.ToString() ?? "") == "1" && (r["change"]?.ToString() ?? "") == "1")
                    {
                        double dSoLuong = -Convert.ToDouble("0" + r["soluong"]?.ToString());
                        strSQL += CNTonKho(r["mahh"]?.ToString() ?? "", r["giavat"], r["giaban"], r["handung"]?.ToString() ?? "", dSoLuong, strThang, strNam, strMaKhoCP, r["solo"]?.ToString() ?? "", v_QuanlyKhoTheoLoHangHoa);
                    }
                }
                strSQL += DeleteTemp("", strMaKhoCP, strLoaixn, strTenMay, pTrans);
                CmdPgSQL.ExecuteSQL(strSQL, pTrans);
                pTrans.Commit();
            }
            catch (Exception ex)
            {
                pTrans.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Abandons an edit. Only DeleteTemp is called, inside its own transaction and with an
        /// empty document number; no stock SQL is built, since the edit methods leave stock to
        /// Update.
        /// </summary>
        public void CancelUpdate(DateTime pNgayLV, DataTable pData)
        {
            NpgsqlTransaction pTrans = bsConn.BeginTransaction();
            try
            {
                DeleteTemp("", strMaKhoCP, strLoaixn, strTenMay, pTrans);
                pTrans.Commit();
            }
            catch (Exception ex)
            {
                pTrans.Rollback();
                throw ex;
            }
        }
    }
}
