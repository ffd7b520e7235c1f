-- Belvalia seed rows that nothing else inserts. Safe to load again (existing rows are kept).
-- Administrator: log-on id admin, password Belvalia2026
-- (PasswordSalt is Base64 of 5 bytes; PasswordHash is the uppercase hex SHA-1 of password + salt.)

INSERT IGNORE INTO ReticleTypes (ReticleTypeId, ReticleType) VALUES (1, 'Velocity 600'), (2, 'Velocity 1000');

INSERT IGNORE INTO ApplicationOptions (OptionId, UseAmmunitionG7) VALUES (1, 0);

INSERT IGNORE INTO Users (UserId, LogOnId, PasswordHash, PasswordSalt)
VALUES (1, 'admin', 'B7E0FA0F70C81C7090EF5E0CBEA1AA2D3059446D', 'OpFcB+I=');
