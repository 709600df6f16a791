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
-- A phone bill's image (UpdateBill). KTypeID: the BLL reads it into a line's product id
-- when it is not empty; nothing writes it.
ALTER TABLE Belrator_BillIndex ADD COLUMN BillImage BLOB NOT NULL DEFAULT x'';
ALTER TABLE Belrator_BillIndex_List ADD COLUMN KTypeID TEXT NOT NULL DEFAULT '';

-- Flags of an order (a BillIndex row of an order type) that a customer stock bill draws on:
-- 1 when the order is paused, in use by another bill, finished.
ALTER TABLE BillIndex ADD COLUMN OrderStop INTEGER NOT NULL DEFAULT 0;
ALTER TABLE BillIndex ADD COLUMN OrderUsed INTEGER NOT NULL DEFAULT 0;
ALTER TABLE BillIndex ADD COLUMN OrderOver INTEGER NOT NULL DEFAULT 0;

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

-- == end issue 4 ==

-- == issue 5: posting and approval ==

-- == end issue 5 ==

-- == issue 6: stock and account reports ==

-- == end issue 6 ==

-- == issue 7: stock detail, serials, price track ==
-- Stock by auxiliary attributes (colour and size) and their names.
CREATE TABLE IF NOT EXISTS FZColor (
    typeId TEXT PRIMARY KEY,
    FullName TEXT NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS FZSize (
    typeId TEXT PRIMARY KEY,
    FullName TEXT NOT NULL DEFAULT ''
);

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

-- == end issue 7 ==

-- == issue 8: sales reports ==

-- == end issue 8 ==

-- == issue 9: business bill and account reports ==

-- == end issue 9 ==

-- == issue 10: products, customers, images, export ==

-- == end issue 10 ==

-- == issue 11: membership cards ==

-- == end issue 11 ==

-- == issue 12: check-in and attendance ==

-- == end issue 12 ==

-- == issue 13: visits, notes, plans, daily reports ==

-- == end issue 13 ==

-- == issue 14: photos, notices, WeChat ==

-- == end issue 14 ==
