-- Schema `current` of the HosPrinter.BangKe module (PostgreSQL 15).
-- Every table, column, default and function the SQL in src/ uses,
-- the audit-log table written by CmdPgSQL.GhiNhatKy, and the settings rows of current.system.
-- Runs on an empty database: psql -v ON_ERROR_STOP=1 -f db/schema.sql (running it again is harmless).
--
-- Columns that must NOT be added (they are named unqualified in joins of src/ and would become
-- ambiguous): pshdxn.tenbsbl; dmthuoc.soluong/tenbsbl/giavat/giaxuat/handung/toncuoi;
-- dmkho.tenhh/dvt/toncuoi; dmnhanvien.sohd/ngayhd/nhanct/maicd/kqcdoan/tenkhbl/tenbsbl/tuoibl/
-- dvttuoibl/ngaysinhbl/diachibl; chucnang anywhere but psquyennhom.

CREATE SCHEMA IF NOT EXISTS current;

-- ---------------------------------------------------------------------------------------------
-- Functions used inside the SQL texts
-- ---------------------------------------------------------------------------------------------

-- SQL-Server-style ISNULL: the first argument, or the default when it is NULL.
-- Called with (text,''), (text,'0'), (int/numeric,0) and (bool,false).
CREATE OR REPLACE FUNCTION current.isnull(anycompatible, anycompatible)
RETURNS anycompatible
LANGUAGE sql IMMUTABLE
AS 'SELECT COALESCE($1, $2)';

-- Zero totals become NULL (ClsCommon.TonKhoSQL*).
CREATE OR REPLACE FUNCTION current.zero2null(numeric)
RETURNS numeric
LANGUAGE sql IMMUTABLE
AS 'SELECT NULLIF($1, 0)';

-- ---------------------------------------------------------------------------------------------
-- Documents
-- ---------------------------------------------------------------------------------------------

-- Document header (retail 'xbl', outpatient 'xbb', 'nkt', ...).
CREATE TABLE IF NOT EXISTS current.chungtu
(
    oid         bigserial,              -- the entity class has an oid (PG >= 12 has no system oid)
    thangkt     text,
    namkt       text,
    loaixn      text,
    sohd        text,
    ngayhd      date,
    giolap      timestamp,
    madv        text,
    khochan     text,
    khole       text,
    makh        text,
    mabn        text,
    madt        text,
    manv        text,
    kho         text,                   -- '01' Western, '06' / '0601' traditional
    tenmay      text,
    taikhoan    text,
    userin      text,
    tenkhbl     text,                   -- buyer name
    tenbsbl     text,                   -- prescriber name
    kqcdoan     text,
    maicd       text,
    nhanct      text,
    gioitinhbl  numeric,                -- 1 male, 0 female
    tuoibl      numeric,
    dvttuoibl   numeric,                -- 1 years, 2 months, 3 days
    ngaysinhbl  date,
    diachibl    text,
    ngayuong    numeric,
    thanhtien   numeric,
    ptbanle     numeric,
    dain        numeric,                -- 0 / 1 printed-locked / 2,3 / 9
    loaitoa     numeric,
    noitru      integer DEFAULT 0,
    vat         integer,
    bant        integer,
    toatutruc   integer DEFAULT 0,
    kyhieu      text,
    thanhtoan   text,
    pay_payid   text,
    dathu       integer,
    solanin     integer DEFAULT 0,
    ngayin      timestamp,
    xoa         integer DEFAULT 0,
    ngayxoa     timestamp
);

-- Document lines.
CREATE TABLE IF NOT EXISTS current.pshdxn
(
    oid         bigserial,
    stt         numeric,
    thangkt     text,
    namkt       text,
    loaixn      text,
    sohd        text,
    ngayhd      date,
    giolap      timestamp,
    madv        text,
    khochan     text,
    khole       text,
    makh        text,
    mabn        text,
    madt        text,
    mahh        text,
    giavat      numeric,
    giaban      numeric,
    handung     text,
    solo        text,
    visa        text,
    soluong     numeric,
    theodon     numeric,
    thanhtien   numeric,
    tienvat     numeric,
    ptbanle     numeric,
    taikhoan    text,
    tenmay      text,
    userin      text,
    dain        numeric,                -- 0 / 1 / 2,3 / 9
    loaitoa     numeric,
    noitru      integer DEFAULT 0,
    vat         integer,
    bant        integer,
    bhyt        integer,
    toatutruc   integer DEFAULT 0,
    tamin       integer,
    kyhieu      text,                   -- 'TVT', 'TMO', ''
    thanhtoan   text,                   -- '', '1'
    soctvp      text,                   -- non-empty = paid
    cachuong    text,
    lieu_dung   text,
    pay_type    text,
    pay_payid   text,
    ngayin      timestamp,
    xoa         integer DEFAULT 0,
    ngayxoa     timestamp
);

-- Document numbering counter (current.generatesohd reads it).
CREATE TABLE IF NOT EXISTS current.capsoct
(
    thangkt     text NOT NULL,
    namkt       text NOT NULL,
    loaixn      text NOT NULL,
    tenmay      text NOT NULL,
    maloai      text NOT NULL,
    stt         numeric,
    PRIMARY KEY (thangkt, namkt, loaixn, tenmay, maloai)
);

-- Scratch lines of a document being edited.
CREATE TABLE IF NOT EXISTS current.tkdatatemp
(
    madv        text,
    khocp       text,
    formstatus  text,                   -- 'T' add, 'S' edit
    mahh        text,
    giavat      numeric,
    giaxuat     numeric,
    handung     text,
    visa        text,
    solo        text,
    soluong     numeric,
    sohd        text,
    ngaylv      date,
    loaixn      text,
    trangthai   text,                   -- '0', '1', '2'
    change      text,                   -- '0', '1'
    tenmay      text,
    module      text,
    tenmaywin   text
);

-- ---------------------------------------------------------------------------------------------
-- Stock
-- ---------------------------------------------------------------------------------------------

-- Stock per store / month / lot.
CREATE TABLE IF NOT EXISTS current.pstonkho
(
    oid         bigserial,
    thangkt     text,
    namkt       text,
    khocp       text,
    madv        text,
    mahh        text,
    giavat      numeric,
    giaxuat     numeric,
    giabhyt     numeric,
    handung     text,
    solo        text,
    visa        text,
    tondau      numeric,
    nhap        numeric,
    xuat        numeric,
    toncuoi     numeric,
    tamxuat     numeric,
    uutien      text,                   -- '2' = left out of the pickers
    xoa         integer DEFAULT 0
);

-- Items of a store catalogue (makho).
CREATE TABLE IF NOT EXISTS current.dmkho
(
    makho       text NOT NULL,
    mahh        text NOT NULL,
    PRIMARY KEY (makho, mahh)
);

-- ---------------------------------------------------------------------------------------------
-- Code lists
-- ---------------------------------------------------------------------------------------------

-- Item master.
CREATE TABLE IF NOT EXISTS current.dmthuoc
(
    mahh        text PRIMARY KEY,
    tenhh       text,
    tenhc       text,
    dvt         text,
    hamluong    text,
    kho         text,                   -- '01', '06'
    khoql       text,
    manhom      text,
    maloai      text,                   -- 'N' narcotic, 'HT' psychotropic
    nhasx       text,
    nuocsx      text,
    dachat      integer,
    tienich     integer                 -- 0/1, not boolean
);

-- Stores.
CREATE TABLE IF NOT EXISTS current.dmkhocp
(
    khocp       text PRIMARY KEY,
    diengiai    text,
    loai        integer,                -- 2 = retail store
    khocpc      text,                   -- parent store
    khoaduoc    integer                 -- 1 / 2
);

CREATE TABLE IF NOT EXISTS current.dmloaikhoql
(
    kho         text,
    diengiai    text
);

CREATE TABLE IF NOT EXISTS current.dmkhoql
(
    khoql       text,
    diengiai    text,
    kho         text
);

CREATE TABLE IF NOT EXISTS current.dmnhomsp
(
    manhom      text,
    tennhom     text
);

CREATE TABLE IF NOT EXISTS current.dmquocgia
(
    maqg        text,
    tenqg       text
);

CREATE TABLE IF NOT EXISTS current.dmdoituong
(
    madt        text,
    tendt       text,
    bhyt        integer                 -- 0 fee, 1 insurance, 2 child, 3 free
);

CREATE TABLE IF NOT EXISTS current.dmdonvi
(
    madv        text,
    tendv       text,
    loaidv      integer,
    dieutri     text,                   -- '1' = treating department
    khoaduoc    integer
);

CREATE TABLE IF NOT EXISTS current.dmnhanvien
(
    manv        text PRIMARY KEY,
    holot       text,
    ten         text,
    taikhoan    text,
    madv        text,
    duockham    text,                   -- '1' = may prescribe
    trangthai   text,                   -- '1' = active
    chuky       bytea                   -- signature image
);

CREATE TABLE IF NOT EXISTS current.dmbenhnhan
(
    mabn        text,
    holot       text,
    ten         text,
    diachi      text
);

CREATE TABLE IF NOT EXISTS current.psdangky
(
    mabn        text,
    makb        text,
    maba        text,
    tuoi        numeric,
    dvttuoi     numeric                 -- 1 years, 2 months, 3 days
);

-- ---------------------------------------------------------------------------------------------
-- Calendar, settings, report footers
-- ---------------------------------------------------------------------------------------------

CREATE TABLE IF NOT EXISTS current.thangkt
(
    thangkt     text NOT NULL,
    namkt       text NOT NULL,
    ngaybd      date NOT NULL,
    ngaykt      date,                   -- NULL = month still open
    dakhoa      boolean,
    PRIMARY KEY (thangkt, namkt)
);

CREATE TABLE IF NOT EXISTS current.ngaylv
(
    ngay        date,
    thang       text,                   -- 'MM/YYYY'
    dakhoa      boolean
);

CREATE TABLE IF NOT EXISTS current.system
(
    tents       text,
    giatri      text
);

CREATE TABLE IF NOT EXISTS current.configbc
(
    mabc        text,                   -- 'xuatc21', 'bkxuatkbsp'
    macotbc     text,
    giatri      text,
    stt         integer
);

-- ---------------------------------------------------------------------------------------------
-- Users and rights
-- ---------------------------------------------------------------------------------------------

CREATE TABLE IF NOT EXISTS current.psquyennhom
(
    manhom      text,
    chucnang    text,
    xem         boolean,
    nhap        boolean,
    xuat        boolean,
    xoa         boolean,
    chinh       boolean,
    admin       boolean
);

CREATE TABLE IF NOT EXISTS current.psndnhom
(
    manhom      text,
    taikhoan    text
);

CREATE TABLE IF NOT EXISTS current.dmnhomnd
(
    manhom      text,
    admin       boolean
);

CREATE TABLE IF NOT EXISTS current.psquyenmenu
(
    taikhoan    text,
    module      text,                   -- 'Printer'
    xem         boolean
);

CREATE TABLE IF NOT EXISTS current.configquyen
(
    taikhoan    text,
    khocp       text,
    module      text,                   -- Application.ProductName
    cap1        text,
    cap2        text,
    menutitle   text,
    xem         integer,                -- 0/1
    thaydoi     integer,                -- 0/1
    stt         numeric
);

-- ---------------------------------------------------------------------------------------------
-- Audit log written by CmdPgSQL.GhiNhatKy / GetSQLGhiNhatKy
-- ---------------------------------------------------------------------------------------------

CREATE TABLE IF NOT EXISTS current.nhatky
(
    oid         bigserial,
    taikhoan    text,                   -- account
    tenmay      text,                   -- machine
    thaotac     text,                   -- action: 'Xóa', 'Chỉnh', 'Mở khóa bán lẻ'
    sohd        text,                   -- document number
    module      text,                   -- Application.ProductName
    noidung     text,                   -- description
    khocp       text,                   -- store code (may be NULL)
    ngaygio     timestamp NOT NULL DEFAULT LOCALTIMESTAMP
);

-- ---------------------------------------------------------------------------------------------
-- Stored functions called with CommandType.StoredProcedure
-- ---------------------------------------------------------------------------------------------
-- PgFunctionsBangKe.GetOneValueStore names its parameters "$01", "$11", "$21", ... and Npgsql 4.1
-- calls `SELECT * FROM f("$01" := $1, "$11" := $2, ...)`, so the parameters carry those names.

-- Next document number for (month, year, machine, movement type, numbering kind):
-- the counter of current.capsoct plus one (the insert then stores stt = 1 or stt + 1).
CREATE OR REPLACE FUNCTION current.generatesohd("$01" text, "$11" text, "$21" text, "$31" text, "$41" text)
RETURNS integer
LANGUAGE sql STABLE
AS $fn$
    SELECT (COALESCE(MAX(stt), 0) + 1)::integer
    FROM current.capsoct
    WHERE thangkt = $1      -- thangkt
      AND namkt   = $2      -- namkt
      AND tenmay  = $3      -- tenmay
      AND loaixn  = $4      -- loaixn
      AND maloai  = $5      -- maloai
$fn$;

-- Next number for a movement type in a month (PgFunctionsBangKe.GetMaxSoHD; no caller in src/):
-- the count of its documents plus one.
CREATE OR REPLACE FUNCTION current.generateloaixn("$01" text, "$11" text, "$21" text)
RETURNS integer
LANGUAGE sql STABLE
AS $fn$
    SELECT (COUNT(*) + 1)::integer
    FROM current.chungtu
    WHERE loaixn  = $1      -- loaixn
      AND thangkt = $2      -- thangkt
      AND namkt   = $3      -- namkt
$fn$;

-- ---------------------------------------------------------------------------------------------
-- Settings read by the code (HOSSytem.GetThamSo: upper(tents) = upper(key)), plain defaults
-- ---------------------------------------------------------------------------------------------

INSERT INTO current.system (tents, giatri)
SELECT v.tents, v.giatri
FROM (VALUES
    ('DongvaTayDuoc',           ''),            -- prescription type: '01' Western only, '06' traditional only, '' either (chosen per document)
    ('timkiemhh',               ''),            -- item search mode (read, never used)
    ('mabvbh',                  '00000'),       -- hospital code: a neutral code = no hospital-specific layouts or columns
    ('ptbanle',                 '0'),           -- retail markup percent (used only for hospital 93102)
    ('sdmauphieuthu',           '0'),           -- receipt template '0'..'4'
    ('dienthoai',               ''),            -- phone number printed on receipts
    ('kd.phieuthu',             '1'),           -- receipt copies printed when run by the pharmacy department
    ('ntbanle.sobanin',         '1'),           -- receipt copies printed when run by the drugstore
    ('tensyt',                  'Sở Y tế'),     -- health department name (report header)
    ('tenbv',                   'Bệnh viện'),   -- hospital name (report header)
    ('banleluukhoa',            '0'),           -- '1' = new retail documents are saved locked (dain = 1)
    ('bangoaitru',              '0'),           -- '1' = enables the BANT check box of the outpatient statistics
    ('temchidinhuong.tenmayin', ''),            -- label printer name (read only for hospital 96133)
    -- Options of each run mode (HisObj.OptionPrinter.Khoaduoc / .Nhathuoc): enum values by name.
    ('khoaduoc.IsUseQRCodeBanLe',            '0'),               -- '1' = QR payment for retail sales
    ('nhathuoc.IsUseQRCodeBanLe',            '0'),
    ('khoaduoc.V_AllowMoKhoaCTDathu',        'Default'),         -- BinhNhan_ChungTu_CaiDat = no unlock once paid
    ('nhathuoc.V_AllowMoKhoaCTDathu',        'Default'),
    ('khoaduoc.V_BanLe_Nhapdiachi',          'KhongKiemTra'),    -- BatBuoc / CanhBaoChapNhanLuu: empty address blocks / warns
    ('nhathuoc.V_BanLe_Nhapdiachi',          'KhongKiemTra'),
    ('khoaduoc.V_QuanlyKhoTheoLoHangHoa',    'Khong'),           -- Co = stock tracked per lot (solo)
    ('nhathuoc.V_QuanlyKhoTheoLoHangHoa',    'Khong'),
    ('khoaduoc.V_XuatBanLe_KhacNgayHeThong', 'KhongChoPhep'),    -- DacBietCanhBao = only warn when the working date is not today
    ('nhathuoc.V_XuatBanLe_KhacNgayHeThong', 'KhongChoPhep'),
    -- Hospital switches (HisPrivateCode, HosFees.callForm): '1' = on.
    ('MabvIsKhoTienIch',           '0'),    -- the store separates convenience goods
    ('MabvIsUseQRCode',            '0'),    -- QR payment may be used at all
    ('MabvUsePrinterCreateThuchi', '0'),    -- fee receipts are made from this module (Lập hóa đơn)
    ('MabvIsUsedHddtVnpt',         '0')     -- the hospital issues e-invoices (Lập hóa đơn)
) AS v(tents, giatri)
WHERE NOT EXISTS (SELECT 1 FROM current.system s WHERE upper(s.tents) = upper(v.tents));
