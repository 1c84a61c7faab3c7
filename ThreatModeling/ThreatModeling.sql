-- The threat-modeling database for MariaDB: tables and every TM_* stored procedure that
-- ThreatModelAdministration, ThreatModelManager, UserManager (010) and DataUtility (009) call.
-- Load with: mariadb < ThreatModeling.sql   (`bash tests/run` loads it through tests/mariadb-start).
-- Guids are CHAR(36), flags TINYINT(1), DREAD factors TINYINT UNSIGNED; a parameter the caller
-- leaves out arrives as NULL; column references inside procedures are qualified, since an
-- unqualified name that matches a parameter means the parameter.

CREATE DATABASE IF NOT EXISTS TM CHARACTER SET utf8mb4;
USE TM;

-- Products, their feature-area trees, milestones and threat models

CREATE TABLE IF NOT EXISTS Products (
  Name VARCHAR(255) NOT NULL PRIMARY KEY, Description TEXT);

-- A product's root node has IsRoot = 1 and ParentFeature = the empty Guid.
CREATE TABLE IF NOT EXISTS FeatureAreas (
  ID CHAR(36) NOT NULL PRIMARY KEY, Name VARCHAR(255) NOT NULL DEFAULT '', Description TEXT,
  Product VARCHAR(255), ParentFeature CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
  IsRoot TINYINT(1) NOT NULL DEFAULT 0);

CREATE TABLE IF NOT EXISTS Milestones (
  ID CHAR(36) NOT NULL PRIMARY KEY, Name VARCHAR(255), Product VARCHAR(255));

CREATE TABLE IF NOT EXISTS ThreatModels (
  ID CHAR(36) NOT NULL PRIMARY KEY, Name VARCHAR(255) NOT NULL DEFAULT '', Description TEXT NOT NULL DEFAULT '',
  Product VARCHAR(255) NOT NULL DEFAULT '', FeatureArea CHAR(36), Version DECIMAL(10,2), MyId INT,
  Inactive TINYINT(1) NOT NULL DEFAULT 0, Milestone CHAR(36), Participants TEXT NOT NULL DEFAULT '',
  OwnedBy VARCHAR(255) NOT NULL DEFAULT '', ReviewedBy VARCHAR(255) NOT NULL DEFAULT '',
  History TEXT NOT NULL DEFAULT '', SignedOff TINYINT(1) NOT NULL DEFAULT 0);

CREATE TABLE IF NOT EXISTS CustomConfigs (
  ThreatModel CHAR(36) NOT NULL PRIMARY KEY, ConfigData LONGTEXT,
  FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

-- Users, roles and access. Each feature area and threat model gets a read-only and a read-write
-- role; granting access makes the user a member of one of them. Admins are members of a role with
-- IsAdmin = 1.

CREATE TABLE IF NOT EXISTS ConfiguredUsers (
  NameInDb VARCHAR(255) NOT NULL PRIMARY KEY, UserName VARCHAR(255), UserDomain VARCHAR(255));

CREATE TABLE IF NOT EXISTS Roles (
  Name VARCHAR(255) NOT NULL PRIMARY KEY, Description TEXT, IsAdmin TINYINT(1) NOT NULL DEFAULT 0,
  IsReadOnly TINYINT(1) NOT NULL DEFAULT 0, IsReadWrite TINYINT(1) NOT NULL DEFAULT 0,
  FeatureArea CHAR(36), ThreatModel CHAR(36),
  FOREIGN KEY (FeatureArea) REFERENCES FeatureAreas (ID) ON DELETE CASCADE,
  FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

INSERT IGNORE INTO Roles (Name, Description, IsAdmin) VALUES ('Administrators', 'Administrators', 1);

CREATE TABLE IF NOT EXISTS RoleMembers (
  Role VARCHAR(255) NOT NULL, NameInDb VARCHAR(255) NOT NULL, PRIMARY KEY (Role, NameInDb),
  FOREIGN KEY (Role) REFERENCES Roles (Name) ON DELETE CASCADE,
  FOREIGN KEY (NameInDb) REFERENCES ConfiguredUsers (NameInDb) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS RoleMemberRoles (
  Role VARCHAR(255) NOT NULL, MemberRole VARCHAR(255) NOT NULL, PRIMARY KEY (Role, MemberRole),
  FOREIGN KEY (Role) REFERENCES Roles (Name) ON DELETE CASCADE,
  FOREIGN KEY (MemberRole) REFERENCES Roles (Name) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS SelfRegisterGroups (
  NameInDb VARCHAR(255) NOT NULL PRIMARY KEY, GroupName VARCHAR(255), GroupDomain VARCHAR(255));

-- The contents of a threat model (DataUtility), keyed by model and Guid, removed with the model.

CREATE TABLE IF NOT EXISTS DFDs (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Name VARCHAR(255), Description TEXT, Level INT,
  Dfd LONGTEXT, MyId INT, Inactive TINYINT(1), DrawingType INT, UseAlternateDfd TINYINT(1), AlternateDfd LONGBLOB,
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS EntryPoints (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Name VARCHAR(255), Description TEXT, MyId INT, Inactive TINYINT(1),
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS ThreatTargets (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Name VARCHAR(255), Description TEXT, MyId INT, Inactive TINYINT(1),
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS TrustLevels (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Name VARCHAR(255), Description TEXT, MyId INT, Inactive TINYINT(1),
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS ExternalDependencies (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Description TEXT, MyId INT, Inactive TINYINT(1),
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS ExternalSecurityNotes (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Description TEXT, MyId INT, Inactive TINYINT(1),
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS ImplementationAssumptions (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Description TEXT, MyId INT, Inactive TINYINT(1),
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS UseScenarios (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Description TEXT, MyId INT, Inactive TINYINT(1),
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS Threats (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Name VARCHAR(255), Description TEXT,
  Mitigation TEXT NOT NULL DEFAULT '', Mitigated TINYINT(1), MyId INT, Inactive TINYINT(1),
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS Investigations (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Threat CHAR(36), Description TEXT, MyId INT, Inactive TINYINT(1),
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS Vulnerabilities (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Threat CHAR(36), Description TEXT, MyId INT, Inactive TINYINT(1),
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS ThreatTrees (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Threat CHAR(36), Name VARCHAR(255), Description TEXT, ThreatTree LONGTEXT,
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS StrideCategorizations (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Threat CHAR(36), Spoofing TINYINT(1), Tampering TINYINT(1),
  Repudiation TINYINT(1), InformationDisclosure TINYINT(1), DenialOfService TINYINT(1), ElevationOfPrivilege TINYINT(1),
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS DreadRatings (
  ThreatModel CHAR(36) NOT NULL, ID CHAR(36) NOT NULL, Vulnerability CHAR(36), DamagePotential TINYINT UNSIGNED,
  Reproducibility TINYINT UNSIGNED, Exploitability TINYINT UNSIGNED, AffectedUsers TINYINT UNSIGNED, Discoverability TINYINT UNSIGNED,
  PRIMARY KEY (ThreatModel, ID), FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS EntryPointTrustLevels (
  ID CHAR(36) NOT NULL PRIMARY KEY, ThreatModel CHAR(36) NOT NULL, EntryPoint CHAR(36), TrustLevel CHAR(36),
  FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS ThreatTargetTrustLevels (
  ID CHAR(36) NOT NULL PRIMARY KEY, ThreatModel CHAR(36) NOT NULL, ThreatTarget CHAR(36), TrustLevel CHAR(36),
  FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS ThreatEntryPoints (
  ID CHAR(36) NOT NULL PRIMARY KEY, ThreatModel CHAR(36) NOT NULL, Threat CHAR(36), EntryPoint CHAR(36),
  FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS ThreatUseScenarios (
  ID CHAR(36) NOT NULL PRIMARY KEY, ThreatModel CHAR(36) NOT NULL, Threat CHAR(36), UseScenario CHAR(36),
  FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS ThreatThreatTargets (
  ID CHAR(36) NOT NULL PRIMARY KEY, ThreatModel CHAR(36) NOT NULL, Threat CHAR(36), ThreatTarget CHAR(36),
  FOREIGN KEY (ThreatModel) REFERENCES ThreatModels (ID) ON DELETE CASCADE);

DELIMITER //

-- ---------------------------------------------------------------- Products

-- Creates the read-only and read-write roles of a new feature area or threat model.
CREATE OR REPLACE PROCEDURE TM_AddAccessRoles(featurearea CHAR(36), threatmodel CHAR(36), label VARCHAR(255))
BEGIN
  INSERT INTO Roles (Name, Description, IsReadOnly, IsReadWrite, FeatureArea, ThreatModel) VALUES
    (CONCAT(COALESCE(featurearea, threatmodel), ' RO'), CONCAT('Read-only: ', COALESCE(label, '')), 1, 0, featurearea, threatmodel),
    (CONCAT(COALESCE(featurearea, threatmodel), ' RW'), CONCAT('Read-write: ', COALESCE(label, '')), 0, 1, featurearea, threatmodel);
END //

-- A product without a root node given by the caller gets one made here.
CREATE OR REPLACE PROCEDURE TM_AddProduct(name VARCHAR(255), description TEXT)
BEGIN
  DECLARE root CHAR(36) DEFAULT UUID();
  INSERT INTO Products (Name, Description) VALUES (name, description);
  INSERT INTO FeatureAreas (ID, Product, IsRoot) VALUES (root, name, 1);
  CALL TM_AddAccessRoles(root, NULL, name);
END //

CREATE OR REPLACE PROCEDURE TM_AddProductWithRootFeatureArea(name VARCHAR(255), description TEXT,
  faname VARCHAR(255), faproduct VARCHAR(255), faguid CHAR(36))
BEGIN
  INSERT INTO Products (Name, Description) VALUES (name, description);
  INSERT INTO FeatureAreas (ID, Name, Product, IsRoot) VALUES (faguid, COALESCE(faname, ''), COALESCE(faproduct, name), 1);
  CALL TM_AddAccessRoles(faguid, NULL, name);
END //

CREATE OR REPLACE PROCEDURE TM_UpdateProduct(name VARCHAR(255), description TEXT)
BEGIN
  UPDATE Products p SET p.Description = description WHERE p.Name = name;
END //

-- Removes the product and its root node; callers remove the rest of the tree first.
CREATE OR REPLACE PROCEDURE TM_RemoveProduct(name VARCHAR(255))
BEGIN
  DELETE FROM FeatureAreas WHERE FeatureAreas.Product = name AND FeatureAreas.IsRoot = 1;
  DELETE FROM Products WHERE Products.Name = name;
END //

CREATE OR REPLACE PROCEDURE TM_GetProducts(name VARCHAR(255))
BEGIN
  SELECT p.Name, p.Description FROM Products p WHERE name IS NULL OR p.Name = name ORDER BY p.Name;
END //

-- ---------------------------------------------------------------- Milestones

-- Adding a milestone that is already stored updates it: UploadMissingMilestoneNodes compares with
-- products read by GetTreeFromDb, which carry no milestones, so it adds every milestone again.
CREATE OR REPLACE PROCEDURE TM_SafeAddMilestone(name VARCHAR(255), product VARCHAR(255), guid CHAR(36))
BEGIN
  INSERT INTO Milestones (ID, Name, Product) VALUES (guid, name, product)
    ON DUPLICATE KEY UPDATE Milestones.Name = name, Milestones.Product = product;
END //

CREATE OR REPLACE PROCEDURE TM_SafeRemoveMilestone(id CHAR(36))
BEGIN
  DELETE FROM Milestones WHERE Milestones.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetMilestones(product VARCHAR(255))
BEGIN
  SELECT m.Name, m.Product, m.ID FROM Milestones m WHERE m.Product = product ORDER BY m.Name;
END //

-- ---------------------------------------------------------------- Feature areas

-- Called with (name, product), id, or product alone. The root node comes last, so a lookup of a
-- root by its (null) name and product ends on the root. GetFeatureAreas(Product), the only caller
-- passing product alone, parses IsRoot as an integer; the others read it as bool.
CREATE OR REPLACE PROCEDURE TM_GetFeatureAreas(name VARCHAR(255), product VARCHAR(255), id CHAR(36))
BEGIN
  IF name IS NULL AND id IS NULL THEN
    SELECT f.ID, f.Name, f.Description, f.Product, f.IsRoot + 0 AS IsRoot FROM FeatureAreas f
      WHERE f.Product = product ORDER BY f.IsRoot, f.Name;
  ELSE
    SELECT f.ID, f.Name, f.Description, f.Product, f.IsRoot FROM FeatureAreas f
      WHERE (name IS NULL OR f.Name = name) AND (product IS NULL OR f.Product = product) AND (id IS NULL OR f.ID = id)
      ORDER BY f.IsRoot, f.Name;
  END IF;
END //

-- A root node's parent is the empty Guid.
CREATE OR REPLACE PROCEDURE TM_GetFeatureAreaParent(id CHAR(36))
BEGIN
  SELECT f.ParentFeature AS ID FROM FeatureAreas f WHERE f.ID = id;
END //

-- With id: the children of that node; with product alone: the product's root node.
CREATE OR REPLACE PROCEDURE TM_GetChildFeatureAreas(product VARCHAR(255), id CHAR(36))
BEGIN
  SELECT f.Name, f.Description, f.ID, f.Product, f.IsRoot FROM FeatureAreas f
    WHERE (id IS NOT NULL AND f.ParentFeature = id) OR (id IS NULL AND f.Product = product AND f.IsRoot = 1)
    ORDER BY f.Name;
END //

-- Without a parent the node is the product's root.
CREATE OR REPLACE PROCEDURE TM_SafeAddFeatureArea(guid CHAR(36), name VARCHAR(255), description TEXT,
  product VARCHAR(255), parentfeature CHAR(36), OUT id CHAR(36))
BEGIN
  INSERT INTO FeatureAreas (ID, Name, Description, Product, ParentFeature, IsRoot)
    VALUES (guid, COALESCE(name, ''), description, product,
            COALESCE(parentfeature, '00000000-0000-0000-0000-000000000000'), parentfeature IS NULL);
  CALL TM_AddAccessRoles(guid, NULL, name);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_SafeUpdateFeatureArea(id CHAR(36), name VARCHAR(255), description TEXT)
BEGIN
  UPDATE FeatureAreas f SET f.Name = COALESCE(name, ''), f.Description = description WHERE f.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_SafeRemoveFeatureArea(id CHAR(36))
BEGIN
  DELETE FROM FeatureAreas WHERE FeatureAreas.ID = id;
END //

-- ---------------------------------------------------------------- Threat models

CREATE OR REPLACE PROCEDURE TM_SafeAddThreatModel(guid CHAR(36), name VARCHAR(255), product VARCHAR(255),
  owner VARCHAR(255), description TEXT, featurearea CHAR(36), OUT id CHAR(36))
BEGIN
  INSERT INTO ThreatModels (ID, Name, Description, Product, FeatureArea, OwnedBy)
    VALUES (guid, COALESCE(name, ''), COALESCE(description, ''), COALESCE(product, ''), featurearea, COALESCE(owner, ''));
  CALL TM_AddAccessRoles(NULL, guid, name);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_SafeUpdateThreatModel(id CHAR(36), name VARCHAR(255), description TEXT,
  ownedby VARCHAR(255), version DECIMAL(10,2))
BEGIN
  UPDATE ThreatModels t SET t.Name = COALESCE(name, ''), t.Description = COALESCE(description, ''),
    t.OwnedBy = COALESCE(ownedby, ''), t.Version = version WHERE t.ID = id;
END //

-- The header row as ThreatModel.GetAsUpdate gives it; milestone, owner and reviewer are left out when unset.
CREATE OR REPLACE PROCEDURE TM_UpdateThreatModel(id CHAR(36), name VARCHAR(255), description TEXT,
  product VARCHAR(255), version DECIMAL(10,2), myid INT, inactive TINYINT(1), milestone CHAR(36),
  participants TEXT, owner VARCHAR(255), reviewer VARCHAR(255))
BEGIN
  UPDATE ThreatModels t SET t.Name = COALESCE(name, ''), t.Description = COALESCE(description, ''),
    t.Product = COALESCE(product, ''), t.Version = version, t.MyId = myid, t.Inactive = COALESCE(inactive, 0),
    t.Milestone = milestone, t.Participants = COALESCE(participants, ''), t.OwnedBy = COALESCE(owner, ''),
    t.ReviewedBy = COALESCE(reviewer, '') WHERE t.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_SafeRemoveThreatModel(id CHAR(36))
BEGIN
  DELETE FROM ThreatModels WHERE ThreatModels.ID = id;
END //

-- Filters on whichever of id, product, featurearea and name are given.
CREATE OR REPLACE PROCEDURE TM_GetThreatModels(id CHAR(36), product VARCHAR(255), featurearea CHAR(36), name VARCHAR(255))
BEGIN
  SELECT t.ID, t.Name, t.Description, t.Product, t.FeatureArea, t.Version, t.MyId, t.Inactive, t.Milestone,
         t.Participants, t.OwnedBy, t.ReviewedBy, t.History, t.SignedOff
    FROM ThreatModels t
    WHERE (id IS NULL OR t.ID = id) AND (product IS NULL OR t.Product = product)
      AND (featurearea IS NULL OR t.FeatureArea = featurearea) AND (name IS NULL OR t.Name = name)
    ORDER BY t.Name;
END //

-- ---------------------------------------------------------------- Custom config

CREATE OR REPLACE PROCEDURE TM_SafeAddCustomConfig(threatmodel CHAR(36), configdata LONGTEXT)
BEGIN
  INSERT INTO CustomConfigs (ThreatModel, ConfigData) VALUES (threatmodel, configdata);
END //

CREATE OR REPLACE PROCEDURE TM_SafeUpdateCustomConfig(threatmodel CHAR(36), configdata LONGTEXT)
BEGIN
  UPDATE CustomConfigs c SET c.ConfigData = configdata WHERE c.ThreatModel = threatmodel;
END //

CREATE OR REPLACE PROCEDURE TM_SafeRemoveCustomConfig(threatmodel CHAR(36))
BEGIN
  DELETE FROM CustomConfigs WHERE CustomConfigs.ThreatModel = threatmodel;
END //

CREATE OR REPLACE PROCEDURE TM_SafeGetCustomConfig(threatmodel CHAR(36))
BEGIN
  SELECT c.ConfigData FROM CustomConfigs c WHERE c.ThreatModel = threatmodel;
END //

-- ---------------------------------------------------------------- Users and admins

CREATE OR REPLACE PROCEDURE TM_AddConfiguredUser(username VARCHAR(255), userdomain VARCHAR(255), nameindb VARCHAR(255))
BEGIN
  INSERT INTO ConfiguredUsers (NameInDb, UserName, UserDomain) VALUES (nameindb, username, userdomain);
END //

CREATE OR REPLACE PROCEDURE TM_RemoveConfiguredUser(nameindb VARCHAR(255))
BEGIN
  DELETE FROM ConfiguredUsers WHERE ConfiguredUsers.NameInDb = nameindb;
END //

CREATE OR REPLACE PROCEDURE TM_GetConfiguredUsers(nameindb VARCHAR(255))
BEGIN
  SELECT u.UserName, u.UserDomain, u.NameInDb FROM ConfiguredUsers u
    WHERE nameindb IS NULL OR u.NameInDb = nameindb ORDER BY u.NameInDb;
END //

CREATE OR REPLACE PROCEDURE TM_IsUserAdmin(nameindb VARCHAR(255), OUT result TINYINT(1))
BEGIN
  SELECT EXISTS (SELECT 1 FROM RoleMembers m JOIN Roles r ON r.Name = m.Role
                 WHERE m.NameInDb = nameindb AND r.IsAdmin = 1) INTO result;
END //

CREATE OR REPLACE PROCEDURE TM_AddUserToAdmins(nameindb VARCHAR(255))
BEGIN
  INSERT INTO RoleMembers (Role, NameInDb) VALUES ('Administrators', nameindb)
    ON DUPLICATE KEY UPDATE RoleMembers.Role = RoleMembers.Role;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveUserFromAdmins(nameindb VARCHAR(255))
BEGIN
  DELETE m FROM RoleMembers m JOIN Roles r ON r.Name = m.Role WHERE m.NameInDb = nameindb AND r.IsAdmin = 1;
END //

-- ---------------------------------------------------------------- Roles and access

CREATE OR REPLACE PROCEDURE TM_GetRoleDescription(name VARCHAR(255))
BEGIN
  SELECT r.Description FROM Roles r WHERE r.Name = name;
END //

-- The users in a named role, or in the read-only / read-write role of a feature area or threat model.
CREATE OR REPLACE PROCEDURE TM_GetRoleMembers(role VARCHAR(255), ro_featurearea CHAR(36), rw_featurearea CHAR(36),
  ro_threatmodel CHAR(36), rw_threatmodel CHAR(36))
BEGIN
  SELECT u.UserName, u.UserDomain, u.NameInDb
    FROM RoleMembers m JOIN Roles r ON r.Name = m.Role JOIN ConfiguredUsers u ON u.NameInDb = m.NameInDb
    WHERE r.Name = role OR (r.FeatureArea = ro_featurearea AND r.IsReadOnly = 1)
       OR (r.FeatureArea = rw_featurearea AND r.IsReadWrite = 1) OR (r.ThreatModel = ro_threatmodel AND r.IsReadOnly = 1)
       OR (r.ThreatModel = rw_threatmodel AND r.IsReadWrite = 1)
    ORDER BY u.NameInDb;
END //

-- The same selection as TM_GetRoleMembers, giving the roles that are members.
CREATE OR REPLACE PROCEDURE TM_GetRoleMemberRoles(role VARCHAR(255), ro_featurearea CHAR(36), rw_featurearea CHAR(36),
  ro_threatmodel CHAR(36), rw_threatmodel CHAR(36))
BEGIN
  SELECT mr.Name, mr.Description
    FROM RoleMemberRoles m JOIN Roles r ON r.Name = m.Role JOIN Roles mr ON mr.Name = m.MemberRole
    WHERE r.Name = role OR (r.FeatureArea = ro_featurearea AND r.IsReadOnly = 1)
       OR (r.FeatureArea = rw_featurearea AND r.IsReadWrite = 1) OR (r.ThreatModel = ro_threatmodel AND r.IsReadOnly = 1)
       OR (r.ThreatModel = rw_threatmodel AND r.IsReadWrite = 1)
    ORDER BY mr.Name;
END //

CREATE OR REPLACE PROCEDURE TM_GetRoleType(name VARCHAR(255), OUT admin TINYINT(1), OUT readonly TINYINT(1), OUT readwrite TINYINT(1))
BEGIN
  SET admin = 0, readonly = 0, readwrite = 0;
  SELECT r.IsAdmin, r.IsReadOnly, r.IsReadWrite INTO admin, readonly, readwrite FROM Roles r WHERE r.Name = name;
END //

-- The roles of a threat model, a feature area, or a product (those of its root node).
CREATE OR REPLACE PROCEDURE TM_GetRoles(threatmodel CHAR(36), featurearea CHAR(36), product VARCHAR(255))
BEGIN
  SELECT r.Name, r.Description FROM Roles r LEFT JOIN FeatureAreas f ON f.ID = r.FeatureArea
    WHERE r.ThreatModel = threatmodel OR r.FeatureArea = featurearea OR (f.Product = product AND f.IsRoot = 1)
    ORDER BY r.Name;
END //

CREATE OR REPLACE PROCEDURE TM_SafeAddUserToRole(role VARCHAR(255), nameindb VARCHAR(255))
BEGIN
  INSERT INTO RoleMembers (Role, NameInDb) VALUES (role, nameindb) ON DUPLICATE KEY UPDATE RoleMembers.Role = RoleMembers.Role;
END //

CREATE OR REPLACE PROCEDURE TM_SafeRemoveUserFromRole(role VARCHAR(255), nameindb VARCHAR(255))
BEGIN
  DELETE FROM RoleMembers WHERE RoleMembers.Role = role AND RoleMembers.NameInDb = nameindb;
END //

CREATE OR REPLACE PROCEDURE TM_SafeAddUserToThreatModelRO(id CHAR(36), nameindb VARCHAR(255))
BEGIN
  INSERT INTO RoleMembers (Role, NameInDb) SELECT r.Name, nameindb FROM Roles r WHERE r.ThreatModel = id AND r.IsReadOnly = 1
    ON DUPLICATE KEY UPDATE RoleMembers.Role = RoleMembers.Role;
END //

CREATE OR REPLACE PROCEDURE TM_SafeAddUserToThreatModelRW(id CHAR(36), nameindb VARCHAR(255))
BEGIN
  INSERT INTO RoleMembers (Role, NameInDb) SELECT r.Name, nameindb FROM Roles r WHERE r.ThreatModel = id AND r.IsReadWrite = 1
    ON DUPLICATE KEY UPDATE RoleMembers.Role = RoleMembers.Role;
END //

CREATE OR REPLACE PROCEDURE TM_SafeRemoveUserFromThreatModel(id CHAR(36), nameindb VARCHAR(255))
BEGIN
  DELETE m FROM RoleMembers m JOIN Roles r ON r.Name = m.Role WHERE r.ThreatModel = id AND m.NameInDb = nameindb;
END //

CREATE OR REPLACE PROCEDURE TM_SafeAddUserToFeatureAreaRO(id CHAR(36), nameindb VARCHAR(255))
BEGIN
  INSERT INTO RoleMembers (Role, NameInDb) SELECT r.Name, nameindb FROM Roles r WHERE r.FeatureArea = id AND r.IsReadOnly = 1
    ON DUPLICATE KEY UPDATE RoleMembers.Role = RoleMembers.Role;
END //

CREATE OR REPLACE PROCEDURE TM_SafeAddUserToFeatureAreaRW(id CHAR(36), nameindb VARCHAR(255))
BEGIN
  INSERT INTO RoleMembers (Role, NameInDb) SELECT r.Name, nameindb FROM Roles r WHERE r.FeatureArea = id AND r.IsReadWrite = 1
    ON DUPLICATE KEY UPDATE RoleMembers.Role = RoleMembers.Role;
END //

CREATE OR REPLACE PROCEDURE TM_SafeRemoveUserFromFeatureArea(id CHAR(36), nameindb VARCHAR(255))
BEGIN
  DELETE m FROM RoleMembers m JOIN Roles r ON r.Name = m.Role WHERE r.FeatureArea = id AND m.NameInDb = nameindb;
END //

-- ---------------------------------------------------------------- Self-register groups

CREATE OR REPLACE PROCEDURE TM_AddSelfRegisterGroup(groupname VARCHAR(255), groupdomain VARCHAR(255), nameindb VARCHAR(255))
BEGIN
  INSERT INTO SelfRegisterGroups (NameInDb, GroupName, GroupDomain) VALUES (nameindb, groupname, groupdomain);
END //

CREATE OR REPLACE PROCEDURE TM_RemoveSelfRegisterGroup(nameindb VARCHAR(255))
BEGIN
  DELETE FROM SelfRegisterGroups WHERE SelfRegisterGroups.NameInDb = nameindb;
END //

CREATE OR REPLACE PROCEDURE TM_GetSelfRegisterGroups()
BEGIN
  SELECT CONCAT(g.GroupDomain, '\\', g.GroupName) AS LoginName, g.NameInDb FROM SelfRegisterGroups g ORDER BY g.NameInDb;
END //

-- ---------------------------------------------------------------- Contents of a threat model
-- Get procedures take the model and, to test for one object, its id (@id), or the owning threat
-- or vulnerability to list its objects. Add procedures give the stored Guid back in @id.

CREATE OR REPLACE PROCEDURE TM_GetDFDs(threatmodel CHAR(36), id CHAR(36))
BEGIN
  SELECT d.Name, d.Description, d.Level, d.Dfd, d.ID, d.MyId, d.Inactive, d.DrawingType, d.UseAlternateDfd, d.AlternateDfd
    FROM DFDs d WHERE d.ThreatModel = threatmodel AND (id IS NULL OR d.ID = id) ORDER BY d.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AddDFD(guid CHAR(36), name VARCHAR(255), description TEXT, level INT, dfd LONGTEXT,
  myid INT, inactive TINYINT(1), threatmodel CHAR(36), drawingtype INT, usealternatedfd TINYINT(1), alternatedfd LONGBLOB,
  OUT id CHAR(36))
BEGIN
  INSERT INTO DFDs (ThreatModel, ID, Name, Description, Level, Dfd, MyId, Inactive, DrawingType, UseAlternateDfd, AlternateDfd)
    VALUES (threatmodel, guid, name, description, level, dfd, myid, inactive, drawingtype, usealternatedfd, alternatedfd);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateDFD(id CHAR(36), name VARCHAR(255), description TEXT, level INT, dfd LONGTEXT,
  threatmodel CHAR(36), myid INT, inactive TINYINT(1), drawingtype INT, usealternatedfd TINYINT(1), alternatedfd LONGBLOB)
BEGIN
  UPDATE DFDs d SET d.Name = name, d.Description = description, d.Level = level, d.Dfd = dfd, d.MyId = myid,
    d.Inactive = inactive, d.DrawingType = drawingtype, d.UseAlternateDfd = usealternatedfd, d.AlternateDfd = alternatedfd
    WHERE d.ThreatModel = threatmodel AND d.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveDFD(threatmodel CHAR(36), id CHAR(36))
BEGIN
  DELETE FROM DFDs WHERE DFDs.ThreatModel = threatmodel AND DFDs.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetEntryPoints(threatmodel CHAR(36), id CHAR(36))
BEGIN
  SELECT e.Name, e.Description, e.ID, e.MyId, e.Inactive FROM EntryPoints e
    WHERE e.ThreatModel = threatmodel AND (id IS NULL OR e.ID = id) ORDER BY e.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AddEntryPoint(guid CHAR(36), name VARCHAR(255), description TEXT, threatmodel CHAR(36),
  myid INT, inactive TINYINT(1), OUT id CHAR(36))
BEGIN
  INSERT INTO EntryPoints (ThreatModel, ID, Name, Description, MyId, Inactive) VALUES (threatmodel, guid, name, description, myid, inactive);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateEntryPoint(id CHAR(36), name VARCHAR(255), description TEXT, threatmodel CHAR(36),
  myid INT, inactive TINYINT(1))
BEGIN
  UPDATE EntryPoints e SET e.Name = name, e.Description = description, e.MyId = myid, e.Inactive = inactive
    WHERE e.ThreatModel = threatmodel AND e.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveEntryPoint(threatmodel CHAR(36), id CHAR(36))
BEGIN
  DELETE FROM EntryPoints WHERE EntryPoints.ThreatModel = threatmodel AND EntryPoints.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetThreatTargets(threatmodel CHAR(36), id CHAR(36))
BEGIN
  SELECT e.Name, e.Description, e.ID, e.MyId, e.Inactive FROM ThreatTargets e
    WHERE e.ThreatModel = threatmodel AND (id IS NULL OR e.ID = id) ORDER BY e.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AddThreatTarget(guid CHAR(36), name VARCHAR(255), description TEXT, threatmodel CHAR(36),
  myid INT, inactive TINYINT(1), OUT id CHAR(36))
BEGIN
  INSERT INTO ThreatTargets (ThreatModel, ID, Name, Description, MyId, Inactive) VALUES (threatmodel, guid, name, description, myid, inactive);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateThreatTarget(id CHAR(36), name VARCHAR(255), description TEXT, threatmodel CHAR(36),
  myid INT, inactive TINYINT(1))
BEGIN
  UPDATE ThreatTargets e SET e.Name = name, e.Description = description, e.MyId = myid, e.Inactive = inactive
    WHERE e.ThreatModel = threatmodel AND e.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveThreatTarget(threatmodel CHAR(36), id CHAR(36))
BEGIN
  DELETE FROM ThreatTargets WHERE ThreatTargets.ThreatModel = threatmodel AND ThreatTargets.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetTrustLevels(threatmodel CHAR(36), id CHAR(36))
BEGIN
  SELECT e.Name, e.Description, e.ID, e.MyId, e.Inactive FROM TrustLevels e
    WHERE e.ThreatModel = threatmodel AND (id IS NULL OR e.ID = id) ORDER BY e.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AddTrustLevel(guid CHAR(36), name VARCHAR(255), description TEXT, threatmodel CHAR(36),
  myid INT, inactive TINYINT(1), OUT id CHAR(36))
BEGIN
  INSERT INTO TrustLevels (ThreatModel, ID, Name, Description, MyId, Inactive) VALUES (threatmodel, guid, name, description, myid, inactive);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateTrustLevel(id CHAR(36), name VARCHAR(255), description TEXT, threatmodel CHAR(36),
  myid INT, inactive TINYINT(1))
BEGIN
  UPDATE TrustLevels e SET e.Name = name, e.Description = description, e.MyId = myid, e.Inactive = inactive
    WHERE e.ThreatModel = threatmodel AND e.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveTrustLevel(threatmodel CHAR(36), id CHAR(36))
BEGIN
  DELETE FROM TrustLevels WHERE TrustLevels.ThreatModel = threatmodel AND TrustLevels.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetAssociatedTrustLevelsForEntryPoint(threatmodel CHAR(36), entrypoint CHAR(36))
BEGIN
  SELECT t.Name, t.Description, t.ID, t.MyId, t.Inactive FROM EntryPointTrustLevels a
    JOIN TrustLevels t ON t.ThreatModel = a.ThreatModel AND t.ID = a.TrustLevel
    WHERE a.ThreatModel = threatmodel AND a.EntryPoint = entrypoint ORDER BY t.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AssociateTrustLevelWithEntryPoint(threatmodel CHAR(36), entrypoint CHAR(36),
  trustlevel CHAR(36), OUT id CHAR(36))
BEGIN
  SET id = UUID();
  INSERT INTO EntryPointTrustLevels (ID, ThreatModel, EntryPoint, TrustLevel) VALUES (id, threatmodel, entrypoint, trustlevel);
END //

CREATE OR REPLACE PROCEDURE TM_GetAssociatedTrustLevelsForThreatTarget(threatmodel CHAR(36), threattarget CHAR(36))
BEGIN
  SELECT t.Name, t.Description, t.ID, t.MyId, t.Inactive FROM ThreatTargetTrustLevels a
    JOIN TrustLevels t ON t.ThreatModel = a.ThreatModel AND t.ID = a.TrustLevel
    WHERE a.ThreatModel = threatmodel AND a.ThreatTarget = threattarget ORDER BY t.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AssociateTrustLevelWithThreatTarget(threatmodel CHAR(36), threattarget CHAR(36),
  trustlevel CHAR(36), OUT id CHAR(36))
BEGIN
  SET id = UUID();
  INSERT INTO ThreatTargetTrustLevels (ID, ThreatModel, ThreatTarget, TrustLevel) VALUES (id, threatmodel, threattarget, trustlevel);
END //

CREATE OR REPLACE PROCEDURE TM_GetExternalDependencies(threatmodel CHAR(36), id CHAR(36))
BEGIN
  SELECT e.Description, e.ID, e.MyId, e.Inactive FROM ExternalDependencies e
    WHERE e.ThreatModel = threatmodel AND (id IS NULL OR e.ID = id) ORDER BY e.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AddExternalDependency(guid CHAR(36), description TEXT, threatmodel CHAR(36), myid INT,
  inactive TINYINT(1), OUT id CHAR(36))
BEGIN
  INSERT INTO ExternalDependencies (ThreatModel, ID, Description, MyId, Inactive) VALUES (threatmodel, guid, description, myid, inactive);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateExternalDependency(id CHAR(36), description TEXT, threatmodel CHAR(36), myid INT, inactive TINYINT(1))
BEGIN
  UPDATE ExternalDependencies e SET e.Description = description, e.MyId = myid, e.Inactive = inactive
    WHERE e.ThreatModel = threatmodel AND e.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveExternalDependency(threatmodel CHAR(36), id CHAR(36))
BEGIN
  DELETE FROM ExternalDependencies WHERE ExternalDependencies.ThreatModel = threatmodel AND ExternalDependencies.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetExternalSecurityNotes(threatmodel CHAR(36), id CHAR(36))
BEGIN
  SELECT e.Description, e.ID, e.MyId, e.Inactive FROM ExternalSecurityNotes e
    WHERE e.ThreatModel = threatmodel AND (id IS NULL OR e.ID = id) ORDER BY e.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AddExternalSecurityNote(guid CHAR(36), description TEXT, threatmodel CHAR(36), myid INT,
  inactive TINYINT(1), OUT id CHAR(36))
BEGIN
  INSERT INTO ExternalSecurityNotes (ThreatModel, ID, Description, MyId, Inactive) VALUES (threatmodel, guid, description, myid, inactive);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateExternalSecurityNote(id CHAR(36), description TEXT, threatmodel CHAR(36), myid INT, inactive TINYINT(1))
BEGIN
  UPDATE ExternalSecurityNotes e SET e.Description = description, e.MyId = myid, e.Inactive = inactive
    WHERE e.ThreatModel = threatmodel AND e.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveExternalSecurityNote(threatmodel CHAR(36), id CHAR(36))
BEGIN
  DELETE FROM ExternalSecurityNotes WHERE ExternalSecurityNotes.ThreatModel = threatmodel AND ExternalSecurityNotes.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetImplementationAssumptions(threatmodel CHAR(36), id CHAR(36))
BEGIN
  SELECT e.Description, e.ID, e.MyId, e.Inactive FROM ImplementationAssumptions e
    WHERE e.ThreatModel = threatmodel AND (id IS NULL OR e.ID = id) ORDER BY e.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AddImplementationAssumption(guid CHAR(36), description TEXT, threatmodel CHAR(36), myid INT,
  inactive TINYINT(1), OUT id CHAR(36))
BEGIN
  INSERT INTO ImplementationAssumptions (ThreatModel, ID, Description, MyId, Inactive) VALUES (threatmodel, guid, description, myid, inactive);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateImplementationAssumption(id CHAR(36), description TEXT, threatmodel CHAR(36), myid INT, inactive TINYINT(1))
BEGIN
  UPDATE ImplementationAssumptions e SET e.Description = description, e.MyId = myid, e.Inactive = inactive
    WHERE e.ThreatModel = threatmodel AND e.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveImplementationAssumption(threatmodel CHAR(36), id CHAR(36))
BEGIN
  DELETE FROM ImplementationAssumptions WHERE ImplementationAssumptions.ThreatModel = threatmodel AND ImplementationAssumptions.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetUseScenarios(threatmodel CHAR(36), id CHAR(36))
BEGIN
  SELECT e.Description, e.ID, e.MyId, e.Inactive FROM UseScenarios e
    WHERE e.ThreatModel = threatmodel AND (id IS NULL OR e.ID = id) ORDER BY e.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AddUseScenario(guid CHAR(36), description TEXT, threatmodel CHAR(36), myid INT,
  inactive TINYINT(1), OUT id CHAR(36))
BEGIN
  INSERT INTO UseScenarios (ThreatModel, ID, Description, MyId, Inactive) VALUES (threatmodel, guid, description, myid, inactive);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateUseScenario(id CHAR(36), description TEXT, threatmodel CHAR(36), myid INT, inactive TINYINT(1))
BEGIN
  UPDATE UseScenarios e SET e.Description = description, e.MyId = myid, e.Inactive = inactive
    WHERE e.ThreatModel = threatmodel AND e.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetThreats(threatmodel CHAR(36), id CHAR(36))
BEGIN
  SELECT t.Name, t.Description, t.ID, t.MyId, t.Inactive, t.Mitigated, t.Mitigation FROM Threats t
    WHERE t.ThreatModel = threatmodel AND (id IS NULL OR t.ID = id) ORDER BY t.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AddThreat(guid CHAR(36), name VARCHAR(255), description TEXT, mitigation TEXT,
  mitigated TINYINT(1), threatmodel CHAR(36), myid INT, inactive TINYINT(1), OUT id CHAR(36))
BEGIN
  INSERT INTO Threats (ThreatModel, ID, Name, Description, Mitigation, Mitigated, MyId, Inactive)
    VALUES (threatmodel, guid, name, description, COALESCE(mitigation, ''), mitigated, myid, inactive);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateThreat(id CHAR(36), name VARCHAR(255), description TEXT, mitigation TEXT,
  mitigated TINYINT(1), threatmodel CHAR(36), myid INT, inactive TINYINT(1))
BEGIN
  UPDATE Threats t SET t.Name = name, t.Description = description, t.Mitigation = COALESCE(mitigation, ''),
    t.Mitigated = mitigated, t.MyId = myid, t.Inactive = inactive WHERE t.ThreatModel = threatmodel AND t.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveThreat(threatmodel CHAR(36), id CHAR(36))
BEGIN
  DELETE FROM Threats WHERE Threats.ThreatModel = threatmodel AND Threats.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetInvestigations(threatmodel CHAR(36), threat CHAR(36), id CHAR(36))
BEGIN
  SELECT i.Description, i.ID, i.MyId, i.Inactive FROM Investigations i
    WHERE i.ThreatModel = threatmodel AND (threat IS NULL OR i.Threat = threat) AND (id IS NULL OR i.ID = id) ORDER BY i.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AddInvestigation(guid CHAR(36), description TEXT, threat CHAR(36), threatmodel CHAR(36),
  myid INT, inactive TINYINT(1), OUT id CHAR(36))
BEGIN
  INSERT INTO Investigations (ThreatModel, ID, Threat, Description, MyId, Inactive) VALUES (threatmodel, guid, threat, description, myid, inactive);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateInvestigation(id CHAR(36), description TEXT, threat CHAR(36), threatmodel CHAR(36),
  myid INT, inactive TINYINT(1))
BEGIN
  UPDATE Investigations i SET i.Description = description, i.Threat = threat, i.MyId = myid, i.Inactive = inactive
    WHERE i.ThreatModel = threatmodel AND i.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveInvestigation(threatmodel CHAR(36), id CHAR(36))
BEGIN
  DELETE FROM Investigations WHERE Investigations.ThreatModel = threatmodel AND Investigations.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetVulnerabilities(threatmodel CHAR(36), threat CHAR(36), id CHAR(36))
BEGIN
  SELECT v.Description, v.ID, v.MyId, v.Inactive FROM Vulnerabilities v
    WHERE v.ThreatModel = threatmodel AND (threat IS NULL OR v.Threat = threat) AND (id IS NULL OR v.ID = id) ORDER BY v.MyId;
END //

CREATE OR REPLACE PROCEDURE TM_AddVulnerability(guid CHAR(36), description TEXT, threat CHAR(36), threatmodel CHAR(36),
  myid INT, inactive TINYINT(1), OUT id CHAR(36))
BEGIN
  INSERT INTO Vulnerabilities (ThreatModel, ID, Threat, Description, MyId, Inactive) VALUES (threatmodel, guid, threat, description, myid, inactive);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateVulnerability(id CHAR(36), description TEXT, threat CHAR(36), threatmodel CHAR(36),
  myid INT, inactive TINYINT(1))
BEGIN
  UPDATE Vulnerabilities v SET v.Description = description, v.Threat = threat, v.MyId = myid, v.Inactive = inactive
    WHERE v.ThreatModel = threatmodel AND v.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetThreatTrees(threatmodel CHAR(36), threat CHAR(36), id CHAR(36))
BEGIN
  SELECT t.Name, t.Description, t.ID, t.ThreatTree FROM ThreatTrees t
    WHERE t.ThreatModel = threatmodel AND (threat IS NULL OR t.Threat = threat) AND (id IS NULL OR t.ID = id);
END //

CREATE OR REPLACE PROCEDURE TM_AddThreatTree(guid CHAR(36), name VARCHAR(255), description TEXT, threat CHAR(36),
  threatmodel CHAR(36), threattree LONGTEXT, OUT id CHAR(36))
BEGIN
  INSERT INTO ThreatTrees (ThreatModel, ID, Threat, Name, Description, ThreatTree) VALUES (threatmodel, guid, threat, name, description, threattree);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateThreatTree(id CHAR(36), name VARCHAR(255), description TEXT, threat CHAR(36),
  threatmodel CHAR(36), threattree LONGTEXT)
BEGIN
  UPDATE ThreatTrees t SET t.Name = name, t.Description = description, t.Threat = threat, t.ThreatTree = threattree
    WHERE t.ThreatModel = threatmodel AND t.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetStrideCategorizations(threatmodel CHAR(36), threat CHAR(36), id CHAR(36))
BEGIN
  SELECT s.ID, s.Spoofing, s.Tampering, s.Repudiation, s.InformationDisclosure, s.DenialOfService, s.ElevationOfPrivilege
    FROM StrideCategorizations s
    WHERE s.ThreatModel = threatmodel AND (threat IS NULL OR s.Threat = threat) AND (id IS NULL OR s.ID = id);
END //

CREATE OR REPLACE PROCEDURE TM_AddStrideCategorization(guid CHAR(36), spoofing TINYINT(1), tampering TINYINT(1),
  repudiation TINYINT(1), informationdisclosure TINYINT(1), denialofservice TINYINT(1), elevationofprivilege TINYINT(1),
  threat CHAR(36), threatmodel CHAR(36), OUT id CHAR(36))
BEGIN
  INSERT INTO StrideCategorizations (ThreatModel, ID, Threat, Spoofing, Tampering, Repudiation, InformationDisclosure,
      DenialOfService, ElevationOfPrivilege)
    VALUES (threatmodel, guid, threat, spoofing, tampering, repudiation, informationdisclosure, denialofservice, elevationofprivilege);
  SET id = guid;
END //

CREATE OR REPLACE PROCEDURE TM_UpdateStrideCategorization(id CHAR(36), spoofing TINYINT(1), tampering TINYINT(1),
  repudiation TINYINT(1), informationdisclosure TINYINT(1), denialofservice TINYINT(1), elevationofprivilege TINYINT(1),
  threat CHAR(36), threatmodel CHAR(36))
BEGIN
  UPDATE StrideCategorizations s SET s.Threat = threat, s.Spoofing = spoofing, s.Tampering = tampering,
    s.Repudiation = repudiation, s.InformationDisclosure = informationdisclosure, s.DenialOfService = denialofservice,
    s.ElevationOfPrivilege = elevationofprivilege WHERE s.ThreatModel = threatmodel AND s.ID = id;
END //

CREATE OR REPLACE PROCEDURE TM_GetDreadRatings(threatmodel CHAR(36), vulnerability CHAR(36), id CHAR(36))
BEGIN
  SELECT d.ID, d.DamagePotential, d.Reproducibility, d.Exploitability, d.AffectedUsers, d.Discoverability
    FROM DreadRatings d
    WHERE d.ThreatModel = threatmodel AND (vulnerability IS NULL OR d.Vulnerability = vulnerability) AND (id IS NULL OR d.ID = id);
END //

CREATE OR REPLACE PROCEDURE TM_AddDreadRating(guid CHAR(36), damagepotential TINYINT UNSIGNED, reproducibility TINYINT UNSIGNED,
  exploitability TINYINT UNSIGNED, affectedusers TINYINT UNSIGNED, discoverability TINYINT UNSIGNED,
  vulnerability CHAR(36), threatmodel CHAR(36), OUT id CHAR(36))
BEGIN
  INSERT INTO DreadRatings (ThreatModel, ID, Vulnerability, DamagePotential, Reproducibility, Exploitability, AffectedUsers, Discoverability)
    VALUES (threatmodel, guid, vulnerability, damagepotential, reproducibility, exploitability, affectedusers, discoverability);
  SET id = guid;
END //

-- DREAD.GetAsUpdate does not pass the vulnerability; the row keeps the one it was added with.
CREATE OR REPLACE PROCEDURE TM_UpdateDreadRating(id CHAR(36), damagepotential TINYINT UNSIGNED, reproducibility TINYINT UNSIGNED,
  exploitability TINYINT UNSIGNED, affectedusers TINYINT UNSIGNED, discoverability TINYINT UNSIGNED, threatmodel CHAR(36))
BEGIN
  UPDATE DreadRatings d SET d.DamagePotential = damagepotential, d.Reproducibility = reproducibility,
    d.Exploitability = exploitability, d.AffectedUsers = affectedusers, d.Discoverability = discoverability
    WHERE d.ThreatModel = threatmodel AND d.ID = id;
END //

-- Links of a threat to entry points, use scenarios and protected resources (threat targets)

CREATE OR REPLACE PROCEDURE TM_GetEntryPointGuidsForThreat(threatmodel CHAR(36), threat CHAR(36))
BEGIN
  SELECT l.EntryPoint FROM ThreatEntryPoints l WHERE l.ThreatModel = threatmodel AND l.Threat = threat;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveEntryPointsFromThreat(threatmodel CHAR(36), threat CHAR(36))
BEGIN
  DELETE FROM ThreatEntryPoints WHERE ThreatEntryPoints.ThreatModel = threatmodel AND ThreatEntryPoints.Threat = threat;
END //

CREATE OR REPLACE PROCEDURE TM_AddEntryPointToThreat(threatmodel CHAR(36), threat CHAR(36), entrypoint CHAR(36), OUT id CHAR(36))
BEGIN
  SET id = UUID();
  INSERT INTO ThreatEntryPoints (ID, ThreatModel, Threat, EntryPoint) VALUES (id, threatmodel, threat, entrypoint);
END //

CREATE OR REPLACE PROCEDURE TM_GetUseScenarioGuidsForThreat(threatmodel CHAR(36), threat CHAR(36))
BEGIN
  SELECT l.UseScenario FROM ThreatUseScenarios l WHERE l.ThreatModel = threatmodel AND l.Threat = threat;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveUseScenariosFromThreat(threatmodel CHAR(36), threat CHAR(36))
BEGIN
  DELETE FROM ThreatUseScenarios WHERE ThreatUseScenarios.ThreatModel = threatmodel AND ThreatUseScenarios.Threat = threat;
END //

CREATE OR REPLACE PROCEDURE TM_AddUseScenarioToThreat(threatmodel CHAR(36), threat CHAR(36), usescenario CHAR(36), OUT id CHAR(36))
BEGIN
  SET id = UUID();
  INSERT INTO ThreatUseScenarios (ID, ThreatModel, Threat, UseScenario) VALUES (id, threatmodel, threat, usescenario);
END //

CREATE OR REPLACE PROCEDURE TM_GetThreatTargetGuidsForThreat(threatmodel CHAR(36), threat CHAR(36))
BEGIN
  SELECT l.ThreatTarget FROM ThreatThreatTargets l WHERE l.ThreatModel = threatmodel AND l.Threat = threat;
END //

CREATE OR REPLACE PROCEDURE TM_RemoveThreatTargetsFromThreat(threatmodel CHAR(36), threat CHAR(36))
BEGIN
  DELETE FROM ThreatThreatTargets WHERE ThreatThreatTargets.ThreatModel = threatmodel AND ThreatThreatTargets.Threat = threat;
END //

CREATE OR REPLACE PROCEDURE TM_AddThreatTargetToThreat(threatmodel CHAR(36), threat CHAR(36), threattarget CHAR(36), OUT id CHAR(36))
BEGIN
  SET id = UUID();
  INSERT INTO ThreatThreatTargets (ID, ThreatModel, Threat, ThreatTarget) VALUES (id, threatmodel, threat, threattarget);
END //

DELIMITER ;
