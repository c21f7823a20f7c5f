-- The "Schedule" database of the service (MariaDB), with the user of the
-- ScheduleConnectionString3 setting. Run: mysql < SolreRel.Service/Schedule.sql
CREATE DATABASE IF NOT EXISTS Schedule CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'appuser'@'localhost';
GRANT ALL ON Schedule.* TO 'appuser'@'localhost';
USE Schedule;

CREATE TABLE IF NOT EXISTS Regiogroup (
  regiogroup INT NOT NULL PRIMARY KEY,
  descr VARCHAR(50) NOT NULL,
  custcent VARCHAR(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS City (
  ID INT NOT NULL PRIMARY KEY,
  City VARCHAR(255) NOT NULL,
  lat DOUBLE NOT NULL,
  lon DOUBLE NOT NULL,
  Regiogroup INT NOT NULL
);

CREATE TABLE IF NOT EXISTS Employee (
  `User` VARCHAR(10) NOT NULL PRIMARY KEY,
  name VARCHAR(50) NOT NULL,
  city INT NOT NULL,
  technician BOOLEAN NOT NULL,
  Regiogroup INT NOT NULL
);

CREATE TABLE IF NOT EXISTS Customer (
  Nr INT NOT NULL PRIMARY KEY,
  Name VARCHAR(255),
  Post_code INT,
  City VARCHAR(255),
  Street VARCHAR(255),
  HNr VARCHAR(255),
  nextMaint VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS IBase (
  Ibase BIGINT NOT NULL PRIMARY KEY,
  Post_code INT,
  City INT NOT NULL,
  Street VARCHAR(255),
  HNr VARCHAR(255),
  Customer INT NOT NULL,
  nextMaint DATETIME(6),
  Phone VARCHAR(255),
  Info VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS Installation (
  Instance INT NOT NULL PRIMARY KEY,
  Ibase BIGINT NOT NULL,
  Descr VARCHAR(255),
  Amount DOUBLE
);

CREATE TABLE IF NOT EXISTS Assignment (
  Id BIGINT NOT NULL PRIMARY KEY,
  Employee VARCHAR(10),
  FromDate DATETIME(6) NOT NULL,
  ToDate DATETIME(6) NOT NULL,
  IBase BIGINT,
  Type SMALLINT NOT NULL,
  fix BOOLEAN NOT NULL,
  State INT NOT NULL
);

CREATE TABLE IF NOT EXISTS Message (
  id CHAR(36) NOT NULL PRIMARY KEY,
  Messagetext LONGTEXT,
  PostingDate DATETIME(6) NOT NULL,
  ValidTo DATETIME(6) NOT NULL
);

CREATE TABLE IF NOT EXISTS AssignmentUndoRedo (
  ActionUser VARCHAR(50) NOT NULL,
  ActionDate DATETIME(6) NOT NULL,
  Action INT NOT NULL,
  `Undo` BOOLEAN NOT NULL,
  Id BIGINT NOT NULL,
  FromDate DATETIME(6) NOT NULL,
  ToDate DATETIME(6) NOT NULL,
  IBase BIGINT,
  Emplyoee VARCHAR(50),
  Type SMALLINT NOT NULL,
  Fix BOOLEAN NOT NULL,
  State INT NOT NULL,
  PRIMARY KEY (ActionUser, ActionDate)
);

-- A customer's installed base with its address and city.
CREATE OR REPLACE VIEW CustIBaseView AS
SELECT c.Nr, c.Name, c.Post_code, c.City, c.Street, c.HNr,
       i.Ibase, i.Post_code AS IBasePostCode, i.City AS IBaseCityNr, ci.City AS IBaseCity,
       i.Street AS IBaseStreet, i.HNr AS IBaseHNr, i.nextMaint, ci.lat, ci.lon, i.Phone, i.Info
FROM Customer c JOIN IBase i ON i.Customer = c.Nr JOIN City ci ON ci.ID = i.City;

-- An assignment with its installed base and customer.
CREATE OR REPLACE VIEW AssignmentIBaseView AS
SELECT a.Id, a.Employee, a.FromDate, a.ToDate, i.Ibase, a.Type, a.fix, a.State,
       c.Name, i.Phone, i.Info, i.Street, i.HNr, i.Post_code, ci.City,
       c.Street AS CStreet, c.HNr AS CHNr, c.Post_code AS CPost_code, c.City AS CCity
FROM Assignment a JOIN IBase i ON i.Ibase = a.IBase JOIN Customer c ON c.Nr = i.Customer
JOIN City ci ON ci.ID = i.City;
