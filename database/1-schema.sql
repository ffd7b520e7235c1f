-- Belvalia tables for MariaDB, in place of the SQL Server database the data layer calls.
-- Load into an existing database: mysql belvalia < 1-schema.sql. Safe to load again.
-- Text compares case-insensitively, as SQL Server's default collation does.
-- TimeModified stands in for SQL Server's rowversion: 8 bytes, big-endian, taken from one
-- database-wide sequence by the triggers below on every insert and update.

ALTER DATABASE CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;

CREATE SEQUENCE IF NOT EXISTS RowVersions;

CREATE TABLE IF NOT EXISTS Ammunition (
    AmmunitionId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Cartridge VARCHAR(100) NOT NULL,
    AmmunitionWeight DECIMAL(10,4) NOT NULL,
    ManufacturerName VARCHAR(100) NOT NULL,
    AmmunitionDescription VARCHAR(200) NOT NULL,
    G1BallisticCoefficient DECIMAL(10,4) NOT NULL,
    G7BallisticCoefficient DECIMAL(10,4) NOT NULL,
    MuzzleVelocity DECIMAL(10,4) NOT NULL,
    TimeModified BINARY(8) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS Bullets (
    BulletId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BulletCaliber DECIMAL(10,4) NOT NULL,
    BulletWeight DECIMAL(10,4) NOT NULL,
    ManufacturerName VARCHAR(100) NOT NULL,
    BulletType VARCHAR(100) NOT NULL,
    BulletSource VARCHAR(50) NOT NULL,
    G1BallisticCoefficient DECIMAL(10,4) NOT NULL,
    G7BallisticCoefficient DECIMAL(10,4) NOT NULL,
    TimeModified BINARY(8) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS ReticleTypes (
    ReticleTypeId INT NOT NULL PRIMARY KEY,
    ReticleType VARCHAR(100) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS Reticles (
    ReticleId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ReticleName VARCHAR(100) NOT NULL,
    ReticleImage VARCHAR(300) NOT NULL,
    ReticleDetailLink VARCHAR(300) NOT NULL,
    ReticleWebLink VARCHAR(300) NOT NULL,
    ReticleTypeId INT NOT NULL,
    Rho DECIMAL(10,4) NOT NULL,
    Shi DECIMAL(10,4) NOT NULL,
    TimeModified BINARY(8) NOT NULL,
    FOREIGN KEY (ReticleTypeId) REFERENCES ReticleTypes (ReticleTypeId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- A reticle holds each range value only once; its ranges go when it is deleted.
CREATE TABLE IF NOT EXISTS ReticleRanges (
    ReticleRangeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ReticleId INT NOT NULL,
    `Range` DECIMAL(10,4) NOT NULL,
    BallisticDrop DECIMAL(10,4) NOT NULL,
    TimeModified BINARY(8) NOT NULL,
    UNIQUE KEY (ReticleId, `Range`),
    FOREIGN KEY (ReticleId) REFERENCES Reticles (ReticleId) ON DELETE CASCADE
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS Scopes (
    ScopeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ScopeName VARCHAR(100) NOT NULL UNIQUE,
    ScopeWebLink VARCHAR(300) NOT NULL,
    TimeModified BINARY(8) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- The scope-reticle link carries its own row version, and goes when its scope is deleted.
CREATE TABLE IF NOT EXISTS ScopeReticles (
    ScopeId INT NOT NULL,
    ReticleId INT NOT NULL,
    TimeModified BINARY(8) NOT NULL,
    PRIMARY KEY (ScopeId, ReticleId),
    FOREIGN KEY (ScopeId) REFERENCES Scopes (ScopeId) ON DELETE CASCADE,
    FOREIGN KEY (ReticleId) REFERENCES Reticles (ReticleId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS ScopeReticleProducts (
    ScopeReticleProductId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ScopeId INT NOT NULL,
    ReticleId INT NOT NULL,
    PartNumber VARCHAR(100) NOT NULL UNIQUE,
    Description VARCHAR(256) NOT NULL,
    TimeModified BINARY(8) NOT NULL,
    FOREIGN KEY (ScopeId) REFERENCES Scopes (ScopeId),
    FOREIGN KEY (ReticleId) REFERENCES Reticles (ReticleId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS Users (
    UserId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    LogOnId VARCHAR(50) NOT NULL UNIQUE,
    PasswordHash VARCHAR(50) NOT NULL,
    PasswordSalt VARCHAR(50) NOT NULL,
    TimeModified BINARY(8) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS ErrorLogs (
    ErrorLogId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ErrorDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    IPAddress VARCHAR(50) NULL,
    BrowserType VARCHAR(500) NULL,
    ErrorType VARCHAR(100) NULL,
    ErrorText TEXT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

CREATE TABLE IF NOT EXISTS ApplicationOptions (
    OptionId INT NOT NULL PRIMARY KEY,
    UseAmmunitionG7 BOOLEAN NOT NULL,
    TimeModified BINARY(8) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COLLATE=utf8mb4_general_ci;

-- Row versions: a new value on every insert and update.
CREATE OR REPLACE TRIGGER Ammunition_Insert BEFORE INSERT ON Ammunition FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER Ammunition_Update BEFORE UPDATE ON Ammunition FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER Bullets_Insert BEFORE INSERT ON Bullets FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER Bullets_Update BEFORE UPDATE ON Bullets FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER Reticles_Insert BEFORE INSERT ON Reticles FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER Reticles_Update BEFORE UPDATE ON Reticles FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER ReticleRanges_Insert BEFORE INSERT ON ReticleRanges FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER ReticleRanges_Update BEFORE UPDATE ON ReticleRanges FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER Scopes_Insert BEFORE INSERT ON Scopes FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER Scopes_Update BEFORE UPDATE ON Scopes FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER ScopeReticles_Insert BEFORE INSERT ON ScopeReticles FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER ScopeReticles_Update BEFORE UPDATE ON ScopeReticles FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER ScopeReticleProducts_Insert BEFORE INSERT ON ScopeReticleProducts FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER ScopeReticleProducts_Update BEFORE UPDATE ON ScopeReticleProducts FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER Users_Insert BEFORE INSERT ON Users FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER Users_Update BEFORE UPDATE ON Users FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER ApplicationOptions_Insert BEFORE INSERT ON ApplicationOptions FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
CREATE OR REPLACE TRIGGER ApplicationOptions_Update BEFORE UPDATE ON ApplicationOptions FOR EACH ROW SET NEW.TimeModified = UNHEX(LPAD(HEX(NEXT VALUE FOR RowVersions), 16, '0'));
