CREATE TABLE productlevel (
  ProductLevelID INT NOT NULL PRIMARY KEY,
  ProductLevelName VARCHAR(100) NOT NULL,
  IsShop TINYINT NOT NULL DEFAULT 1,
  MasterShop INT NOT NULL DEFAULT 0,
  Deleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE productgroup (
  ProductGroupID INT NOT NULL PRIMARY KEY,
  ProductLevelID INT NOT NULL,
  ProductGroupName VARCHAR(100) NOT NULL,
  ProductGroupActivate CHAR(1) NOT NULL DEFAULT '1',
  Deleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE productdept (
  ProductDeptID INT NOT NULL PRIMARY KEY,
  ProductGroupID INT NOT NULL,
  ProductDeptName VARCHAR(100) NOT NULL,
  ProductDeptActivate CHAR(1) NOT NULL DEFAULT '1',
  Deleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE products (
  ProductID INT NOT NULL PRIMARY KEY,
  ProductDeptID INT NOT NULL,
  ProductName VARCHAR(200) NOT NULL,
  ProductSet INT NOT NULL DEFAULT 0,
  ProductActivate CHAR(1) NOT NULL DEFAULT '1',
  Deleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE productcomponent (
  ProductID INT NOT NULL,
  MaterialID INT NOT NULL,
  PRIMARY KEY (ProductID, MaterialID)
);

CREATE TABLE redeempointtype (
  RedeemTypeID INT NOT NULL PRIMARY KEY
);

CREATE TABLE redeempointsetting (
  RedeemID INT NOT NULL PRIMARY KEY,
  RedeemTypeID INT NOT NULL,
  Description VARCHAR(200),
  RedeemName VARCHAR(100),
  RedeemFromDate DATETIME,
  RedeemToDate DATETIME,
  RedeemPoint INT NOT NULL DEFAULT 0,
  CouponVoucherTypeID INT,
  Activated TINYINT NOT NULL DEFAULT 1,
  InputBy INT,
  UpdateBy INT,
  InsertDate DATETIME,
  UpdateDate DATETIME,
  Deleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE redeempointproduct (
  RedeemID INT NOT NULL,
  ProductID INT NOT NULL,
  PRIMARY KEY (RedeemID, ProductID)
);

CREATE TABLE voucherdetail (
  VoucherTypeID INT NOT NULL PRIMARY KEY,
  VoucherTypeName VARCHAR(100) NOT NULL,
  VoucherHeader VARCHAR(200),
  SoldVoucher TINYINT NOT NULL DEFAULT 0,
  ExpireDate DATETIME,
  ReuseCoupon INT NOT NULL DEFAULT 0,
  Activated TINYINT NOT NULL DEFAULT 1,
  Deleted TINYINT NOT NULL DEFAULT 0
);
