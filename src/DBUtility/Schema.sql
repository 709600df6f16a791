-- The tables of one database, in SQLite's dialect. Every account set's database, and the
-- master databases "主体信息" and "new主体信息", are made by running this file.
-- Dates are stored as text 'yyyy-MM-dd HH:mm:ss'.

-- == master: account sets ==
CREATE TABLE IF NOT EXISTS matrix (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ZTCode TEXT NOT NULL DEFAULT '',
    ZTName TEXT NOT NULL DEFAULT '',
    ZTIPAdress TEXT NOT NULL DEFAULT '',
    VirtualName TEXT NOT NULL DEFAULT '',
    Flag TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT ''
);

-- == the accounting system's tables ==
-- Trees (products, customers, employees, ...) keep typeId, ParId ('00000' at the root),
-- leveal and sonnum (the count of children; 0 for a leaf).
CREATE TABLE IF NOT EXISTS ptype (
    typeId TEXT PRIMARY KEY,
    ParId TEXT NOT NULL DEFAULT '00000',
    leveal INTEGER NOT NULL DEFAULT 1,
    sonnum INTEGER NOT NULL DEFAULT 0,
    UserCode TEXT NOT NULL DEFAULT '',
    FullName TEXT NOT NULL DEFAULT '',
    Name TEXT NOT NULL DEFAULT '',
    NamePy TEXT NOT NULL DEFAULT '',
    Standard TEXT NOT NULL DEFAULT '',
    Type TEXT NOT NULL DEFAULT '',
    Area TEXT NOT NULL DEFAULT '',
    Unit1 TEXT NOT NULL DEFAULT '',
    BarCode TEXT NOT NULL DEFAULT '',
    CostPrice REAL NOT NULL DEFAULT 0,
    Comment TEXT NOT NULL DEFAULT '',
    deleted INTEGER NOT NULL DEFAULT 0,
    -- approval number and maker
    PerMitNo TEXT NOT NULL DEFAULT '',
    Vendor TEXT NOT NULL DEFAULT ''
);

-- Units of a product: UnitId 1 is the base unit; URate is base units per unit.
CREATE TABLE IF NOT EXISTS PtypeUnit (
    PtypeId TEXT NOT NULL,
    UnitId INTEGER NOT NULL,
    UnitName TEXT NOT NULL DEFAULT '',
    URate REAL NOT NULL DEFAULT 1,
    BarCode TEXT NOT NULL DEFAULT '',
    IsDefault INTEGER NOT NULL DEFAULT 0,
    PRIMARY KEY (PtypeId, UnitId)
);

-- Prices of a product by unit and price type (SaleOrBuy: 0 sale, 1 buy).
CREATE TABLE IF NOT EXISTS PtypePrice (
    PtypeId TEXT NOT NULL,
    UnitId INTEGER NOT NULL DEFAULT 1,
    PriceType TEXT NOT NULL,
    PriceName TEXT NOT NULL DEFAULT '',
    SaleOrBuy INTEGER NOT NULL DEFAULT 0,
    Price REAL NOT NULL DEFAULT 0,
    PRIMARY KEY (PtypeId, UnitId, PriceType)
);

-- Customers and suppliers; ArTotal and ApTotal are the receivable and payable balances.
CREATE TABLE IF NOT EXISTS btype (
    typeId TEXT PRIMARY KEY,
    ParId TEXT NOT NULL DEFAULT '00000',
    leveal INTEGER NOT NULL DEFAULT 1,
    sonnum INTEGER NOT NULL DEFAULT 0,
    UserCode TEXT NOT NULL DEFAULT '',
    FullName TEXT NOT NULL DEFAULT '',
    Name TEXT NOT NULL DEFAULT '',
    NamePy TEXT NOT NULL DEFAULT '',
    Person TEXT NOT NULL DEFAULT '',
    Tel TEXT NOT NULL DEFAULT '',
    Address TEXT NOT NULL DEFAULT '',
    Longitude REAL,
    Latitude REAL,
    ArTotal REAL NOT NULL DEFAULT 0,
    ApTotal REAL NOT NULL DEFAULT 0,
    STypeId TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    deleted INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS employee (
    typeId TEXT PRIMARY KEY,
    ParId TEXT NOT NULL DEFAULT '00000',
    leveal INTEGER NOT NULL DEFAULT 1,
    sonnum INTEGER NOT NULL DEFAULT 0,
    UserCode TEXT NOT NULL DEFAULT '',
    FullName TEXT NOT NULL DEFAULT '',
    DtypeId TEXT NOT NULL DEFAULT '',
    Tel TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    deleted INTEGER NOT NULL DEFAULT 0
);

-- Warehouses.
CREATE TABLE IF NOT EXISTS stock (
    typeId TEXT PRIMARY KEY,
    ParId TEXT NOT NULL DEFAULT '00000',
    leveal INTEGER NOT NULL DEFAULT 1,
    sonnum INTEGER NOT NULL DEFAULT 0,
    UserCode TEXT NOT NULL DEFAULT '',
    FullName TEXT NOT NULL DEFAULT '',
    STypeId TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    deleted INTEGER NOT NULL DEFAULT 0,
    -- the dealer (customer) that owns the warehouse
    DealerBtypeId TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS department (
    typeId TEXT PRIMARY KEY,
    ParId TEXT NOT NULL DEFAULT '00000',
    leveal INTEGER NOT NULL DEFAULT 1,
    sonnum INTEGER NOT NULL DEFAULT 0,
    UserCode TEXT NOT NULL DEFAULT '',
    FullName TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    deleted INTEGER NOT NULL DEFAULT 0
);

-- Branches.
CREATE TABLE IF NOT EXISTS Stype (
    typeId TEXT PRIMARY KEY,
    ParId TEXT NOT NULL DEFAULT '00000',
    leveal INTEGER NOT NULL DEFAULT 1,
    sonnum INTEGER NOT NULL DEFAULT 0,
    UserCode TEXT NOT NULL DEFAULT '',
    FullName TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    deleted INTEGER NOT NULL DEFAULT 0
);

-- Accounting items (cash, bank, expenses, ...); Total is the balance.
CREATE TABLE IF NOT EXISTS atype (
    typeId TEXT PRIMARY KEY,
    ParId TEXT NOT NULL DEFAULT '00000',
    leveal INTEGER NOT NULL DEFAULT 1,
    sonnum INTEGER NOT NULL DEFAULT 0,
    UserCode TEXT NOT NULL DEFAULT '',
    FullName TEXT NOT NULL DEFAULT '',
    Total REAL NOT NULL DEFAULT 0,
    Comment TEXT NOT NULL DEFAULT '',
    deleted INTEGER NOT NULL DEFAULT 0
);

-- Stock by warehouse and product (and job number where a product keeps them).
CREATE TABLE IF NOT EXISTS GoodsStocks (
    KtypeId TEXT NOT NULL,
    PtypeId TEXT NOT NULL,
    JobNumber TEXT NOT NULL DEFAULT '',
    Qty REAL NOT NULL DEFAULT 0,
    Price REAL NOT NULL DEFAULT 0,
    Total REAL NOT NULL DEFAULT 0,
    PRIMARY KEY (KtypeId, PtypeId, JobNumber)
);

-- Bill headers of the accounting system. VchType is the bill type code of DBUtility.Billtype
-- (177 sale, 179 sale return, 329 purchase, 331 purchase return, 442 collection, 443 payment,
-- ...). Draft is 1 until the bill is posted; RedWord 1 marks a cancelled bill.
CREATE TABLE IF NOT EXISTS BillIndex (
    Vchcode INTEGER PRIMARY KEY AUTOINCREMENT,
    BillDate TEXT NOT NULL DEFAULT '',
    BillCode TEXT NOT NULL DEFAULT '',
    VchType INTEGER NOT NULL,
    BtypeId TEXT NOT NULL DEFAULT '',
    EtypeId TEXT NOT NULL DEFAULT '',
    KtypeId TEXT NOT NULL DEFAULT '',
    KtypeId2 TEXT NOT NULL DEFAULT '',
    DtypeId TEXT NOT NULL DEFAULT '',
    STypeId TEXT NOT NULL DEFAULT '',
    -- the employee who made the bill, and the one who receives a sent transfer
    InputNo TEXT NOT NULL DEFAULT '',
    ReceiverId TEXT NOT NULL DEFAULT '',
    Total REAL NOT NULL DEFAULT 0,
    Comment TEXT NOT NULL DEFAULT '',
    Summary TEXT NOT NULL DEFAULT '',
    Draft INTEGER NOT NULL DEFAULT 1,
    RedWord INTEGER NOT NULL DEFAULT 0,
    -- flags of an order that a customer stock bill draws on: paused, in use, finished
    OrderStop INTEGER NOT NULL DEFAULT 0,
    OrderUsed INTEGER NOT NULL DEFAULT 0,
    OrderOver INTEGER NOT NULL DEFAULT 0,
    -- delivery date ('' when none) and the time the bill was saved
    DeliveryDate TEXT NOT NULL DEFAULT '',
    SaveDate TEXT NOT NULL DEFAULT ''
);

-- Bill lines: products (Qty positive in, negative out of KtypeId) or, on money bills,
-- accounting items in AtypeId with Total.
CREATE TABLE IF NOT EXISTS BillDetail (
    DetailId INTEGER PRIMARY KEY AUTOINCREMENT,
    Vchcode INTEGER NOT NULL,
    VchType INTEGER NOT NULL,
    BillDate TEXT NOT NULL DEFAULT '',
    PtypeId TEXT NOT NULL DEFAULT '',
    AtypeId TEXT NOT NULL DEFAULT '',
    KtypeId TEXT NOT NULL DEFAULT '',
    BtypeId TEXT NOT NULL DEFAULT '',
    EtypeId TEXT NOT NULL DEFAULT '',
    JobNumber TEXT NOT NULL DEFAULT '',
    UnitId INTEGER NOT NULL DEFAULT 1,
    Qty REAL NOT NULL DEFAULT 0,
    Price REAL NOT NULL DEFAULT 0,
    Discount REAL NOT NULL DEFAULT 1,
    Total REAL NOT NULL DEFAULT 0,
    CostPrice REAL NOT NULL DEFAULT 0,
    Comment TEXT NOT NULL DEFAULT '',
    Draft INTEGER NOT NULL DEFAULT 1,
    -- colour and size (ColorType, SizeType); quantity delivered against an order line
    ColorId TEXT NOT NULL DEFAULT '',
    SizeId TEXT NOT NULL DEFAULT '',
    ToQty REAL NOT NULL DEFAULT 0
);

-- == the service's own tables ==
-- Staff users of the phone service; a dealer's users are in Belrator_DealersUser.
CREATE TABLE IF NOT EXISTS Belrator_User (
    LoginID TEXT PRIMARY KEY,
    PassWord TEXT NOT NULL DEFAULT '',
    UserName TEXT NOT NULL DEFAULT '',
    ETypeID TEXT NOT NULL DEFAULT '',
    Mobile TEXT NOT NULL DEFAULT '',
    RoleName TEXT NOT NULL DEFAULT '',
    State TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    -- the user's shift (Belrator_Shift)
    ShiftID TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Belrator_DealersUser (
    LoginID TEXT PRIMARY KEY,
    PassWord TEXT NOT NULL DEFAULT '',
    UserName TEXT NOT NULL DEFAULT '',
    BTypeID TEXT NOT NULL DEFAULT ''
);

-- The service's modules and their versions.
CREATE TABLE IF NOT EXISTS Belrator_Module (
    ModuleName TEXT PRIMARY KEY,
    ProductExpandByBelrator1 TEXT NOT NULL DEFAULT ''
);

-- The phone bills (Belrator_BillIndex) and their lines (Belrator_BillIndex_List); a line
-- needs its product (PTypeID_).
CREATE TABLE IF NOT EXISTS Belrator_BillIndex (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    BillNumberID TEXT NOT NULL DEFAULT '',
    LoginID TEXT NOT NULL DEFAULT '',
    LoginName TEXT NOT NULL DEFAULT '',
    UserTypeID TEXT NOT NULL DEFAULT '',
    UserFullName TEXT NOT NULL DEFAULT '',
    LoginDate TEXT NOT NULL DEFAULT '',
    BillDate TEXT NOT NULL DEFAULT '',
    BillType TEXT NOT NULL DEFAULT '',
    BillTypeID TEXT NOT NULL DEFAULT '',
    BTypeID_ TEXT NOT NULL DEFAULT '',
    KTypeID_ TEXT NOT NULL DEFAULT '',
    KTypeID2_ TEXT NOT NULL DEFAULT '',
    ETypeID_ TEXT NOT NULL DEFAULT '',
    DTypeID_ TEXT NOT NULL DEFAULT '',
    PreferenceMoney TEXT NOT NULL DEFAULT '',
    PayATypeID_ TEXT NOT NULL DEFAULT '',
    PayATypeName TEXT NOT NULL DEFAULT '',
    PayMoney TEXT NOT NULL DEFAULT '',
    PriceTrack TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    State TEXT NOT NULL DEFAULT '',
    -- the bill's image (UpdateBill)
    BillImage BLOB NOT NULL DEFAULT x''
);

CREATE TABLE IF NOT EXISTS Belrator_BillIndex_List (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    BillNumberID TEXT NOT NULL DEFAULT '',
    DetailRowID TEXT NOT NULL DEFAULT '',
    PTypeID_ TEXT NOT NULL,
    PTypeName TEXT NOT NULL DEFAULT '',
    KTypeID_ TEXT NOT NULL DEFAULT '',
    KTypeID2_ TEXT NOT NULL DEFAULT '',
    UnitID_ TEXT NOT NULL DEFAULT '',
    UintName TEXT NOT NULL DEFAULT '',
    UintNum TEXT NOT NULL DEFAULT '',
    UintRate TEXT NOT NULL DEFAULT '',
    PDAQty TEXT NOT NULL DEFAULT '',
    PDAPrice TEXT NOT NULL DEFAULT '',
    PDADiscount TEXT NOT NULL DEFAULT '',
    PDADistPrice TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    -- read into a line's warehouse when KTypeID_ is empty; nothing writes it
    KTypeID TEXT NOT NULL DEFAULT ''
);

-- == registration ==
-- Phones registered to the service. PhoneNum is the phone's serial number (IMEI); State is
-- 0 in use, 1 stopped, 2 frozen, 3 refused; AuthCode is the authorisation code that the
-- licensing side writes (empty until then); Deleted is '0' for a live row; VirtualName is the
-- virtual directory of the account set ('' when the database serves one).
CREATE TABLE IF NOT EXISTS Belrator_Register (
    GUID TEXT PRIMARY KEY,
    PhoneNum TEXT NOT NULL DEFAULT '',
    PhoneType TEXT NOT NULL DEFAULT '',
    PhoneTel TEXT NOT NULL DEFAULT '',
    LoginID TEXT NOT NULL DEFAULT '',
    LoginName TEXT NOT NULL DEFAULT '',
    UsePeople TEXT NOT NULL DEFAULT '',
    RegDate TEXT NOT NULL DEFAULT '',
    State INTEGER NOT NULL DEFAULT 0,
    UpID TEXT NOT NULL DEFAULT '',
    AuthCode TEXT NOT NULL DEFAULT '',
    Deleted TEXT NOT NULL DEFAULT '0',
    VirtualName TEXT NOT NULL DEFAULT ''
);

-- == phone bills, cards, customer stock ==

-- Inspections of sale bills (BillIndex Vchcode of type 177), one a sale.
CREATE TABLE IF NOT EXISTS Belrator_YanHuo (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    Vchcode TEXT NOT NULL UNIQUE,
    BillDate TEXT NOT NULL DEFAULT '',
    BillCode TEXT NOT NULL DEFAULT '',
    BtypeId TEXT NOT NULL DEFAULT '',
    EtypeId TEXT NOT NULL DEFAULT '',
    KtypeId TEXT NOT NULL DEFAULT '',
    KtypeId2 TEXT NOT NULL DEFAULT '',
    InputNo TEXT NOT NULL DEFAULT '',
    DtypeId TEXT NOT NULL DEFAULT '',
    InputNo1 TEXT NOT NULL DEFAULT '',
    InputNo2 TEXT NOT NULL DEFAULT '',
    InputNo3 TEXT NOT NULL DEFAULT '',
    InputNo4 TEXT NOT NULL DEFAULT '',
    InputNo5 TEXT NOT NULL DEFAULT '',
    BranchId TEXT NOT NULL DEFAULT '',
    BranchId2 TEXT NOT NULL DEFAULT '',
    Qty TEXT NOT NULL DEFAULT '',
    Total TEXT NOT NULL DEFAULT ''
);

-- The customers' barcode table: a customer's own code (Billnumberid) for a product and unit.
CREATE TABLE IF NOT EXISTS Belrator_BtypeCard (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    BtypeId TEXT NOT NULL,
    Billnumberid TEXT NOT NULL DEFAULT '',
    Ptypeid TEXT NOT NULL DEFAULT '',
    Ptypename TEXT NOT NULL DEFAULT '',
    Qty TEXT NOT NULL DEFAULT '',
    UnitId_ TEXT NOT NULL DEFAULT '',
    UnitName TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT ''
);

-- Customer cards and their lines (PTypeID_2: a product id the BLL falls back on).
CREATE TABLE IF NOT EXISTS Belrator_CusCard (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    BillNumberID TEXT NOT NULL DEFAULT '',
    LoginID TEXT NOT NULL DEFAULT '',
    LoginName TEXT NOT NULL DEFAULT '',
    UserTypeID TEXT NOT NULL DEFAULT '',
    UserFullName TEXT NOT NULL DEFAULT '',
    LoginDate TEXT NOT NULL DEFAULT '',
    BillDate TEXT NOT NULL DEFAULT '',
    BillType TEXT NOT NULL DEFAULT '',
    BillTypeID TEXT NOT NULL DEFAULT '',
    BTypeID_ TEXT NOT NULL DEFAULT '',
    KTypeID_ TEXT NOT NULL DEFAULT '',
    KTypeID2_ TEXT NOT NULL DEFAULT '',
    ETypeID_ TEXT NOT NULL DEFAULT '',
    DTypeID_ TEXT NOT NULL DEFAULT '',
    PreferenceMoney TEXT NOT NULL DEFAULT '',
    PayATypeID_ TEXT NOT NULL DEFAULT '',
    PayATypeName TEXT NOT NULL DEFAULT '',
    PayMoney TEXT NOT NULL DEFAULT '',
    PriceTrack TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    State TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Belrator_CusCard_list (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    BillNumberID TEXT NOT NULL DEFAULT '',
    DetailRowID TEXT NOT NULL DEFAULT '',
    PTypeID_2 TEXT NOT NULL DEFAULT '',
    PTypeID_ TEXT NOT NULL DEFAULT '',
    PTypeName TEXT NOT NULL DEFAULT '',
    KTypeID_ TEXT NOT NULL DEFAULT '',
    KTypeID2_ TEXT NOT NULL DEFAULT '',
    UnitID_ TEXT NOT NULL DEFAULT '',
    UintName TEXT NOT NULL DEFAULT '',
    UintNum TEXT NOT NULL DEFAULT '',
    UintRate TEXT NOT NULL DEFAULT '',
    PDAQty TEXT NOT NULL DEFAULT '',
    PDAPrice TEXT NOT NULL DEFAULT '',
    PDADiscount TEXT NOT NULL DEFAULT '',
    PDADistPrice TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT ''
);

-- Customer stock bills and their lines (named as the BLL reads them: PTypeID, KTypeID1,
-- KTypeID2, UnitID; KTypeID, when not empty, is read as the product id; nothing writes it).
CREATE TABLE IF NOT EXISTS belrator_cusstock (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    BillNumberID TEXT NOT NULL DEFAULT '',
    LoginID TEXT NOT NULL DEFAULT '',
    LoginName TEXT NOT NULL DEFAULT '',
    UserTypeID TEXT NOT NULL DEFAULT '',
    UserFullName TEXT NOT NULL DEFAULT '',
    LoginDate TEXT NOT NULL DEFAULT '',
    BillDate TEXT NOT NULL DEFAULT '',
    BillType TEXT NOT NULL DEFAULT '',
    BillTypeID TEXT NOT NULL DEFAULT '',
    BTypeID_ TEXT NOT NULL DEFAULT '',
    KTypeID_ TEXT NOT NULL DEFAULT '',
    KTypeID2_ TEXT NOT NULL DEFAULT '',
    ETypeID_ TEXT NOT NULL DEFAULT '',
    DTypeID_ TEXT NOT NULL DEFAULT '',
    PreferenceMoney TEXT NOT NULL DEFAULT '',
    PayATypeID_ TEXT NOT NULL DEFAULT '',
    PayATypeName TEXT NOT NULL DEFAULT '',
    PayMoney TEXT NOT NULL DEFAULT '',
    PriceTrack TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    State TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS belrator_cusstock_list (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    BillNumberID TEXT NOT NULL DEFAULT '',
    DetailRowID TEXT NOT NULL DEFAULT '',
    KTypeID TEXT NOT NULL DEFAULT '',
    PTypeID TEXT NOT NULL DEFAULT '',
    PTypeName TEXT NOT NULL DEFAULT '',
    KTypeID1 TEXT NOT NULL DEFAULT '',
    KTypeID2 TEXT NOT NULL DEFAULT '',
    UnitID TEXT NOT NULL DEFAULT '',
    UintName TEXT NOT NULL DEFAULT '',
    UintNum TEXT NOT NULL DEFAULT '',
    UintRate TEXT NOT NULL DEFAULT '',
    PDAQty TEXT NOT NULL DEFAULT '',
    PDAPrice TEXT NOT NULL DEFAULT '',
    PDADiscount TEXT NOT NULL DEFAULT '',
    PDADistPrice TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT ''
);

-- == posting and approval ==
-- Phone bills pushed to the accounting bill tables: the phone bill's GUID, the accounting bill
-- (BillIndex.Vchcode) that it became, and the image sent with it.
CREATE TABLE IF NOT EXISTS Belrator_SubmitBill (
    BillNumberID TEXT PRIMARY KEY,
    Vchcode INTEGER NOT NULL,
    Image TEXT NOT NULL DEFAULT '',
    SubmitDate TEXT NOT NULL DEFAULT ''
);

-- Audit steps of a bill type (VchType), done in Step order; any auditor of a step may pass it.
-- AudType 1 audit, 2 price check.
CREATE TABLE IF NOT EXISTS BillAuditStep (
    VchType INTEGER NOT NULL,
    Step INTEGER NOT NULL,
    EtypeId TEXT NOT NULL,
    AudType INTEGER NOT NULL DEFAULT 1,
    PRIMARY KEY (VchType, Step, EtypeId)
);

-- The audit trail of bills: AudState 1 passed, 2 rejected.
CREATE TABLE IF NOT EXISTS BillAudit (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Vchcode INTEGER NOT NULL,
    Step INTEGER NOT NULL,
    EtypeId TEXT NOT NULL DEFAULT '',
    AudState INTEGER NOT NULL,
    AuditReason TEXT NOT NULL DEFAULT '',
    AuditDate TEXT NOT NULL DEFAULT ''
);

-- The audit state of each bill: CurStep is the first step not yet passed (NULL when all are);
-- AudState 0 waiting, 1 approved (or no steps), 2 rejected.
CREATE VIEW IF NOT EXISTS BillAuditState AS
SELECT Vchcode, Steps, CurStep,
    CASE WHEN Rejected > 0 THEN 2 WHEN CurStep IS NULL THEN 1 ELSE 0 END AS AudState
FROM (SELECT b.Vchcode,
        (SELECT count(DISTINCT t.Step) FROM BillAuditStep t WHERE t.VchType = b.VchType) AS Steps,
        (SELECT min(t.Step) FROM BillAuditStep t WHERE t.VchType = b.VchType AND t.Step NOT IN
            (SELECT a.Step FROM BillAudit a WHERE a.Vchcode = b.Vchcode AND a.AudState = 1)) AS CurStep,
        (SELECT count(*) FROM BillAudit a WHERE a.Vchcode = b.Vchcode AND a.AudState <> 1) AS Rejected
    FROM BillIndex b);

-- == stock and account reports ==
-- Cargo locations (bins) of a warehouse, and the stock held in each.
CREATE TABLE IF NOT EXISTS Cargo (
    CargoID TEXT PRIMARY KEY,
    CargoName TEXT NOT NULL DEFAULT '',
    KtypeId TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS CargoStocks (
    CargoID TEXT NOT NULL,
    PtypeId TEXT NOT NULL,
    Qty REAL NOT NULL DEFAULT 0,
    PRIMARY KEY (CargoID, PtypeId)
);

-- == stock detail, serials, price track ==
-- Stock by auxiliary attributes (colour and size, named in ColorType and SizeType).
CREATE TABLE IF NOT EXISTS FZGoodsStocks (
    KtypeId TEXT NOT NULL,
    PtypeId TEXT NOT NULL,
    ColorId TEXT NOT NULL DEFAULT '',
    SizeId TEXT NOT NULL DEFAULT '',
    Qty REAL NOT NULL DEFAULT 0,
    Total REAL NOT NULL DEFAULT 0,
    PRIMARY KEY (KtypeId, PtypeId, ColorId, SizeId)
);

-- Dates of a product's job (batch) numbers, as kept in GoodsStocks and BillDetail.
CREATE TABLE IF NOT EXISTS JobNumberInfo (
    PtypeId TEXT NOT NULL,
    JobNumber TEXT NOT NULL,
    ProduceDate TEXT NOT NULL DEFAULT '',
    ValidDate TEXT NOT NULL DEFAULT '',
    PRIMARY KEY (PtypeId, JobNumber)
);

-- Serial numbers of products: where each one is (State 0 in stock in KtypeId, 1 gone out),
-- and the bills (BillIndex Vchcode) that carried it.
CREATE TABLE IF NOT EXISTS PtypeSerialStock (
    Serial TEXT PRIMARY KEY,
    PtypeId TEXT NOT NULL,
    KtypeId TEXT NOT NULL DEFAULT '',
    BtypeId TEXT NOT NULL DEFAULT '',
    State INTEGER NOT NULL DEFAULT 0,
    InKtypeTime TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS BillSerial (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Vchcode INTEGER NOT NULL,
    PtypeId TEXT NOT NULL,
    Serial TEXT NOT NULL
);

-- == sales reports ==
-- Colours and sizes; a bill line names its colour and size in BillDetail (empty when the
-- product has none).
CREATE TABLE IF NOT EXISTS ColorType (
    ColorId TEXT PRIMARY KEY,
    ColorName TEXT NOT NULL DEFAULT ''
);
CREATE TABLE IF NOT EXISTS SizeType (
    SizeId TEXT PRIMARY KEY,
    SizeName TEXT NOT NULL DEFAULT ''
);

-- == business bill and account reports ==
-- The image of an accounting bill: GZip-compressed on editions named "Standard...", plain on
-- the others.
CREATE TABLE IF NOT EXISTS Belrator_BillImage (
    Vchcode INTEGER PRIMARY KEY,
    BillImage BLOB
);

-- Attachments of a bill (BillNumberID is the bill's Vchcode); Uploadid is a Belrator_User
-- LoginID; Data is the file as Base64 text.
CREATE TABLE IF NOT EXISTS Belrator_BillFujin (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    BillNumberID TEXT NOT NULL,
    FileName TEXT NOT NULL DEFAULT '',
    Size TEXT NOT NULL DEFAULT '',
    Uploadid TEXT NOT NULL DEFAULT '',
    Uploaddate TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    Data TEXT NOT NULL DEFAULT ''
);

-- Workshops.
CREATE TABLE IF NOT EXISTS wtype (
    typeId TEXT PRIMARY KEY,
    UserCode TEXT NOT NULL DEFAULT '',
    FullName TEXT NOT NULL DEFAULT '',
    deleted INTEGER NOT NULL DEFAULT 0
);

-- Production bills: a workshop makes Qty (base units) of PTypeID, ToQty of it done so far;
-- InputNo is the employee who made the bill. The lines are the materials and products
-- (UsedType) of the bill.
CREATE TABLE IF NOT EXISTS ProductionBill (
    BillID INTEGER PRIMARY KEY AUTOINCREMENT,
    BillDate TEXT NOT NULL DEFAULT '',
    BillCode TEXT NOT NULL DEFAULT '',
    WTypeID TEXT NOT NULL DEFAULT '',
    PTypeID TEXT NOT NULL DEFAULT '',
    UnitID INTEGER NOT NULL DEFAULT 1,
    Qty REAL NOT NULL DEFAULT 0,
    ToQty REAL NOT NULL DEFAULT 0,
    BTypeID TEXT NOT NULL DEFAULT '',
    InputNo TEXT NOT NULL DEFAULT '',
    DateBegin TEXT NOT NULL DEFAULT '',
    DateEnd TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS ProductionBillDetail (
    DetailID INTEGER PRIMARY KEY AUTOINCREMENT,
    BillID INTEGER NOT NULL,
    UsedType TEXT NOT NULL DEFAULT '',
    DlyOrder TEXT NOT NULL DEFAULT '',
    PTypeID TEXT NOT NULL DEFAULT '',
    UnitID INTEGER NOT NULL DEFAULT 1,
    Qty REAL NOT NULL DEFAULT 0,
    ToQty REAL NOT NULL DEFAULT 0,
    Comment TEXT NOT NULL DEFAULT ''
);

-- == products, customers, images, export ==
-- Product images (Image is the picture's URL); UpdateTime marks the last change.
CREATE TABLE IF NOT EXISTS Belrator_PtypeImage (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    PTypeID_ TEXT NOT NULL,
    Image TEXT NOT NULL DEFAULT '',
    UpdateTime TEXT NOT NULL DEFAULT ''
);

-- A user's favourite products, one row a user and product.
CREATE TABLE IF NOT EXISTS Belrator_PtypeCollection (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    LoginID TEXT NOT NULL,
    PTypeID TEXT NOT NULL,
    CollectDate TEXT NOT NULL DEFAULT '',
    UNIQUE (LoginID, PTypeID)
);

-- Customers' records from the phones: a new customer (Kind 'add') or an address change
-- (Kind 'address'), with reason, images and position.
CREATE TABLE IF NOT EXISTS Belrator_BtypeUpdate (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    Kind TEXT NOT NULL DEFAULT '',
    BTypeID TEXT NOT NULL,
    BTypeName TEXT NOT NULL DEFAULT '',
    ETypeID TEXT NOT NULL DEFAULT '',
    LoginID TEXT NOT NULL DEFAULT '',
    OldAddress TEXT NOT NULL DEFAULT '',
    NewAddress TEXT NOT NULL DEFAULT '',
    UpdateReason TEXT NOT NULL DEFAULT '',
    Person TEXT NOT NULL DEFAULT '',
    Mobile TEXT NOT NULL DEFAULT '',
    Phone TEXT NOT NULL DEFAULT '',
    Image1 TEXT NOT NULL DEFAULT '',
    Image2 TEXT NOT NULL DEFAULT '',
    Image3 TEXT NOT NULL DEFAULT '',
    Longitude TEXT NOT NULL DEFAULT '',
    Latitude TEXT NOT NULL DEFAULT '',
    Distance TEXT NOT NULL DEFAULT '',
    LineID TEXT NOT NULL DEFAULT '',
    PriceType TEXT NOT NULL DEFAULT '',
    OldPriceType TEXT NOT NULL DEFAULT '',
    UpdateDate TEXT NOT NULL DEFAULT ''
);

-- A customer's phone contact data beside btype: contact, mobile, price type, collecting
-- customer; Audit 0 while a customer added from a phone waits for its audit.
CREATE TABLE IF NOT EXISTS Belrator_BtypeContact (
    BTypeID TEXT PRIMARY KEY,
    LinkMan TEXT NOT NULL DEFAULT '',
    Mobile TEXT NOT NULL DEFAULT '',
    Tel TEXT NOT NULL DEFAULT '',
    LinkComment TEXT NOT NULL DEFAULT '',
    PriceType TEXT NOT NULL DEFAULT '',
    GatherBTypeID TEXT NOT NULL DEFAULT '',
    LoginID TEXT NOT NULL DEFAULT '',
    UpdateTime TEXT NOT NULL DEFAULT '',
    Audit INTEGER NOT NULL DEFAULT 1
);

-- When a row of a table that the phones keep offline was added or changed (by rowid), for
-- the phones' updates since a time.
CREATE TABLE IF NOT EXISTS Belrator_RalmevelLog (
    TableName TEXT NOT NULL,
    RowNumber INTEGER NOT NULL,
    ChangeTime TEXT NOT NULL,
    PRIMARY KEY (TableName, RowNumber)
);
CREATE TRIGGER IF NOT EXISTS ralmevel_ptype_i AFTER INSERT ON ptype BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'ptype' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('ptype', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_ptype_u AFTER UPDATE ON ptype BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'ptype' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('ptype', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_PtypeUnit_i AFTER INSERT ON PtypeUnit BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'PtypeUnit' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('PtypeUnit', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_PtypeUnit_u AFTER UPDATE ON PtypeUnit BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'PtypeUnit' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('PtypeUnit', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_PtypePrice_i AFTER INSERT ON PtypePrice BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'PtypePrice' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('PtypePrice', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_PtypePrice_u AFTER UPDATE ON PtypePrice BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'PtypePrice' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('PtypePrice', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_btype_i AFTER INSERT ON btype BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'btype' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('btype', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_btype_u AFTER UPDATE ON btype BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'btype' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('btype', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_employee_i AFTER INSERT ON employee BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'employee' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('employee', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_employee_u AFTER UPDATE ON employee BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'employee' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('employee', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_stock_i AFTER INSERT ON stock BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'stock' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('stock', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_stock_u AFTER UPDATE ON stock BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'stock' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('stock', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_department_i AFTER INSERT ON department BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'department' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('department', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_department_u AFTER UPDATE ON department BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'department' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('department', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_Stype_i AFTER INSERT ON Stype BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'Stype' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('Stype', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_Stype_u AFTER UPDATE ON Stype BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'Stype' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('Stype', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_atype_i AFTER INSERT ON atype BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'atype' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('atype', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_atype_u AFTER UPDATE ON atype BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'atype' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('atype', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_GoodsStocks_i AFTER INSERT ON GoodsStocks BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'GoodsStocks' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('GoodsStocks', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_GoodsStocks_u AFTER UPDATE ON GoodsStocks BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'GoodsStocks' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('GoodsStocks', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_Belrator_PtypeImage_i AFTER INSERT ON Belrator_PtypeImage BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'Belrator_PtypeImage' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('Belrator_PtypeImage', new.rowid, datetime('now','localtime')); END;
CREATE TRIGGER IF NOT EXISTS ralmevel_Belrator_PtypeImage_u AFTER UPDATE ON Belrator_PtypeImage BEGIN DELETE FROM Belrator_RalmevelLog WHERE TableName = 'Belrator_PtypeImage' AND RowNumber = new.rowid; INSERT INTO Belrator_RalmevelLog VALUES ('Belrator_PtypeImage', new.rowid, datetime('now','localtime')); END;

-- == membership cards ==
-- Membership card types.
CREATE TABLE IF NOT EXISTS VipCardType (
    TypeID TEXT PRIMARY KEY,
    TypeName TEXT NOT NULL DEFAULT ''
);

-- Membership cards. CardState is 0 normal, 1 lost, 2 returned, 4 dormant; IFZhuzhi 'Y' marks a
-- main card; STypeID is the issuing branch. The balance is BeginMoney plus the recharges less
-- the card's posted bills (a sale return, 179, gives back); Jf and LjJf are the current and
-- accumulated points.
CREATE TABLE IF NOT EXISTS VipCard (
    CardID INTEGER PRIMARY KEY AUTOINCREMENT,
    VipCardCode TEXT NOT NULL UNIQUE,
    CardTypeID TEXT NOT NULL DEFAULT '',
    VipCardName TEXT NOT NULL DEFAULT '',
    VipCardPhone TEXT NOT NULL DEFAULT '',
    Birthday TEXT NOT NULL DEFAULT '',
    CardholderAddress TEXT NOT NULL DEFAULT '',
    CardholderID TEXT NOT NULL DEFAULT '',
    CardholderOrganization TEXT NOT NULL DEFAULT '',
    LevelName TEXT NOT NULL DEFAULT '',
    STypeID TEXT NOT NULL DEFAULT '',
    CardActivateDate TEXT NOT NULL DEFAULT '',
    BeginMoney REAL NOT NULL DEFAULT 0,
    BeginCent REAL NOT NULL DEFAULT 0,
    Jf REAL NOT NULL DEFAULT 0,
    LjJf REAL NOT NULL DEFAULT 0,
    Discount REAL NOT NULL DEFAULT 1,
    CardState INTEGER NOT NULL DEFAULT 0,
    IFZhuzhi TEXT NOT NULL DEFAULT 'Y',
    Graph TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    Deleted INTEGER NOT NULL DEFAULT 0
);

-- Card top-ups: PayMoney paid in (into PayATypeID) plus Preferential given; TotalAfter is the
-- balance after the top-up.
CREATE TABLE IF NOT EXISTS VipCardRecharge (
    RechargeID INTEGER PRIMARY KEY AUTOINCREMENT,
    CardID INTEGER NOT NULL,
    BillCode TEXT NOT NULL DEFAULT '',
    BillDate TEXT NOT NULL DEFAULT '',
    ETypeID TEXT NOT NULL DEFAULT '',
    STypeID TEXT NOT NULL DEFAULT '',
    PayATypeID TEXT NOT NULL DEFAULT '',
    PayMoney REAL NOT NULL DEFAULT 0,
    Preferential REAL NOT NULL DEFAULT 0,
    TotalAfter REAL NOT NULL DEFAULT 0,
    Comment TEXT NOT NULL DEFAULT '',
    LoginID TEXT NOT NULL DEFAULT ''
);

-- Bills (BillIndex) paid with a card; Kind is '消费' for a purchase, '内购' for an in-house one.
CREATE TABLE IF NOT EXISTS VipCardBill (
    Vchcode INTEGER PRIMARY KEY,
    CardID INTEGER NOT NULL,
    Kind TEXT NOT NULL DEFAULT '消费'
);

-- == check-in and attendance ==
-- Field check-ins; obligate holds the route id, Endtime the check-out.
CREATE TABLE IF NOT EXISTS Belrator_Signing (
    SignID INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeID TEXT NOT NULL DEFAULT '',
    EmployeeName TEXT NOT NULL DEFAULT '',
    DepartmentID TEXT NOT NULL DEFAULT '',
    DepartmentName TEXT NOT NULL DEFAULT '',
    BtypeId TEXT NOT NULL DEFAULT '',
    BTypeName TEXT NOT NULL DEFAULT '',
    Time TEXT NOT NULL DEFAULT '',
    Endtime TEXT NOT NULL DEFAULT '',
    longitude TEXT NOT NULL DEFAULT '',
    latitude TEXT NOT NULL DEFAULT '',
    Accuracy TEXT NOT NULL DEFAULT '',
    QianType TEXT NOT NULL DEFAULT '',
    OnLinetype TEXT NOT NULL DEFAULT '',
    Address TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    obligate TEXT NOT NULL DEFAULT '',
    obligate1 TEXT NOT NULL DEFAULT '',
    obligate2 TEXT NOT NULL DEFAULT '',
    obligate3 TEXT NOT NULL DEFAULT ''
);

-- Finished visits of an employee on a route (obligate) and day.
CREATE TABLE IF NOT EXISTS Belrator_SignCount (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeID TEXT NOT NULL DEFAULT '',
    Time TEXT NOT NULL DEFAULT '',
    obligate TEXT NOT NULL DEFAULT '',
    FinishCount INTEGER NOT NULL DEFAULT 0
);

-- Shift signs of employees: BtypeId the shift, BetweenTime its time, LeaveAddress the place.
CREATE TABLE IF NOT EXISTS Belrator_BtypeSign (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    EtypeId TEXT NOT NULL DEFAULT '',
    BtypeId TEXT NOT NULL DEFAULT '',
    Date TEXT NOT NULL DEFAULT '',
    BetweenTime TEXT NOT NULL DEFAULT '',
    LeaveAddress TEXT NOT NULL DEFAULT ''
);

-- Attendance shifts ('HH:mm:ss'); a user's shift is Belrator_User.ShiftID.
CREATE TABLE IF NOT EXISTS Belrator_Shift (
    ShiftID TEXT PRIMARY KEY,
    ShiftName TEXT NOT NULL DEFAULT '',
    OnTime TEXT NOT NULL DEFAULT '',
    OffTime TEXT NOT NULL DEFAULT ''
);

-- Attendance signs: SignType '1' in, '2' out; State 正常, 迟到 or 早退.
CREATE TABLE IF NOT EXISTS Belrator_UserKaoQin (
    SignID INTEGER PRIMARY KEY AUTOINCREMENT,
    LoginID TEXT NOT NULL DEFAULT '',
    SignType TEXT NOT NULL DEFAULT '',
    SignTime TEXT NOT NULL DEFAULT '',
    State TEXT NOT NULL DEFAULT '',
    Longitude TEXT NOT NULL DEFAULT '',
    Latitude TEXT NOT NULL DEFAULT '',
    Address TEXT NOT NULL DEFAULT '',
    Distance TEXT NOT NULL DEFAULT '',
    Image1 TEXT NOT NULL DEFAULT '',
    Image2 TEXT NOT NULL DEFAULT '',
    Image3 TEXT NOT NULL DEFAULT '',
    Say TEXT NOT NULL DEFAULT '',
    PhoneNum TEXT NOT NULL DEFAULT ''
);

-- == visits, notes, plans, daily reports ==
-- Visit plans and routes of a login: a day's plan has BeginDate = EndDate = date(BillDate);
-- a route runs from BeginDate to EndDate. Their customers are in Belrator_VisitPlan_List.
CREATE TABLE IF NOT EXISTS Belrator_VisitPlan (
    BillNumberID TEXT PRIMARY KEY,
    LoginID TEXT NOT NULL DEFAULT '',
    LoginName TEXT NOT NULL DEFAULT '',
    BillDate TEXT NOT NULL DEFAULT '',
    BeginDate TEXT NOT NULL DEFAULT '',
    EndDate TEXT NOT NULL DEFAULT '',
    Name TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Belrator_VisitPlan_List (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    BillNumberID TEXT NOT NULL DEFAULT '',
    BTypeID TEXT NOT NULL DEFAULT '',
    Sort INTEGER NOT NULL DEFAULT 0,
    Comment TEXT NOT NULL DEFAULT ''
);

-- Follow-up notes on customers: State '0' open, '1' closed by UserID2 at CompleteDate.
CREATE TABLE IF NOT EXISTS Belrator_BTypeNote (
    NoteID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserID TEXT NOT NULL DEFAULT '',
    UserName TEXT NOT NULL DEFAULT '',
    BTypeID TEXT NOT NULL DEFAULT '',
    NoteDate TEXT NOT NULL DEFAULT '',
    Content TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    State TEXT NOT NULL DEFAULT '',
    CompleteDate TEXT NOT NULL DEFAULT '',
    UserID2 TEXT NOT NULL DEFAULT '',
    UserName2 TEXT NOT NULL DEFAULT '',
    FinishComment TEXT NOT NULL DEFAULT ''
);

-- Work plans and daily reports.
CREATE TABLE IF NOT EXISTS Belrator_Plan (
    Nub INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeID TEXT NOT NULL DEFAULT '',
    EmployeeName TEXT NOT NULL DEFAULT '',
    DepartmentID TEXT NOT NULL DEFAULT '',
    DepartmentName TEXT NOT NULL DEFAULT '',
    Theme TEXT NOT NULL DEFAULT '',
    Time TEXT NOT NULL DEFAULT '',
    Content TEXT NOT NULL DEFAULT '',
    CustomerID TEXT NOT NULL DEFAULT '',
    CustomerName TEXT NOT NULL DEFAULT '',
    obligate TEXT NOT NULL DEFAULT '',
    obligate1 TEXT NOT NULL DEFAULT '',
    obligate2 TEXT NOT NULL DEFAULT '',
    obligate3 TEXT NOT NULL DEFAULT '',
    obligate4 TEXT NOT NULL DEFAULT '',
    obligate5 TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Belrator_Daily (
    Nub INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeID TEXT NOT NULL DEFAULT '',
    EmployeeName TEXT NOT NULL DEFAULT '',
    DepartmentID TEXT NOT NULL DEFAULT '',
    DepartmentName TEXT NOT NULL DEFAULT '',
    Theme TEXT NOT NULL DEFAULT '',
    Time TEXT NOT NULL DEFAULT '',
    PlanTime TEXT NOT NULL DEFAULT '',
    Content TEXT NOT NULL DEFAULT '',
    CustomerID TEXT NOT NULL DEFAULT '',
    CustomerName TEXT NOT NULL DEFAULT '',
    obligate TEXT NOT NULL DEFAULT '',
    obligate1 TEXT NOT NULL DEFAULT '',
    obligate2 TEXT NOT NULL DEFAULT '',
    obligate3 TEXT NOT NULL DEFAULT '',
    obligate4 TEXT NOT NULL DEFAULT ''
);

-- The message client of each login.
CREATE TABLE IF NOT EXISTS Belrator_Pigeon (
    LoginID TEXT PRIMARY KEY,
    ClientID TEXT NOT NULL DEFAULT '',
    Time TEXT NOT NULL DEFAULT ''
);

-- Customers' network outlets and the talks with them.
CREATE TABLE IF NOT EXISTS Belrator_MyCustomerNetwork (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    BTypeID TEXT NOT NULL DEFAULT '',
    EmployeeID TEXT NOT NULL DEFAULT '',
    Name TEXT NOT NULL DEFAULT '',
    Person TEXT NOT NULL DEFAULT '',
    Tel TEXT NOT NULL DEFAULT '',
    Address TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT '',
    Time TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Belrator_MyCustomerCommunicate (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    NetworkID INTEGER NOT NULL,
    EmployeeID TEXT NOT NULL DEFAULT '',
    Content TEXT NOT NULL DEFAULT '',
    Time TEXT NOT NULL DEFAULT ''
);

-- == photos, notices, WeChat ==
-- Photo types (display, stock count, out of stock, ...).
CREATE TABLE IF NOT EXISTS Belrator_ImageType (
    ImageTypeID TEXT PRIMARY KEY,
    ImageTypeName TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT ''
);

-- Photo records taken by users at customers, and their image lines.
CREATE TABLE IF NOT EXISTS Belrator_UploadImage (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    BillNumberID TEXT NOT NULL UNIQUE,
    BillDate TEXT NOT NULL DEFAULT '',
    Times TEXT NOT NULL DEFAULT '',
    Address TEXT NOT NULL DEFAULT '',
    BTypeID TEXT NOT NULL DEFAULT '',
    ImageTypeID TEXT NOT NULL DEFAULT '',
    UserID TEXT NOT NULL DEFAULT '',
    Longitude TEXT NOT NULL DEFAULT '',
    Latitude TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Belrator_UploadImage_list (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    BillNumberID TEXT NOT NULL,
    ImageUrl TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT ''
);

-- Market notices, promotions and employee recommendations (NoticeType 'notice',
-- 'promotion', 'recommended').
CREATE TABLE IF NOT EXISTS Belrator_ManageNotice (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    NoticeType TEXT NOT NULL,
    Title TEXT NOT NULL DEFAULT '',
    Content TEXT NOT NULL DEFAULT '',
    PTypeID TEXT NOT NULL DEFAULT '',
    ETypeID TEXT NOT NULL DEFAULT '',
    BeginDate TEXT NOT NULL DEFAULT '',
    EndDate TEXT NOT NULL DEFAULT '',
    LoginID TEXT NOT NULL DEFAULT '',
    CreateDate TEXT NOT NULL DEFAULT ''
);

-- The account set's unique mark, made on first use.
CREATE TABLE IF NOT EXISTS Belrator_ZtUnique (
    ZtUnique TEXT PRIMARY KEY
);

-- WeChat ids bound to users, with the verification code given for the binding.
CREATE TABLE IF NOT EXISTS Belrator_WeChatUser (
    SysID INTEGER PRIMARY KEY AUTOINCREMENT,
    WeChatID TEXT NOT NULL UNIQUE,
    LoginID TEXT NOT NULL,
    YZM TEXT NOT NULL DEFAULT '',
    BindDate TEXT NOT NULL DEFAULT ''
);

-- A user's rights (TypeID_ is the user's LoginID).
CREATE TABLE IF NOT EXISTS Belrator_UserLimit (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    TypeID_ TEXT NOT NULL,
    Sort TEXT NOT NULL DEFAULT '',
    SortName TEXT NOT NULL DEFAULT '',
    LimitType TEXT NOT NULL DEFAULT '',
    LimitName TEXT NOT NULL DEFAULT '',
    LimitValue TEXT NOT NULL DEFAULT '',
    Comment TEXT NOT NULL DEFAULT ''
);

-- The bill types the WeChat front offers: BillType is the code of DBUtility.Billtype,
-- BillHead the bill number's prefix, Type and TypeName its group.
CREATE TABLE IF NOT EXISTS Belrator_WxBillType (
    BillTypeID INTEGER PRIMARY KEY AUTOINCREMENT,
    BillType TEXT NOT NULL,
    BillHead TEXT NOT NULL DEFAULT '',
    Type TEXT NOT NULL DEFAULT '',
    TypeName TEXT NOT NULL DEFAULT ''
);

