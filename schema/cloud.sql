-- Cloud database (MySQL / MariaDB), database evsarel_nailreport: the tables that Service,
-- EmployeeService and GiftCardWeborder copy to. Table names are spelt as the code spells them.
-- Store codes are numbers, since Service writes Global.HostStoreCode into its SQL unquoted.

CREATE TABLE Services (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    Service_ID INT,
    StoreCode INT,
    SyncStatus INT,
    CategoryID INT,
    ServiceName VARCHAR(50),
    Price DECIMAL(10, 2),
    PosX INT,
    PosY INT,
    Description TEXT,
    BackColor VARCHAR(50),
    FontColor VARCHAR(50),
    Status VARCHAR(10),
    AddedDate DATETIME,
    ServiceType VARCHAR(20),
    TaxRate DECIMAL(10, 2),
    CommissionFrom VARCHAR(50),
    CommissionRateOrAmount DECIMAL(10, 2),
    PointFrom VARCHAR(50),
    PointRateOrAmount DECIMAL(10, 2),
    ItemType VARCHAR(50),
    ManualPrice VARCHAR(3),
    ReorderLevel INT,
    ProductCode VARCHAR(50),
    ServiceDuration VARCHAR(20),
    CurrentStock INT,
    SalesTotal DECIMAL(10, 2),
    SalesCount INT
);

CREATE TABLE Employees_Services (
    ID INT,
    Employee_ID INT,
    Category_ID INT,
    Selected BOOLEAN,
    StoreCode INT
);

CREATE TABLE Egift_orders (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    TransactionID VARCHAR(50),
    StoreCode INT,
    GiftCardNumber VARCHAR(50),
    Quantity INT,
    Subtotal DECIMAL(10, 2),
    CardValue DECIMAL(10, 2),
    Tax DECIMAL(10, 2),
    BuyerFirstName VARCHAR(50),
    BuyerLastName VARCHAR(50),
    BillingCardLast4 VARCHAR(4),
    IsGift INT,
    RecipientFirstName VARCHAR(50),
    RecipientLastName VARCHAR(50),
    RecipientPhone VARCHAR(20),
    RecipientEmail VARCHAR(100),
    CreatedAt DATETIME,
    ActivateStatus INT,
    Deleted INT,
    SyncStatus INT
);
