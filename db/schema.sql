-- Tables of the shipping back end (PostgreSQL). Names are unquoted, so PostgreSQL folds them to
-- lower case.

CREATE TABLE Configuration (
    Shipper text NOT NULL,
    Key text NOT NULL,
    Code text NOT NULL DEFAULT '',
    Value text NOT NULL,
    PRIMARY KEY (Shipper, Key, Code)
);

CREATE TABLE Printer (
    PrinterID serial PRIMARY KEY,
    Name text NOT NULL,
    DevicePath text NOT NULL
);

CREATE TABLE Warehouse (
    WarehouseID serial PRIMARY KEY,
    Name text NOT NULL,
    ShippingLabelPrinterID int REFERENCES Printer
);

CREATE TABLE Distributor (
    DistributorID serial PRIMARY KEY,
    IsThirdPartyBilling boolean NOT NULL DEFAULT false,
    AccountNumber text NOT NULL DEFAULT '',
    PersonName text NOT NULL DEFAULT '',
    CompanyName text NOT NULL DEFAULT '',
    PhoneNumber text NOT NULL DEFAULT '',
    EmailAddress text NOT NULL DEFAULT '',
    Address1 text NOT NULL DEFAULT '',
    Address2 text NOT NULL DEFAULT '',
    City text NOT NULL DEFAULT '',
    State text NOT NULL DEFAULT '',
    ZipCode text NOT NULL DEFAULT '',
    CountryCode text NOT NULL DEFAULT ''
);

-- An order with its packing list (the ship-to and reference fields), and the shipping info that
-- AutoShip records.
CREATE TABLE Orders (
    OrderID serial PRIMARY KEY,
    OrderNumber text NOT NULL,
    VendorShipmentNumber text NOT NULL DEFAULT '',
    WarehouseID int NOT NULL REFERENCES Warehouse,
    DistributorID int REFERENCES Distributor,
    CustomerName text NOT NULL DEFAULT '',
    NotificationEmail text NOT NULL DEFAULT '',
    CustomerNumber text NOT NULL DEFAULT '',
    PurchaseOrderNumber text NOT NULL DEFAULT '',
    BillingCode text NOT NULL DEFAULT '',
    CustomerClass text NOT NULL DEFAULT '',
    DeliveryDate timestamp,
    ShipToName text NOT NULL DEFAULT '',
    Address1 text NOT NULL DEFAULT '',
    Address2 text NOT NULL DEFAULT '',
    City text NOT NULL DEFAULT '',
    State text NOT NULL DEFAULT '',
    ZipCode text NOT NULL DEFAULT '',
    Country text NOT NULL DEFAULT '',
    Phone text NOT NULL DEFAULT '',
    TrackingNumber text,
    ShipDeliveryDate timestamp,
    ShipWeight real,
    ShipCost real,
    BOLImage bytea
);

CREATE TABLE OrderAttribute (
    OrderID int NOT NULL REFERENCES Orders,
    Name text NOT NULL,
    Value text NOT NULL,
    PRIMARY KEY (OrderID, Name)
);

CREATE TABLE OrderContainer (
    OrderContainerID serial PRIMARY KEY,
    OrderID int NOT NULL REFERENCES Orders,
    ActualWeight real
);

CREATE TABLE Item (
    ItemID serial PRIMARY KEY,
    GenericDescription text NOT NULL DEFAULT '',
    GrossWeight numeric NOT NULL DEFAULT 0,
    StandardCost numeric NOT NULL DEFAULT 0,
    CountryOfMFG text NOT NULL DEFAULT '',
    HarmonizedCode text NOT NULL DEFAULT ''
);

CREATE TABLE Bin (
    BinID serial PRIMARY KEY,
    BinNumber text NOT NULL
);

CREATE TABLE ItemBin (
    BinID int NOT NULL REFERENCES Bin,
    ItemID int NOT NULL REFERENCES Item,
    Quantity numeric NOT NULL,
    PRIMARY KEY (BinID, ItemID)
);

-- A license plate of an order container, with the shipping info that AutoShip records.
CREATE TABLE OrderLicensePlate (
    OrderLicensePlateID serial PRIMARY KEY,
    OrderContainerID int NOT NULL REFERENCES OrderContainer,
    BinID int NOT NULL REFERENCES Bin,
    TrackingNumber text,
    DeliveryDate timestamp,
    Weight real,
    Cost real
);

CREATE TABLE ShippingLabel (
    ShippingLabelID serial PRIMARY KEY,
    OrderLicensePlateID int NOT NULL REFERENCES OrderLicensePlate,
    ContentType int NOT NULL,
    Image bytea
);
