-- The tables and stored procedures that the DataProvider record classes call, for MariaDB.
-- Every procedure ends with the two OUT parameters that Entity.Cmd( ) adds to each call:
-- RowCount (rows returned or written) and Output (the procedure's result value).

DROP TABLE IF EXISTS LicenceDetail, Product, KeyDCID, Customer, Users, UserLevel, ProvState;

CREATE TABLE ProvState (
  ProvStateCode VARCHAR(2) NOT NULL PRIMARY KEY
);

CREATE TABLE Customer (
  CustomerID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CustomerName VARCHAR(50) NOT NULL,
  AddressLine1 VARCHAR(50),
  AddressLine2 VARCHAR(50),
  City VARCHAR(30),
  PostCode VARCHAR(10),
  ProvStateCode VARCHAR(2),
  Country VARCHAR(30)
);

CREATE TABLE KeyDCID (
  KeyDCID VARCHAR(10) NOT NULL PRIMARY KEY,
  CustomerID_FK INT NOT NULL REFERENCES Customer (CustomerID)
);

CREATE TABLE UserLevel (
  LevelNum INT NOT NULL PRIMARY KEY,
  LevelName VARCHAR(30) NOT NULL
);

CREATE TABLE Users (
  UserName VARCHAR(30) NOT NULL PRIMARY KEY,
  UserPassword VARCHAR(30) NOT NULL,
  UserLevelNum_FK INT NOT NULL REFERENCES UserLevel (LevelNum)
);

CREATE TABLE Product (
  ProductID INT NOT NULL PRIMARY KEY,
  ProductName VARCHAR(50) NOT NULL,
  ProductVerNum VARCHAR(20) NOT NULL,
  ProductLevelNum INT NOT NULL,
  ComponentID INT NOT NULL
);

CREATE TABLE LicenceDetail (
  KeyDCID_FK VARCHAR(10) NOT NULL REFERENCES KeyDCID (KeyDCID),
  ProductID_FK INT NOT NULL REFERENCES Product (ProductID),
  ExpiryDate DATETIME NOT NULL,
  LicenceCount INT NOT NULL,
  LastRunDate DATETIME NULL,
  PRIMARY KEY (KeyDCID_FK, ProductID_FK)
);

INSERT INTO ProvState VALUES ('AB'), ('BC'), ('ON'), ('QC'), ('CA'), ('NY');
INSERT INTO UserLevel VALUES (1, 'Administrator'), (2, 'Operator'), (3, 'Viewer');

DROP PROCEDURE IF EXISTS CustomerListByName_Get;
DROP PROCEDURE IF EXISTS CustomerByID_Get;
DROP PROCEDURE IF EXISTS CustomerDetail_Create;
DROP PROCEDURE IF EXISTS CustomerDetail_Update;
DROP PROCEDURE IF EXISTS CustomerByID_Delete;
DROP PROCEDURE IF EXISTS CustomerExists_Lookup;
DROP PROCEDURE IF EXISTS CustomerProductLicenseRecords_Exist;
DROP PROCEDURE IF EXISTS KeyDCIDList_Get;
DROP PROCEDURE IF EXISTS UserList_Get;
DROP PROCEDURE IF EXISTS User_Create;
DROP PROCEDURE IF EXISTS User_Update;
DROP PROCEDURE IF EXISTS User_Delete;
DROP PROCEDURE IF EXISTS UserLevels_Get;
DROP PROCEDURE IF EXISTS LicenceDetailByID_Get;
DROP PROCEDURE IF EXISTS LicenceDetail_Get;
DROP PROCEDURE IF EXISTS LicenceDetail_Update;
DROP PROCEDURE IF EXISTS LicenceDetail_Delete;
DROP PROCEDURE IF EXISTS LicenceDetail_Lookup;
DROP PROCEDURE IF EXISTS ProvStateList_Get;

DELIMITER //

CREATE PROCEDURE CustomerListByName_Get (CustName TEXT, OUT RowCount INT, OUT Output INT)
BEGIN
  SELECT c.CustomerID, c.CustomerName, c.AddressLine1, c.AddressLine2, c.City, c.PostCode, c.ProvStateCode, c.Country
    FROM Customer c WHERE c.CustomerName LIKE CONCAT(CustName, '%') ORDER BY c.CustomerName, c.CustomerID;
  SET RowCount = FOUND_ROWS();
END //

CREATE PROCEDURE CustomerByID_Get (CustID INT, OUT RowCount INT, OUT Output INT)
BEGIN
  SELECT c.CustomerID, c.CustomerName, c.AddressLine1, c.AddressLine2, c.City, c.PostCode, c.ProvStateCode, c.Country
    FROM Customer c WHERE c.CustomerID = CustID;
  SET RowCount = FOUND_ROWS();
END //

CREATE PROCEDURE CustomerDetail_Create (CustomerName TEXT, AddressLine1 TEXT, AddressLine2 TEXT, City TEXT,
  PostCode TEXT, ProvStateCode TEXT, Country TEXT, OUT RowCount INT, OUT Output INT)
BEGIN
  INSERT INTO Customer (CustomerName, AddressLine1, AddressLine2, City, PostCode, ProvStateCode, Country)
    VALUES (CustomerName, AddressLine1, AddressLine2, City, PostCode, ProvStateCode, Country);
  SET RowCount = ROW_COUNT();
  SET Output = LAST_INSERT_ID();
END //

CREATE PROCEDURE CustomerDetail_Update (CustID INT, CustomerName TEXT, AddressLine1 TEXT, AddressLine2 TEXT, City TEXT,
  PostCode TEXT, ProvStateCode TEXT, Country TEXT, OUT RowCount INT, OUT Output INT)
BEGIN
  UPDATE Customer c SET c.CustomerName = CustomerName, c.AddressLine1 = AddressLine1, c.AddressLine2 = AddressLine2,
    c.City = City, c.PostCode = PostCode, c.ProvStateCode = ProvStateCode, c.Country = Country
    WHERE c.CustomerID = CustID;
  SET RowCount = ROW_COUNT();
  SET Output = RowCount;
END //

CREATE PROCEDURE CustomerByID_Delete (CustID INT, OUT RowCount INT, OUT Output INT)
BEGIN
  DELETE FROM Customer WHERE CustomerID = CustID;
  SET RowCount = ROW_COUNT();
  SET Output = RowCount;
END //

CREATE PROCEDURE CustomerExists_Lookup (CustomerName TEXT, City TEXT, Country TEXT, OUT RowCount INT, OUT Output INT)
BEGIN
  SELECT COUNT(*), COALESCE(MIN(c.CustomerID), 0) INTO RowCount, Output FROM Customer c
    WHERE c.CustomerName = CustomerName AND c.City = City AND c.Country = Country;
END //

CREATE PROCEDURE CustomerProductLicenseRecords_Exist (CustID INT, OUT RowCount INT, OUT Output INT)
BEGIN
  SELECT COUNT(*) INTO RowCount FROM LicenceDetail l JOIN KeyDCID k ON k.KeyDCID = l.KeyDCID_FK
    WHERE k.CustomerID_FK = CustID;
  SET Output = RowCount > 0;
END //

CREATE PROCEDURE KeyDCIDList_Get (SearchID TEXT, OUT RowCount INT, OUT Output INT)
BEGIN
  SELECT k.KeyDCID, k.CustomerID_FK FROM KeyDCID k WHERE k.KeyDCID LIKE CONCAT(SearchID, '%') ORDER BY k.KeyDCID;
  SET RowCount = FOUND_ROWS();
END //

CREATE PROCEDURE UserList_Get (OUT RowCount INT, OUT Output INT)
BEGIN
  SELECT u.UserName, u.UserPassword, u.UserLevelNum_FK FROM Users u ORDER BY u.UserName;
  SET RowCount = FOUND_ROWS();
END //

CREATE PROCEDURE User_Create (UserName TEXT, UserPassword TEXT, UserLevelNum INT, OUT RowCount INT, OUT Output INT)
BEGIN
  INSERT INTO Users (UserName, UserPassword, UserLevelNum_FK) VALUES (UserName, UserPassword, UserLevelNum);
  SET RowCount = ROW_COUNT();
  SET Output = RowCount;
END //

CREATE PROCEDURE User_Update (UserName TEXT, UserPassword TEXT, UserLevelNum INT, OUT RowCount INT, OUT Output INT)
BEGIN
  UPDATE Users u SET u.UserPassword = UserPassword, u.UserLevelNum_FK = UserLevelNum WHERE u.UserName = UserName;
  SET RowCount = ROW_COUNT();
  SET Output = RowCount;
END //

CREATE PROCEDURE User_Delete (UserName TEXT, OUT RowCount INT, OUT Output INT)
BEGIN
  DELETE FROM Users WHERE Users.UserName = UserName;
  SET RowCount = ROW_COUNT();
  SET Output = RowCount;
END //

CREATE PROCEDURE UserLevels_Get (OUT RowCount INT, OUT Output INT)
BEGIN
  SELECT l.LevelName, l.LevelNum FROM UserLevel l ORDER BY l.LevelNum;
  SET RowCount = FOUND_ROWS();
END //

CREATE PROCEDURE LicenceDetailByID_Get (KeyDCID TEXT, OUT RowCount INT, OUT Output INT)
BEGIN
  SELECT l.KeyDCID_FK AS KeyDCID, c.CustomerName, c.City, c.ProvStateCode, p.ProductName, p.ProductVerNum,
      p.ProductLevelNum, p.ComponentID, l.ExpiryDate, l.LicenceCount, l.LastRunDate
    FROM LicenceDetail l JOIN KeyDCID k ON k.KeyDCID = l.KeyDCID_FK JOIN Customer c ON c.CustomerID = k.CustomerID_FK
      JOIN Product p ON p.ProductID = l.ProductID_FK
    WHERE l.KeyDCID_FK = KeyDCID ORDER BY p.ProductID;
  SET RowCount = FOUND_ROWS();
END //

CREATE PROCEDURE LicenceDetail_Get (StartDate DATETIME, EndDate DATETIME, CustomerID INT, ProductID INT,
  OUT RowCount INT, OUT Output INT)
BEGIN
  SELECT c.CustomerName, c.City, c.ProvStateCode, l.KeyDCID_FK AS KeyDCID, p.ProductName, l.ExpiryDate,
      l.LicenceCount, l.LastRunDate, p.ProductVerNum
    FROM LicenceDetail l JOIN KeyDCID k ON k.KeyDCID = l.KeyDCID_FK JOIN Customer c ON c.CustomerID = k.CustomerID_FK
      JOIN Product p ON p.ProductID = l.ProductID_FK
    WHERE (StartDate IS NULL OR l.ExpiryDate >= StartDate) AND (EndDate IS NULL OR l.ExpiryDate <= EndDate)
      AND (CustomerID IS NULL OR k.CustomerID_FK = CustomerID) AND (ProductID IS NULL OR l.ProductID_FK = ProductID)
    ORDER BY l.KeyDCID_FK, p.ProductID;
  SET RowCount = FOUND_ROWS();
END //

-- NewCustomer moves the key to CustomerID; the licence row (KeyDCID, ProductID) takes NewProductID
-- (kept when -1), ExpiryDate and LicenceCount.
CREATE PROCEDURE LicenceDetail_Update (KeyDCID TEXT, CustomerID INT, NewCustomer BIT, ProductID INT, NewProductID INT,
  ExpiryDate DATETIME, LicenceCount INT, OUT RowCount INT, OUT Output INT)
BEGIN
  IF NewCustomer THEN
    UPDATE KeyDCID k SET k.CustomerID_FK = CustomerID WHERE k.KeyDCID = KeyDCID;
  END IF;
  UPDATE LicenceDetail l SET l.ProductID_FK = IF(NewProductID = -1, l.ProductID_FK, NewProductID),
      l.ExpiryDate = ExpiryDate, l.LicenceCount = LicenceCount
    WHERE l.KeyDCID_FK = KeyDCID AND l.ProductID_FK = ProductID;
  SET RowCount = ROW_COUNT();
  SET Output = RowCount;
END //

CREATE PROCEDURE LicenceDetail_Delete (KeyDCID TEXT, ProductID INT, OUT RowCount INT, OUT Output INT)
BEGIN
  DELETE FROM LicenceDetail WHERE KeyDCID_FK = KeyDCID AND ProductID_FK = ProductID;
  SET RowCount = ROW_COUNT();
  SET Output = RowCount;
END //

CREATE PROCEDURE LicenceDetail_Lookup (KeyDCID TEXT, OUT RowCount INT, OUT Output INT)
BEGIN
  SELECT COUNT(*) INTO Output FROM LicenceDetail l WHERE l.KeyDCID_FK = KeyDCID;
  SET RowCount = Output;
END //

CREATE PROCEDURE ProvStateList_Get (OUT RowCount INT, OUT Output INT)
BEGIN
  SELECT p.ProvStateCode FROM ProvState p ORDER BY p.ProvStateCode;
  SET RowCount = FOUND_ROWS();
END //

DELIMITER ;
