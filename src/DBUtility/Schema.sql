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
    deleted INTEGER NOT NULL DEFAULT 0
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
    deleted INTEGER NOT NULL DEFAULT 0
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
    InputNo TEXT NOT NULL DEFAULT '',
    Total REAL NOT NULL DEFAULT 0,
    Comment TEXT NOT NULL DEFAULT '',
    Summary TEXT NOT NULL DEFAULT '',
    Draft INTEGER NOT NULL DEFAULT 1,
    RedWord INTEGER NOT NULL DEFAULT 0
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
    Draft INTEGER NOT NULL DEFAULT 1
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
    Comment TEXT NOT NULL DEFAULT ''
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

-- The phone bills (Belrator_BillIndex) and their lines (Belrator_BillIndex_List).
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
    State TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Belrator_BillIndex_List (
    Num INTEGER PRIMARY KEY AUTOINCREMENT,
    BillNumberID TEXT NOT NULL DEFAULT '',
    DetailRowID TEXT NOT NULL DEFAULT '',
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

-- == issue 3: registration ==

-- == end issue 3 ==

-- == issue 4: phone bills, cards, customer stock ==

-- == end issue 4 ==

-- == issue 5: posting and approval ==

-- == end issue 5 ==

-- == issue 6: stock and account reports ==

-- == end issue 6 ==

-- == issue 7: stock detail, serials, price track ==

-- == end issue 7 ==

-- == issue 8: sales reports ==

-- == end issue 8 ==

-- == issue 9: business bill and account reports ==

-- == end issue 9 ==

-- == issue 10: products, customers, images, export ==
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

-- == end issue 10 ==

-- == issue 11: membership cards ==

-- == end issue 11 ==

-- == issue 12: check-in and attendance ==

-- == end issue 12 ==

-- == issue 13: visits, notes, plans, daily reports ==

-- == end issue 13 ==

-- == issue 14: photos, notices, WeChat ==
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

-- == end issue 14 ==
