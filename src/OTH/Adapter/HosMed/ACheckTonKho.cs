using OTH.ClsPostgres;
using OTH.Entity.Common;
using OTH.Entity.HosPrinter;

namespace OTH.Adapter.HosMed
{
    /// <summary>
    /// Recomputes the stock (current.pstonkho) of one store and accounting month from the saved lines;
    /// the login's machine names the temporary reservations that the recomputation makes void.
    /// </summary>
    public class ACheckTonKho
    {
        private readonly ELogin login;
        private readonly string khoCP;
        private readonly string nam;
        private readonly string thang;
        private readonly V_QuanlyKhoTheoLoHangHoa quanLyLo;

        public ACheckTonKho(ELogin login, string khoCP, string nam, string thang, V_QuanlyKhoTheoLoHangHoa quanLyLo)
        {
            this.login = login;
            this.khoCP = khoCP;
            this.nam = nam;
            this.thang = thang;
            this.quanLyLo = quanLyLo;
        }

        /// <summary>
        /// SQL that sets, for every stock row of the listed items in this store and month,
        /// xuat = the quantity the live documents have issued from it and
        /// toncuoi = tondau + nhap - xuat. Issued means what ClsCommon.GetSQLTonKho counts: lines
        /// of pshdxn of the store and month, not deleted, toatutruc &lt;&gt; 1, of types xbl, xkp,
        /// nkl, xhb, xkh, xtx, xtt, xth, plus xql with tamin 0 and xbb with dain 1, matched to the
        /// row on item, giavat, giaban = giaxuat, expiry date and, when lots are tracked (Co), lot.
        /// dsMahh is a list of quoted codes ('A','B', as DataTable.toSQLJoin gives); extra, when
        /// given, is one more condition on the stock rows (k.*). An empty list gives "".
        /// The temporary rows (tkdatatemp) of this machine for the items go too: the stock no longer
        /// counts them, so rolling them back later would give their quantity back a second time.
        /// </summary>
        public string createSQLRefeshTonKho(string dsMahh, string extra = "")
        {
            if (string.IsNullOrWhiteSpace(dsMahh))
                return "";
            string lot = quanLyLo == V_QuanlyKhoTheoLoHangHoa.Co
                ? "       AND trim(coalesce(p.solo,'')) = trim(coalesce(k.solo,'')) "
                : "";
            string sql = "";
            sql += " UPDATE current.pstonkho AS t ";
            sql += "    SET xuat    = x.thucxuat, ";
            sql += "        toncuoi = coalesce(t.tondau,0) + coalesce(t.nhap,0) - x.thucxuat ";
            sql += "   FROM ( ";
            sql += "     SELECT k.oid, coalesce(sum(p.soluong),0) AS thucxuat ";
            sql += "     FROM current.pstonkho k ";
            sql += "     LEFT JOIN current.pshdxn p ";
            sql += "        ON p.thangkt = k.thangkt AND p.namkt = k.namkt AND p.khole = k.khocp ";
            sql += "       AND p.mahh = k.mahh AND p.giavat = k.giavat AND p.giaban = k.giaxuat ";
            sql += "       AND trim(coalesce(p.handung,'')) = trim(coalesce(k.handung,'')) ";
            sql += lot;
            sql += "       AND p.xoa = 0 AND p.toatutruc <> 1 ";
            sql += "       AND (p.loaixn IN ('xbl','xkp','nkl','xhb','xkh','xtx','xtt','xth') ";
            sql += "            OR (p.loaixn = 'xql' AND coalesce(p.tamin,0) = 0) ";
            sql += "            OR (p.loaixn = 'xbb' AND coalesce(p.dain,0) = 1)) ";
            sql += "     WHERE k.thangkt = " + CmdSQL.Literal(thang);
            sql += "       AND k.namkt   = " + CmdSQL.Literal(nam);
            sql += "       AND k.khocp   = " + CmdSQL.Literal(khoCP);
            sql += "       AND k.mahh IN (" + dsMahh + ") ";
            if (!string.IsNullOrWhiteSpace(extra))
                sql += "       AND (" + extra + ") ";
            sql += "     GROUP BY k.oid ";
            sql += "   ) x ";
            sql += "  WHERE t.oid = x.oid;";
            if (login != null)
                sql += " DELETE FROM current.tkdatatemp WHERE khocp = " + CmdSQL.Literal(khoCP)
                    + " AND upper(tenmay) = upper(" + CmdSQL.Literal(login.tenmay) + ") AND mahh IN (" + dsMahh + ");";
            return sql;
        }
    }
}
