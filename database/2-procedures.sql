-- Belvalia stored procedures for MariaDB: the 70 procedures the data layer calls, under its
-- procedure and parameter names (without the leading '@'). Safe to load again.
-- Each write procedure runs one data statement, checked against TimeModified where there is
-- one, so the rows affected that MariaDB reports for the CALL are that statement's own: a stale
-- version gives 0 rows and no error. (Rows removed by ON DELETE CASCADE are not counted.)
-- Lists come in a fixed order.

DELIMITER //

-- Ammunition

CREATE OR REPLACE PROCEDURE InsertAmmunition(cartridge_in VARCHAR(100), ammunitionWeight_in DECIMAL(10,4), manufacturerName_in VARCHAR(100), ammunitionDescription_in VARCHAR(200), g1BallisticCoefficient_in DECIMAL(10,4), g7BallisticCoefficient_in DECIMAL(10,4), muzzleVelocity_in DECIMAL(10,4))
INSERT INTO Ammunition (Cartridge, AmmunitionWeight, ManufacturerName, AmmunitionDescription, G1BallisticCoefficient, G7BallisticCoefficient, MuzzleVelocity)
VALUES (cartridge_in, ammunitionWeight_in, manufacturerName_in, ammunitionDescription_in, g1BallisticCoefficient_in, g7BallisticCoefficient_in, muzzleVelocity_in)//

CREATE OR REPLACE PROCEDURE GetAllAmmunition()
SELECT AmmunitionId, Cartridge, AmmunitionWeight, ManufacturerName, AmmunitionDescription, G1BallisticCoefficient, G7BallisticCoefficient, MuzzleVelocity, TimeModified
FROM Ammunition ORDER BY AmmunitionId//

CREATE OR REPLACE PROCEDURE GetG1AmmunitionByManufacturer(manufacturerName_in VARCHAR(100))
SELECT AmmunitionId, Cartridge, AmmunitionWeight, ManufacturerName, AmmunitionDescription, G1BallisticCoefficient, G7BallisticCoefficient, MuzzleVelocity, TimeModified
FROM Ammunition WHERE ManufacturerName = manufacturerName_in AND G1BallisticCoefficient > 0
ORDER BY Cartridge, AmmunitionWeight, AmmunitionDescription, AmmunitionId//

CREATE OR REPLACE PROCEDURE GetG7AmmunitionByManufacturer(manufacturerName_in VARCHAR(100))
SELECT AmmunitionId, Cartridge, AmmunitionWeight, ManufacturerName, AmmunitionDescription, G1BallisticCoefficient, G7BallisticCoefficient, MuzzleVelocity, TimeModified
FROM Ammunition WHERE ManufacturerName = manufacturerName_in AND G7BallisticCoefficient > 0
ORDER BY Cartridge, AmmunitionWeight, AmmunitionDescription, AmmunitionId//

CREATE OR REPLACE PROCEDURE GetAmmunitionByAmmunitionId(ammunitionId_in INT)
SELECT AmmunitionId, Cartridge, AmmunitionWeight, ManufacturerName, AmmunitionDescription, G1BallisticCoefficient, G7BallisticCoefficient, MuzzleVelocity, TimeModified
FROM Ammunition WHERE AmmunitionId = ammunitionId_in//

CREATE OR REPLACE PROCEDURE DeleteAmmunition(ammunitionId_in INT, timeModified_in BINARY(8))
DELETE FROM Ammunition WHERE AmmunitionId = ammunitionId_in AND TimeModified = timeModified_in//

CREATE OR REPLACE PROCEDURE UpdateAmmunition(ammunitionId_in INT, cartridge_in VARCHAR(100), ammunitionWeight_in DECIMAL(10,4), manufacturerName_in VARCHAR(100), ammunitionDescription_in VARCHAR(200), g1BallisticCoefficient_in DECIMAL(10,4), g7BallisticCoefficient_in DECIMAL(10,4), muzzleVelocity_in DECIMAL(10,4), timeModified_in BINARY(8))
UPDATE Ammunition SET Cartridge = cartridge_in, AmmunitionWeight = ammunitionWeight_in, ManufacturerName = manufacturerName_in, AmmunitionDescription = ammunitionDescription_in,
    G1BallisticCoefficient = g1BallisticCoefficient_in, G7BallisticCoefficient = g7BallisticCoefficient_in, MuzzleVelocity = muzzleVelocity_in
WHERE AmmunitionId = ammunitionId_in AND TimeModified = timeModified_in//

-- Returns the identical rows themselves, not a count.
CREATE OR REPLACE PROCEDURE CheckForIdenticalAmmunition(cartridge_in VARCHAR(100), ammunitionWeight_in DECIMAL(10,4), manufacturerName_in VARCHAR(100), ammunitionDescription_in VARCHAR(200), g1BallisticCoefficient_in DECIMAL(10,4), g7BallisticCoefficient_in DECIMAL(10,4), muzzleVelocity_in DECIMAL(10,4))
SELECT AmmunitionId, Cartridge, AmmunitionWeight, ManufacturerName, AmmunitionDescription, G1BallisticCoefficient, G7BallisticCoefficient, MuzzleVelocity, TimeModified
FROM Ammunition
WHERE Cartridge = cartridge_in AND AmmunitionWeight = ammunitionWeight_in AND ManufacturerName = manufacturerName_in AND AmmunitionDescription = ammunitionDescription_in
    AND G1BallisticCoefficient = g1BallisticCoefficient_in AND G7BallisticCoefficient = g7BallisticCoefficient_in AND MuzzleVelocity = muzzleVelocity_in
ORDER BY AmmunitionId//

-- ApplicationOptions

CREATE OR REPLACE PROCEDURE GetOptionByOptionId(optionId_in INT)
SELECT OptionId, UseAmmunitionG7, TimeModified FROM ApplicationOptions WHERE OptionId = optionId_in//

CREATE OR REPLACE PROCEDURE UpdateOption(optionId_in INT, useAmmunitionG7_in BOOLEAN, timeModified_in BINARY(8))
UPDATE ApplicationOptions SET UseAmmunitionG7 = useAmmunitionG7_in WHERE OptionId = optionId_in AND TimeModified = timeModified_in//

-- Bullets

CREATE OR REPLACE PROCEDURE InsertBullet(bulletCaliber_in DECIMAL(10,4), bulletWeight_in DECIMAL(10,4), manufacturerName_in VARCHAR(100), bulletType_in VARCHAR(100), bulletSource_in VARCHAR(50), g1BallisticCoefficient_in DECIMAL(10,4), g7BallisticCoefficient_in DECIMAL(10,4))
INSERT INTO Bullets (BulletCaliber, BulletWeight, ManufacturerName, BulletType, BulletSource, G1BallisticCoefficient, G7BallisticCoefficient)
VALUES (bulletCaliber_in, bulletWeight_in, manufacturerName_in, bulletType_in, bulletSource_in, g1BallisticCoefficient_in, g7BallisticCoefficient_in)//

CREATE OR REPLACE PROCEDURE GetAllBullets()
SELECT BulletId, BulletCaliber, BulletWeight, ManufacturerName, BulletType, BulletSource, G1BallisticCoefficient, G7BallisticCoefficient, TimeModified
FROM Bullets ORDER BY BulletId//

CREATE OR REPLACE PROCEDURE GetBulletByBulletId(bulletId_in INT)
SELECT BulletId, BulletCaliber, BulletWeight, ManufacturerName, BulletType, BulletSource, G1BallisticCoefficient, G7BallisticCoefficient, TimeModified
FROM Bullets WHERE BulletId = bulletId_in//

CREATE OR REPLACE PROCEDURE DeleteBullet(bulletId_in INT, timeModified_in BINARY(8))
DELETE FROM Bullets WHERE BulletId = bulletId_in AND TimeModified = timeModified_in//

CREATE OR REPLACE PROCEDURE UpdateBullet(bulletId_in INT, bulletCaliber_in DECIMAL(10,4), bulletWeight_in DECIMAL(10,4), manufacturerName_in VARCHAR(100), bulletType_in VARCHAR(100), bulletSource_in VARCHAR(50), g1BallisticCoefficient_in DECIMAL(10,4), g7BallisticCoefficient_in DECIMAL(10,4), timeModified_in BINARY(8))
UPDATE Bullets SET BulletCaliber = bulletCaliber_in, BulletWeight = bulletWeight_in, ManufacturerName = manufacturerName_in, BulletType = bulletType_in,
    BulletSource = bulletSource_in, G1BallisticCoefficient = g1BallisticCoefficient_in, G7BallisticCoefficient = g7BallisticCoefficient_in
WHERE BulletId = bulletId_in AND TimeModified = timeModified_in//

-- Returns the identical rows themselves, not a count.
CREATE OR REPLACE PROCEDURE CheckForIdenticalBullet(bulletCaliber_in DECIMAL(10,4), bulletWeight_in DECIMAL(10,4), manufacturerName_in VARCHAR(100), bulletType_in VARCHAR(100), bulletSource_in VARCHAR(50), g1BallisticCoefficient_in DECIMAL(10,4), g7BallisticCoefficient_in DECIMAL(10,4))
SELECT BulletId, BulletCaliber, BulletWeight, ManufacturerName, BulletType, BulletSource, G1BallisticCoefficient, G7BallisticCoefficient, TimeModified
FROM Bullets
WHERE BulletCaliber = bulletCaliber_in AND BulletWeight = bulletWeight_in AND ManufacturerName = manufacturerName_in AND BulletType = bulletType_in
    AND BulletSource = bulletSource_in AND G1BallisticCoefficient = g1BallisticCoefficient_in AND G7BallisticCoefficient = g7BallisticCoefficient_in
ORDER BY BulletId//

CREATE OR REPLACE PROCEDURE GetG1Bullets(bulletCaliber_in DECIMAL(10,4), bulletWeight_in DECIMAL(10,4), manufacturerName_in VARCHAR(100))
SELECT BulletId, BulletCaliber, BulletWeight, ManufacturerName, BulletType, BulletSource, G1BallisticCoefficient, G7BallisticCoefficient, TimeModified
FROM Bullets
WHERE BulletCaliber = bulletCaliber_in AND BulletWeight = bulletWeight_in AND ManufacturerName = manufacturerName_in AND G1BallisticCoefficient > 0
ORDER BY BulletType, BulletSource, BulletId//

CREATE OR REPLACE PROCEDURE GetG7Bullets(bulletCaliber_in DECIMAL(10,4), bulletWeight_in DECIMAL(10,4), manufacturerName_in VARCHAR(100))
SELECT BulletId, BulletCaliber, BulletWeight, ManufacturerName, BulletType, BulletSource, G1BallisticCoefficient, G7BallisticCoefficient, TimeModified
FROM Bullets
WHERE BulletCaliber = bulletCaliber_in AND BulletWeight = bulletWeight_in AND ManufacturerName = manufacturerName_in AND G7BallisticCoefficient > 0
ORDER BY BulletType, BulletSource, BulletId//

-- ErrorLogs (ErrorDate is set here, by the database)

CREATE OR REPLACE PROCEDURE InsertErrorLog(ipAddress_in VARCHAR(50), browserType_in VARCHAR(500), errorType_in VARCHAR(100), errorText_in TEXT)
INSERT INTO ErrorLogs (ErrorDate, IPAddress, BrowserType, ErrorType, ErrorText)
VALUES (NOW(), ipAddress_in, browserType_in, errorType_in, errorText_in)//

CREATE OR REPLACE PROCEDURE GetAllErrorLogs()
SELECT ErrorLogId, ErrorDate, IPAddress, BrowserType, ErrorType, ErrorText FROM ErrorLogs ORDER BY ErrorDate DESC, ErrorLogId DESC//

CREATE OR REPLACE PROCEDURE DeleteAllErrorLogs()
DELETE FROM ErrorLogs//

CREATE OR REPLACE PROCEDURE GetErrorLogByErrorLogId(errorLogId_in INT)
SELECT ErrorLogId, ErrorDate, IPAddress, BrowserType, ErrorType, ErrorText FROM ErrorLogs WHERE ErrorLogId = errorLogId_in//

-- Manufacturers: catalogue lists taken from the bullet and ammunition rows, distinct and sorted

CREATE OR REPLACE PROCEDURE GetAllBulletManufacturers()
SELECT DISTINCT ManufacturerName FROM Bullets ORDER BY ManufacturerName//

CREATE OR REPLACE PROCEDURE GetAllBulletTypes()
SELECT DISTINCT BulletType FROM Bullets ORDER BY BulletType//

CREATE OR REPLACE PROCEDURE GetAllBulletSources()
SELECT DISTINCT BulletSource FROM Bullets ORDER BY BulletSource//

CREATE OR REPLACE PROCEDURE GetAllAmmunitionManufacturers()
SELECT DISTINCT ManufacturerName FROM Ammunition ORDER BY ManufacturerName//

CREATE OR REPLACE PROCEDURE GetAllAmmunitionCartridges()
SELECT DISTINCT Cartridge FROM Ammunition ORDER BY Cartridge//

CREATE OR REPLACE PROCEDURE GetAllAmmunitionDescriptions()
SELECT DISTINCT AmmunitionDescription FROM Ammunition ORDER BY AmmunitionDescription//

CREATE OR REPLACE PROCEDURE GetG1AmmunitionManufacturers()
SELECT DISTINCT ManufacturerName FROM Ammunition WHERE G1BallisticCoefficient > 0 ORDER BY ManufacturerName//

CREATE OR REPLACE PROCEDURE GetG7AmmunitionManufacturers()
SELECT DISTINCT ManufacturerName FROM Ammunition WHERE G7BallisticCoefficient > 0 ORDER BY ManufacturerName//

CREATE OR REPLACE PROCEDURE GetG1BulletCalibers()
SELECT DISTINCT BulletCaliber FROM Bullets WHERE G1BallisticCoefficient > 0 ORDER BY BulletCaliber//

CREATE OR REPLACE PROCEDURE GetG7BulletCalibers()
SELECT DISTINCT BulletCaliber FROM Bullets WHERE G7BallisticCoefficient > 0 ORDER BY BulletCaliber//

CREATE OR REPLACE PROCEDURE GetG1BulletWeights(bulletCaliber_in DECIMAL(10,4))
SELECT DISTINCT BulletWeight FROM Bullets WHERE BulletCaliber = bulletCaliber_in AND G1BallisticCoefficient > 0 ORDER BY BulletWeight//

CREATE OR REPLACE PROCEDURE GetG7BulletWeights(bulletCaliber_in DECIMAL(10,4))
SELECT DISTINCT BulletWeight FROM Bullets WHERE BulletCaliber = bulletCaliber_in AND G7BallisticCoefficient > 0 ORDER BY BulletWeight//

CREATE OR REPLACE PROCEDURE GetG1BulletManufacturers(bulletCaliber_in DECIMAL(10,4), bulletWeight_in DECIMAL(10,4))
SELECT DISTINCT ManufacturerName FROM Bullets
WHERE BulletCaliber = bulletCaliber_in AND BulletWeight = bulletWeight_in AND G1BallisticCoefficient > 0 ORDER BY ManufacturerName//

CREATE OR REPLACE PROCEDURE GetG7BulletManufacturers(bulletCaliber_in DECIMAL(10,4), bulletWeight_in DECIMAL(10,4))
SELECT DISTINCT ManufacturerName FROM Bullets
WHERE BulletCaliber = bulletCaliber_in AND BulletWeight = bulletWeight_in AND G7BallisticCoefficient > 0 ORDER BY ManufacturerName//

-- ReticleRanges

CREATE OR REPLACE PROCEDURE InsertReticleRange(reticleId_in INT, range_in DECIMAL(10,4), ballisticDrop_in DECIMAL(10,4))
INSERT INTO ReticleRanges (ReticleId, `Range`, BallisticDrop) VALUES (reticleId_in, range_in, ballisticDrop_in)//

CREATE OR REPLACE PROCEDURE GetReticleRangesByReticleId(reticleId_in INT)
SELECT ReticleRangeId, ReticleId, `Range`, BallisticDrop, TimeModified FROM ReticleRanges WHERE ReticleId = reticleId_in ORDER BY `Range`//

CREATE OR REPLACE PROCEDURE GetReticleRangeByReticleRangeId(reticleRangeId_in INT)
SELECT ReticleRangeId, ReticleId, `Range`, BallisticDrop, TimeModified FROM ReticleRanges WHERE ReticleRangeId = reticleRangeId_in//

CREATE OR REPLACE PROCEDURE GetReticleRangesByReticleIdAndRange(reticleId_in INT, range_in DECIMAL(10,4))
SELECT ReticleRangeId, ReticleId, `Range`, BallisticDrop, TimeModified FROM ReticleRanges WHERE ReticleId = reticleId_in AND `Range` = range_in//

CREATE OR REPLACE PROCEDURE DeleteReticleRange(reticleRangeId_in INT, timeModified_in BINARY(8))
DELETE FROM ReticleRanges WHERE ReticleRangeId = reticleRangeId_in AND TimeModified = timeModified_in//

CREATE OR REPLACE PROCEDURE UpdateReticleRange(reticleRangeId_in INT, reticleId_in INT, range_in DECIMAL(10,4), ballisticDrop_in DECIMAL(10,4), timeModified_in BINARY(8))
UPDATE ReticleRanges SET ReticleId = reticleId_in, `Range` = range_in, BallisticDrop = ballisticDrop_in
WHERE ReticleRangeId = reticleRangeId_in AND TimeModified = timeModified_in//

-- Reticles, reticle types and the scope-reticle links

CREATE OR REPLACE PROCEDURE InsertReticle(reticleName_in VARCHAR(100), reticleImage_in VARCHAR(300), reticleDetailLink_in VARCHAR(300), reticleWebLink_in VARCHAR(300), reticleTypeId_in INT, rho_in DECIMAL(10,4), shi_in DECIMAL(10,4), OUT reticleId_out INT)
BEGIN
    INSERT INTO Reticles (ReticleName, ReticleImage, ReticleDetailLink, ReticleWebLink, ReticleTypeId, Rho, Shi)
    VALUES (reticleName_in, reticleImage_in, reticleDetailLink_in, reticleWebLink_in, reticleTypeId_in, rho_in, shi_in);
    SET reticleId_out = LAST_INSERT_ID();
END//

CREATE OR REPLACE PROCEDURE GetAllReticleTypes()
SELECT ReticleTypeId, ReticleType FROM ReticleTypes ORDER BY ReticleTypeId//

CREATE OR REPLACE PROCEDURE GetAllReticles()
SELECT r.ReticleId, r.ReticleName, r.ReticleImage, r.ReticleDetailLink, r.ReticleWebLink, r.ReticleTypeId, t.ReticleType, r.Rho, r.Shi, r.TimeModified
FROM Reticles r JOIN ReticleTypes t ON t.ReticleTypeId = r.ReticleTypeId ORDER BY r.ReticleId//

-- TimeModified is the link row's version: it is what DeleteScopeReticle checks.
CREATE OR REPLACE PROCEDURE GetReticlesForScope(scopeId_in INT)
SELECT r.ReticleId, r.ReticleName, r.ReticleImage, r.ReticleDetailLink, r.ReticleWebLink, r.ReticleTypeId, t.ReticleType, r.Rho, r.Shi, sr.TimeModified
FROM ScopeReticles sr JOIN Reticles r ON r.ReticleId = sr.ReticleId JOIN ReticleTypes t ON t.ReticleTypeId = r.ReticleTypeId
WHERE sr.ScopeId = scopeId_in ORDER BY r.ReticleId//

CREATE OR REPLACE PROCEDURE GetReticleByReticleId(reticleId_in INT)
SELECT r.ReticleId, r.ReticleName, r.ReticleImage, r.ReticleDetailLink, r.ReticleWebLink, r.ReticleTypeId, t.ReticleType, r.Rho, r.Shi, r.TimeModified
FROM Reticles r JOIN ReticleTypes t ON t.ReticleTypeId = r.ReticleTypeId WHERE r.ReticleId = reticleId_in//

-- Refused (0 rows) while a scope link or a product names the reticle; its ranges go with it
-- (ON DELETE CASCADE).
CREATE OR REPLACE PROCEDURE DeleteReticle(reticleId_in INT, timeModified_in BINARY(8))
DELETE FROM Reticles WHERE ReticleId = reticleId_in AND TimeModified = timeModified_in
    AND NOT EXISTS (SELECT 1 FROM ScopeReticles WHERE ReticleId = reticleId_in)
    AND NOT EXISTS (SELECT 1 FROM ScopeReticleProducts WHERE ReticleId = reticleId_in)//

CREATE OR REPLACE PROCEDURE UpdateReticle(reticleId_in INT, reticleName_in VARCHAR(100), reticleImage_in VARCHAR(300), reticleDetailLink_in VARCHAR(300), reticleWebLink_in VARCHAR(300), reticleTypeId_in INT, rho_in DECIMAL(10,4), shi_in DECIMAL(10,4), timeModified_in BINARY(8))
UPDATE Reticles SET ReticleName = reticleName_in, ReticleImage = reticleImage_in, ReticleDetailLink = reticleDetailLink_in, ReticleWebLink = reticleWebLink_in,
    ReticleTypeId = reticleTypeId_in, Rho = rho_in, Shi = shi_in
WHERE ReticleId = reticleId_in AND TimeModified = timeModified_in//

CREATE OR REPLACE PROCEDURE DeleteScopeReticle(scopeId_in INT, reticleId_in INT, timeModified_in BINARY(8))
DELETE FROM ScopeReticles WHERE ScopeId = scopeId_in AND ReticleId = reticleId_in AND TimeModified = timeModified_in//

-- An existing link gives 0 rows rather than a key error.
CREATE OR REPLACE PROCEDURE InsertScopeReticle(scopeId_in INT, reticleId_in INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM ScopeReticles WHERE ScopeId = scopeId_in AND ReticleId = reticleId_in) THEN
        INSERT INTO ScopeReticles (ScopeId, ReticleId) VALUES (scopeId_in, reticleId_in);
    END IF;
END//

CREATE OR REPLACE PROCEDURE GetScopeReticleByScopeIdAndReticleId(scopeId_in INT, reticleId_in INT)
SELECT sr.ScopeId, r.ReticleId, r.ReticleName, r.ReticleImage, r.ReticleDetailLink, r.ReticleWebLink, r.ReticleTypeId, t.ReticleType, r.Rho, r.Shi, sr.TimeModified
FROM ScopeReticles sr JOIN Reticles r ON r.ReticleId = sr.ReticleId JOIN ReticleTypes t ON t.ReticleTypeId = r.ReticleTypeId
WHERE sr.ScopeId = scopeId_in AND sr.ReticleId = reticleId_in//

CREATE OR REPLACE PROCEDURE GetReticleByReticleName(reticleName_in VARCHAR(100))
SELECT r.ReticleId, r.ReticleName, r.ReticleImage, r.ReticleDetailLink, r.ReticleWebLink, r.ReticleTypeId, t.ReticleType, r.Rho, r.Shi, r.TimeModified
FROM Reticles r JOIN ReticleTypes t ON t.ReticleTypeId = r.ReticleTypeId WHERE r.ReticleName = reticleName_in ORDER BY r.ReticleId//

-- ScopeReticleProducts

CREATE OR REPLACE PROCEDURE InsertScopeReticleProduct(scopeId_in INT, reticleId_in INT, partNumber_in VARCHAR(100), description_in VARCHAR(256))
INSERT INTO ScopeReticleProducts (ScopeId, ReticleId, PartNumber, Description) VALUES (scopeId_in, reticleId_in, partNumber_in, description_in)//

CREATE OR REPLACE PROCEDURE GetAllScopeReticleProducts()
SELECT p.ScopeReticleProductId, p.ScopeId, p.ReticleId, s.ScopeName, r.ReticleName, p.PartNumber, p.Description, p.TimeModified
FROM ScopeReticleProducts p JOIN Scopes s ON s.ScopeId = p.ScopeId JOIN Reticles r ON r.ReticleId = p.ReticleId
ORDER BY p.ScopeReticleProductId//

CREATE OR REPLACE PROCEDURE GetScopeReticleProductsByReticleId(reticleId_in INT)
SELECT p.ScopeReticleProductId, p.ScopeId, p.ReticleId, s.ScopeName, r.ReticleName, p.PartNumber, p.Description, p.TimeModified
FROM ScopeReticleProducts p JOIN Scopes s ON s.ScopeId = p.ScopeId JOIN Reticles r ON r.ReticleId = p.ReticleId
WHERE p.ReticleId = reticleId_in ORDER BY p.ScopeReticleProductId//

CREATE OR REPLACE PROCEDURE GetScopeReticleProductByPartNumber(partNumber_in VARCHAR(100))
SELECT p.ScopeReticleProductId, p.ScopeId, p.ReticleId, s.ScopeName, r.ReticleName, p.PartNumber, p.Description, p.TimeModified
FROM ScopeReticleProducts p JOIN Scopes s ON s.ScopeId = p.ScopeId JOIN Reticles r ON r.ReticleId = p.ReticleId
WHERE p.PartNumber = partNumber_in//

CREATE OR REPLACE PROCEDURE GetScopeReticleProductsByScopeIdAndReticleId(scopeId_in INT, reticleId_in INT)
SELECT p.ScopeReticleProductId, p.ScopeId, p.ReticleId, s.ScopeName, r.ReticleName, p.PartNumber, p.Description, p.TimeModified
FROM ScopeReticleProducts p JOIN Scopes s ON s.ScopeId = p.ScopeId JOIN Reticles r ON r.ReticleId = p.ReticleId
WHERE p.ScopeId = scopeId_in AND p.ReticleId = reticleId_in ORDER BY p.ScopeReticleProductId//

CREATE OR REPLACE PROCEDURE GetScopeReticleProductByScopeReticleProductId(scopeReticleProductId_in INT)
SELECT p.ScopeReticleProductId, p.ScopeId, p.ReticleId, s.ScopeName, r.ReticleName, p.PartNumber, p.Description, p.TimeModified
FROM ScopeReticleProducts p JOIN Scopes s ON s.ScopeId = p.ScopeId JOIN Reticles r ON r.ReticleId = p.ReticleId
WHERE p.ScopeReticleProductId = scopeReticleProductId_in//

CREATE OR REPLACE PROCEDURE DeleteScopeReticleProduct(scopeReticleProductId_in INT, timeModified_in BINARY(8))
DELETE FROM ScopeReticleProducts WHERE ScopeReticleProductId = scopeReticleProductId_in AND TimeModified = timeModified_in//

CREATE OR REPLACE PROCEDURE UpdateScopeReticleProduct(scopeReticleProductId_in INT, scopeId_in INT, reticleId_in INT, partNumber_in VARCHAR(100), description_in VARCHAR(256), timeModified_in BINARY(8))
UPDATE ScopeReticleProducts SET ScopeId = scopeId_in, ReticleId = reticleId_in, PartNumber = partNumber_in, Description = description_in
WHERE ScopeReticleProductId = scopeReticleProductId_in AND TimeModified = timeModified_in//

-- Scopes

CREATE OR REPLACE PROCEDURE InsertScope(scopeName_in VARCHAR(100), scopeWebLink_in VARCHAR(300), OUT scopeId_out INT)
BEGIN
    INSERT INTO Scopes (ScopeName, ScopeWebLink) VALUES (scopeName_in, scopeWebLink_in);
    SET scopeId_out = LAST_INSERT_ID();
END//

CREATE OR REPLACE PROCEDURE GetAllScopes()
SELECT ScopeId, ScopeName, ScopeWebLink, TimeModified FROM Scopes ORDER BY ScopeId//

CREATE OR REPLACE PROCEDURE GetScopeByScopeId(scopeId_in INT)
SELECT ScopeId, ScopeName, ScopeWebLink, TimeModified FROM Scopes WHERE ScopeId = scopeId_in//

-- The scope's reticle links go with it (ON DELETE CASCADE); refused (0 rows) while a product
-- names the scope.
CREATE OR REPLACE PROCEDURE DeleteScope(scopeId_in INT, timeModified_in BINARY(8))
DELETE FROM Scopes WHERE ScopeId = scopeId_in AND TimeModified = timeModified_in
    AND NOT EXISTS (SELECT 1 FROM ScopeReticleProducts WHERE ScopeId = scopeId_in)//

CREATE OR REPLACE PROCEDURE UpdateScope(scopeId_in INT, scopeName_in VARCHAR(100), scopeWebLink_in VARCHAR(300), timeModified_in BINARY(8))
UPDATE Scopes SET ScopeName = scopeName_in, ScopeWebLink = scopeWebLink_in WHERE ScopeId = scopeId_in AND TimeModified = timeModified_in//

CREATE OR REPLACE PROCEDURE GetScopeByScopeName(scopeName_in VARCHAR(100))
SELECT ScopeId, ScopeName, ScopeWebLink, TimeModified FROM Scopes WHERE ScopeName = scopeName_in//

-- Users

CREATE OR REPLACE PROCEDURE UpdateUser(userId_in INT, logOnId_in VARCHAR(50), passwordHash_in VARCHAR(50), passwordSalt_in VARCHAR(50), timeModified_in BINARY(8))
UPDATE Users SET LogOnId = logOnId_in, PasswordHash = passwordHash_in, PasswordSalt = passwordSalt_in WHERE UserId = userId_in AND TimeModified = timeModified_in//

CREATE OR REPLACE PROCEDURE GetUserByLogOnId(logOnId_in VARCHAR(50))
SELECT UserId, LogOnId, PasswordHash, PasswordSalt, TimeModified FROM Users WHERE LogOnId = logOnId_in//

CREATE OR REPLACE PROCEDURE GetUserByUserId(userId_in INT)
SELECT UserId, LogOnId, PasswordHash, PasswordSalt, TimeModified FROM Users WHERE UserId = userId_in//

DELIMITER ;
