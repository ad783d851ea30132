-- Test data: customers, keys, products and licence details (no code here creates keys, products
-- or licences), and two users.
INSERT INTO Customer (CustomerID, CustomerName, AddressLine1, AddressLine2, City, PostCode, ProvStateCode, Country) VALUES
  (1, 'Northwind Traders', '1 Main St', '', 'Toronto', 'M5V 2T6', 'ON', 'Canada'),
  (2, 'Northwind Logistics', '2 Dock Rd', 'Unit 4', 'Vancouver', 'V6B 1A1', 'BC', 'Canada'),
  (3, 'Contoso', '3 Elm St', '', 'Albany', '12207', 'NY', 'USA'),
  (4, 'Fabrikam', '4 Oak Ave', '', 'Calgary', 'T2P 1J9', 'AB', 'Canada');
INSERT INTO KeyDCID VALUES ('K1001', 1), ('K1002', 2), ('K2001', 3), ('K3001', 4);
INSERT INTO Product VALUES (1, 'Designer', '2.1.0', 2, 10), (2, 'Viewer', '1.0.3', 1, 20), (3, 'Server', '3.0.1', 3, 30),
  (4, 'Agent', '1.2.0', 1, 40);
INSERT INTO LicenceDetail VALUES
  ('K1001', 1, '2027-01-31', 5, '2026-11-02 08:30:00'),
  ('K1001', 2, '2027-06-30', 10, NULL),
  ('K1002', 1, '2026-03-31', 1, NULL),
  ('K3001', 1, '2028-01-31', 2, NULL),
  ('K3001', 3, '2028-02-29', 4, NULL);
INSERT INTO Users VALUES ('admin', 'secret', 1), ('clerk', 'pass', 2);
