-- Example data: the carriers' settings pointing at the stand-in on 127.0.0.1:8088, and one FedEx,
-- one UPS and one ABF order (ids 1, 2 and 3) of two license plates each. Replaces all rows.
TRUNCATE Configuration, Printer, Warehouse, Distributor, Orders, OrderAttribute, OrderContainer,
    Item, Bin, ItemBin, OrderLicensePlate, ShippingLabel RESTART IDENTITY CASCADE;

INSERT INTO Configuration (Shipper, Key, Code, Value)
SELECT c.Shipper, s.Key, '', s.Value
FROM (VALUES ('FedEx'), ('UPS'), ('ABF')) AS c (Shipper),
     (VALUES ('AutoShip', 'true'), ('Environment', 'Test'), ('Shipper.Name', 'Dock Manager'),
             ('Shipper.Company', 'Example Warehouse'), ('Shipper.Phone', '901-555-0100'),
             ('Shipper.Email', 'dock@example.com'), ('Shipper.Address1', '1 Depot Rd'),
             ('Shipper.City', 'Memphis'), ('Shipper.State', 'TN'), ('Shipper.ZipCode', '38118')) AS s (Key, Value);

INSERT INTO Configuration (Shipper, Key, Code, Value) VALUES
    ('FedEx', 'Test.WebService.Url', '', 'http://127.0.0.1:8088/fedex/'),
    ('FedEx', 'Test.Shipper.Key', '', 'example-key'),
    ('FedEx', 'Test.Shipper.Password', '', 'example-password'),
    ('FedEx', 'Test.Shipper.AccountNumber', '', '510087000'),
    ('FedEx', 'Test.Shipper.MeterNumber', '', '118000000'),
    ('FedEx', 'ShippingMethod', 'FedEx Ground', '11'),
    ('UPS', 'Test.WebService.Url', '', 'http://127.0.0.1:8088/ups/'),
    ('UPS', 'Shipper.UserId', '', 'example-user'),
    ('UPS', 'Shipper.Password', '', 'example-password'),
    ('UPS', 'Shipper.AccessLicenseNumber', '', 'EXAMPLE-LICENSE'),
    ('UPS', 'Shipper.ShipperNumber', '', 'A1B2C3'),
    ('UPS', 'ShippingMethod', 'UPS Ground', '03'),
    ('ABF', 'Test.WebService.Url', '', 'http://127.0.0.1:8088/abf/'),
    ('ABF', 'Test.Shipper.SecureID', '', 'EXAMPLE-SECURE-ID'),
    ('ABF', 'LabelFormat', '', '4X6'),
    ('ABF', 'LabelNum', '', '1'),
    ('ABF', 'ShippingMethod', 'ABF Freight', 'LTL');

INSERT INTO Printer (Name, DevicePath) VALUES ('Dock printer', '/tmp/example-label-printer.out');
INSERT INTO Warehouse (Name, ShippingLabelPrinterID) VALUES ('MAIN', 1);
INSERT INTO Item (GenericDescription, GrossWeight, StandardCost, CountryOfMFG, HarmonizedCode) VALUES
    ('Cotton shirt', 0.5, 12.50, 'US', '6109'), ('Work boots', 4.25, 60, 'US', '6403');

INSERT INTO Orders (OrderNumber, VendorShipmentNumber, WarehouseID, CustomerName, NotificationEmail, ShipToName,
                    Address1, City, State, ZipCode, Country, Phone) VALUES
    ('SO-1001', 'INV-1001', 1, 'Acme Retail', 'buyer@example.com', 'Jane Roe', '5 Elm St', 'Springfield', 'IL', '62701', 'USA', '217-555-0199'),
    ('SO-1002', 'INV-1002', 1, 'Bolt Hardware', '', 'John Poe', '9 Oak Ave', 'Dayton', 'OH', '45402', 'USA', '937-555-0142'),
    ('SO-1003', 'INV-1003', 1, 'Crate Depot', '', 'Ann Loe', '77 Dock Way', 'Fort Smith', 'AR', '72901', 'USA', '479-555-0175');
INSERT INTO OrderAttribute (OrderID, Name, Value) VALUES
    (1, 'Shipping Method', 'FedEx Ground'), (2, 'Shipping Method', 'UPS Ground'), (3, 'Shipping Method', 'ABF Freight');
INSERT INTO OrderContainer (OrderID) VALUES (1), (2), (3);

INSERT INTO Bin (BinNumber) VALUES ('LP-1001-1'), ('LP-1001-2'), ('LP-1002-1'), ('LP-1002-2'), ('LP-1003-1'), ('LP-1003-2');
INSERT INTO ItemBin (BinID, ItemID, Quantity) VALUES
    (1, 1, 4), (2, 2, 1), (3, 1, 10), (4, 2, 2), (5, 2, 20), (6, 1, 40);
INSERT INTO OrderLicensePlate (OrderContainerID, BinID) VALUES (1, 1), (1, 2), (2, 3), (2, 4), (3, 5), (3, 6);
