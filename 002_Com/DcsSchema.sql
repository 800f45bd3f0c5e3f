-- The DCS's SQL Server database in its plainest working form: the tables SQLDbHelper names, with the
-- columns its statements use. A team is one row of MultiUser_Teams; its members sit in the slot
-- columns NC1..NC5 (inner) and WC1..WC5 (outer operators), each with a work section column ...GD.
CREATE TABLE MultiUser_Teams (
    ID INTEGER PRIMARY KEY,
    UID NVARCHAR(100), TeamName NVARCHAR(100), TeamNC_Num INT, TeamWC_Num INT, CreateTime DATETIME, TeamState NVARCHAR(20),
    NC1 NVARCHAR(100), NC2 NVARCHAR(100), NC3 NVARCHAR(100), NC4 NVARCHAR(100), NC5 NVARCHAR(100),
    WC1 NVARCHAR(100), WC2 NVARCHAR(100), WC3 NVARCHAR(100), WC4 NVARCHAR(100), WC5 NVARCHAR(100),
    NC1GD NVARCHAR(100), NC2GD NVARCHAR(100), NC3GD NVARCHAR(100), NC4GD NVARCHAR(100), NC5GD NVARCHAR(100),
    WC1GD NVARCHAR(100), WC2GD NVARCHAR(100), WC3GD NVARCHAR(100), WC4GD NVARCHAR(100), WC5GD NVARCHAR(100)
);
CREATE TABLE WorkSection (ID NVARCHAR(36), WorkSectionNo INT, WorkSectionName NVARCHAR(100), ProjectInfoID NVARCHAR(36));
CREATE TABLE AutoTapEntity (PFDName NVARCHAR(100), ProjectInfoID NVARCHAR(36));
CREATE TABLE HandTapEntity (PFDName NVARCHAR(100), ProjectInfoID NVARCHAR(36));
CREATE TABLE StartStopButtonEntity (PFDName NVARCHAR(100), ProjectInfoID NVARCHAR(36));
CREATE TABLE SensorEntity (PFDName NVARCHAR(100), ProjectInfoID NVARCHAR(36));
CREATE TABLE DisplayLampEntity (PFDName NVARCHAR(100), ProjectInfoID NVARCHAR(36));
CREATE TABLE DisplayLampOperationEntity (PFDName NVARCHAR(100), ProjectInfoID NVARCHAR(36));
CREATE TABLE SafetyTapEntity (PFDName NVARCHAR(100), ProjectInfoID NVARCHAR(36));
