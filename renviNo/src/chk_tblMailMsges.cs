/*
 * Describes the tblMailMsges table in memory and builds two select statements for it from that
 * description. fktGetTableDef fills a fresh zClassDsEmptyTableDef with the table row, thirty-six
 * column rows and five foreign-key rows. Both query builders read its Col rows to form the column
 * list, then add computed sender, project, workflow status and priority columns through left outer
 * joins. Ids taken from sqlQueryParameter pass through fktSqlIdValue before they are placed in the
 * text. The AufGw_ID condition holds the eeAufGwPlaceholder name, so the statement needs a value
 * for that parameter when it runs.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using Microsoft.Win32;

namespace renviNo {
  public static class chk_tblMailMsges {


    /// <summary>
    /// Reduces a value to digits, commas, spaces and hyphens, keeping a hyphen only when the last
    /// kept character is not a hyphen. For "12, 3a--4" the a is dropped, the first hyphen kept and
    /// the second dropped, giving "12, 3-4"; null gives an empty string.
    /// </summary>
    private static string fktSqlIdValue(object value) {
      if (value == null) return "";
      StringBuilder sb = new StringBuilder();
      foreach (char ch in value.ToString()) {
        // The hyphen test looks at the output so far, not the input, so hyphens split by a dropped
        // character still merge: "5-x-6" becomes "5-6".
        if (char.IsDigit(ch) || ch == ',' || ch == ' ' || (ch == '-' && (sb.Length == 0 || sb[sb.Length - 1] != '-'))) sb.Append(ch);
      }
      return sb.ToString();
    } // fktSqlIdValue End


    /// <summary>
    /// Without param only the AufGw_ID condition can be added; with addAufGwWhere false and no
    /// param there is no where clause, and every message comes back, newest DateSend first.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
      object Perso_ID = null;
      object Data_ID = null;
      string DataIdTyp = "";
      if (param != null) {
        Perso_ID = param.Perso_ID;
        Data_ID = param.Data_ID;
        DataIdTyp = param.DataIdTyp;
      }
      string s = "";
      DataSet istDs = fktGetTableDef();
      List<string> listCols = new List<string>() {"*"};
      if (istDs.Tables.Contains("Col")) {
        listCols = new List<string>();
        for (int i = 0; i < istDs.Tables["Col"].Rows.Count; i++) {
          string colName = istDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if (!listCols.Contains(colName)) listCols.Add(colName);
        }
      }
      // Each name is wrapped in square brackets, so columns such as read, system and deleted are
      // taken as identifiers.
      s = "Select tblMailMsges.[" + string.Join("], tblMailMsges.[", listCols) + "]";
      // sender is 'System' when the system bit is 1, otherwise "Name, Vorname [Firma]" of the
      // sending person; owner is built the same way from Perso_ID_Besitz. WfStatus is 'beendet
      // (nicht bearbeitet)' for Erledigt 0 with NichtBearb 1, 'beendet' for Erledigt 1 with
      // NichtBearb 0, and empty otherwise. MsgStatus is 'Hoch' when important is 1, else 'Normal',
      // and AttCount is the literal 0. With + concatenation, a NULL name or firm part makes the
      // whole text NULL under the usual CONCAT_NULL_YIELDS_NULL setting.
      s = s + " ,case when ([system] = 1) then 'System' else sendPer.Name+', '+ sendPer.Vorname+' ['+sendFir.Name+']' end as sender, recPer.Name+', '+ recPer.Vorname+' ['+recFir.Name+']' as owner,  a.AuftragNr + ' ' + a.Vorhaben as Project,  case when (tist.Erledigt = 0 and tist.NichtBearb = 1) then 'beendet (nicht bearbeitet)' else  (case when(tist.Erledigt = 1 and tist.NichtBearb = 0) then 'beendet' else '' end) end as WfStatus,  case when (important = 1) then 'Hoch' else 'Normal' end as MsgStatus,  tist.Erledigt, tist.Delegiert, tist.Weitergeleitet, tist.NichtBearb,  0 as AttCount ";
      s = s + " from tblMailMsges ";
      // All joins are left outer, so a message keeps its row when sender, owner, order or workflow
      // step is missing. Without a matching workflow step both WfStatus tests fail and the column
      // falls to the empty string.
      s = s + " left outer join tblPerso sendPer on sendPer.ID_Perso = Perso_ID_Sender  left outer join tblFirma sendFir on sendFir.ID_Firma = sendPer.Firma_ID  left outer join tblPerso recPer on recPer.ID_Perso = Perso_ID_Besitz  left outer join tblFirma recFir on recFir.ID_Firma = recPer.Firma_ID  left outer join tblAuftrGwerk ag on ag.ID_AufGw = AufGw_ID  left outer join tblGwerk g on ag.Gwerk_ID = g.ID_Gwerk  left outer join tblAuftr a on a.ID_Auftr = ag.Auftr_ID  left outer join tblProje pro on pro.ID_Proje = a.Proje_ID  left outer join tblWrkFlTiStp tist on tist.ID_WfTSt = WfTSt_ID  left outer join tblWrkFlMsKat mskat on mskat.ID_WMsKa = WMsKa_ID ";
      List<string> wheres = new List<string>();
      // Perso_ID is filtered through fktSqlIdValue, so 7 and "7" both give "Perso_ID_Besitz = 7 ".
      if (Perso_ID != null) wheres.Add("Perso_ID_Besitz = " + fktSqlIdValue(Perso_ID) + " ");
      // Adds the placeholder name, not a value, so the statement needs @AufGwID bound when it is
      // executed.
      if (addAufGwWhere) wheres.Add("AufGw_ID = " + eeAufGwPlaceholder);
      if (Data_ID != null) {
        // Data_ID is used only when DataIdTyp is exactly "MsgAct" (case-sensitive); a list such as
        // "5, 8" then gives "ID_MaMsg in (5, 8)". Any other type leaves Data_ID out.
        if (DataIdTyp=="MsgAct")  wheres.Add("ID_MaMsg in (" + fktSqlIdValue(Data_ID) + ")");
      }
      if (wheres.Count > 0) {
        // Conditions are joined with and in the order owner, AufGw, ids: Perso_ID 7 with
        // addAufGwWhere true gives "where Perso_ID_Besitz = 7  and AufGw_ID = @AufGwID".
        string swheres = string.Join(" and ", wheres);
        s = s + " where " + swheres;
      }
      // The order by follows the where clause whether or not one was added.
      s = s + " order by DateSend desc ";
      return s;
    } // fktGetSqlQuery End


    /// <summary>
    /// This variant quotes identifiers with backticks instead of square brackets and has no owner
    /// column or owner joins. It always writes the owner condition, so the where clause starts with
    /// Perso_ID_Besitz; without a Perso_ID it is "Perso_ID_Besitz = NULL", which matches no rows.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
      // Only Perso_ID is read from param here, so this variant has no id-list condition.
      object Perso_ID = param != null ? param.Perso_ID : null;
      string s;
      DataSet istDs = fktGetTableDef();
      List<string> listCols = new List<string>() {"*"};
      if (istDs.Tables.Contains("Col")) {
        listCols = new List<string>();
        for (int i = 0; i < istDs.Tables["Col"].Rows.Count; i++) {
          string colName = istDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if (!listCols.Contains(colName)) listCols.Add(colName);
        }
      }
      // Each name is wrapped in backticks, e.g. "Select tblMailMsges.`ID_MaMsg`,
      // tblMailMsges.`Betreff`", so names such as read and system are taken as identifiers.
      s = "Select tblMailMsges.`" + string.Join("`, tblMailMsges.`", listCols) + "`";
      // The rows here carry no owner column. The sender, Project, WfStatus, MsgStatus and AttCount
      // expressions give the same values as in fktGetSqlQuery.
      s = s + " ,case when (`system` = 1) then 'System' else concat(sendPer.Name, ', ', sendPer.Vorname, ' [', sendFir.Name, ']') end as sender,  concat(a.AuftragNr, ' ', a.Vorhaben) as Project,  case when (tist.Erledigt = 0 and tist.NichtBearb = 1) then 'beendet (nicht bearbeitet)' else  (case when(tist.Erledigt = 1 and tist.NichtBearb = 0) then 'beendet' else '' end) end as WfStatus,  case when (important = 1) then 'Hoch' else 'Normal' end as MsgStatus,  tist.Erledigt, tist.Delegiert, tist.Weitergeleitet, tist.NichtBearb,  0 as AttCount ";
      s = s + " from tblMailMsges ";
      // The where clause is fixed in this text, so the AufGw condition below is appended with a
      // leading and. With Perso_ID 7 and addAufGwWhere true the tail reads "where Perso_ID_Besitz
      // = 7  and AufGw_ID = @AufGwID".
      s = s + " left outer join tblPerso sendPer on sendPer.ID_Perso = Perso_ID_Sender  left outer join tblFirma sendFir on sendFir.ID_Firma = sendPer.Firma_ID  left outer join tblAuftrGwerk ag on ag.ID_AufGw = AufGw_ID  left outer join tblGwerk g on ag.Gwerk_ID = g.ID_Gwerk  left outer join tblAuftr a on a.ID_Auftr = ag.Auftr_ID  left outer join tblProje pro on pro.ID_Proje = a.Proje_ID  left outer join tblWrkFlTiStp tist on tist.ID_WfTSt = WfTSt_ID  left outer join tblWrkFlMsKat mskat on mskat.ID_WMsKa = WMsKa_ID " + " where Perso_ID_Besitz = "+(Perso_ID != null ? fktSqlIdValue(Perso_ID) : "NULL")+" ";
      if (addAufGwWhere) s = s + " and AufGw_ID = " + eeAufGwPlaceholder ;
      s = s + " order by DateSend desc ";
      return s;
    } // fktGetAlternateSqlQuery End


    /// <summary>
    /// Fills a fresh zClassDsEmptyTableDef on every call with thirty-six column rows and five
    /// reference rows. Both query builders call it each time and read only the column names from
    /// it.
    /// </summary>
    public static DataSet fktGetTableDef() {
      zClassDsEmptyTableDef tabDs = new zClassDsEmptyTableDef();

      DataRow tabr = tabDs.Tables["Tab"].NewRow();
      tabr["TableName"] = "tblMailMsges";
      tabDs.Tables["Tab"].Rows.Add(tabr);

      DataRow colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "ID_MaMsg";
      colr["isPK"] = "True";
      colr["PKname"] = "PK_tblMailMsges";
      colr["ColumnType"] = "INT";
      // Every column and reference row copies the table row's ID_Tables, which keeps it attached
      // to tblMailMsges in this DataSet.
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "False";
      colr["AutoIncStart"] = 1600000000;
      colr["AutoInc"] = 1;
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Betreff";
      colr["ColumnType"] = "VARCHAR";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 255;
      colr["isNullable"] = "False";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Inhalt";
      colr["ColumnType"] = "TEXT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      // TEXT columns record int.MaxValue as their length. Fixed-size types record a set value
      // instead: 10 for INT and 0 for BIT, DATETIME, XML and UNIQUEIDENTIFIER.
      colr["ColumnLength"] = int.MaxValue;
      colr["isNullable"] = "False";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Perso_ID_Besitz";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "False";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Perso_ID_Sender";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "DateSend";
      colr["ColumnType"] = "DATETIME";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "False";
      // DefaultValue is stored as SQL text: DateSend defaults to the server time through
      // getdate(), and the bit flags default to zero.
      colr["DefaultValue"] = "(getdate())";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "MaFol_ID";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Reply_ID";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "deleted";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "False";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      // Names such as read and system are stored bare here and depend on the bracket or backtick
      // quoting added by the query builders.
      colr["ColumnName"] = "read";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "False";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "important";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "False";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "ontop";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "False";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "reply";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "False";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      // This bit drives the sender expression: when it is 1, the sender shows 'System' instead of
      // a person name.
      colr["ColumnName"] = "system";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "False";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "DateDel";
      colr["ColumnType"] = "DATETIME";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "DateDelPerm";
      colr["ColumnType"] = "DATETIME";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "DateRead";
      colr["ColumnType"] = "DATETIME";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "DateReply";
      colr["ColumnType"] = "DATETIME";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "forwarded";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "False";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Email_Empf";
      colr["ColumnType"] = "VARCHAR";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 1000;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Perso_ID_Empf";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Forwd_ID";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "DateForwd";
      colr["ColumnType"] = "DATETIME";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "XmlDaten";
      colr["ColumnType"] = "XML";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      // AufGw_ID is both the column tested against the placeholder and the key joined to
      // tblAuftrGwerk for the Project column.
      colr["ColumnName"] = "AufGw_ID";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "WfTSt_ID";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "WrkFlAnweisung";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "False";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "WMsKa_ID";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "SendGroupID";
      colr["ColumnType"] = "UNIQUEIDENTIFIER";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "HashID";
      colr["ColumnType"] = "VARCHAR";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 20;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Email_Absn";
      colr["ColumnType"] = "VARCHAR";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 50;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "Original";
      colr["ColumnType"] = "TEXT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = int.MaxValue;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "MsgBackup";
      colr["ColumnType"] = "TEXT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = int.MaxValue;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "MsgOwner";
      colr["ColumnType"] = "INT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 10;
      colr["isNullable"] = "True";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "isEntwurf";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      colr = tabDs.Tables["Col"].NewRow();
      colr["ColumnName"] = "extMsg";
      colr["ColumnType"] = "BIT";
      colr["Tables_ID"] = tabr["ID_Tables"];
      colr["ColumnLength"] = 0;
      colr["isNullable"] = "True";
      colr["DefaultValue"] = "((0))";
      tabDs.Tables["Col"].Rows.Add(colr);

      // Five foreign keys are recorded, one for each name in eeListReferenceTables.
      DataRow refr = tabDs.Tables["Ref"].NewRow();
      refr["Tables_ID"] = tabr["ID_Tables"];
      refr["ConstraintName"] = "FK_tblMailMsges_tblAuftrGwerk";
      refr["ColumnName"] = "AufGw_ID";
      refr["RefTableName"] = "tblAuftrGwerk";
      refr["RefColumnName"] = "ID_AufGw";
      tabDs.Tables["Ref"].Rows.Add(refr);

      refr = tabDs.Tables["Ref"].NewRow();
      refr["Tables_ID"] = tabr["ID_Tables"];
      refr["ConstraintName"] = "FK_tblMailMsges_tblMailFoldr";
      refr["ColumnName"] = "MaFol_ID";
      refr["RefTableName"] = "tblMailFoldr";
      refr["RefColumnName"] = "ID_MaFol";
      tabDs.Tables["Ref"].Rows.Add(refr);

      refr = tabDs.Tables["Ref"].NewRow();
      refr["Tables_ID"] = tabr["ID_Tables"];
      refr["ConstraintName"] = "FK_tblMailMsges_tblPerso";
      refr["ColumnName"] = "Perso_ID_Sender";
      refr["RefTableName"] = "tblPerso";
      refr["RefColumnName"] = "ID_Perso";
      tabDs.Tables["Ref"].Rows.Add(refr);

      refr = tabDs.Tables["Ref"].NewRow();
      refr["Tables_ID"] = tabr["ID_Tables"];
      refr["ConstraintName"] = "FK_tblMailMsges_tblWrkFlMsKat";
      refr["ColumnName"] = "WMsKa_ID";
      refr["RefTableName"] = "tblWrkFlMsKat";
      refr["RefColumnName"] = "ID_WMsKa";
      tabDs.Tables["Ref"].Rows.Add(refr);

      refr = tabDs.Tables["Ref"].NewRow();
      refr["Tables_ID"] = tabr["ID_Tables"];
      refr["ConstraintName"] = "FK_tblMailMsges_tblWrkFlTiStp";
      refr["ColumnName"] = "WfTSt_ID";
      refr["RefTableName"] = "tblWrkFlTiStp";
      refr["RefColumnName"] = "ID_WfTSt";
      tabDs.Tables["Ref"].Rows.Add(refr);

      return tabDs;
    } // fktGetTableDef End

    /// <summary>
    /// Lists the tables named in the five reference rows above, in the same order.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>
                               {"tblAuftrGwerk", "tblMailFoldr", "tblPerso", "tblWrkFlMsKat", "tblWrkFlTiStp"};

    /// <summary>
    /// Both query builders insert this name into the AufGw_ID condition, so changing it changes the
    /// parameter name the generated SQL expects.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;
  } //class chk_tblMailMsges
} //namespace
