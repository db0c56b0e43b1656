-- Local database (SQL Server): the tables that Service, EmployeeService and GiftCardWeborder use
-- beside services, which Service.CreateTable makes and Service.UpdateTable completes.

CREATE TABLE product_inventory (
    inventory_id int IDENTITY(1,1),
    service_id int,
    qty_transaction int,
    qty_after int,
    tr_type int,
    tr_date datetime
);

CREATE TABLE employee_services (
    ID int IDENTITY(1,1),
    employee_id int,
    category_id int,
    selected bit
);

CREATE TABLE giftcard_weborders (
    ID int IDENTITY(1,1),
    egiftcard_id int,
    transactioniID varchar(50),
    giftcardNumber varchar(50),
    quantity int,
    subtotal decimal(10, 2),
    cardvalue decimal(10, 2),
    tax decimal(10, 2),
    buyerFirstName nvarchar(50),
    buyerLastName nvarchar(50),
    billcardLast4 varchar(4),
    isGift int,
    recipientFirstName nvarchar(50),
    recipientLastName nvarchar(50),
    recipientPhoneNo varchar(20),
    recipientEmail nvarchar(100),
    createdAt datetime2,
    Deleted int,
    SyncStatus int,
    DeletedAt datetime
);
