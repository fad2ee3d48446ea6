-- Seed of the SQL Server stand-in: the two workspace tables the plug-in reads.
CREATE TABLE __Customer__ (Id INTEGER PRIMARY KEY, FPId INTEGER NOT NULL, Name NVARCHAR(100));
INSERT INTO __Customer__ VALUES (5, 1, 'فروشگاه رضایی');
INSERT INTO __Customer__ VALUES (6, 1, 'Customer Six');
INSERT INTO __Customer__ VALUES (7, 2, 'فروشگاه احمدی');

CREATE TABLE UD__DIST__TOUR__ (Id INTEGER PRIMARY KEY, FPId INTEGER NOT NULL, Name NVARCHAR(100));
INSERT INTO UD__DIST__TOUR__ VALUES (3, 1, 'تور شمال تهران');
INSERT INTO UD__DIST__TOUR__ VALUES (4, 2, 'تور کرج');
