/*
 * Builds PostgreSQL query text for stock-issue reports of one accounting month, year and store,
 * runs it through the shared CmdPgSQL helper and returns the rows as DataTables. The constructor
 * fixes the period and store code, and SP_XuatKhamBenh and HD_XuatKhamBenh splice them into every
 * subquery and every OR-ed WHERE branch they build. The lookup methods return code lists for
 * filter pickers, most of them led by a blank-key 'Tất cả' row. SP_XuatKhamBenh sums issued items
 * by coverage category and, on request, regroups those rows in memory per invoice. HD_XuatKhamBenh
 * lists one row per document, adding buyer-named retail documents through a second UNION ALL
 * query.
 */
using System;
using System.Data;
using System.Linq;
using OTH.Common;
using System.Windows.Forms;
using OTH.Entity.HosPrinter.Reports;

namespace HosPrinter.BangKe.CLSAdapter
{
    /// <summary>
    /// Holds the filter values of one report run. They are set only in the constructor and never
    /// reassigned, so a different period or store needs a new instance.
    /// </summary>
    public class TKXuatKhoAdapter
    {
        #region --- VARIABLES ---
        /// <summary>
        /// Month, compared as a quoted text literal against the thangkt column, for example thangkt
        /// = '03' when the caller passed "03".
        /// </summary>
        private string strThang = "";
        private string strNam = "";
        private string strMadvCP = "";
        private string strMaKhoCPCha = "";
        /// <summary>
        /// Store code compared with the khole column in every subquery and branch, so each report
        /// covers exactly one store.
        /// </summary>
        private string strMaKhoCP = "";
        private string strTaiKhoan = "";
        private string strTenMay = "";
        #endregion

        #region Constructors
        /// <summary>
        /// Only month, year and store code get their single quotes doubled here, because each later
        /// sits inside a quoted literal. A null argument stays null and, when concatenated into the
        /// query, yields an empty literal such as thangkt = ''.
        /// </summary>
        public TKXuatKhoAdapter(string pThang, string pNam, string pMadvCP, string pMaKhoCPCha, string pMaKhoCP, string pTaiKhoan, string pTenMay)
        {
            this.strThang = EscapeSql(pThang);
            this.strNam = EscapeSql(pNam);
            this.strMadvCP = pMadvCP;
            this.strMaKhoCPCha = pMaKhoCPCha;
            this.strMaKhoCP = EscapeSql(pMaKhoCP);
            this.strTaiKhoan = pTaiKhoan;
            this.strTenMay = pTenMay;
            
        }
        #endregion

        #region--------------- DATA -------------------
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal: a'b becomes
        /// a''b. Returns null for null, and text without quotes comes back unchanged.
        /// </summary>
        private static string EscapeSql(string pValue)
        {
            return pValue == null ? null : pValue.Replace("'", "''");
        }

        /// <summary>
        /// Turns a comma-separated code list into a quoted SQL IN list. For "01, '02',x'y" the
        /// items are trimmed to 01, '02' and x'y; the already-quoted item loses its outer quotes,
        /// and the result is '01','02','x''y'. Null or empty input is returned as it is, so callers
        /// test for "" before writing an IN clause.
        /// </summary>
        private static string QuoteSqlList(string pList)
        {
            if (string.IsNullOrEmpty(pList))
                return pList;
            // An item wrapped in quotes is unwrapped and its doubled quotes are undone first, so
            // re-escaping below doesn't double them again: 'a''b' becomes a'b and then 'a''b', not
            // 'a''''b'.
            var items = pList.Split(',')
                             .Select(s => s.Trim())
                             .Select(s => s.Length >= 2 && s.StartsWith("'") && s.EndsWith("'")
                                          ? s.Substring(1, s.Length - 2).Replace("''", "'")
                                          : s);
            return string.Join(",", items.Select(s => "'" + EscapeSql(s) + "'"));
        }

        /// <summary>
        /// When pSelectString is anything other than the empty string it replaces the default
        /// query, so the lookups below pass an empty table name together with a complete SELECT.
        /// With "" the query reads every row of pTable.
        /// </summary>
        public virtual DataTable GetTable(string pTable, string pSelectString)
        {
            String strSQL = "SELECT * FROM " + pTable;
            if (pSelectString != "")
                strSQL = pSelectString;
            return OTH.ClsPostgres.CmdPgSQL.GetDataTable(strSQL);
        }

        /// <summary>
        /// pKho is a comma list of kho codes passed through QuoteSqlList. An empty string drops the
        /// filter and returns every khoql row, ordered by code.
        /// </summary>
        public DataTable GetDsKhoql(string pKho)
        {
            string strSQL = " ";
            if (pKho != "")
            {
                strSQL += " select       khoql, diengiai from current.dmkhoql " +
                          " where kho IN (" + QuoteSqlList(pKho) + ") order by khoql ";
            }
            else
            {
                strSQL += " select       khoql,             diengiai from current.dmkhoql " +
                          " order by khoql ";
            }
            return GetTable("", strSQL);
        }

        /// <summary>
        /// The UNION adds a blank-key row ahead of the table rows and, being UNION rather than
        /// UNION ALL, removes duplicate rows. Ordering by kho puts the blank key first, since the
        /// empty string sorts before any non-empty text.
        /// </summary>
        public DataTable GetDsLoaiKhoql()
        {
            string strSQL = "" +
                "  select '' as kho, 'Tất cả' as diengiai "+
                "  union "+
                "  select kho, diengiai from current.dmloaikhoql "+
                "  order by kho ";
            return GetTable("", strSQL);
        }

        /// <summary>
        /// The blank 'Tất cả' row carries a fixed bhyt number rather than one read from dmdoituong.
        /// The real rows keep their own bhyt values.
        /// </summary>
        public DataTable GetDmDoiTuong()
        {
            string strSQL = "" +
                " select '' as madt, 'Tất cả' as tendt, 66 as bhyt "+            
                " union "+
                " select madt,tendt,bhyt from current.dmdoituong " +
                " order by madt ";
            return GetTable("", strSQL);

        }

        /// <summary>
        /// Offers units with loaidv 1, dieutri '1' (null read as '0' through current.isnull) and
        /// khoaduoc 3 or 4. The query has no ORDER BY, so the position of the blank row among the
        /// others is up to the database.
        /// </summary>
        public DataTable GetKhoaPhong()
        {
            string strSQL = "" +
                "  select '' as madv, 'Tất cả' as tendv " +
                "  union " +
                "  select madv ,tendv  from current.dmdonvi " +
                "  where loaidv = 1 " +
                "    and current.isnull(dieutri,'0') = '1' " +
                "    and khoaduoc IN (3,4) ";
            return GetTable("", strSQL);
        }

        /// <summary>
        /// Lists accounts that have view rights ('true' text in xem) on the 'Printer' module,
        /// matching them to staff case-insensitively. The left join keeps accounts with no staff
        /// record, but their hoten is null because || with a null part gives null. The query goes
        /// straight to CmdPgSQL, so an override of GetTable would not apply here.
        /// </summary>
        public DataTable GetDsNhanVien()
        {
            string strSQL = "";
            strSQL += " select '' as taikhoan, 'Tất cả' as hoten ";
            strSQL += " union ";
            strSQL += " select distinct a.taikhoan, (c.holot || ' ' || c.ten) as hoten ";
            strSQL += " from      current.psquyenmenu as a ";
            strSQL += " left join current.dmnhanvien as c on upper(a.taikhoan) = upper(c.taikhoan) ";
            strSQL += " where a.module = 'Printer' and a.xem = 'true' ";
            strSQL += " order by taikhoan ";
            return OTH.ClsPostgres.CmdPgSQL.GetDataTable(strSQL);
        }
        /// <summary>
        /// Lists the users who created documents in the given accounting month and year. Rows with
        /// a null or empty userin are skipped, and both period values are quote-doubled before they
        /// are placed inside the literals.
        /// </summary>
        public DataTable GetDsNhanVien_Hau(string pNamKT, string pThangKT)
        {
            pNamKT = EscapeSql(pNamKT);
            pThangKT = EscapeSql(pThangKT);
            string strSQL = "";
            strSQL += " select '' as taikhoan, 'Tất cả' as hoten ";
            strSQL += " union ";
            strSQL += " select distinct a.userin as taikhoan, (c.holot || ' ' || c.ten) as hoten ";
            strSQL += " from      current.chungtu as a ";
            strSQL += " left join current.dmnhanvien as c on upper(a.userin) = upper(c.taikhoan) ";
            strSQL += " where coalesce(a.userin,'')<>'' and a.thangkt = '" + pThangKT + "' and a.namkt = '" + pNamKT + "' ";
            strSQL += " order by taikhoan ";
            return OTH.ClsPostgres.CmdPgSQL.GetDataTable(strSQL);
        }

        /// <summary>
        /// Returns per-item issue totals for the store and period, taken from pshdxn lines. pTatCa
        /// true drops the date range. bTheoGio picks a timestamp range on giolap over a day range
        /// on ngayhd. pNoiTru and pNgoaiTru act as 0/1 flags that are summed to choose the
        /// inpatient filter. pDaIn 9 leaves the print status of xbb lines unfiltered. bHoaDon adds
        /// invoice columns and a per-invoice total.
        /// </summary>
        public DataTable SP_XuatKhamBenh(bool pTatCa, DateTime pTuNgay, DateTime pDenNgay,
                                         int pNoiTru, int pNgoaiTru, int pBANT, string pMadv,
                                        int pDaIn, bool pToaKB, bool pToaMoTinhPhi, bool pToaMoKoTinhPhi,
                                        string pUserIn, bool bTheoGio, bool bHoaDon = false)
        {
            string strSQL = "";
            pMadv = EscapeSql(pMadv);
            pUserIn = EscapeSql(pUserIn);

            // These numbers are compared below with ngayhd cast to a yyyyMMdd number, so they must
            // use that same eight-digit year-month-day form.
            int iTuNgay = pTuNgay.toLibraryAppNgay2Number();
            int iDenNgay = pDenNgay.toLibraryAppNgay2Number();

            // Each fragment ends in "ELSE CAST(0 AS DECIMAL)", and the templates supply
            // "then {0} end". Every sum therefore reads CASE ... THEN value ELSE 0 END, and a
            // non-matching line adds 0 instead of null.
            string strCaseSoLuong = " CAST(COALESCE(a.soluong,0) AS DECIMAL) ELSE CAST(0 AS DECIMAL) ";
            string strCaseThanhTien = " CAST(COALESCE(a.thanhtien,0) AS DECIMAL) ELSE CAST(0 AS DECIMAL) ";

            strSQL = "";
            // diengiai is built as '[' + kho + '] ' + the kho description. A line whose item has
            // no dmthuoc row gets null here, because || with null gives null.
            strSQL += " select  b.khoql, k.diengiai as tenkhoql, a.mahh,b.tenhh,b.dvt,b.kho,'[' || b.kho||'] ' || c.diengiai as diengiai,";
            strSQL += "         a.giaban as dongia, s.tennhom, ";
            // The four category sums split each line by the customer type's bhyt (d) and the
            // line's own bhyt flag (a). For d 2 and a 1 the quantity counts under sltreem; for d 2
            // and a 0 it counts under slthuphi. A line whose d.bhyt is outside 0 to 3 while a.bhyt
            // is 1 counts in none of the four.
            strSQL += "         sum(case when COALESCE(d.bhyt,0)=1 and COALESCE(a.bhyt,0) = 1 ";
            strSQL += strCaseSoLuong.toVFormat("                then {0} end) as slbhyt,");
            strSQL += "         sum(case when COALESCE(d.bhyt,0)=1 and COALESCE(a.bhyt,0) = 1 ";
            strSQL += strCaseThanhTien.toVFormat("                then {0} end) as ttbhyt, ");
            strSQL += "         sum(case when COALESCE(d.bhyt,0)=2 and COALESCE(a.bhyt,0) = 1 ";
            strSQL += strCaseSoLuong.toVFormat("                then {0}  end)   as sltreem,");
            strSQL += "         sum(case when COALESCE(d.bhyt,0)=2 and COALESCE(a.bhyt,0) = 1 ";
            strSQL += strCaseThanhTien.toVFormat("                then {0}  end) as tttreem,");
            strSQL += "         sum(case when COALESCE(d.bhyt,0)=3 ";
            strSQL += "                and COALESCE(a.bhyt,0) = 1 ";
            strSQL += strCaseSoLuong.toVFormat("                then {0}  end)   as slmienphi,");
            strSQL += "         sum(case when COALESCE(d.bhyt,0)=3 ";
            strSQL += "                and COALESCE(a.bhyt,0) = 1 ";
            strSQL += strCaseThanhTien.toVFormat("                then {0}  end) as ttmienphi, ");
            strSQL += "         sum(case when COALESCE(d.bhyt,0) = 0 ";
            strSQL += "                or (COALESCE(d.bhyt,0) != 0 and COALESCE(a.bhyt,0) = 0) ";
            strSQL += strCaseSoLuong.toVFormat("                then {0}  end)   as slthuphi,");
            strSQL += "         sum(case when COALESCE(d.bhyt,0) = 0 ";
            strSQL += "                  or (COALESCE(d.bhyt,0) != 0 and COALESCE(a.bhyt,0) = 0) ";
            strSQL += strCaseThanhTien.toVFormat("                then {0}  end) as ttthuphi, ");
            // The totals add the four category sums again, so sltongcong always equals slbhyt +
            // sltreem + slmienphi + slthuphi. For example 5 + 0 + 2 + 3 gives 10. The outer
            // coalesce turns a null sum into 0.
            strSQL += strCaseSoLuong.toVFormat("         coalesce(sum(case when COALESCE(d.bhyt,0) = 1 and COALESCE(a.bhyt,0) = 1 then {0} end),0) + ");
            strSQL += strCaseSoLuong.toVFormat("         coalesce(sum(case when COALESCE(d.bhyt,0) = 2 and COALESCE(a.bhyt,0) = 1 then {0} end),0) + ");
            strSQL += strCaseSoLuong.toVFormat("         coalesce(sum(case when COALESCE(d.bhyt,0) = 3 and COALESCE(a.bhyt,0) = 1 then {0} end),0) + ");
            strSQL += "         coalesce(sum(case when COALESCE(d.bhyt,0) = 0 or (COALESCE(d.bhyt,0) != 0 and COALESCE(a.bhyt,0) = 0) ";
            strSQL += strCaseSoLuong.toVFormat("                then {0}  end),0)  as sltongcong,");
            strSQL += strCaseThanhTien.toVFormat("         coalesce(sum(case when COALESCE(d.bhyt,0) = 1 and COALESCE(a.bhyt,0) = 1 then {0} end),0) + ");
            strSQL += strCaseThanhTien.toVFormat("         coalesce(sum(case when COALESCE(d.bhyt,0) = 2 and COALESCE(a.bhyt,0) = 1 then {0} end),0) + ");
            strSQL += strCaseThanhTien.toVFormat("         coalesce(sum(case when COALESCE(d.bhyt,0) = 3 and COALESCE(a.bhyt,0) = 1 then {0} end),0) + ");
            strSQL += "         coalesce(sum(case when COALESCE(d.bhyt,0) = 0 or (COALESCE(d.bhyt,0) != 0 and COALESCE(a.bhyt,0) = 0) ";
            strSQL += strCaseThanhTien.toVFormat("                then {0}  end),0)  as tttongcong,");
            // Only xbb and xbl lines pass the WHERE below, so this CASE always returns one of its
            // two labels.
            strSQL += "         case when a.loaixn in ('xbb') then 'Xuất khám bệnh' ";
            strSQL += "              when a.loaixn in ('xbl') then 'Xuất bán lẻ' ";
            strSQL += "         end as loaixn ";
            // These invoice columns are appended to the GROUP BY below when bHoaDon is set. The
            // two lists must stay in step, or PostgreSQL rejects the query for selecting columns
            // that are neither grouped nor aggregated.
            if (bHoaDon) {
                strSQL += "     a.sohd, a.mabn, a.makh, a.ngayhd ".addPrefixString(",");
                // This per-group SQL sum is replaced during the in-memory regrouping below, so it
                // reaches callers only when that step is skipped because no rows came back.
                strSQL += "     CAST(SUM(COALESCE(a.thanhtien,0)) AS DECIMAL) AS thanhtienhd ".addPrefixString(",");
            }
            strSQL += "         ,COALESCE(b.tienich,0) as tienich";
            // The subquery narrows pshdxn to the period and store before the joins. Each outer
            // branch repeats these filters on the result.
            strSQL += "  from      ( ";
            strSQL += "                select * ";
            strSQL += "                from current.pshdxn  " +
                      "                where  xoa = 0 " +
                      "                  and  thangkt = '" + this.strThang +"'" +
                      "                  and  namkt   = '" + this.strNam +"'" +
                      "                  and  khole   = '" + this.strMaKhoCP +"'";

            strSQL += "            ) a ";
            strSQL += "  left  join ( ";
            strSQL += "                select distinct loaixn, sohd, tenkhbl ";
            strSQL += "                from current.chungtu  " +
                      "                where  xoa = 0 " +
                      "                    and  thangkt = '" + this.strThang +"'" +
                      "                    and  namkt   = '" + this.strNam +"'" +
                      "                    and  khole   = '" + this.strMaKhoCP +"'";

            strSQL += "                    and  loaixn IN ('xbb', 'xbl') ";
            strSQL += "                ) x on a.sohd = x.sohd and a.loaixn = x.loaixn ";
            strSQL += " ";
            // All catalog joins are left joins, so a line with no matching item, group or customer
            // type still counts. It is then grouped under null names.
            strSQL += "  left  join current.dmdoituong  d on a.madt = d.madt ";
            strSQL += "  left  join current.dmthuoc     b on a.mahh = b.mahh ";
            strSQL += "  left  join current.dmloaikhoql c on b.kho = c.kho ";
            strSQL += "  left  join current.dmkhoql     k on b.khoql = k.khoql ";
            strSQL += "  left  join current.dmnhomsp    s on b.manhom = s.manhom ";

            // First branch: retail (xbl) lines not marked toatutruc, narrowed by the caller's
            // user, print status, inpatient, kind, unit and date filters.
            strSQL += "  where (a.loaixn  in ('xbl') ";
            strSQL += "    and  a.xoa     = 0 ";
            strSQL += "    and  a.thangkt = '" + this.strThang +"'";
            strSQL += "    and  a.namkt   = '" + this.strNam +"'";
            strSQL += "    and  a.khole   = '" + this.strMaKhoCP +"'";
            strSQL += "    and  coalesce(a.toatutruc,0) = 0 ";
            if (pUserIn != "")
            {
                strSQL += "  and a.userin = '" + pUserIn +"'";
            }
            // With pDaIn 0 or 2, a retail line passes this branch only when its dain is 9. Values
            // 1 and 9 leave its print status unfiltered.
            if (pDaIn == 0 || pDaIn == 2)
            {
                strSQL += "  and  coalesce(a.dain,0)   = 9 ";
            }
            // Traces: both flags 1 (sum 2) with pBANT 1 adds nothing. With pBANT 0, lines whose
            // vat is set are dropped unless bant is 1. Only pNoiTru 1 (sum 1) keeps noitru 1
            // lines. Sum 0 with pBANT 0 appends 1 = 0, which empties the branch.
            if ((pNgoaiTru + pNoiTru) == 2)
            {
                if (pBANT == 1)
                {
                    strSQL += " ";
                }
                else
                {
                    strSQL += " and (coalesce(a.vat,0) = 0 OR COALESCE(a.bant,0)=1) ";
                }
            }
            else if ((pNgoaiTru + pNoiTru) == 1)
            {
                if (pBANT == 1)
                {
                    strSQL += " and ( coalesce(a.noitru,0) = " + pNoiTru.ToString() + " or (coalesce(a.vat,0) = 1 AND COALESCE(a.bant,0)=0) ) ";
                }
                else
                {
                    strSQL += " and coalesce(a.noitru,0) = " + pNoiTru.ToString() + " and (coalesce(a.vat,0) = 0 OR COALESCE(a.bant,0)=1) ";
                }
            }
            else
            {
                if (pBANT == 1)
                {
                    strSQL += " and coalesce(a.noitru,0) = 0 and (coalesce(a.vat,0) = 1 AND COALESCE(a.bant,0)=0) ";
                }
                else
                {
                    strSQL += " and 1 = 0 ";
                }
            }
            // Only pToaKB and pToaMoTinhPhi shape this branch. Both true adds no kyhieu filter,
            // both false empties the branch, and pToaMoKoTinhPhi plays no part here.
            if (pToaKB == true && pToaMoTinhPhi == false)
            {
                strSQL += " and coalesce(a.kyhieu,'') not in ('TVT','TMO') ";
            }
            if (pToaKB == false & pToaMoTinhPhi == true)
            {
                strSQL += " and coalesce(a.kyhieu,'') in ('TVT','TMO') ";
            }
            if (pToaKB == false & pToaMoTinhPhi == false)
            {
                strSQL += " and 1 = 0 ";
            }
            if (pMadv != "")
            {
                strSQL += " and a.madv = '" + pMadv + "'";
            }
            // With pTatCa true no date range is applied in this branch, leaving only the month and
            // year filters.
            if (pTatCa == false)
            {
                if (bTheoGio)
                {
                    strSQL += "    and a.giolap::timestamp >= " + pTuNgay.toPgCompareTimeStamp();
                    strSQL += "    and a.giolap::timestamp <= " + pDenNgay.toPgCompareTimeStamp();
                }
                else
                {
                    strSQL += "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) >= " + iTuNgay.ToString();
                    strSQL += "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) <= " + iDenNgay.ToString();
                }
            }
            // The branch ends with OR because the xbb branch is always appended after it, so the
            // condition never ends on a dangling OR.
            strSQL += " ) OR ";

            // This second retail branch is included unless the running application's product name
            // equals the fixed value. It needs a non-empty mabn and applies no user or
            // print-status filter, so a line the first branch rejects for its user or dain can
            // still pass here.
            if (Application.ProductName != "MIRORIA.Hospital Printer")
	        {
                strSQL += "        (a.loaixn  in ('xbl') ";
                strSQL += "    and  a.xoa     = 0 ";
                strSQL += "    and  a.thangkt = '" + this.strThang + "'";
                strSQL += "    and  a.namkt   = '" + this.strNam + "'";
                strSQL += "    and  a.khole   = '" + this.strMaKhoCP + "'";
                // toatutruc is compared without coalesce here, so a line with a null toatutruc
                // fails this branch, unlike the first branch.
                strSQL += "    and  a.toatutruc = 0 and coalesce(a.mabn,'') != ''";
                if ((pNgoaiTru + pNoiTru) == 2)
                {
                    if (pBANT == 1)
                    {
                        strSQL += " ";
                    }
                    else
                    {
                        strSQL += " and (coalesce(a.vat,0) = 0 OR COALESCE(a.bant,0)=1) ";
                    }
                }
                else if ((pNgoaiTru + pNoiTru) == 1)
                {
                    if (pBANT == 1)
                    {
                        // The parentheses are placed differently from the matching line in the first
                        // branch, but AND binds before OR, so both read A or (B and C).
                        strSQL += " and ( coalesce(a.noitru,0) = " + pNoiTru.ToString() + " or (coalesce(a.vat,0) = 1 ) AND COALESCE(a.bant,0)=0) ";
                    }
                    else
                    {
                        strSQL += " and coalesce(a.noitru,0) = " + pNoiTru.ToString() + " and (coalesce(a.vat,0) = 0 OR COALESCE(a.bant,0)=1) ";
                    }
                }
                else
                {
                    if (pBANT == 1)
                    {
                        strSQL += " and coalesce(a.noitru,0) = 0 and coalesce(a.vat,0) = 1 AND COALESCE(a.bant,0)=0 ";
                    }
                    else
                    {
                        strSQL += " and 1 = 0 ";
                    }
                }

                if (pToaKB == true && pToaMoTinhPhi == false)
                {
                    strSQL += " and coalesce(a.kyhieu,'') not in ('TVT','TMO') ";
                }
                if (pToaKB == false & pToaMoTinhPhi == true)
                {
                    strSQL += " and coalesce(a.kyhieu,'') in ('TVT','TMO') ";
                }
                if (pToaKB == false & pToaMoTinhPhi == false)
                {
                    strSQL += " and 1 = 0 ";
                }
                if (pMadv != "")
                {
                    strSQL += " and a.madv = '" + pMadv + "'";
                }
                if (pTatCa == false)
                {
                    if (bTheoGio)
                    {
                        strSQL += "    and a.giolap::timestamp >= " + pTuNgay.toPgCompareTimeStamp();
                        strSQL += "    and a.giolap::timestamp <= " + pDenNgay.toPgCompareTimeStamp();
                    }
                    else
                    {
                        strSQL += "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) >= " + iTuNgay.ToString();
                        strSQL += "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) <= " + iDenNgay.ToString();
                    }
                }
                strSQL += " ) OR ";
	        }

            // Clinic (xbb) branch. A null xoa counts as not deleted here.
            strSQL += "    (a.loaixn  in ('xbb') "+
                      "    and  coalesce(a.xoa,0)     = 0 "+
                      "    and  a.thangkt = '" + this.strThang +"'" +
                      "    and  a.namkt   = '" + this.strNam +"'" +
                      "    and  a.khole   = '" + this.strMaKhoCP +"'";
            strSQL += "    and  coalesce(a.toatutruc,0) = 0 ";
            if (pUserIn != "")
            {
                strSQL += "  and a.userin = '" + pUserIn +"'";
            }
            if (pMadv != "")
            {
                strSQL += " and a.madv = '" + pMadv + "'";
            }
            // pDaIn 9 leaves print status open, 2 accepts dain 2 or 3, and any other value must
            // match exactly. For example, 0 keeps lines whose dain is null or 0.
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
            // With pToaKB set, the two fee flags choose among the groups built from kyhieu,
            // loaitoa, noitru and thanhtoan. When both flags are true no condition is added, so
            // lines of every kyhieu pass.
            if (pToaKB == true)
            {

                if (pToaMoTinhPhi == false && pToaMoKoTinhPhi == false)
                {
                    strSQL += " and coalesce(a.kyhieu,'') not in ('TVT','TMO') "+
                              " and coalesce(a.thanhtoan,'') = '' ";
                }
                if (pToaMoTinhPhi == true && pToaMoKoTinhPhi == false)
                {
                    // noitru is compared without coalesce in these groups, so a line with a null
                    // noitru matches only the third group of this list.
                    strSQL += " and ("+
                              "       (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT') and a.loaitoa   = 0)"+
                              "    OR (a.noitru = 1 and a.thanhtoan = '1')"+
                              "    OR (coalesce(a.kyhieu,'') in ('') and coalesce(a.thanhtoan,'') = '' )"+
                              "   ) ";
                }
                if (pToaMoTinhPhi == false & pToaMoKoTinhPhi == true)
                {
                    strSQL += " and ("+
                              "       (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT') and a.loaitoa = 1     )"+
                              "    OR (a.noitru = 1 and coalesce(a.kyhieu,'') in ('TMO')  )"+
                              "    OR (coalesce(a.kyhieu,'') in ('') and coalesce(a.thanhtoan,'') = '' )"+
                              "   ) ";
                }
                if (pToaMoTinhPhi == true & pToaMoKoTinhPhi == true)
                {

                }
            }
            else
            {
                if (pToaMoTinhPhi == false && pToaMoKoTinhPhi == false)
                {
                    strSQL += " and 0 = 1 ";
                }
                if (pToaMoTinhPhi == true && pToaMoKoTinhPhi == false)
                {
                    strSQL += " and ("+
                              "       (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT') and a.loaitoa   = 0)"+
                              "    OR (a.noitru = 1 and a.thanhtoan = '1')"+
                              "   ) ";
                }
                if (pToaMoTinhPhi == false & pToaMoKoTinhPhi == true)
                {
                    strSQL += " and ("+
                              "       (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT') and a.loaitoa = 1     )"+
                              "    OR (a.noitru = 1 and coalesce(a.kyhieu,'') in ('TMO')  )"+
                              "   ) ";
                }
                if (pToaMoTinhPhi == true & pToaMoKoTinhPhi == true)
                {
                    strSQL += " and ("+
                              "       (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT')     )"+
                              "    OR (a.noitru = 1 and coalesce(a.kyhieu,'') in ('TMO')  )"+
                              "    OR (a.noitru = 1 and coalesce(a.kyhieu,'') in ('')  and coalesce(a.thanhtoan,'') = '1' )"+
                              "   ) ";
                }
            }
            if (pTatCa == false)
            {
                if (bTheoGio)
                {
                    strSQL += "    and a.giolap::timestamp >= " + pTuNgay.toPgCompareTimeStamp();
                    strSQL += "    and a.giolap::timestamp <= " + pDenNgay.toPgCompareTimeStamp();
                }
                else
                {
                    strSQL += "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) >= " + iTuNgay.ToString() +
                          "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) <= " + iDenNgay.ToString();
                }
            }
            // Same inpatient and pBANT choice as in the retail branch, applied to clinic lines.
            if ((pNgoaiTru + pNoiTru) == 2)
            {
                if (pBANT == 1)
                {
                    strSQL += " ";
                }
                else
                {
                    strSQL += " and (coalesce(a.vat,0) = 0 OR COALESCE(a.bant,0)=1) ";
                }
            }
            else if ((pNgoaiTru + pNoiTru) == 1)
            {
                if (pBANT == 1)
                {
                    strSQL += " and ( coalesce(a.noitru,0) = " + pNoiTru.ToString() + " or (coalesce(a.vat,0) = 1 AND COALESCE(a.bant,0)=0) ) ";
                }
                else
                {
                    strSQL += " and coalesce(a.noitru,0) = " + pNoiTru.ToString() + " and (coalesce(a.vat,0) = 0 OR COALESCE(a.bant,0)=1) ";
                }
            }
            else
            {
                if (pBANT == 1)
                {
                    strSQL += " and coalesce(a.noitru,0) = 0 and coalesce(a.vat,0) = 1 AND COALESCE(a.bant,0)=0 ";
                }
                else
                {
                    strSQL += " and 1 = 0 ";
                }
            }
            // Closes the clinic branch. The opening parenthesis of the first branch was already
            // closed before its OR.
            strSQL += ")";
            // Grouping includes a.giaban and loaixn, so one item sold at two prices, or issued
            // both as xbb and xbl, gives separate rows.
            strSQL += "  group by b.khoql, k.diengiai,a.mahh,b.tenhh,b.dvt,b.kho,c.diengiai, a.giaban,a.loaixn,s.tennhom,b.tienich  ";
            if (bHoaDon)
                strSQL += "     a.sohd, a.mabn, a.makh, a.ngayhd ".addPrefixString(",");
            strSQL += "  order by b.tenhh ";
            var dt = OTH.ClsPostgres.CmdPgSQL.GetDataTable(strSQL);
            // Runs only when the query returned rows. It maps each row to ketoatonghop and
            // regroups in memory by item, price and invoice (sohd, mabn, makh, ngayhd).
            if (bHoaDon && dt.IsNotNull() && dt.IsRowCountGreater0()) {
                var lstResult = dt.ToList<ketoatonghop>();

                // tenkhoql and tienich are not in the key. Rows that differ only in those are
                // merged, and the first row's values are kept.
                lstResult = lstResult.GroupBy(x => new { x.khoql, x.diengiai, x.mahh, x.tenhh, x.dvt, x.kho, x.loaixn, x.tennhom, x.sohd, x.mabn, x.makh, x.ngayhd, x.dongia })
                                     .Select(grp => new ketoatonghop()
                                     {
                                         khoql = grp.Key.khoql,
                                         tenkhoql = grp.First().tenkhoql,
                                         tienich = grp.First().tienich,
                                         diengiai = grp.Key.diengiai,
                                         mahh = grp.Key.mahh,
                                         tenhh = grp.Key.tenhh,
                                         dvt = grp.Key.dvt,
                                         kho = grp.Key.kho,
                                         loaixn = grp.Key.loaixn,
                                         tennhom = grp.Key.tennhom,
                                         sohd = grp.Key.sohd,
                                         mabn = grp.Key.mabn,
                                         makh = grp.Key.makh,
                                         ngayhd = grp.Key.ngayhd,
                                         dongia = grp.Key.dongia,
                                         slbhyt = grp.Sum(x => x.slbhyt),
                                         ttbhyt = grp.Sum(x => x.ttbhyt),
                                         slmienphi = grp.Sum(x => x.slmienphi),
                                         ttmienphi = grp.Sum(x => x.ttmienphi),
                                         slthuphi = grp.Sum(x => x.slthuphi),
                                         ttthuphi = grp.Sum(x => x.ttthuphi),
                                         sltreem = grp.Sum(x => x.sltreem),
                                         tttreem = grp.Sum(x => x.tttreem),
                                         sltongcong = grp.Sum(x => x.sltongcong),
                                         tttongcong = grp.Sum(x => x.tttongcong),
                                         thanhtienhd = lstResult.Where(x => x.sohd.forceEqual(grp.Key.sohd)
                                                                         && x.mabn.forceEqual(grp.Key.mabn)
                                                                         && x.makh.forceEqual(grp.Key.makh)
                                                                         && x.ngayhd.toDecimalDate() == grp.Key.ngayhd.toDecimalDate())
                                                                .Sum(x => x.tttongcong)
                                     }).ToList();

                // Converting back from ketoatonghop means the returned columns follow that type's
                // properties rather than the SQL select list.
                dt = lstResult.ToDataTable<ketoatonghop>();
            }
            return dt;
        }

        /// <summary>
        /// Lists documents from chungtu for the store and period, one row each, with patient or
        /// buyer details, a paid amount and the print count. pMadt takes a comma list of
        /// customer-type codes. The other filters use the same value conventions as
        /// SP_XuatKhamBenh.
        /// </summary>
        public DataTable HD_XuatKhamBenh(bool pTatCa, string pMadt, DateTime pTuNgay, DateTime pDenNgay,
                                         int pNoiTru, int pNgoaiTru, int pBANT, int pDaIn, string pMadv,
                                         bool pToaKB, bool pToaMoTinhPhi, bool pToaMoKoTinhPhi, string pUserIn, bool bTheoGio)
        {
            string strSQL = "";
            pMadv = EscapeSql(pMadv);
            pUserIn = EscapeSql(pUserIn);
            pMadt = QuoteSqlList(pMadt);
            // noitru appears twice: as 'X' or empty text for printing and as a boolean in noitru1.
            // thanhtien_pay copies thanhtien only when pay_payid is non-empty, otherwise 0.
            strSQL += " select a.sohd, a.ngayhd, a.mabn, a.makh, ";
            strSQL += "        b.holot || ' ' || b.ten as noidung,";
            strSQL += "        case when COALESCE(a.noitru,0) = 0 then '' ";
            strSQL += "             when COALESCE(a.noitru,0) = 1 then 'X'  ";
            strSQL += "        end as noitru, ";
            strSQL += "        case when COALESCE(a.noitru,0) = 0 then false ";
            strSQL += "             when COALESCE(a.noitru,0) = 1 then true  ";
            strSQL += "        end as noitru1, a.thanhtien, CASE WHEN COALESCE(a.pay_payid,'')<>'' THEN a.thanhtien ELSE 0 END AS thanhtien_pay, ";
            // dvttuoi 1 shows no unit, while 2 and 3 show the Tháng and Ngày labels. Any other
            // value gives null, and then tuoibn is null too, because || with null yields null. For
            // example tuoi 5 with dvttuoi 2 gives '5 Tháng'.
            strSQL += "        c.tuoi , case when c.dvttuoi = 1 then '' ";
            strSQL += "                      when c.dvttuoi = 2 then 'Tháng' ";
            strSQL += "                      when c.dvttuoi = 3 then 'Ngày' ";
            strSQL += "                 end as dvttuoi, b.diachi, ";

            strSQL += "       c.tuoi || ' ' || case when c.dvttuoi = 1 then '' ";
            strSQL += "                             when c.dvttuoi = 2 then 'Tháng' ";
            strSQL += "                             when c.dvttuoi = 3 then 'Ngày' ";
            strSQL += "                        end as tuoibn, ";

            strSQL += "       case when a.loaixn in ('xbb') then 'Xuất khám bệnh' ";
            strSQL += "            when a.loaixn in ('xbl') and coalesce(a.mabn,'') != '' then 'Xuất toa dược' ";
            strSQL += "       end as loaixn, ";
            // kho '06' or '0601' marks a document as 'Toa Đông Y'; every other kho, null included,
            // falls to 'Toa Tây Y'.
            strSQL += "       case when a.kho = '06' or a.kho = '0601' then 'Toa Đông Y' ";
            strSQL += "            else 'Toa Tây Y' end as toa, ";
            strSQL += "       a.userin, COALESCE(a.vat,0) as vat, COALESCE(a.solanin,0) AS solanin ";
            // This subquery applies the date range whatever pTatCa is. So in the first part of the
            // UNION, pTatCa true removes only the repeated range in the outer branch, not the
            // range itself.
            strSQL += "  from   (   ";
            strSQL += "          select * ";
            strSQL += "          from current.chungtu ";
            strSQL += "          where 1=1 "+
                      "            and xoa  = 0 "+
                      "            and  thangkt = '" + this.strThang +"'" +
                      "            and  namkt   = '" + this.strNam +"'" +
                      "            and  khole   = '" + this.strMaKhoCP +"'";
            if (bTheoGio)
            {
                strSQL += "       and giolap::timestamp >= " + pTuNgay.toPgCompareTimeStamp();
                strSQL += "       and giolap::timestamp <= " + pDenNgay.toPgCompareTimeStamp();
            }
            else
            {
                // Builds the yyyyMMdd number by padding: month 3 and day 5 become 03 and 05 after
                // the year digits, so the eight-digit values order like the dates they stand for.
                Int32 iTuNgay = Convert.ToInt32(pTuNgay.Year.ToString() + pTuNgay.Month.ToString().PadLeft(2,'0') + pTuNgay.Day.ToString().PadLeft(2,'0'));
                Int32 iDenNgay = Convert.ToInt32(pDenNgay.Year.ToString() + pDenNgay.Month.ToString().PadLeft(2, '0') + pDenNgay.Day.ToString().PadLeft(2, '0'));
                strSQL += "       and cast(to_char(ngayhd,'yyyyMMdd') as numeric) >= " + iTuNgay.ToString();
                strSQL += "       and cast(to_char(ngayhd,'yyyyMMdd') as numeric) <= " + iDenNgay.ToString();
            }
            strSQL += "      ) as a ";
            strSQL += "  left join current.dmbenhnhan b on a.mabn = b.mabn ";
            // A registration matches when the document's makh equals either its makb or its maba
            // code. That registration supplies the age and age-unit columns.
            strSQL += "  left join current.psdangky   c on a.mabn = c.mabn and (a.makh=c.makb OR a.makh=c.maba) ";
            strSQL += "  where ";

            // Retail branch without a typed buyer name (tenkhbl empty), included unless the
            // product name equals the fixed value. Unlike the clinic branch it ignores pBANT,
            // pDaIn and pUserIn, so with sum 2 it always drops vat lines that lack bant 1.
            if (Application.ProductName != "MIRORIA.Hospital Printer")
            {
                strSQL += "        (a.loaixn  in ('xbl') ";
                strSQL += "    and  a.xoa     = 0 ";
                strSQL += "    and  a.thangkt = '" + this.strThang + "'";
                strSQL += "    and  a.namkt   = '" + this.strNam + "'";
                strSQL += "    and  a.khole   = '" + this.strMaKhoCP + "'";
                strSQL += "    and  a.toatutruc = 0 and coalesce(a.tenkhbl,'')  = '' ";
                if ((pNgoaiTru + pNoiTru) == 2)
                {
                    strSQL += " and (coalesce(a.vat,0) = 0 OR COALESCE(a.bant,0)=1) ";
                }
                else if ((pNgoaiTru + pNoiTru) == 1)
                {
                    strSQL += " and coalesce(a.noitru,0) = " + pNoiTru.ToString() + " and (coalesce(a.vat,0) = 0 OR COALESCE(a.bant,0)=1) ";
                }
                else
                {
                    strSQL += " and 1 = 0 ";
                }
                if (pMadt != "")
                {
                    strSQL += " and a.madt IN (" + pMadt + ")";
                }
                if (pToaKB == true && pToaMoTinhPhi == false)
                {
                    strSQL += " and coalesce(a.kyhieu,'') not in ('TVT','TMO') ";
                }
                if (pToaKB == false & pToaMoTinhPhi == true)
                {
                    strSQL += " and coalesce(a.kyhieu,'') in ('TVT','TMO') ";
                }
                if (pToaKB == false & pToaMoTinhPhi == false)
                {
                    strSQL += " and 1 = 0 ";
                }
                if (pMadv != "")
                {
                    strSQL += " and a.madv = '" + pMadv + "'";
                }
                if (pTatCa == false)
                {
                    if (bTheoGio)
                    {
                        strSQL += "    and a.giolap::timestamp >= " + pTuNgay.toPgCompareTimeStamp();
                        strSQL += "    and a.giolap::timestamp <= " + pDenNgay.toPgCompareTimeStamp();
                    }
                    else
                    {
                        Int32 iTuNgay = Convert.ToInt32(pTuNgay.Year.ToString() + pTuNgay.Month.ToString().PadLeft(2, '0') + pTuNgay.Day.ToString().PadLeft(2, '0'));
                        Int32 iDenNgay = Convert.ToInt32(pDenNgay.Year.ToString() + pDenNgay.Month.ToString().PadLeft(2, '0') + pDenNgay.Day.ToString().PadLeft(2, '0'));
                        strSQL += "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) >= " + iTuNgay.ToString();
                        strSQL += "    and cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) <= " + iDenNgay.ToString();
                    }
                }
                strSQL += ") ";
                strSQL += " OR ";
            }

            // Clinic branch. toatutruc <> 1 lets null and any value other than 1 through, where
            // the retail branches require 0.
            strSQL += "       ( a.loaixn  in ('xbb') "+
                      "    and  a.xoa     = 0 "+
                      "    and  a.thangkt = '" + this.strThang +"'" +
                      "    and  a.namkt   = '" + this.strNam +"'" +
                      "    and  a.khole   = '" + this.strMaKhoCP +"'";
            strSQL += "    and  COALESCE(a.toatutruc,0) <> 1 ";

            if ((pNgoaiTru + pNoiTru) == 2)
            {
                if (pBANT == 1)
                {
                    strSQL += " ";
                }
                else
                {
                    strSQL += " and (coalesce(a.vat,0) = 0 OR COALESCE(a.bant,0)=1) ";
                }
            }
            else if ((pNgoaiTru + pNoiTru) == 1)
            {
                if (pBANT == 1)
                {
                    strSQL += " and ( coalesce(a.noitru,0) = " + pNoiTru.ToString() + " or (coalesce(a.vat,0) = 1 AND COALESCE(a.bant,0)=0) ) ";
                }
                else
                {
                    strSQL += " and coalesce(a.noitru,0) = " + pNoiTru.ToString() + " and (coalesce(a.vat,0) = 0 OR COALESCE(a.bant,0)=1) ";
                }
            }
            else
            {
                if (pBANT == 1)
                {
                    strSQL += " and coalesce(a.noitru,0) = 0 and (coalesce(a.vat,0) = 1 AND COALESCE(a.bant,0)=0) ";
                }
                else
                {
                    strSQL += " and 1 = 0 ";
                }
            }

            // pDaIn 9 leaves print status open, 2 accepts dain 2 or 3, and any other value must
            // match dain exactly, with null read as 0.
            if (pDaIn != 9)
            {
                if (pDaIn != 2)
                {
                    strSQL += "  and  coalesce(a.dain,0)   = " + pDaIn.ToString();
                }
                else
                {
                    strSQL += "  and  coalesce(a.dain,0) IN (2,3) ";
                }
            }
            if (pUserIn != "")
            {
                strSQL += "  and a.userin = '" + pUserIn +"'";
            }
            if (pMadv != "")
            {
                strSQL += " and a.madv = '" + pMadv + "'";
            }
            if (pMadt != "")
            {
                strSQL += " and a.madt IN (" + pMadt + ")";
            }
            if (pToaKB == true)
            {

                // With pToaKB alone, the first two conditions together keep the unpaid lines of
                // neither special kind (TVT, TMO), as the summary does; the third adds the paid
                // ones that are printed.
                if (pToaMoTinhPhi == false && pToaMoKoTinhPhi == false)
                {
                    strSQL += " and ( "+
                              "       (coalesce(a.kyhieu,'') not in ('TMO') and coalesce(a.thanhtoan,'') = '' ) "+
                              "    AND "+
                              "       (coalesce(a.kyhieu,'') not in ('TVT')  ) "+
                              "    OR "+
                              "       (coalesce(a.kyhieu,'') not in ('TVT','TMO') and coalesce(a.thanhtoan,'') != '' and a.dain IN (2,3))"+
                              "      ) ";
                }
                if (pToaMoTinhPhi == true && pToaMoKoTinhPhi == false)
                {
                    strSQL += " and ("+
                              "       (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT') and a.loaitoa   = 0)"+
                              "    OR (a.noitru = 1 and a.thanhtoan = '1')"+
                              "    OR (coalesce(a.kyhieu,'') in ('') and coalesce(a.thanhtoan,'') = '' )"+
                              "   ) ";
                }
                if (pToaMoTinhPhi == false & pToaMoKoTinhPhi == true)
                {
                    strSQL += " and ("+
                              "       (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT') and a.loaitoa = 1     )"+
                              "    OR (a.noitru = 1 and coalesce(a.kyhieu,'') in ('TMO')  )"+
                              "    OR (coalesce(a.kyhieu,'') in ('') and coalesce(a.thanhtoan,'') = '' )"+
                              "   ) ";
                }
                // Both fee flags together with pToaKB add no kyhieu condition, so every clinic
                // document that passed the other filters stays.
                if (pToaMoTinhPhi == true & pToaMoKoTinhPhi == true)
                {

                }
            }
            else
            {
                // Without pToaKB, both fee flags false empties the clinic branch through 0 = 1.
                if (pToaMoTinhPhi == false && pToaMoKoTinhPhi == false)
                {
                    strSQL += " and 0 = 1 ";
                }
                if (pToaMoTinhPhi == true && pToaMoKoTinhPhi == false)
                {
                    strSQL += " and ("+
                              "       (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT') and a.loaitoa   = 0)"+
                              "    OR (a.noitru = 1 and a.thanhtoan = '1')"+
                              "   ) ";
                }
                if (pToaMoTinhPhi == false & pToaMoKoTinhPhi == true)
                {
                    strSQL += " and ("+
                              "       (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT') and a.loaitoa = 1     )"+
                              "    OR (a.noitru = 1 and coalesce(a.kyhieu,'') in ('TMO')  )"+
                              "   ) ";
                }
                if (pToaMoTinhPhi == true & pToaMoKoTinhPhi == true)
                {
                    strSQL += " and ("+
                              "       (a.noitru = 0 and coalesce(a.kyhieu,'') in ('TVT')     )"+
                              "    OR (a.noitru = 1 and coalesce(a.kyhieu,'') in ('TMO')  )"+
                              "    OR (a.noitru = 1 and coalesce(a.kyhieu,'') in ('')  and coalesce(a.thanhtoan,'') = '1' )"+
                              "   ) ";
                }
            }

            if (pTatCa == false)
            {
                if (bTheoGio)
                {
                    strSQL += "    and a.giolap::timestamp >= " + pTuNgay.toPgCompareTimeStamp();
                    strSQL += "    and a.giolap::timestamp <= " + pDenNgay.toPgCompareTimeStamp();
                }
                else
                {
                    Int32 iTuNgay = Convert.ToInt32(pTuNgay.Year.ToString() + pTuNgay.Month.ToString().PadLeft(2, '0') + pTuNgay.Day.ToString().PadLeft(2, '0'));
                    Int32 iDenNgay = Convert.ToInt32(pDenNgay.Year.ToString() + pDenNgay.Month.ToString().PadLeft(2, '0') + pDenNgay.Day.ToString().PadLeft(2, '0'));
                    strSQL += "   and  cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) >= " + iTuNgay.ToString() +
                              "   and  cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) <= " + iDenNgay.ToString();
                }
            }

            // Closes the clinic branch, and with it the first SELECT of the UNION.
            strSQL += ")";

            // Second part: retail documents with a typed buyer name, taking name, age and address
            // from the document's own tenkhbl, tuoibl and diachibl. Both selects list 18 columns
            // in the same order, and UNION ALL pairs them by position, so the output takes its
            // column names from the first part. No row can appear twice, because the first part's
            // retail branch requires an empty tenkhbl.
            strSQL += " UNION ALL "+
                      "  select a.sohd,ngayhd,a.mabn,a.makh, "+
                      "        a.tenkhbl as noidung,"+
                      "        case when current.isnull(a.noitru,0) = 0 then ''"+
                      "             when current.isnull(a.noitru,0) = 1 then 'X'"+
                      "         end as noitru, "+
                      "        case when current.isnull(a.noitru,0) = 0 then false"+
                      "             when current.isnull(a.noitru,0) = 1 then true"+
                      "         end as noitru1, a.thanhtien, CASE WHEN COALESCE(a.pay_payid,'')<>'' THEN a.thanhtien ELSE 0 END AS thanhtien_pay, "+
                      "        a.tuoibl , case when a.dvttuoibl = 1 then ''"+
                      "                        when a.dvttuoibl = 2 then 'Tháng'"+
                      "                        when a.dvttuoibl = 3 then 'Ngày'"+
                      "                 end as dvttuoi, a.diachibl,"+
                      "       a.tuoibl || ' ' || case when a.dvttuoibl = 1 then ''"+
                      "                               when a.dvttuoibl = 2 then 'Tháng'"+
                      "                               when a.dvttuoibl = 3 then 'Ngày'"+
                      "                        end as tuoibn,"+
                      "       case when a.loaixn in ('xbl') then 'Xuất bán lẻ'"+
                      "       end as loaixn,"+
                      "       case when a.kho = '06' or a.kho = '0601' then 'Toa Đông Y' "+
                      "            else 'Toa Tây Y' end as toa,"+
                      "       a.userin,coalesce(a.vat,0) as vat, COALESCE(a.solanin,0) AS solanin "+
                      "  from    current.chungtu a "+
                      "  where (a.loaixn  in ('xbl') "+
                      "    and  a.xoa     = 0 "+
                      "    and  a.thangkt = '" + this.strThang +"'" +
                      "    and  a.namkt   = '" + this.strNam +"'" +
                      "    and  a.khole   = '" + this.strMaKhoCP +"'";
            strSQL += "    and  coalesce(a.toatutruc,0) <> 1 " +
                      "    and  coalesce(a.tenkhbl,'')  <> '' ";
            // This part has no prefiltered subquery, so pTatCa true leaves only the month and year
            // limits.
            if (pTatCa == false)
            {
                if (bTheoGio)
                {
                    strSQL += "    and a.giolap::timestamp >= " + pTuNgay.toPgCompareTimeStamp();
                    strSQL += "    and a.giolap::timestamp <= " + pDenNgay.toPgCompareTimeStamp();
                }
                else
                {
                    Int32 iTuNgay = Convert.ToInt32(pTuNgay.Year.ToString() + pTuNgay.Month.ToString().PadLeft(2, '0') + pTuNgay.Day.ToString().PadLeft(2, '0'));
                    Int32 iDenNgay = Convert.ToInt32(pDenNgay.Year.ToString() + pDenNgay.Month.ToString().PadLeft(2, '0') + pDenNgay.Day.ToString().PadLeft(2, '0'));
                    strSQL += "   and  cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) >= " + iTuNgay.ToString() +
                              "   and  cast(to_char(a.ngayhd,'yyyyMMdd') as numeric) <= " + iDenNgay.ToString();
                }
            }
            // As in SP_XuatKhamBenh, pDaIn 0 or 2 keeps a buyer-named retail document only when
            // its dain is 9.
            if (pDaIn == 0 || pDaIn == 2)
            {
                strSQL += "  and  coalesce(a.dain,0)   = 9 ";
            }
            // pBANT is not considered here. A sum of 2 always drops vat documents that lack bant
            // 1, and a sum of 0 empties this part.
            if ((pNgoaiTru + pNoiTru) == 2)
            {
                strSQL += " and (coalesce(a.vat,0) = 0 OR COALESCE(a.bant,0)=1) ";
            }
            else if ((pNgoaiTru + pNoiTru) == 1)
            {
                strSQL += " and coalesce(a.noitru,0) = " + pNoiTru.ToString() + " and (coalesce(a.vat,0) = 0 OR COALESCE(a.bant,0)=1) ";
            }
            else
            {
                strSQL += " and 1 = 0 ";
            }
            // Only pToaKB and pToaMoTinhPhi shape this part. Both false empties it, and both true
            // adds no kyhieu filter.
            if (pToaKB == true && pToaMoTinhPhi == false)
            {
                strSQL += " and coalesce(a.kyhieu,'') not in ('TVT','TMO') ";
            }
            if (pToaKB == false & pToaMoTinhPhi == true)
            {
                strSQL += " and coalesce(a.kyhieu,'') in ('TVT','TMO') ";
            }
            if (pToaKB == false & pToaMoTinhPhi == false)
            {
                strSQL += " and 1 = 0 ";
            }
            if (pUserIn != "")
            {
                strSQL += "  and a.userin = '" + pUserIn +"'";
            }
            if (pMadv != "")
            {
                strSQL += " and a.madv = '" + pMadv + "'";
            }
            if (pMadt != "")
            {
                strSQL += "  and a.madt IN (" + pMadt + ")";
            }
            // Closes the parenthesis opened after WHERE in the second part.
            strSQL += ") ";

            // Neither part has an ORDER BY, so the order of the returned rows is up to the
            // database.
            return OTH.ClsPostgres.CmdPgSQL.GetDataTable(strSQL);
        }

        #endregion
    }
}
