-- Stand-in for the document archive's procedures and function on the database server (the archive's
-- server side, which cannot be had here), as jalveLor's zClassJALVELOR calls them: in MariaDB's
-- dialect, installed through the SQL Server stand-in (ArchivStandIn.Install, one statement per GO), on
-- 011's tables. Parameters by position as 004 passes them (their names are free); RETURN is not used.
-- {Feldwerte} stands for the field values v00..v19 (a mask's fields in order), {FeldwerteJson} for
-- them as a JSON array; Install writes them out.
-- What they keep where:
--   a mask's fields (tblMaskeFeld2, in Sortierung order) belong to the regions C (ContainerFeld),
--   D (DokumentFeld), M (ContSpecFeld) and O (all); a document field is the tblDvDok column of its name
--   (e.g. DCC, KKS), any other field the container's tblDvConMeta.Meta<Sortierung, two digits>;
--   versions: tblDvDok.VersionNr/MaxVersion, the step in tblDvDokHstry (Spalte ID_DvDok, old -> new);
--   delete rights: tblDvDokRghtP (the creator's row); status category: tblStatuKateg named as the mask.
-- The one statement of the web client's view (ContView, WebC) is the same as the program's.

-- Region test and storage column of a field, used by the procedures below.
CREATE OR REPLACE FUNCTION fktNDvFeldImBereich(pBereich VARCHAR(1), pC BIT, pD BIT, pM BIT) RETURNS BOOLEAN DETERMINISTIC
RETURN pBereich = 'O' OR (pBereich = 'C' AND pC = 1) OR (pBereich = 'D' AND pD = 1) OR (pBereich = 'M' AND pM = 1)
GO
CREATE OR REPLACE FUNCTION fktNDvFeldSpalte(pDokFeld BIT, pFeld VARCHAR(50), pSortierung INT) RETURNS VARCHAR(100) DETERMINISTIC
RETURN IF(pDokFeld = 1, CONCAT('d.`', REPLACE(pFeld, '`', '``'), '`'), CONCAT('m.Meta', LPAD(pSortierung, 2, '0')))
GO
CREATE OR REPLACE FUNCTION fktGetNDvDokStatusKatID(pMaske VARCHAR(50)) RETURNS INT READS SQL DATA
RETURN (SELECT k.ID_StaKa FROM tblStatuKateg k JOIN tblMaske m ON m.Bezeichnung = k.Bezeichnung WHERE m.ID_Maske = pMaske LIMIT 1)
GO
-- The person of an unlocked login, not left, whose password (stored as 003 hashes it, MD5 hex) is the
-- given hash or hashes to the given password.
CREATE OR REPLACE PROCEDURE prcNDvCheckLogin(IN pLogin VARCHAR(50), IN pKennwort VARCHAR(100))
SELECT l.Perso_ID FROM tblLogin l JOIN tblPerso p ON p.ID_Perso = l.Perso_ID
WHERE l.Login = pLogin AND l.Gesperrt = 0 AND (p.Austritt IS NULL OR p.Austritt >= CURDATE())
  AND (l.Passwort = pKennwort OR l.Passwort = MD5(pKennwort))
GO
CREATE OR REPLACE PROCEDURE prcNDvGetMasks()
SELECT Bezeichnung AS name, ID_Maske AS `key` FROM tblMaske ORDER BY Bezeichnung
GO
CREATE OR REPLACE PROCEDURE prcNDvGetMaskLines(IN pMaske VARCHAR(50), IN pPrio BOOLEAN, IN pBereich VARCHAR(1))
SELECT f.Feld AS `key`, f.Priorität AS prio FROM tblMaskeFeld2 f JOIN tblMaske m ON m.ID_Maske = f.Maske_ID
WHERE pMaske IN (m.ID_Maske, m.Bezeichnung) AND fktNDvFeldImBereich(pBereich, f.ContainerFeld, f.DokumentFeld, f.ContSpecFeld)
ORDER BY f.Sortierung
GO
-- The region's field values of a document (or container) as one row, a column per field; with the
-- empty ID and a mask: no row, the columns only.
CREATE OR REPLACE PROCEDURE prcNDvGetDcLines(IN pID CHAR(36), IN pBereich VARCHAR(1), IN pPerson INT, IN pMaske VARCHAR(50))
BEGIN
  DECLARE vCon CHAR(36) DEFAULT IFNULL((SELECT DvCon_ID FROM tblDvDok WHERE ID_DvDok = pID), pID);
  DECLARE vMaske VARCHAR(50) DEFAULT IFNULL(pMaske, (SELECT k.Maske_ID FROM tblDvCon c JOIN tblKenZi k ON k.ID_KenZi = c.KenZi_ID WHERE c.ID_DvCon = vCon));
  SET @ndvID = pID, @ndvCon = vCon;
  SET @ndvSql = (SELECT CONCAT('SELECT ', IFNULL(GROUP_CONCAT(CONCAT(fktNDvFeldSpalte(f.DokumentFeld, f.Feld, f.Sortierung), ' AS `', REPLACE(f.Feld, '`', '``'), '`')
      ORDER BY f.Sortierung SEPARATOR ', '), 'NULL AS keinFeld'), ' FROM tblDvCon c LEFT JOIN tblDvConMeta m ON m.DvCon_ID = c.ID_DvCon',
      ' LEFT JOIN tblDvDok d ON d.ID_DvDok = @ndvID WHERE c.ID_DvCon = @ndvCon')
    FROM tblMaskeFeld2 f WHERE f.Maske_ID = vMaske AND fktNDvFeldImBereich(pBereich, f.ContainerFeld, f.DokumentFeld, f.ContSpecFeld));
  PREPARE ndv FROM @ndvSql;
  EXECUTE`ndv`;
  DEALLOCATE PREPARE ndv;
END
GO
-- Writes the region's field values (a JSON array, in field order) of a container and its document.
CREATE OR REPLACE PROCEDURE prcNDvSetFieldValues(IN pBereich VARCHAR(1), IN pCon CHAR(36), IN pDok CHAR(36), IN pWerte LONGTEXT)
BEGIN
  DECLARE vMaske VARCHAR(5) DEFAULT (SELECT k.Maske_ID FROM tblDvCon c JOIN tblKenZi k ON k.ID_KenZi = c.KenZi_ID WHERE c.ID_DvCon = pCon);
  INSERT IGNORE INTO tblDvConMeta (DvCon_ID) VALUES (pCon);
  SET @ndvWerte = pWerte, @ndvCon = pCon, @ndvDok = pDok;
  SET @ndvSql = (SELECT CONCAT('UPDATE tblDvCon c JOIN tblDvConMeta m ON m.DvCon_ID = c.ID_DvCon LEFT JOIN tblDvDok d ON d.ID_DvDok = @ndvDok SET ',
      GROUP_CONCAT(CONCAT(fktNDvFeldSpalte(f.DokumentFeld, f.Feld, f.Sortierung), ' = JSON_VALUE(@ndvWerte, ''$[', f.Nr, ']'')') SEPARATOR ', '),
      ' WHERE c.ID_DvCon = @ndvCon')
    FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Sortierung) - 1 AS Nr FROM tblMaskeFeld2 x
          WHERE x.Maske_ID = vMaske AND fktNDvFeldImBereich(pBereich, x.ContainerFeld, x.DokumentFeld, x.ContSpecFeld)) f);
  IF @ndvSql IS NOT NULL THEN
    PREPARE ndv FROM @ndvSql;
    EXECUTE`ndv`;
    DEALLOCATE PREPARE ndv;
  END IF;
END
GO
CREATE OR REPLACE PROCEDURE prcNDvGetDocuments(IN pMD5 VARCHAR(50), IN pProjektNr VARCHAR(50))
SELECT d.ID_DvDok FROM tblDvDok d JOIN tblAuftrGwerk ag ON ag.ID_AufGw = d.AufGw_ID JOIN tblAuftr a ON a.ID_Auftr = ag.Auftr_ID
  JOIN tblProje p ON p.ID_Proje = a.Proje_ID
WHERE d.MD5 = pMD5 AND (pProjektNr IS NULL OR p.ProjektNr = pProjektNr)
GO
CREATE OR REPLACE PROCEDURE prcNDvGetDcExtension(IN pDok CHAR(36))
SELECT t.Typ FROM tblDvDok d JOIN tblDcTyp t ON t.ID_DcTyp = d.DcTyp_ID WHERE d.ID_DvDok = pDok
GO
CREATE OR REPLACE PROCEDURE prcNDvCheckoutDc(IN pDok CHAR(36), IN pPerson INT)
SELECT d.Dateiname, t.Typ, c.EloAr_ID FROM tblDvDok d JOIN tblDvCon c ON c.ID_DvCon = d.DvCon_ID LEFT JOIN tblDcTyp t ON t.ID_DcTyp = d.DcTyp_ID
WHERE d.ID_DvDok = pDok
GO
-- Documents (region C: containers) of a mask whose fields match the given values (LIKE, null = any),
-- or those of the container or document pID; aktiv: the newest versions (active containers) only.
CREATE OR REPLACE PROCEDURE prcNDvGetSearchRes(IN pMaske VARCHAR(50), IN pBereich VARCHAR(1), IN pPerson INT, IN pID CHAR(36),
  IN pWebC BOOLEAN, IN pContView BOOLEAN, IN pAktiv BOOLEAN, {Feldwerte})
BEGIN
  DECLARE vMaske VARCHAR(50) DEFAULT IFNULL((SELECT ID_Maske FROM tblMaske WHERE pMaske IN (ID_Maske, Bezeichnung)),
    (SELECT k.Maske_ID FROM tblDvCon c JOIN tblKenZi k ON k.ID_KenZi = c.KenZi_ID LEFT JOIN tblDvDok d ON d.DvCon_ID = c.ID_DvCon
     WHERE pID IN (c.ID_DvCon, d.ID_DvDok) LIMIT 1));
  SET @ndvWerte = {FeldwerteJson};
  SET @ndvID = pID, @ndvMaske = vMaske, @ndvAktiv = IFNULL(pAktiv, 0);
  SET @ndvSql = (SELECT CONCAT('SELECT ', IF(pBereich = 'C', 'c.ID_DvCon AS DokID', 'd.ID_DvDok AS DokID, d.Dateiname, t.Typ, d.VersionNr'),
      ', c.ID_DvCon AS ConID, c.Bezeichnung',
      IFNULL(CONCAT(', ', GROUP_CONCAT(CONCAT(fktNDvFeldSpalte(f.DokumentFeld, f.Feld, f.Sortierung), ' AS `', REPLACE(f.Feld, '`', '``'), '`') ORDER BY f.Nr SEPARATOR ', ')), ''),
      ' FROM tblDvCon c JOIN tblKenZi k ON k.ID_KenZi = c.KenZi_ID LEFT JOIN tblDvConMeta m ON m.DvCon_ID = c.ID_DvCon',
      IF(pBereich = 'C', ' LEFT JOIN tblDvDok d ON 1 = 0', ' JOIN tblDvDok d ON d.DvCon_ID = c.ID_DvCon LEFT JOIN tblDcTyp t ON t.ID_DcTyp = d.DcTyp_ID'),
      ' WHERE k.Maske_ID = @ndvMaske AND (@ndvAktiv = 0 OR ', IF(pBereich = 'C', 'c.AktivCont = 1', 'd.MaxVersion = 1'), ')',
      IF(pID IS NULL, '', ' AND @ndvID IN (c.ID_DvCon, d.ID_DvDok)'),
      IFNULL(GROUP_CONCAT(CONCAT(' AND (JSON_VALUE(@ndvWerte, ''$[', f.Nr, ']'') IS NULL OR ', fktNDvFeldSpalte(f.DokumentFeld, f.Feld, f.Sortierung),
        ' LIKE JSON_VALUE(@ndvWerte, ''$[', f.Nr, ']''))') ORDER BY f.Nr SEPARATOR ''), ''),
      ' ORDER BY c.Bezeichnung', IF(pBereich = 'C', '', ', d.VersionNr'))
    FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Sortierung) - 1 AS Nr FROM tblMaskeFeld2 x
          WHERE x.Maske_ID = vMaske AND fktNDvFeldImBereich(pBereich, x.ContainerFeld, x.DokumentFeld, x.ContSpecFeld)) f);
  PREPARE ndv FROM @ndvSql;
  EXECUTE`ndv`;
  DEALLOCATE PREPARE ndv;
END
GO
-- The history of a document and its former versions (region C: of a container and its documents).
CREATE OR REPLACE PROCEDURE prcNDvGetDcHistory(IN pBereich VARCHAR(1), IN pID CHAR(36))
WITH RECURSIVE v (ID) AS (SELECT pID UNION SELECT h.WertAlt FROM tblDvDokHstry h JOIN v ON h.Referenz_ID = v.ID AND h.Spalte = 'ID_DvDok')
SELECT h.Referenz_ID AS DokID, h.Tabelle, h.Spalte, h.WertAlt, h.WertNeu, h.Perso_ID, h.Datum FROM tblDvDokHstry h
WHERE h.Referenz_ID IN (SELECT ID FROM v) OR (pBereich = 'C' AND h.Referenz_ID IN (SELECT ID_DvDok FROM tblDvDok WHERE DvCon_ID = pID))
ORDER BY h.Datum, h.ID_DvHty
GO
-- Mode 1: the archive of order, trade and code (Auftrag, Gewerk, KenZi); else that of container pA.
-- No archive: one row with Log.
CREATE OR REPLACE PROCEDURE prcNDvGetArchiv(IN pModus INT, IN pA VARCHAR(50), IN pB VARCHAR(50), IN pC VARCHAR(10))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tNDvArchiv;
  CREATE TEMPORARY TABLE tNDvArchiv AS
    SELECT k.Maske_ID AS MK, ag.ID_AufGw AS AufGw_ID, e.ID_EloAr AS ArchivID, e.Server, e.Rootpfad AS Root, e.WinUser AS `User`, e.WinPwd AS Pwd, e.Domain
    FROM tblAuftr a JOIN tblAuftrGwerk ag ON ag.Auftr_ID = a.ID_Auftr JOIN tblGwerk g ON g.ID_Gwerk = ag.Gwerk_ID
      JOIN tblProje p ON p.ID_Proje = a.Proje_ID JOIN tblEloAr e ON e.ID_EloAr = p.EloAr_ID JOIN tblKenZi k ON k.ID_KenZi = pC
    WHERE pModus = 1 AND a.AuftragNr = pA AND g.GewerkeNr = pB
    UNION ALL
    SELECT k.Maske_ID, c.AufGw_ID, e.ID_EloAr, e.Server, e.Rootpfad, e.WinUser, e.WinPwd, e.Domain
    FROM tblDvCon c JOIN tblKenZi k ON k.ID_KenZi = c.KenZi_ID JOIN tblEloAr e ON e.ID_EloAr = c.EloAr_ID
    WHERE IFNULL(pModus, 0) <> 1 AND c.ID_DvCon = pA;
  IF (SELECT COUNT(*) FROM tNDvArchiv) = 0 THEN
    SELECT IF(pModus = 1, CONCAT('Kein Archiv für Auftrag ', pA, ', Gewerk ', pB, ', Kennziffer ', pC), CONCAT('Kein Archiv für den Container ', pA)) AS Log;
  ELSE
    SELECT * FROM tNDvArchiv;
  END IF;
  DROP TEMPORARY TABLE tNDvArchiv;
END
GO
-- A document with its file in container pCon (an existing one without file gets the file); the seven
-- values: #copy# takes the container's DCC/KKS, the person's firm and name, now; null stays empty.
CREATE OR REPLACE PROCEDURE prcNDvInsertDok(IN pSK INT, IN pAktiv BOOLEAN, IN pMaxVersion BOOLEAN, IN pAufGw INT, IN pCon CHAR(36), IN pDok CHAR(36),
  IN pPfad VARCHAR(2000), IN pName VARCHAR(1000), IN pMD5 VARCHAR(50), IN pTyp VARCHAR(50), IN pPerson INT, IN pScanr INT, IN pJetzt DATETIME,
  IN pFirma VARCHAR(100), IN pErsteller VARCHAR(100), IN pDatum VARCHAR(50), IN pBarcode VARCHAR(50), IN pStatus VARCHAR(50), IN pDCC VARCHAR(500), IN pKKS VARCHAR(500))
BEGIN
  INSERT INTO tblDcTyp (Typ) SELECT pTyp FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tblDcTyp WHERE Typ = pTyp);
  INSERT INTO tblDvDok (ID_DvDok, DvCon_ID, AufGw_ID, DcTyp_ID, Einstelldatum, Scanr_ID, Perso_ID, WeSta_ID_Dok, Barcode, Pfad, Dateiname, MD5,
    VersionNr, Firma_ID_Erstell, PersonErstell, DatumErstell, DCC, KKS, MaxVersion)
  SELECT pDok, c.ID_DvCon, pAufGw, (SELECT ID_DcTyp FROM tblDcTyp WHERE Typ = pTyp LIMIT 1), pJetzt, pScanr, pPerson,
    (SELECT ID_Statu FROM tblStatu WHERE StaKa_ID = pSK AND Kürzel = pStatus), NULLIF(pBarcode, '#copy#'), pPfad, pName, pMD5, 1,
    IF(pFirma = '#copy#', p.Firma_ID, pFirma), IF(pErsteller = '#copy#', CONCAT(p.Vorname, ' ', p.Name), pErsteller),
    IF(pDatum = '#copy#', pJetzt, pDatum), IF(pDCC = '#copy#', c.DCC, pDCC), IF(pKKS = '#copy#', c.KKS, pKKS), pMaxVersion
  FROM tblDvCon c LEFT JOIN tblPerso p ON p.ID_Perso = pPerson WHERE c.ID_DvCon = pCon
  ON DUPLICATE KEY UPDATE DcTyp_ID = VALUES(DcTyp_ID), Einstelldatum = VALUES(Einstelldatum), Scanr_ID = VALUES(Scanr_ID), Pfad = VALUES(Pfad),
    Dateiname = VALUES(Dateiname), MD5 = VALUES(MD5);
  UPDATE tblDvCon SET AktivCont = 1 WHERE ID_DvCon = pCon AND pAktiv = 1;
  INSERT IGNORE INTO tblDvDokRghtP (DvDok_ID, Perso_ID, readAllow, writeAllow, delAllow) VALUES (pDok, pPerson, 1, 1, 1);
  INSERT INTO tblDvDokHstry (Tabelle, Spalte, WertAlt, WertNeu, Perso_ID, Datum, Referenz_ID) VALUES ('tblDvDok', 'MD5', NULL, pMD5, pPerson, pJetzt, pDok);
END
GO
-- A container (made when new) with its first document, and the values of all the mask's fields.
CREATE OR REPLACE PROCEDURE prcNDvInsertObj(IN pAufGw INT, IN pKenZi VARCHAR(10), IN pMaske VARCHAR(5), IN pCon CHAR(36), IN pDok CHAR(36), IN pArchiv INT,
  IN pPfad VARCHAR(2000), IN pName VARCHAR(1000), IN pMD5 VARCHAR(50), IN pTyp VARCHAR(50), IN pPerson INT, IN pScanr INT, IN pJetzt DATETIME, {Feldwerte})
BEGIN
  INSERT IGNORE INTO tblDvCon (ID_DvCon, Bezeichnung, AufGw_ID, EloAr_ID, AktivCont, Perso_ID, Datum, KenZi_ID)
    VALUES (pCon, pName, pAufGw, pArchiv, 1, pPerson, pJetzt, pKenZi);
  CALL prcNDvInsertDok(fktGetNDvDokStatusKatID(pMaske), 1, 1, pAufGw, pCon, pDok, pPfad, pName, pMD5, pTyp, pPerson, pScanr, pJetzt,
    NULL, NULL, NULL, NULL, NULL, NULL, NULL);
  CALL prcNDvSetFieldValues('O', pCon, pDok, {FeldwerteJson});
END
GO
CREATE OR REPLACE PROCEDURE prcNDvUpdateCon(IN pAktiv BOOLEAN, IN pCon CHAR(36), IN pPerson INT, IN pJetzt DATETIME, {Feldwerte})
BEGIN
  SET @ndvWerte = {FeldwerteJson};
  UPDATE tblDvCon SET AktivCont = pAktiv WHERE ID_DvCon = pCon;
  CALL prcNDvSetFieldValues('C', pCon, NULL, @ndvWerte);
  INSERT INTO tblDvDokHstry (Tabelle, Spalte, WertAlt, WertNeu, Perso_ID, Datum, Referenz_ID) VALUES ('tblDvConMeta', 'C', NULL, @ndvWerte, pPerson, pJetzt, pCon);
END
GO
CREATE OR REPLACE PROCEDURE prcNDvUpdateDok(IN pSK INT, IN pAktiv BOOLEAN, IN pDok CHAR(36), IN pPerson INT, IN pJetzt DATETIME, {Feldwerte})
BEGIN
  SET @ndvWerte = {FeldwerteJson};
  CALL prcNDvSetFieldValues('D', (SELECT DvCon_ID FROM tblDvDok WHERE ID_DvDok = pDok), pDok, @ndvWerte);
  INSERT INTO tblDvDokHstry (Tabelle, Spalte, WertAlt, WertNeu, Perso_ID, Datum, Referenz_ID) VALUES ('tblDvDok', 'D', NULL, @ndvWerte, pPerson, pJetzt, pDok);
END
GO
CREATE OR REPLACE PROCEDURE prcNDvUpdateObj(IN pDok CHAR(36), IN pPerson INT, IN pJetzt DATETIME, {Feldwerte})
BEGIN
  SET @ndvWerte = {FeldwerteJson};
  CALL prcNDvSetFieldValues('O', (SELECT DvCon_ID FROM tblDvDok WHERE ID_DvDok = pDok), pDok, @ndvWerte);
  INSERT INTO tblDvDokHstry (Tabelle, Spalte, WertAlt, WertNeu, Perso_ID, Datum, Referenz_ID) VALUES ('tblDvDok', 'O', NULL, @ndvWerte, pPerson, pJetzt, pDok);
END
GO
-- A new version pNeu of document pAlt: the old one's values, the new file, the next number; the old
-- one is no longer the newest.
CREATE OR REPLACE PROCEDURE prcNDvInsertNewVersion(IN pAlt CHAR(36), IN pPfad VARCHAR(2000), IN pName VARCHAR(1000), IN pMD5 VARCHAR(50), IN pNeu CHAR(36),
  IN pPerson INT, IN pScanr INT, IN pJetzt DATETIME, IN pTyp VARCHAR(50), IN pNeuerName VARCHAR(1000))
BEGIN
  INSERT INTO tblDcTyp (Typ) SELECT pTyp FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tblDcTyp WHERE Typ = pTyp);
  INSERT INTO tblDvDok (ID_DvDok, DvCon_ID, AufGw_ID, DcTyp_ID, Einstelldatum, Scanr_ID, Perso_ID, WeSta_ID_Dok, Barcode, Pfad, Dateiname, MD5,
    VersionNr, Firma_ID_Erstell, PersonErstell, DatumErstell, DCC, KKS, MaxVersion)
  SELECT pNeu, DvCon_ID, AufGw_ID, (SELECT ID_DcTyp FROM tblDcTyp WHERE Typ = pTyp LIMIT 1), pJetzt, pScanr, pPerson, WeSta_ID_Dok, Barcode, pPfad,
    IFNULL(pNeuerName, Dateiname), pMD5, IFNULL(VersionNr, 1) + 1, Firma_ID_Erstell, PersonErstell, DatumErstell, DCC, KKS, 1
  FROM tblDvDok WHERE ID_DvDok = pAlt;
  UPDATE tblDvDok SET MaxVersion = 0 WHERE ID_DvDok = pAlt;
  INSERT INTO tblDvDokRghtP (DvDok_ID, Perso_ID, readAllow, readDeny, writeAllow, writeDeny, delAllow, delDeny)
    SELECT pNeu, Perso_ID, readAllow, readDeny, writeAllow, writeDeny, delAllow, delDeny FROM tblDvDokRghtP WHERE DvDok_ID = pAlt;
  INSERT INTO tblDvDokHstry (Tabelle, Spalte, WertAlt, WertNeu, Perso_ID, Datum, Referenz_ID) VALUES ('tblDvDok', 'ID_DvDok', pAlt, pNeu, pPerson, pJetzt, pNeu);
END
GO
-- The files of a container's documents, with their archive and whether the person may delete them.
-- (delAllow through a table column: an expression would come back as a number, not a bit.)
CREATE OR REPLACE PROCEDURE prcNDvGetFileInfo(IN pCon CHAR(36), IN pPerson INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tNDvDateien;
  CREATE TEMPORARY TABLE tNDvDateien (delAllow BIT NOT NULL) AS
    SELECT IFNULL(r.delAllow = 1 AND r.delDeny = 0, 0) AS delAllow, e.Server, e.Rootpfad AS Root, e.WinUser AS `User`, e.WinPwd AS Pwd,
      e.Domain, d.Pfad, d.ID_DvDok AS DokID
    FROM tblDvDok d JOIN tblDvCon c ON c.ID_DvCon = d.DvCon_ID JOIN tblEloAr e ON e.ID_EloAr = c.EloAr_ID
      LEFT JOIN tblDvDokRghtP r ON r.DvDok_ID = d.ID_DvDok AND r.Perso_ID = pPerson
    WHERE d.DvCon_ID = pCon AND d.Pfad IS NOT NULL;
  SELECT * FROM tNDvDateien;
  DROP TEMPORARY TABLE tNDvDateien;
END
GO
-- Deletes the container with its documents, values and rights when the person may delete every document.
CREATE OR REPLACE PROCEDURE prcNDvDeleteContainer(IN pCon CHAR(36), IN pPerson INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM tblDvDok d LEFT JOIN tblDvDokRghtP r ON r.DvDok_ID = d.ID_DvDok AND r.Perso_ID = pPerson
                 WHERE d.DvCon_ID = pCon AND NOT IFNULL(r.delAllow = 1 AND r.delDeny = 0, 0)) THEN
    DELETE r FROM tblDvDokRghtP r JOIN tblDvDok d ON d.ID_DvDok = r.DvDok_ID WHERE d.DvCon_ID = pCon;
    DELETE FROM tblDvDok WHERE DvCon_ID = pCon;
    DELETE FROM tblDvConMeta WHERE DvCon_ID = pCon;
    DELETE FROM tblDvCon WHERE ID_DvCon = pCon;
    INSERT INTO tblDvDokHstry (Tabelle, Spalte, WertAlt, WertNeu, Perso_ID, Datum, Referenz_ID) VALUES ('tblDvCon', 'ID_DvCon', pCon, NULL, pPerson, NOW(), pCon);
  END IF;
END
