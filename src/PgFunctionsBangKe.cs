/*
 * Wraps one Npgsql connection, bsConn, with helpers for a pharmacy stock workflow: catalog and
 * parameter lookups, stock-balance queries on current.pstonkho, and a per-machine staging table,
 * current.tkdatatemp. Some methods return SQL text ending in ";" instead of running it, so several
 * statements can be joined and sent in one call. The other methods run their command at once on
 * bsConn, and overloads that take an NpgsqlTransaction attach it so the work joins the caller's
 * transaction. Methods that use ExecuteReader, ExecuteScalar or ExecuteNonQuery need bsConn
 * already open, while DataAdapter.Fill opens and closes a closed connection by itself. Every
 * method keeps the first row, the first column or a row count as its result, and no state is
 * shared except the fields below.
 */
using HospitalToaThuoc;
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using Npgsql;
using System.IO;
using OTH.Common;

namespace HosPrinter.BangKe
{
    /// <summary>
    /// All data access goes through the single protected connection, so one instance serves one
    /// connection and its transactions.
    /// </summary>
    public class PgFunctionsBangKe
    {
        #region Khai bao bien
        /// <summary>
        /// The connection every command in this class is built on; transactions passed to the
        /// overloads below must belong to it.
        /// </summary>
        protected NpgsqlConnection bsConn;
        /// <summary>
        /// Column names read by PgUpdate(string, string, object[]); arrType and that method's
        /// values array are matched to it by index.
        /// </summary>
        protected string[] arrField;
        protected string TableName;
        /// <summary>
        /// Parameter types for arrField, index for index; PgUpdate(string, string, object[])
        /// indexes it directly, so it must hold at least as many entries as arrField before that
        /// call.
        /// </summary>
        protected NpgsqlTypes.NpgsqlDbType[] arrType = null;
        /// <summary>
        /// Prefix joined to table names by some methods; methods that write a literal current.
        /// prefix are not affected when this field changes.
        /// </summary>
        public string strSchema = "current.";
        #endregion

        #region Cac ham ho tro

        /// <summary>
        /// Serializes the image in its own RawFormat into a memory buffer and returns the bytes; a
        /// null image gives null.
        /// </summary>
        public byte[] ConvertImageToByte(Image img)
        {
            byte[] byt = null;
            if (img != null)
            {
                MemoryStream stream = new MemoryStream();
                img.Save(stream, img.RawFormat);

                byt = stream.ToArray();
                stream.Close();
            }
            return byt;
        }

        /// <summary>
        /// Same as ConvertImageToByte but always writes BMP, whatever format the image came from,
        /// so the bytes can differ from the source file's bytes.
        /// </summary>
        public byte[] ConvertBitmapToByte(Image img)
        {
            byte[] byt = null;
            if (img != null)
            {
                MemoryStream stream = new MemoryStream();
                img.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);

                byt = stream.ToArray();
                stream.Close();
            }
            return byt;
        }

        /// <summary>
        /// The employee code is upper-cased and compared against upper(manv), so "nv01" and "NV01"
        /// find the same row; the result is the first column of the first row, null when no
        /// employee matches and DBNull when the row has no signature.
        /// </summary>
        public object GetChuKy(string pManv)
        {
            string sql = "select chuky from current.dmnhanvien "
                         + " where upper(manv) = :manv";
            return GetOneValue(sql, "manv", NpgsqlTypes.NpgsqlDbType.Varchar, pManv.ToUpper());
        }
        /// <summary>
        /// Runs any select text and returns the first column of its first row, or null when it
        /// returns no row.
        /// </summary>
        public object GetTen(string pSQL)
        {
            return GetOneValue(pSQL);
        }

        /// <summary>
        /// Builds a quoted SQL text literal by doubling each single quote, so O'Neil becomes
        /// 'O''Neil'; a null value is treated like an empty text.
        /// </summary>
        private static string QuoteText(string pValue)
        {
            return "'" + (pValue ?? "").Replace("'", "''") + "'";
        }
        /// <summary>
        /// Lower-cases the text first so ToTitleCase also recapitalizes words that were all upper
        /// case, for example "HELLO WORLD" becomes "Hello World", using the current thread's
        /// culture.
        /// </summary>
        public string ToProper(string mText)
        {
            string returnStr = "";
            try
            {
                returnStr = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(mText.ToLower());
            }
            catch
            {
                // A null input makes ToLower throw; the catch returns the input unchanged, so null
                // comes back as null.
                returnStr = mText;
            }
            return returnStr;

        }
        /// <summary>
        /// Runs the select text as given and returns every row in a DataTable.
        /// </summary>
        public virtual DataTable GetTable(string pSelectString)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(pSelectString, this.bsConn);
            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        public Hashtable GetOneRowVAR(string selectStatement, string field, DateTime value)
        {
            // The condition is appended with " and", so the incoming statement must already
            // contain a WHERE clause; the value is bound as a Date parameter named after the
            // field.
            selectStatement += " and  " + field + "=:" + field;

            Hashtable ht = new Hashtable();
            NpgsqlCommand cmd = new NpgsqlCommand(selectStatement, bsConn);
            cmd.Parameters.Add(new NpgsqlParameter(field, NpgsqlTypes.NpgsqlDbType.Date)).Value = value;
            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            DataTable dt = new DataTable();
            da.Fill(dt);
            // The loop runs only when at least one row came back, so an empty result yields an
            // empty Hashtable; otherwise each column name maps to its value in the first row.
            for (int i = 0; i < dt.Columns.Count && dt.Rows.Count > 0; i++)
            {
                if (dt.Rows.Count > 0)
                    ht.Add(dt.Columns[i].ColumnName, dt.Rows[0][i]);
                else
                    ht.Add(dt.Columns[i].ColumnName, "");
            }
            return ht;
        }

        /// <summary>
        /// Update So luong ton kho (+)
        /// </summary>
        /// <param name="pMahh">Ma hang hoa</param>
        /// <param name="pGiaVat">Gia von</param>
        /// <param name="pGiaXuat">Gia ban</param>
        /// <param name="pHandung">Han dung</param>
        /// <param name="pSolo">So lo</param>
        /// <param name="pSoLuong">So luong can cong (-)</param>
        /// <param name="pMakhoCP">KhoCP</param>
        /// <param name="pThang">Thang ket toan</param>
        /// <param name="pNam">Nam ket toan</param>
        public string CNTonKho(
            string pMahh,
            object pGiaVat,
            object pGiaXuat,
            string pHandung,
            double pSoLuong,
            string pThang,
            string pNam,
            string pMakhoCP,
            string pSolo,
            OTH.Entity.HosPrinter.V_QuanlyKhoTheoLoHangHoa v_QuanlyKhoTheoLoHangHoa)
        {
            // Builds, without running, an UPDATE that adds pSoLuong to xuat and subtracts it from
            // toncuoi, with null columns counted as 0; for example xuat null, toncuoi 10 and
            // pSoLuong 3 become xuat 3 and toncuoi 7.
            string strSQL = "";

            strSQL += " ";
            strSQL += " update current.pstonkho set ";
            // The {0} placeholders are filled by toVFormat from the object arrays, while text
            // values further down are inlined through QuoteText.
            strSQL += "   xuat        =  case when xuat    is null then 0 else xuat    end + {0},".toVFormat(new object[] { pSoLuong });
            strSQL += "   toncuoi     =  case when toncuoi is null then 0 else toncuoi end - {0} ".toVFormat(new object[] { pSoLuong });
            strSQL += " where mahh    = " + QuoteText(pMahh);
            strSQL += "   and giavat  =  {0}  ".toVFormat(new object[] { pGiaVat });
            strSQL += "   and giaxuat =  {0} ".toVFormat(new object[] { pGiaXuat });
            // The expiry date is matched through current.isnull on the column, so the pHandung
            // text is compared against that function's result, not against the raw column.
            strSQL += "   and current.isnull(handung,'') = " + QuoteText(pHandung);
            strSQL += "   and thangkt = " + QuoteText(pThang);
            strSQL += "   and namkt   = " + QuoteText(pNam);
            strSQL += "   and khocp   = " + QuoteText(pMakhoCP);
            // The lot number takes part in the match only when lot tracking is set to Co;
            // otherwise every row for the same item, prices, expiry, month, year and store is
            // updated.
            if (v_QuanlyKhoTheoLoHangHoa == OTH.Entity.HosPrinter.V_QuanlyKhoTheoLoHangHoa.Co)
                strSQL += " AND COALESCE(solo,'') = " + QuoteText(pSolo.toVString()) + " ";

            // The trailing semicolon lets the returned text be joined with other generated
            // statements and sent as one batch.
            strSQL += ";";


            return strSQL;
        }

        /// <summary>
        /// Builds, without running, an INSERT of one staging row into current.tkdatatemp; the
        /// module column is always filled from ClsAppRun.nameExeRunning, not from a parameter.
        /// </summary>
        public string AddTemp(
        string pFormStatus,
        string pSoHD,
        DateTime pNgayHD,
        string pMahh,
        object pGiaVat,
        object pGiaXuat,
        string pHandung,
        string pVisa,
        string pSolo,
        object pSoLuong,
        string pTrangThai,
        string pChange,
        string pMaKhoCP,
        string pLoaixn,
        string pTenMay,
        string pTenMayWin)
        {
            string strSQL = " insert into current.tkdatatemp ";
            strSQL +="        (khocp,formstatus,mahh,giavat,giaxuat,handung,visa,solo,soluong,sohd,ngaylv,";
            strSQL +="         loaixn,trangthai,change,tenmay,module,tenmaywin) ";
            // The values are written in three groups of 7, 4 and 6, which together cover the 17
            // columns listed above in the same order, so a column added to the list needs a value
            // added in the same position.
            strSQL += " values ({0},{1},{2},{3},{4},{5},{6},".toVFormat(new object[] { pMaKhoCP.toPgVAR(), pFormStatus.toPgVAR(), pMahh.toPgVAR(), pGiaVat, pGiaXuat, pHandung.toPgVAR(), pVisa.toPgVAR() });
            strSQL += "         {0},{1},{2},{3},".toVFormat(new object[] { pSolo.toPgVAR(), pSoLuong, pSoHD.toPgVAR(), pNgayHD.toPgCompareTimeStamp() });
            strSQL += "         {0},{1},{2},{3},{4},{5})".toVFormat(new object[] { pLoaixn.toPgVAR(), pTrangThai.toPgVAR(), pChange.toPgVAR(), pTenMay.toPgVAR(), ClsAppRun.nameExeRunning.toPgVAR(), pTenMayWin.toPgVAR() });
            return strSQL + ";";

        }

        /// <summary>
        /// Unlike AddTemp, inserts the staging row at once, inside pTrans, with bound parameters,
        /// and also stores pMakh in madv.
        /// </summary>
        public void AddTemp_KhoLe(
        string pFormStatus,
        string pSoHD,
        string pMakh,
        DateTime pNgayHD,
        string pMahh,
        object pGiaVat,
        object pGiaXuat,
        string pHandung,
        string pVisa,
        string pSolo,
        object pSoLuong,
        string pTrangThai,
        string pChange,
        string pMaKhoCP,
        string pLoaixn,
        string pTenMay,
        string pTenMayWin,
        NpgsqlTransaction pTrans)
        {
            string strSQL = " insert into current.tkdatatemp";
            strSQL += "        (madv,khocp,formstatus,mahh,giavat,giaxuat,handung,visa,solo,soluong,sohd,ngaylv,";
            strSQL += "         loaixn,trangthai,change,tenmay,module,tenmaywin) ";
            strSQL += "        values (:madv,:khocp,:formstatus,:mahh,:giavat,:giaxuat,:handung,:visa,:solo,:soluong,:sohd,:ngaylv,";
            strSQL += "         :loaixn,:trangthai,:change,:tenmay,:module,:tenmaywin)";


            NpgsqlCommand cmd = new NpgsqlCommand(strSQL, this.bsConn);

            // Parameters are matched to the :name placeholders by name, so the order of these Add
            // calls does not have to follow the column list.
            cmd.Parameters.Add("madv",NpgsqlTypes.NpgsqlDbType.Varchar).Value    = pMakh;
            cmd.Parameters.Add("khocp",NpgsqlTypes.NpgsqlDbType.Varchar).Value = pMaKhoCP;
            cmd.Parameters.Add("formstatus",NpgsqlTypes.NpgsqlDbType.Varchar).Value = pFormStatus;
            cmd.Parameters.Add("mahh",NpgsqlTypes.NpgsqlDbType.Varchar).Value = pMahh;
            // Prices and quantity are sent as Numeric and ngaylv as Date, so the objects passed in
            // must be convertible to those types.
            cmd.Parameters.Add("giavat",NpgsqlTypes.NpgsqlDbType.Numeric).Value = pGiaVat;
            cmd.Parameters.Add("giaxuat",NpgsqlTypes.NpgsqlDbType.Numeric).Value = pGiaXuat;
            cmd.Parameters.Add("handung",NpgsqlTypes.NpgsqlDbType.Varchar).Value = pHandung;
            cmd.Parameters.Add("visa",NpgsqlTypes.NpgsqlDbType.Varchar).Value = pVisa;
            cmd.Parameters.Add("solo",NpgsqlTypes.NpgsqlDbType.Varchar).Value = pSolo;
            cmd.Parameters.Add("soluong",NpgsqlTypes.NpgsqlDbType.Numeric).Value = pSoLuong;
            cmd.Parameters.Add("sohd",NpgsqlTypes.NpgsqlDbType.Varchar).Value = pSoHD;
            cmd.Parameters.Add("ngaylv",NpgsqlTypes.NpgsqlDbType.Date).Value = pNgayHD;
            cmd.Parameters.Add("loaixn",NpgsqlTypes.NpgsqlDbType.Varchar).Value = pLoaixn;
            cmd.Parameters.Add("trangthai",NpgsqlTypes.NpgsqlDbType.Varchar).Value = pTrangThai;
            cmd.Parameters.Add("change", NpgsqlTypes.NpgsqlDbType.Varchar).Value = pChange;
            cmd.Parameters.Add("tenmay",NpgsqlTypes.NpgsqlDbType.Varchar).Value = pTenMay;
            cmd.Parameters.Add("tenmaywin",NpgsqlTypes.NpgsqlDbType.Varchar).Value = pTenMayWin;
            cmd.Parameters.Add("module",NpgsqlTypes.NpgsqlDbType.Varchar).Value = ClsAppRun.nameExeRunning;

            // Attaching the transaction is what makes this insert commit or roll back together
            // with the caller's other statements.
            cmd.Transaction = pTrans;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Builds, without running, a DELETE of the staging rows that belong to one machine name,
        /// store and transaction type.
        /// </summary>
        public string DeleteTemp(
        string pSoHD,
        string pMaKhoCP,
        string pLoaixn,
        string pTenMay,
        NpgsqlTransaction pTrans = null)
        {
            string strSQL = "";

            strSQL += " delete from current.tkdatatemp ";
            // The machine name is compared with upper() on both sides, so case differences in the
            // stored name do not stop the match.
            strSQL += " where upper(tenmay) = upper({0}) ".toVFormat(new object[] { pTenMay.toPgVAR() });
            strSQL += "   and khocp  = " + QuoteText(pMaKhoCP);
            strSQL += "   and loaixn = " + QuoteText(pLoaixn);

            // With an empty pSoHD the document filter is left out, so every staging row of that
            // machine, store and type is removed, not only one document's rows.
            if (pSoHD != "")
            {
                strSQL += "   and sohd   = " + QuoteText(pSoHD);
            }

            return strSQL + ";";
        }

        /// <summary>
        /// Builds, without running, an UPDATE that sets trangthai on the staging rows of one item
        /// and document for this machine, store and type.
        /// </summary>
        public string UpdStatusTemp(string pMahh,
        string pSoHD,
        DateTime pNgayLV,
        string pTrangThai,
        string pChange,
        string pLoaixn,
        string pMaKhoCP,
        string pTenMay)
        {
            string strSQL = " ";
            strSQL += " update current.tkdatatemp  set ";
            strSQL += "       trangthai = " + QuoteText(pTrangThai);
            strSQL += " where mahh   = " + QuoteText(pMahh);
            // The document number is upper-cased here and compared against upper(sohd), so the
            // match ignores case; a null pSoHD throws before any SQL is built.
            strSQL += "  and  upper(sohd)   = " + QuoteText(pSoHD.ToUpper());
            strSQL += "  and  loaixn = " + QuoteText(pLoaixn);
            strSQL += "  and  khocp  = " + QuoteText(pMaKhoCP);
            strSQL += "  and  upper(tenmay) = upper({0}) ".toVFormat(new object[] { pTenMay.toPgVAR() });
            strSQL += "; ";
            return strSQL;
        }
        /// <summary>
        /// Reads this machine's staging rows for one store and transaction type, adding the item
        /// name and unit from current.dmthuoc.
        /// </summary>
        public DataTable CheckTemp(string pLoaixn, string pTenMay, string pMaKhoCP)
        {
            #region
            string strSQL = "  select a.mahh,b.tenhh,b.dvt,a.giavat,a.giaxuat as giaban,"
                          + "         a.handung,a.visa,a.solo,a.soluong,a.sohd,a.ngaylv,"
                          + "         a.loaixn,a.tenmay,a.trangthai,a.formstatus,a.change";
            strSQL += "      from  current.tkdatatemp  a";
            // A left join keeps staging rows whose item is missing from current.dmthuoc, with
            // tenhh and dvt then null; giaxuat is returned under the alias giaban.
            strSQL += "      left join current.dmthuoc b";
            strSQL += "        on a.mahh = b.mahh";
            strSQL += "     where a.loaixn        = :loaixn";
            strSQL += "       and upper(a.tenmay) = upper(:tenmay)";
            strSQL += "       and a.khocp         = :khocp ";
            #endregion
            NpgsqlCommand cmd = new NpgsqlCommand(strSQL, this.bsConn);
            cmd.Parameters.AddWithValue(":loaixn", pLoaixn);
            cmd.Parameters.AddWithValue(":tenmay", pTenMay);
            cmd.Parameters.AddWithValue(":khocp", pMaKhoCP);
            DataTable dt = new DataTable();
            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Check null object 
        /// </summary>
        /// <param name="pObject"></param>
        /// <returns></returns>
        public object CheckNullObject(object pObject)
        {
            // Only DBNull is replaced, by a boxed integer 0; a plain null and every other value
            // are returned unchanged.
            return pObject != System.DBNull.Value ? pObject : 0;
        }

        /// <summary>
        /// Kiem tra trong so cua mot thang da khoa chua
        /// </summary>
        /// <param name="pThangkt">Thang</param>
        /// <param name="pNamkt">Nam</param>
        /// <returns></returns>
        public virtual bool CheckKhoaThang(string pThangkt, string pNamkt)
        {
            // The missing-flag case becomes false through current.isnull, and when no row exists
            // for the month ExecuteScalar gives null, which Convert.ToBoolean also turns into
            // false, so an unknown month counts as not locked.
            string sql = " select current.isnull(dakhoa,false) as dakhoa "
                         + " from current.thangkt "
                         + " where thangkt = :thangkt"
                         + "   and namkt   = :namkt ";
            NpgsqlCommand cmd = new NpgsqlCommand(sql, this.bsConn);
            cmd.Parameters.AddWithValue(":thangkt", pThangkt);
            cmd.Parameters.AddWithValue(":namkt", pNamkt);
            return Convert.ToBoolean(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Lay danh sach khoCP
        /// Danh cho ham kho tu dong
        /// Danh muc khoCP loai 2
        /// </summary>
        /// <param name="pKhoChan">KhoCP kho chan</param>
        /// <returns></returns>
        public virtual DataTable GetDsKhoLe(string pKhoChan)
        {

            // Selects stores of type 2 whose khocpc equals the given store code; the empty table
            // name makes GetTable use this text as it stands.
            string sql = " select khocp,diengiai "
                         + " from current.dmkhocp "
                         + " where loai = 2 and khocpc = " + QuoteText(pKhoChan);
            return GetTable("", sql);
        }

        /// <summary>
        /// Lay danh sach nhom thuoc
        /// </summary>
        /// <returns>Table nhom thuoc</returns>
        public DataTable GetDsNhomSP()
        {
            // The union adds an "all" row with an empty code, and ordering by manhom puts that
            // empty code ahead of the real group codes; union also drops duplicate rows.
            string sql = "  select '' as manhom, 'Tất cả' as tennhom "
                         + " union "
                         + " select manhom, tennhom from current.dmnhomsp "
                         + " order by manhom ";
            return GetTable("", sql);
        }

        /// <summary>
        /// Lay danh sach loai kho
        /// </summary>
        /// <returns></returns>
        public DataTable GetDsLoaiKhoql()
        {
            // Same pattern as GetDsNhomSP, but the table is named through strSchema and there is
            // no ORDER BY.
            string sql = " select '' as kho, 'Tất cả' as diengiai "
                         + " union "
                         + " select kho, diengiai from " + strSchema + "dmloaikhoql ";
            return GetTable("", sql);
        }

        /// <summary>
        /// Lay gia tri thams so
        /// </summary>
        /// <returns></returns>
        public virtual string GetValueTS(string pTenTS)
        {
            // The parameter name is upper-cased and matched against upper(tents), so the lookup
            // ignores case.
            string sql = "select giatri from current.system "
                         + " where upper(tents) = :tents";
            #region
            NpgsqlCommand cmd = new NpgsqlCommand(sql, this.bsConn);
            cmd.Parameters.AddWithValue(":tents", pTenTS.ToUpper());
            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            DataTable dt = new DataTable();
            da.Fill(dt);
            #endregion

            // The result is empty text when no row matches; a database null reads as DBNull, whose
            // ToString is also empty, so a stored null gives empty text too.
            string result = "";
            if (dt != null && dt.Rows.Count > 0)
            {
                result = dt.Rows[0][0]?.ToString() ?? "";
            }
            return result;
        }

        /// <summary>
        /// Tra ve bang theo pTable, neu pSelectString khac rong thi lay theo pSelectString
        /// </summary>
        /// <param name="pTable">Bang trong database</param>
        /// <param name="pSelectString">Neu pSelectString khac rong thi no se duoc su dung</param>
        /// <returns></returns>
        public virtual DataTable GetTable(string pTable, string pSelectString)
        {
            // When pSelectString is non-empty it is used as written and pTable is ignored; only an
            // empty pSelectString falls back to SELECT * from strSchema plus pTable.
            pTable = strSchema + pTable;
            string strSelect = "SELECT * FROM " + pTable;
            if (pSelectString != "") strSelect = pSelectString;
            NpgsqlCommand cmd = new NpgsqlCommand(strSelect, this.bsConn);
            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Runs a statement outside any explicit transaction; the affected row count is discarded.
        /// </summary>
        public virtual void ExecuteSQL(string SqlString)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(SqlString, this.bsConn);
            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Returns the first column of the first row, or null when the statement returns no row.
        /// </summary>
        public virtual object ExecuteScalar(string SqlString)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(SqlString, this.bsConn);

            return cmd.ExecuteScalar();
        }

        public virtual void ExecuteSQL(string SqlString, NpgsqlTransaction pTrans)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(SqlString, this.bsConn);
            cmd.Transaction = pTrans;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Lay bang theo store procedure va doi so
        /// </summary>
        /// <param name="pStoreName">Store procedue</param>
        /// <param name="pTS">Cac tham so</param>
        /// <returns></returns>
        public virtual DataTable GetTableStore(string pStoreName, object[] pTS)
        {
            // Calls a stored function by name with the array values as parameters, in array order,
            // and returns all result rows.
            NpgsqlCommand cmd = new NpgsqlCommand(pStoreName, this.bsConn);
            cmd.CommandType = CommandType.StoredProcedure;
            for (int i = 0; i < pTS.Length; i++)
            {
                // Each parameter name is "$", then the index, then "1", so index 0 gives "$01",
                // index 2 gives "$21" and index 10 gives "$101".
                cmd.Parameters.AddWithValue("$" + i.ToString() + 1.ToString(), pTS[i]);
            }
            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Lay gia tri don cho mot store
        /// </summary>
        /// <param name="pStoreName">Ten Store</param>
        /// <param name="pTS">Cac tham so</param>
        /// <returns></returns>
        public virtual object GetOneValueStore(string pStoreName, object[] pTS)
        {
            // Same parameter building as GetTableStore, but returns only the first column of the
            // first row.
            NpgsqlCommand cmd = new NpgsqlCommand(pStoreName, this.bsConn);
            cmd.CommandType = CommandType.StoredProcedure;
            for (int i = 0; i < pTS.Length; i++)
            {
                cmd.Parameters.AddWithValue("$" + i.ToString() + 1.ToString(), pTS[i]);
            }

            return cmd.ExecuteScalar();
        }


        /// <summary>
        /// Lay stt cho chung tu
        /// </summary>
        /// <param name="pLoaixn">Loai xuat nhap</param>
        /// <param name="pThangkt">Thang ke toan</param>
        /// <param name="pNamkt">Nam ke toan</param>
        /// <returns>Stt so chung tu</returns>
        public virtual string GetMaxSoHD(string pLoaixn, string pThangkt, string pNamkt)
        {
            // Gets the next number from the generateloaixn function and turns it into a document
            // number made of the upper-cased type code plus the number padded to four digits.
            try
            {
                object strMaxSoHD = GetOneValueStore(strSchema + "generateloaixn", new object[] { pLoaixn, pThangkt, pNamkt });
                // For type "pn" and number 7 this gives "PN0007"; PadLeft never cuts, so 12345
                // gives "PN12345", and a null result gives "PN0000".
                return (pLoaixn.ToUpper()) + (strMaxSoHD?.ToString() ?? "").PadLeft(4, '0');
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Works like GetTable(string, string) but inside pTrans, and the fallback table name
        /// always gets the literal current. prefix instead of strSchema.
        /// </summary>
        public virtual DataTable GetTable(string pTable, string pSelectString, NpgsqlTransaction pTrans)
        {
            #region
            pTable = "current." + pTable;
            string strSelect = "SELECT * FROM " + pTable;
            if (pSelectString != "") strSelect = pSelectString;

            NpgsqlCommand cmd = new NpgsqlCommand(strSelect, this.bsConn);
            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            cmd.Transaction = pTrans;
            da.SelectCommand = cmd;
            DataTable dt = new DataTable();
            da.Fill(dt);

            return dt;
            #endregion
        }
        #endregion


        /// <summary>
        /// Returns the value of the named column from the first row, or null when there is no row;
        /// the name must be a column of the result, or the reader lookup throws.
        /// </summary>
        public object GetOneValue(string selectStatement,
                                  string field)
        {
            object obj = null;
            try
            {
                NpgsqlCommand cmdx = new NpgsqlCommand(selectStatement, bsConn);
                NpgsqlDataReader dreader = cmdx.ExecuteReader();

                if (dreader.Read())
                {
                    obj = dreader[field];
                }
                // The reader is closed before returning, which frees the connection for the next
                // command; the same close follows every reader in this class.
                dreader.Close();
                dreader.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return obj;
        }

        /// <summary>
        /// Binds one typed parameter named after pField, so the statement must contain that
        /// placeholder; returns the first column of the first row, or null when nothing matches.
        /// </summary>
        public object GetOneValue(string selectStatement, string pField, NpgsqlTypes.NpgsqlDbType pType, object pValue)
        {
            object obj = null;
            try
            {
                NpgsqlCommand cmdx = new NpgsqlCommand(selectStatement, bsConn);

                cmdx.Parameters.Add(":" + pField, pType).Value = pValue;
                NpgsqlDataReader dreader = cmdx.ExecuteReader();

                if (dreader.Read())
                {
                    obj = dreader[0];
                }
                dreader.Close();
                dreader.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return obj;
        }
        /// <summary>
        /// Appends its own WHERE upper(field) = :field, so the statement must not have a WHERE
        /// already, and pValue should be upper case to match.
        /// </summary>
        public object GetOneValue(string selectStatement,
                                  string pField,
                                  object pValue)
        {
            object obj = null;
            try
            {
                // For GetHoTenNV with "nv01" this becomes "... from current.dmnhanvien where
                // upper(manv) = :manv" with the value "NV01".
                selectStatement += " where upper(" + pField + ") = :" + pField;
                NpgsqlCommand cmdx = new NpgsqlCommand(selectStatement, bsConn);
                cmdx.Parameters.AddWithValue(":" + pField, pValue);
                NpgsqlDataReader dreader = cmdx.ExecuteReader();

                if (dreader.Read())
                {
                    obj = dreader[0];
                }
                dreader.Close();
                dreader.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return obj;
        }
        /// <summary>
        /// Lay 1 gia tri tu cau truy van
        /// Tra ve object
        /// </summary>
        /// <param name="selectStatement">Cau truy van</param>
        /// <returns>Object</returns>
        public object GetOneValue(string selectStatement)
        {
            // Returns the first column of the first row, null when no row comes back and DBNull
            // when that value is null.
            object obj = null;
            try
            {
                NpgsqlCommand cmdx = new NpgsqlCommand(selectStatement, bsConn);
                NpgsqlDataReader dreader = cmdx.ExecuteReader();

                if (dreader.Read())
                {
                    obj = dreader[0];
                }
                dreader.Close();
                dreader.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return obj;
        }



        /// <summary>
        /// Lay thong tin hang hoa de check thang trc
        /// </summary>
        /// <param name="pMaHH">Ma hang hoa</param>
        /// <returns></returns>
        public Hashtable GetHangHoaPrevious(string pMaHH, string pMadvCP, string pThang, string pNam)
        {
            // The item code is upper-cased on both sides, but only the column side of makho is
            // upper-cased, so pMadvCP must already be upper case to match.
            string strString = "select a.*,b.tenhh,b.dvt "
                               + " from current.dmkho a "
                               + " inner join current.dmthuoc b "
                               + " on a.mahh = b.mahh "
                               + " where upper(a.mahh)  = upper(:mahh) "
                               + "   and upper(a.makho) = :makho";

            NpgsqlCommand cmd = new NpgsqlCommand(strString, this.bsConn);
            cmd.Parameters.Add(":mahh", NpgsqlTypes.NpgsqlDbType.Varchar).Value = pMaHH;
            cmd.Parameters.AddWithValue(":makho", pMadvCP);

            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            DataTable dt = new DataTable();
            da.Fill(dt);

            // With no matching row the Hashtable stays empty; otherwise it holds every dmkho
            // column plus tenhh and dvt from the first row.
            Hashtable ht = new Hashtable();
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    ht.Add(dc.ColumnName, dt.Rows[0][dc.ColumnName]);
                }
            }
            return ht;
        }
        /// <summary>
        /// Looks up the name and unit of one item by exact code; the Hashtable is empty when the
        /// code does not exist.
        /// </summary>
        public Hashtable GetHangHoa(string pMshh)
        {
            Hashtable ht = new Hashtable();
            string strString = "  select a.tenhh, a.dvt "
                               + "  from current.dmthuoc a  "
                               + "  where a.mahh = :mahh  ";
            NpgsqlCommand cmdx = new NpgsqlCommand(strString, bsConn);

            cmdx.Parameters.Add(":mahh", NpgsqlTypes.NpgsqlDbType.Varchar).Value = pMshh;
            NpgsqlDataReader dreader = cmdx.ExecuteReader();

            if (dreader.Read())
            {
                for (int i = 0; i < dreader.FieldCount; i++)
                {
                    ht.Add(dreader.GetName(i), dreader.GetValue(i));
                }
            }
            dreader.Close();
            return ht;
        }

        /// <summary>
        /// Returns the item's name and unit only if a stock row with xoa = 0 exists for that store,
        /// month and year; with several such rows only the first row read is used.
        /// </summary>
        public Hashtable GetHangHoa(string pMaKhoCP, string pMshh, string pThangKT, string pNamKT)
        {
            Hashtable ht = new Hashtable();
            string strString = "  select b.tenhh, b.dvt "
                               + "  from current.pstonkho  a "
                               + "  inner join current.dmthuoc  b on a.mahh = b.mahh "
                               + "  where a.mahh = :mahh "
                               + "    and a.thangkt = :thangkt and a.namkt = :namkt "
                               + "   and a.xoa = 0 and a.khocp = :khocp ";
            NpgsqlCommand cmdx = new NpgsqlCommand(strString, bsConn);

            cmdx.Parameters.Add(":mahh", NpgsqlTypes.NpgsqlDbType.Varchar).Value = pMshh;
            cmdx.Parameters.AddWithValue(":thangkt", pThangKT);
            cmdx.Parameters.AddWithValue(":namkt", pNamKT);
            cmdx.Parameters.AddWithValue(":khocp", pMaKhoCP);
            NpgsqlDataReader dreader = cmdx.ExecuteReader();

            if (dreader.Read())
            {
                for (int i = 0; i < dreader.FieldCount; i++)
                {
                    ht.Add(dreader.GetName(i), dreader.GetValue(i));
                }
            }
            dreader.Close();
            return ht;
        }

        /// <summary>
        /// Lay cac lo hang hoa trong thang
        /// Order by theo uutien, oid
        /// </summary>
        /// <param name="strThang">Thang ke toan</param>
        /// <param name="strNam">Nam ke toan</param>
        /// <param name="pMaHH">Ma hang hhoa</param>
        /// <returns></returns>
        public DataTable GetCacLoHangHoa(string strThang, string strNam, string pMaHH, string pKhoCP)
        {
            // Lists the lots of one item held in one store and month, with the available quantity
            // computed as toncuoi minus tamxuat and each null counted as 0.
            string strString = " select a.mahh,b.tenhh,b.dvt,a.giavat,a.giaxuat,coalesce(a.giabhyt,0) as giabhyt, a.handung,"
                               + "        a.visa,COALESCE(a.solo,'') AS solo,coalesce(a.toncuoi,0) - coalesce(a.tamxuat,0) as toncuoi, "
                               + "        0 as sltanggiam from  current.pstonkho a "
                               + "  left  join current.dmthuoc b on a.mahh = b.mahh "
                               + "  where upper(a.mahh) = upper(:mahh) "
                               + "    and a.khocp       = :khocp"
                               + "    and a.thangkt     = :thangkt"
                               + "   and a.namkt       = :namkt"
                               + "   and a.uutien     != '2'"
                               + "    and coalesce(a.toncuoi,0) - coalesce(a.tamxuat,0) >= 0 "
                               + "  order by a.uutien, a.oid ";
            NpgsqlCommand cmd = new NpgsqlCommand(strString, this.bsConn);
            cmd.Parameters.Add(":mahh", NpgsqlTypes.NpgsqlDbType.Varchar).Value = pMaHH;
            cmd.Parameters.AddWithValue(":khocp", pKhoCP);
            cmd.Parameters.AddWithValue(":thangkt", strThang);
            cmd.Parameters.AddWithValue(":namkt", strNam);

            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Compared with the overload above, this one runs inside pTrans, compares khocp in upper
        /// case on both sides, leaves out giabhyt, does not coalesce solo, and keeps lots whose
        /// available quantity is negative.
        /// </summary>
        public DataTable GetCacLoHangHoa(string strThang, string strNam, string pMaHH, string pKhoCP, NpgsqlTransaction pTrans)
        {
            string strString = " select a.mahh,b.tenhh,b.dvt,a.giavat,a.giaxuat,a.handung,"
                               + "        a.visa,a.solo, coalesce(a.toncuoi,0) - coalesce(a.tamxuat,0) as toncuoi, "
                               + "        0 as sltanggiam from  current.pstonkho  a "
                               + "  left  join current.dmthuoc b on a.mahh = b.mahh "
                               + "  where upper(a.mahh)  = upper(:mahh) "
                               + "    and upper(a.khocp) = :khocp"
                               + "    and a.thangkt  = :thangkt"
                               + "   and a.namkt    = :namkt"
                               + "   and a.uutien  != '2'"
                               + "  order by a.uutien, a.oid ";
            NpgsqlCommand cmd = new NpgsqlCommand(strString, this.bsConn);
            cmd.Parameters.Add(":mahh", NpgsqlTypes.NpgsqlDbType.Varchar).Value = pMaHH;
            cmd.Parameters.AddWithValue(":khocp", pKhoCP.ToUpper());
            cmd.Parameters.AddWithValue(":thangkt", strThang);
            cmd.Parameters.AddWithValue(":namkt", strNam);

            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            cmd.Transaction = pTrans;
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Lay so luong ton theo lo
        /// </summary>
        /// <param name="strThang">Thang ke toan</param>
        /// <param name="strNam">Nam ke toan</param>
        /// <param name="pMaHH">Ma hang hoa</param>
        /// <param name="pGiavat">Gia von</param>
        /// <param name="pGiaban">Gia ban</param>
        /// <param name="pHandung">Han dung</param>
        /// <returns></returns>
        public double GetLo(string strThang, string strNam, string pMaHH, double pGiavat, double pGiaban, string pHandung, string pKhoCP)
        {
            // Sums the available quantity of one lot, identified by prices and expiry, as
            // sum(toncuoi) minus sum(tamxuat); for rows with toncuoi 5 and 8 and tamxuat 2 and
            // null the result is 13 - 2 = 11.
            string strString = " select coalesce(sum(toncuoi),0) - coalesce(sum(tamxuat),0) as toncuoi " 
                               + "  from current.pstonkho  "
                               + "  where upper(mahh)  = :mahh "
                               + "   and upper(khocp) = :khocp"
                               + "   and thangkt      = :thangkt "
                               + "   and namkt        = :namkt "
                               + "   and giavat       = :giavat "
                               + "   and giaxuat      = :giaxuat "
                               + "   and current.isnull(handung,'') = :handung group by mahh ";
            NpgsqlCommand cmd = new NpgsqlCommand(strString, this.bsConn);
            // The item code is upper-cased, trimmed and stripped of single quotes before it is
            // compared with upper(mahh), so " abc'1 " is searched as "ABC1".
            cmd.Parameters.AddWithValue(":mahh", pMaHH.ToUpper().Trim().Replace("'", ""));
            cmd.Parameters.AddWithValue(":khocp", pKhoCP.ToUpper());
            cmd.Parameters.AddWithValue(":thangkt", strThang);
            cmd.Parameters.AddWithValue(":namkt", strNam);
            cmd.Parameters.AddWithValue(":giavat", pGiavat);
            cmd.Parameters.AddWithValue(":giaxuat", pGiaban);
            cmd.Parameters.AddWithValue(":handung", pHandung);
            object obj = cmd.ExecuteScalar();
            return Convert.ToDouble((obj == DBNull.Value) ? 0 : obj);
        }

        /// <summary>
        /// Sums the available quantity of one item over all its lots in the store and month,
        /// counting only rows with non-zero toncuoi and uutien other than '2'; no match gives 0 as
        /// in GetLo.
        /// </summary>
        public double GetHangHoaTonCuoi(string strThang, string strNam, string pMaHH, string pKhoCP)
        {
            #region 
            string strString = "  select coalesce(sum(toncuoi),0) - coalesce(sum(tamxuat),0)  as toncuoi  "
                               + "  from current.pstonkho  "
                               + "  where upper(mahh)  = upper(:mahh) "
                               + "   and upper(khocp) = :khocp"
                               + "   and thangkt      = :thangkt "
                               + "   and namkt        = :namkt "
                               + "   and toncuoi     !=  0 "
                               + "   and uutien      != '2'"
                               + "  group by mahh ";
            #endregion
            NpgsqlCommand cmdx = new NpgsqlCommand(strString, bsConn);
            cmdx.Parameters.AddWithValue(":mahh", pMaHH);
            cmdx.Parameters.AddWithValue(":khocp", pKhoCP.ToUpper());
            cmdx.Parameters.AddWithValue(":thangkt", strThang);
            cmdx.Parameters.AddWithValue(":namkt", strNam);
            object obj = cmdx.ExecuteScalar();
            return Convert.ToDouble((obj == DBNull.Value) ? 0 : obj);
        }
        /// <summary>
        /// Lay so luong ton theo lo
        /// </summary>
        /// <param name="strThang">Thang ke toan</param>
        /// <param name="strNam">Nam ke toan</param>
        /// <param name="pMaHH">Ma hang hoa</param>
        /// <param name="pGiavat">Gia von</param>
        /// <param name="pGiaban">Gia ban</param>
        /// <param name="pHandung">Han dung</param>
        /// <returns></returns>
        public double GetHangHoaTonCuoiTheoLo(string strThang, string strNam, string pMaHH, double pGiavat, double pGiaban, string pHandung, string pKhoCP)
        {
            // Unlike GetLo, this sum does not subtract tamxuat; a group whose toncuoi values are
            // all null sums to DBNull, which is returned as 0.
            string strString = " select sum(toncuoi) as toncuoi " 
                               + "  from current.pstonkho  "
                               + "  where upper(mahh)  = :mahh "
                               + "   and upper(khocp) = :khocp"
                               + "   and thangkt      = :thangkt "
                               + "   and namkt        = :namkt "
                               + "   and giavat       = :giavat "
                               + "   and giaxuat      = :giaxuat "
                               + "   and current.isnull(handung,'') = :handung group by mahh ";
            NpgsqlCommand cmd = new NpgsqlCommand(strString, this.bsConn);
            cmd.Parameters.AddWithValue(":mahh", pMaHH.ToUpper().Trim().Replace("'", ""));
            cmd.Parameters.AddWithValue(":khocp", pKhoCP.ToUpper());
            cmd.Parameters.AddWithValue(":thangkt", strThang);
            cmd.Parameters.AddWithValue(":namkt", strNam);
            cmd.Parameters.AddWithValue(":giavat", pGiavat);
            cmd.Parameters.AddWithValue(":giaxuat", pGiaban);
            cmd.Parameters.AddWithValue(":handung", pHandung);
            object obj = cmd.ExecuteScalar();
            return Convert.ToDouble((obj == DBNull.Value) ? 0 : obj);
        }
        /// <summary>
        /// Lay thong tin hang hoa va ton kho
        /// </summary>
        /// <param name="strThang">Thang ke toan</param>
        /// <param name="strNam">Nam ke toan</param>
        /// <param name="pMaHH">Ma hnag hoa</param>
        /// <returns></returns>
        public Hashtable GetHangHoaTonKho(string strThang, string strNam, string pMaHH, string pKhoCP)
        {

            // Returns the first row with non-zero toncuoi for the item in the store, from any
            // month and year, together with the item name and unit; with no such row the Hashtable
            // is empty.
            string strString = " select a.mahh, tenhh, dvt, giavat, giaxuat,handung, current.isnull(toncuoi,0) as toncuoi from "
                               + " ( select mahh,giavat,giaxuat,handung,toncuoi "
                               + "   from current.pstonkho "
                               + "   where mahh = " + QuoteText(pMaHH) + " and khocp = " + QuoteText(pKhoCP) + " and toncuoi != 0"
                               + " ) a left outer join current.dmthuoc b on a.mahh = b.mahh ";
            return GetOneRow(strString);
        }
        /// <summary>
        /// Returns every column of the first matching dmdoituong row, or an empty Hashtable when
        /// the code is unknown.
        /// </summary>
        public Hashtable GetInfDoiTuong(string pMadt)
        {
            string strString = " select * from " + strSchema + "dmdoituong "
                               + " where madt = :madt ";
            return GetOneRow(strString, "madt", NpgsqlTypes.NpgsqlDbType.Varchar, pMadt);
        }

        /// <summary>
        /// Returns only tendt for the code, null when the code is unknown.
        /// </summary>
        public object GetDoiTuong(string pMadt)
        {
            string strString = " select tendt from " + strSchema + "dmdoituong "
                               + " where madt = :madt ";
            return GetOneValue(strString, "madt", NpgsqlTypes.NpgsqlDbType.Varchar, pMadt);
        }

        /// <summary>
        /// A pLoaidv of 0 returns every unit with no ordering; any other value filters on loaidv
        /// and orders by madv.
        /// </summary>
        public DataTable GetDmDonVi(int pLoaidv)
        {
            #region 
            string strSelect = "";
            if (pLoaidv != 0)
            {
                strSelect = "select * from " + strSchema + "dmdonvi "
                            + " where loaidv = " + pLoaidv.ToString() + " order by madv ";
            }
            else
            {
                strSelect = "select * from " + strSchema + "dmdonvi  ";
            }
            #endregion
            return GetTable("", strSelect);
        }

        /// <summary>
        /// Unlike GetValueTS, returns the raw value: null when no row matches and DBNull when the
        /// stored value is null.
        /// </summary>
        public object GetThamSo(string pTenTS)
        {
            string sql = "select giatri from current.system"
           + " where upper(tents) = :tents";
            return GetOneValue(sql, "tents", NpgsqlTypes.NpgsqlDbType.Varchar, pTenTS.ToUpper());
        }

        /// <summary>
        /// Through GetRow, the Hashtable always holds every column of dmdonvi, each set to DBNull
        /// when the code is unknown.
        /// </summary>
        public Hashtable GetDonvi(string pMadv)
        {
            string sql = " select * from current.dmdonvi "
                         + " where madv = :madv ";
            return GetRow(sql, "madv", NpgsqlTypes.NpgsqlDbType.Varchar, pMadv);
        }


        /// <summary>
        /// Lay Khoa chuan
        /// </summary>
        /// <returns></returns>
        public Hashtable GetKhoCP(string pKhoCP)
        {
            // The code is upper-cased, trimmed and stripped of single quotes before being inlined,
            // so " k01 " searches for 'K01' against upper(khocp).
            return GetOneRow(" select * from current.dmkhocp "
                             + " where upper(khocp) = '" + pKhoCP.ToUpper().Trim().Replace("'", "") + "'");
        }

        public string GetHoTenNV(string pManv)
        {
            // The full name is holot, a space and ten; if either part is null PostgreSQL yields
            // null for the whole, and DBNull's ToString turns that into empty text, as does no
            // matching employee.
            string sqlNV = "select holot || ' ' || ten as hoten from current.dmnhanvien ";
            return GetOneValue(sqlNV, "manv", pManv.ToUpper())?.ToString() ?? "";
        }



        /// <summary>
        /// Returns true when the statement, run inside pTrans, gives back at least one row.
        /// </summary>
        public bool CheckDataExist(string selectStatement, NpgsqlTransaction pTrans)
        {
            bool tReturn = false;
            try
            {
                NpgsqlCommand cmdx = new NpgsqlCommand(selectStatement, bsConn);
                cmdx.Transaction = pTrans;
                NpgsqlDataReader dreader = cmdx.ExecuteReader();
                if (dreader.Read())
                {
                    tReturn = true;
                }
                dreader.Close();
                dreader.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tReturn;
        }

        public bool CheckDataExist(string pTableName, string pField, string[] pTS, NpgsqlTypes.NpgsqlDbType[] pTypeTS, object[] pValue, NpgsqlTransaction pTrans)
        {
            bool tReturn = false;
            try
            {
                // Builds the WHERE from the parallel arrays, so pTS {"mahh","khocp"} gives "mahh
                // =:mahh and khocp =:khocp"; pTypeTS and pValue must have entries at the same
                // indexes, and pTS must hold at least one name because the WHERE keyword is always
                // written.
                string pWhere = "";
                for (int i = 0; i < pTS.Length; i++)
                {
                    if (i == 0)
                        pWhere = pTS[i] + " =:" + pTS[i];
                    else
                        pWhere += " and " + pTS[i] + " =:" + pTS[i];
                }
                string strSQL = "select " + pField + " from " + pTableName + " where " + pWhere;
                NpgsqlCommand cmd = new NpgsqlCommand(strSQL, this.bsConn);
                for (int i = 0; i < pTS.Length; i++)
                {
                    cmd.Parameters.Add(":" + pTS[i], pTypeTS[i]).Value = pValue[i];
                }
                cmd.Transaction = pTrans;

                NpgsqlDataReader dreader = cmd.ExecuteReader();
                if (dreader.Read())
                {
                    tReturn = true;
                }
                dreader.Close();
                dreader.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tReturn;
        }

        /// <summary>
        /// Lay 1 gia tri tu cau truy van
        /// Tra ve object
        /// </summary>
        /// <param name="selectStatement">Cau truy van</param>
        /// <returns>Object</returns>
        public object GetOneValue(string selectStatement,
                                  string field,
                                  NpgsqlTransaction pTrans)
        {
            // Same as GetOneValue(string, string) but run inside pTrans; null means no row and
            // DBNull means the column was null.
            object obj = null;
            try
            {
                NpgsqlCommand cmdx = new NpgsqlCommand(selectStatement, bsConn);
                cmdx.Transaction = pTrans;
                NpgsqlDataReader dreader = cmdx.ExecuteReader();

                if (dreader.Read())
                {
                    obj = dreader[field];
                }
                dreader.Close();
                dreader.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return obj;
        }

        public object Find(string field, string table, string criteria)
        {
            // A null criteria returns null without querying, while empty criteria queries without
            // a WHERE and returns the value from the table's first row.
            if (criteria == null) return null;
            string q = "SELECT " + field + " FROM " + table;
            if (criteria != "")
            {
                q += " WHERE " + criteria + " ";
            }
            // field is both the select list and the reader column name, so it must be a plain
            // column name whose result column carries the same text.
            return GetOneValue(q, field);
        }

        /// <summary>
        /// Lay nhieu gia tri tu cau truy van
        /// Tra ve ArrayList
        /// </summary>
        /// <param name="selectStatement">Cau truy van</param>
        /// <returns>ArrayList</returns>
        private ArrayList GetMultValues(string selectStatement,
                                        string field)
        {
            // Collects the named column from every row, in the order the reader returns them; no
            // rows gives an empty list.
            ArrayList alist = new ArrayList();

            NpgsqlCommand cmdx = new NpgsqlCommand(selectStatement, bsConn);
            NpgsqlDataReader dreader = cmdx.ExecuteReader();
            while (dreader.Read())
            {
                alist.Add(dreader[field]);
            }
            dreader.Close();
            return alist;
        }

        /// <summary>
        /// Same as GetOneRow(string) but run inside pTrans; an empty result gives an empty
        /// Hashtable.
        /// </summary>
        public Hashtable GetOneRow(string selectStatement, NpgsqlTransaction pTrans)
        {
            Hashtable ht = new Hashtable();
            NpgsqlCommand cmd = new NpgsqlCommand(selectStatement, this.bsConn);
            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            cmd.Transaction = pTrans;
            DataTable dt = new DataTable();
            da.Fill(dt);
            for (int i = 0; i < dt.Columns.Count && dt.Rows.Count > 0; i++)
            {
                if (dt.Rows.Count > 0)
                    ht.Add(dt.Columns[i].ColumnName, dt.Rows[0][i]);
                else
                    ht.Add(dt.Columns[i].ColumnName, "");
            }

            return ht;
        }

        /// <summary>
        /// Column list and placeholders come from the same array, so {"a","b"} gives "insert into
        /// t(a,b) values (:a,:b)", and each value is read from ht by that column name.
        /// </summary>
        public void Insert(string pTableName, string[] pColumns, Hashtable ht)
        {
            string tablefields = "";
            string tablevalues = "";
            for (int i = 0; i < pColumns.Length; i++)
            {

                if (i == 0)
                {
                    tablefields = pColumns[i];
                    tablevalues = ":" + pColumns[i];
                }
                else
                {
                    tablefields += "," + pColumns[i];
                    tablevalues += ",:" + pColumns[i];
                }
            }

            string qInsert = "insert into " + pTableName + "(" + tablefields + ") values (" + tablevalues + ")";
            NpgsqlCommand cmd = new NpgsqlCommand(qInsert, this.bsConn);
            for (int i = 0; i < pColumns.Length; i++)
            {
                cmd.Parameters.AddWithValue(":" + pColumns[i], ht[pColumns[i]]);
            }
            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Lay mot dong trong bang
        /// Tra ve Hashtable
        /// </summary>
        /// <param name="selectStatement">Cau truy van</param>
        /// <returns>Hashtable</returns>
        public Hashtable GetOneRow(string selectStatement, ref string[] pColumnKq)
        {
            // pColumnKq is always replaced by an array sized to the result's column count, but
            // names are written into it only when a row exists, so an empty result leaves that
            // many null entries.
            Hashtable ht = new Hashtable();
            NpgsqlCommand cmd = new NpgsqlCommand(selectStatement, this.bsConn);
            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            DataTable dt = new DataTable();
            da.Fill(dt);

            pColumnKq = new string[dt.Columns.Count];
            for (int i = 0; i < dt.Columns.Count && dt.Rows.Count > 0; i++)
            {
                if (dt.Rows.Count > 0)
                {
                    ht.Add(dt.Columns[i].ColumnName, dt.Rows[0][i]);
                    pColumnKq[i] = dt.Columns[i].ColumnName;
                }
                else
                {
                    ht.Add(dt.Columns[i].ColumnName, "");
                }
            }

            return ht;
        }
        /// <summary>
        /// Lay mot dong trong bang
        /// Tra ve Hashtable
        /// </summary>
        /// <param name="selectStatement">Cau truy van</param>
        /// <returns>Hashtable</returns>
        public Hashtable GetOneRow(string selectStatement)
        {
            // Copies the first row into a Hashtable keyed by column name; with no rows the
            // Hashtable is empty.
            Hashtable ht = new Hashtable();
            NpgsqlCommand cmd = new NpgsqlCommand(selectStatement, this.bsConn);
            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            DataTable dt = new DataTable();
            da.Fill(dt);
            for (int i = 0; i < dt.Columns.Count && dt.Rows.Count > 0; i++)
            {
                if (dt.Rows.Count > 0)
                {
                    ht.Add(dt.Columns[i].ColumnName, dt.Rows[0][i]);
                }
                else
                {
                    ht.Add(dt.Columns[i].ColumnName, "");
                }
            }
            return ht;
        }

        /// <summary>
        /// Lay mot dong trong bang
        /// Tra ve Hashtable
        /// </summary>
        /// <param name="selectStatement">Cau truy van</param>
        /// <returns>Hashtable</returns>
        public Hashtable GetOneRow(string selectStatement,
                                   string pField,
                                   NpgsqlTypes.NpgsqlDbType pType,
                                   object pValue)
        {
            // Binds one typed parameter named after pField and copies the first row read through a
            // data reader; no match gives an empty Hashtable.
            NpgsqlCommand cmdx = new NpgsqlCommand(selectStatement, bsConn);
            cmdx.Parameters.Add(":" + pField, pType).Value = pValue;
            NpgsqlDataReader dreader = cmdx.ExecuteReader();
            Hashtable tab = new Hashtable();
            if (dreader.Read())
            {
                for (int i = 0; i < dreader.FieldCount; i++)
                {
                    tab.Add(dreader.GetName(i), dreader.GetValue(i));
                }
            }
            dreader.Close();
            return tab;
        }

        /// <summary>
        /// Unlike the GetOneRow methods, every column is always present as a key, with DBNull
        /// values when no row matches, so callers can index any column without checking for it.
        /// </summary>
        public Hashtable GetRow(string selectStatement, string pField, NpgsqlTypes.NpgsqlDbType pType, object pValue)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(selectStatement, this.bsConn);
            cmd.Parameters.Add(":" + pField, pType).Value = pValue;

            NpgsqlDataAdapter da = new NpgsqlDataAdapter();
            da.SelectCommand = cmd;
            DataTable dt = new DataTable();
            da.Fill(dt);
            Hashtable ht = new Hashtable();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                if (dt.Rows.Count > 0)
                    ht.Add(dt.Columns[i].ColumnName, dt.Rows[0][dt.Columns[i].ColumnName]);
                else
                    ht.Add(dt.Columns[i].ColumnName, DBNull.Value);
            }
            return ht;
        }

        /// <summary>
        /// Lenh Insert
        /// tra kq Bool
        /// </summary>
        /// <param name="strInsertString"></param>
        /// <returns></returns>
        public bool PgInsert(string strInsertString, NpgsqlTransaction pTrans)
        {
            // Runs the given statement inside pTrans; it returns true on success and otherwise
            // throws, so it never returns false.
            try
            {
                NpgsqlCommand cmdx = new NpgsqlCommand(strInsertString, bsConn);
                cmdx.Transaction = pTrans;
                cmdx.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Insert data of Tranfer Object into database
        /// </summary>
        /// <param name="fieldNames">Array of fiels names</param>
        /// <param name="table">Table name</param>
        /// <param name="values">Array of TranfserObject instance</param>
        /// <returns></returns>
        public bool PgInsert(string[] fieldNames,
                            NpgsqlTypes.NpgsqlDbType[] fieldTypes,
                            string table,
                            object[] values)
        {
            // The false result is returned only for mismatched name and value counts, before any
            // SQL is built; fieldTypes must line up with fieldNames by index.
            try
            {
                if (fieldNames.Length != values.Length) return false;

                string fnames = "";
                string fargues = "";
                for (int i = 0; i < fieldNames.Length; i++)
                {
                    if (i == 0)
                    {
                        fnames = fieldNames[i];
                        fargues = ":" + fieldNames[i];
                    }
                    else
                    {
                        fnames += "," + fieldNames[i];
                        fargues += ",:" + fieldNames[i];
                    }
                }

                // For names {"a","b"} and table t this gives "insert into t(a,b) values (:a,:b)",
                // each placeholder bound to the value at the same index.
                string qInsert = "insert into " + table + "(" + fnames + ") values (" + fargues + ")";

                NpgsqlCommand cmdx = new NpgsqlCommand(qInsert, bsConn);

                for (int i = 0; i < fieldNames.Length; i++)
                {
                    cmdx.Parameters.Add(":" + fieldNames[i], fieldTypes[i]).Value = values[i];
                }
                cmdx.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Insert data of Tranfer Object into database
        /// </summary>
        /// <param name="fieldNames">Array of fiels names</param>
        /// <param name="table">Table name</param>
        /// <param name="values">Array of TranfserObject instance</param>
        /// <returns></returns>
        public bool PgInsert(string[] fieldNames,
                            NpgsqlTypes.NpgsqlDbType[] fieldTypes,
                            string table,
                            object[] values,
                            NpgsqlTransaction pTrans)
        {
            // Same as the overload above but inside pTrans, and without the length check on names
            // and values.
            try
            {
                string fnames = "";
                string fargues = "";
                for (int i = 0; i < fieldNames.Length; i++)
                {
                    if (i == 0)
                    {
                        fnames = fieldNames[i];
                        fargues = ":" + fieldNames[i];
                    }
                    else
                    {
                        fnames += "," + fieldNames[i];
                        fargues += ",:" + fieldNames[i];
                    }
                }

                string qInsert = "insert into " + table + "(" + fnames + ") values (" + fargues + ")";

                NpgsqlCommand cmdx = new NpgsqlCommand(qInsert, bsConn);

                for (int i = 0; i < fieldNames.Length; i++)
                {
                    cmdx.Parameters.Add(":" + fieldNames[i], fieldTypes[i]).Value = values[i];
                }
                cmdx.Transaction = pTrans;
                cmdx.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lenh Update
        /// </summary>
        /// <param name="pTableName">Ten bang</param>
        /// <param name="pKeyUpdate">Field khoa</param>
        /// <param name="values">Cac gia tri</param>
        /// <returns></returns>
        public bool PgUpdate(string pTableName, string pKeyUpdate, object[] values)
        {
            // Uses the protected arrField and arrType arrays; values must match arrField by index,
            // and false is returned only when their counts differ.
            try
            {
                if (arrField.Length != values.Length) return false;

                string fnames = "";

                for (int i = 0; i < arrField.Length; i++)
                {
                    // The key column is left out of SET by a case-insensitive match, but is still
                    // bound below, so its value in the array supplies the WHERE match.
                    if (arrField[i].ToUpper() == pKeyUpdate.ToUpper())
                    {
                        continue;
                    }
                    else
                    {
                        if (fnames == "")
                            fnames = arrField[i] + " = :" + arrField[i];
                        else
                            fnames = fnames + "," + arrField[i] + " = :" + arrField[i];
                    }
                }
                // With arrField {"id","ten","gia"} and key "id" this gives "update t set ten =
                // :ten,gia = :gia where id = :id".
                string qUpdate = "update " + pTableName + " set " + fnames + " where " + pKeyUpdate + " = :" + pKeyUpdate;

                NpgsqlCommand cmdx = new NpgsqlCommand(qUpdate, bsConn);

                for (int i = 0; i < arrField.Length; i++)
                {
                    cmdx.Parameters.Add(":" + arrField[i], arrType[i]).Value = values[i];
                }
                cmdx.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Lenh Update
        /// </summary>
        /// <param name="pTable">Ten bang</param>
        /// <returns></returns>
        public bool PgUpdate(string pTable, string pFieldDel, int pValueDel, string pKeyUpdate, string pValue, NpgsqlTransaction pTrans)
        {
            // Sets one column to an integer literal for the rows whose key equals pValue, for
            // example "update t set xoa = 1 where mahh = :keyvalue".
            try
            {

                string strSQL = "update " + pTable + " set " + pFieldDel + " = " + pValueDel.ToString()
                                + " where " + pKeyUpdate + " = :keyvalue";
                NpgsqlCommand cmd = new NpgsqlCommand(strSQL, this.bsConn);
                cmd.Parameters.AddWithValue(":keyvalue", pValue);
                cmd.Transaction = pTrans;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update data of Tranfer Object to database
        /// </summary>
        /// <param name="pTableName">Table name</param>
        /// <param name="pKeyUpdate">Key field in table</param>
        /// <param name="fieldsname">Array of Field name</param>
        /// <param name="values">Values for the fields</param>
        /// <returns></returns>
        public bool PgUpdate(string pTableName, string pKeyUpdate, string[] fieldsname, NpgsqlTypes.NpgsqlDbType[] pType, object[] values)
        {
            // Like PgUpdate(string, string, object[]) but with the names, types and values passed
            // in; the key field must appear in fieldsname so its value can be bound for the WHERE.
            try
            {
                string fnames = "";

                for (int i = 0; i < fieldsname.Length; i++)
                {
                    if (fieldsname[i].ToUpper() == pKeyUpdate.ToUpper())
                    {
                        continue;
                    }
                    else
                    {
                        if (fnames == "")
                            fnames = fieldsname[i] + " = :" + fieldsname[i];
                        else
                            fnames = fnames + "," + fieldsname[i] + " = :" + fieldsname[i];
                    }
                }
                string qUpdate = "update " + pTableName + " set " + fnames + " where " + pKeyUpdate + " = :" + pKeyUpdate;

                NpgsqlCommand cmdx = new NpgsqlCommand(qUpdate, bsConn);

                for (int i = 0; i < fieldsname.Length; i++)
                {
                    cmdx.Parameters.Add(":" + fieldsname[i], pType[i]).Value = values[i];
                }
                cmdx.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update data of Tranfer Object to database
        /// </summary>
        /// <param name="pTableName">Table name</param>
        /// <param name="pKeyUpdate">Key fields in table</param>
        /// <param name="fieldsname">Array of Field name</param>
        /// <param name="values">Values for the fields</param>
        /// <returns></returns>
        public bool PgUpdate(string pTableName,
                            string[] pKeyUpdate,
                            NpgsqlTypes.NpgsqlDbType[] pTypeUpdate,
                            string[] fieldsname,
                            NpgsqlTypes.NpgsqlDbType[] pType,
                            object[] values,
                            object[] valuesUpdate,
                            NpgsqlTransaction pTrans)
        {
            // Every field in fieldsname goes into SET, and the keys are joined with "and" in
            // WHERE; since both are bound as ":" plus the name, a name must not appear in both
            // lists.
            try
            {
                string fnames = "";

                for (int i = 0; i < fieldsname.Length; i++)
                {
                    if (fnames == "")
                        fnames = fieldsname[i] + " = :" + fieldsname[i];
                    else
                        fnames = fnames + "," + fieldsname[i] + " = :" + fieldsname[i];
                }
                string snames = "";
                for (int i = 0; i < pKeyUpdate.Length; i++)
                {
                    if (snames == "")
                        snames = pKeyUpdate[i] + " = :" + pKeyUpdate[i];
                    else
                        snames = snames + " and " + pKeyUpdate[i] + " = :" + pKeyUpdate[i];
                }

                // With fields {"soluong"} and keys {"mahh","khocp"} this gives "update t set
                // soluong = :soluong where mahh = :mahh and khocp = :khocp".
                string qUpdate = "update " + pTableName + " set " + fnames + " where " + snames;

                NpgsqlCommand cmdx = new NpgsqlCommand(qUpdate, bsConn);

                for (int i = 0; i < fieldsname.Length; i++)
                {
                    cmdx.Parameters.Add(":" + fieldsname[i], pType[i]).Value = values[i];
                }
                for (int i = 0; i < pKeyUpdate.Length; i++)
                {
                    cmdx.Parameters.Add(":" + pKeyUpdate[i], pTypeUpdate[i]).Value = valuesUpdate[i];
                }
                cmdx.Transaction = pTrans;
                cmdx.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update data of Tranfer Object to database
        /// </summary>
        /// <param name="pTableName">Table name</param>
        /// <param name="pKeyUpdate">Key field in table</param>
        /// <param name="fieldsname">Array of Field name</param>
        /// <param name="values">Values for the fields</param>
        /// <returns></returns>
        public bool PgUpdate(string pTableName, string pKeyUpdate, string[] fieldsname, NpgsqlTypes.NpgsqlDbType[] pType, object[] values, NpgsqlTransaction pTrans)
        {
            // Same SET and WHERE building as the five-argument single-key PgUpdate, run inside
            // pTrans.
            try
            {
                string fnames = "";

                for (int i = 0; i < fieldsname.Length; i++)
                {
                    if (fieldsname[i].ToUpper() == pKeyUpdate.ToUpper())
                    {
                        continue;
                    }
                    else
                    {
                        if (fnames == "")
                            fnames = fieldsname[i] + " = :" + fieldsname[i];
                        else
                            fnames = fnames + "," + fieldsname[i] + " = :" + fieldsname[i];
                    }
                }
                string qUpdate = "update " + pTableName + " set " + fnames + " where " + pKeyUpdate + " = :" + pKeyUpdate;

                NpgsqlCommand cmdx = new NpgsqlCommand(qUpdate, bsConn);

                for (int i = 0; i < fieldsname.Length; i++)
                {
                    cmdx.Parameters.Add(":" + fieldsname[i], pType[i]).Value = values[i];
                }
                cmdx.Transaction = pTrans;
                cmdx.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lenh update Update
        /// </summary>
        /// <param name="pUpdateString">Lenh Update</param>
        /// <returns></returns>
        public bool PgUpdate(string pUpdateString, NpgsqlTransaction pTrans)
        {
            // Runs any statement text inside pTrans; it returns true on success and throws on
            // failure.
            try
            {
                NpgsqlCommand cmdx = new NpgsqlCommand(pUpdateString, bsConn);
                cmdx.Transaction = pTrans;
                cmdx.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lay gia tri lon nhat cua field
        /// </summary>
        /// <param name="field">Ten field</param>
        /// <param name="table">Ten bang</param>
        /// <param name="criteria">Dieu kien where</param>
        /// <returns></returns>
        public object PgMax(string field, string table, string criteria)
        {
            // The max is aliased back to the field name so GetOneValue can read it by name;
            // criteria must be non-empty because WHERE is always written, and no matching rows
            // gives DBNull, since an aggregate still returns one row.
            return GetOneValue("select max(" + field + ") as " + field + " from current." + table + " where " + criteria, field);
        }

        /// <summary>
        /// Lenh Delete
        /// Tra kq Bool
        /// </summary>
        /// <param name="strDeleteString"></param>
        /// <returns></returns>
        public bool PgDelete(string strDeleteString, NpgsqlTransaction pTrans)
        {
            // Runs the given delete text inside pTrans; the result is true on success and a
            // failure throws.
            bool tReturn = false;
            try
            {
                NpgsqlCommand cmdx = new NpgsqlCommand(strDeleteString, bsConn);
                cmdx.Transaction = pTrans;
                cmdx.ExecuteNonQuery();
                tReturn = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tReturn;
        }

        /// <summary>
        /// Deletes every row whose field equals valueDelete, bound as the :valuedelete parameter,
        /// outside any explicit transaction.
        /// </summary>
        public bool PgDelete(string field,
                      string table,
                      string valueDelete)
        {
            bool tReturn = false;
            string deleteString = "DELETE FROM " + table
                                     + " WHERE " + field + " = :valuedelete";
            try
            {
                NpgsqlCommand cmdx = new NpgsqlCommand(deleteString, bsConn);
                cmdx.Parameters.AddWithValue(":valuedelete", valueDelete);
                cmdx.ExecuteNonQuery();
                tReturn = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tReturn;
        }

        /// <summary>
        /// Same delete as the three-argument PgDelete, joined to pTrans.
        /// </summary>
        public bool PgDelete(string field, string table, string valueDelete, NpgsqlTransaction pTrans)
        {
            bool tReturn = false;
            string deleteString = "DELETE FROM " + table
                                     + " WHERE " + field + " = :valuedelete";
            try
            {
                NpgsqlCommand cmdx = new NpgsqlCommand(deleteString, bsConn);
                cmdx.Parameters.AddWithValue(":valuedelete", valueDelete);
                cmdx.Transaction = pTrans;
                cmdx.ExecuteNonQuery();
                tReturn = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return tReturn;
        }

    }
}
