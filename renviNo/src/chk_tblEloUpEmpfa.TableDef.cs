/*
 * Returns a new DataSet describing tblEloUpEmpfa. It holds one "Tab" row, ten "Col" rows and seven
 * "Ref" rows. The column rows are read by both SELECT builders in the order added. The Ref rows
 * record foreign keys: one to tblEloUp, and an intern/extern pair each for tblPerso, tblFirma and
 * tblGroup, plus one to tblMailMsges. Every child row copies the table row's ID_Tables into
 * Tables_ID.
 */
using System.Data;

namespace renviNo {
	public static partial class chk_tblEloUpEmpfa {
		public static DataSet fktGetTableDef() {

			// Requires "Tab", "Col" and "Ref" in the empty definition; a missing table makes the
			// indexer return null, and NewRow then throws.
			DataSet myTableDef = new zClassDsEmptyTableDef();

			DataRow drNewT;

			//-- Tables
			drNewT = myTableDef.Tables["Tab"].NewRow();
			drNewT["TableName"] = "tblEloUpEmpfa";
			myTableDef.Tables["Tab"].Rows.Add(drNewT);

			//-- Column
			DataRow drNewC;
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "ID_EUEmp";
			// Flags here are upper case ("TRUE", "FALSE"), while the other tables use "True" and
			// "False"; a case-sensitive string comparison treats the two spellings as different
			// values.
			drNewC["isPK"] = "TRUE";
			drNewC["PKname"] = "PK_tblEloUpEmpfa";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "FALSE";
			// Identity starts at 1 with step 1, so the first key is 1.
			drNewC["AutoIncStart"] = 1;
			drNewC["AutoInc"] = 1;
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			// EloUp_ID is the only foreign-key column that is not nullable.
			drNewC["ColumnName"] = "EloUp_ID";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "FALSE";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			// The intern and extern columns come in pairs per referenced table. All six are
			// nullable INT columns, and each has its own Ref row below.
			drNewC["ColumnName"] = "Perso_ID_intern";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "TRUE";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "Perso_ID_extern";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "TRUE";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "Firma_ID_intern";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "TRUE";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "Firma_ID_extern";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "TRUE";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "Group_ID_intern";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "TRUE";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "Group_ID_extern";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "TRUE";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "MaMsg_ID";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "TRUE";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "MsgText";
			drNewC["ColumnType"] = "VARCHAR";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			// MsgText is the only column with a length of -1; the value is stored as given.
			drNewC["ColumnLength"] = -1;
			drNewC["isNullable"] = "TRUE";
			myTableDef.Tables["Col"].Rows.Add(drNewC);

			//-- Reference
			DataRow drNewR;
			// Each Ref row's ColumnName matches a Col row above, and each constraint name is
			// distinct, even when two columns reference the same table.
			drNewR = myTableDef.Tables["Ref"].NewRow();
			drNewR["Tables_ID"] = drNewT["ID_Tables"];
			drNewR["ConstraintName"] = "FK_tblEloUp_tblEloUpEmpfa";
			drNewR["ColumnName"] = "EloUp_ID";
			drNewR["RefTableName"] = "tblEloUp";
			drNewR["RefColumnName"] = "ID_EloUp";
			myTableDef.Tables["Ref"].Rows.Add(drNewR);
			//--
			drNewR = myTableDef.Tables["Ref"].NewRow();
			// Perso_ID_intern and Perso_ID_extern both point at tblPerso.ID_Perso but need
			// separate constraint names, FK_tblPersoInt_… and FK_tblPersoExt_….
			drNewR["Tables_ID"] = drNewT["ID_Tables"];
			drNewR["ConstraintName"] = "FK_tblPersoInt_tblEloUpEmpfa";
			drNewR["ColumnName"] = "Perso_ID_intern";
			drNewR["RefTableName"] = "tblPerso";
			drNewR["RefColumnName"] = "ID_Perso";
			myTableDef.Tables["Ref"].Rows.Add(drNewR);
			//--
            drNewR = myTableDef.Tables["Ref"].NewRow();
            drNewR["Tables_ID"] = drNewT["ID_Tables"];
            drNewR["ConstraintName"] = "FK_tblPersoExt_tblEloUpEmpfa";
            drNewR["ColumnName"] = "Perso_ID_extern";
            drNewR["RefTableName"] = "tblPerso";
            drNewR["RefColumnName"] = "ID_Perso";
            myTableDef.Tables["Ref"].Rows.Add(drNewR);
            //--
            drNewR = myTableDef.Tables["Ref"].NewRow();
            // Same intern/extern pattern for tblFirma.ID_Firma.
            drNewR["Tables_ID"] = drNewT["ID_Tables"];
            drNewR["ConstraintName"] = "FK_tblFirmaInt_tblEloUpEmpfa";
            drNewR["ColumnName"] = "Firma_ID_intern";
            drNewR["RefTableName"] = "tblFirma";
            drNewR["RefColumnName"] = "ID_Firma";
            myTableDef.Tables["Ref"].Rows.Add(drNewR);
            //--
            drNewR = myTableDef.Tables["Ref"].NewRow();
            drNewR["Tables_ID"] = drNewT["ID_Tables"];
            drNewR["ConstraintName"] = "FK_tblFirmaExt_tblEloUpEmpfa";
            drNewR["ColumnName"] = "Firma_ID_extern";
            drNewR["RefTableName"] = "tblFirma";
            drNewR["RefColumnName"] = "ID_Firma";
            myTableDef.Tables["Ref"].Rows.Add(drNewR);
            //--
            drNewR = myTableDef.Tables["Ref"].NewRow();
            // Same pattern for tblGroup.ID_Group, with separate Int and Ext constraints.
            drNewR["Tables_ID"] = drNewT["ID_Tables"];
            drNewR["ConstraintName"] = "FK_tblGroupInt_tblEloUpEmpfa";
            drNewR["ColumnName"] = "Group_ID_intern";
            drNewR["RefTableName"] = "tblGroup";
            drNewR["RefColumnName"] = "ID_Group";
            myTableDef.Tables["Ref"].Rows.Add(drNewR);
            //--
            drNewR = myTableDef.Tables["Ref"].NewRow();
            drNewR["Tables_ID"] = drNewT["ID_Tables"];
            drNewR["ConstraintName"] = "FK_tblGroupExt_tblEloUpEmpfa";
            drNewR["ColumnName"] = "Group_ID_extern";
            drNewR["RefTableName"] = "tblGroup";
            drNewR["RefColumnName"] = "ID_Group";
            myTableDef.Tables["Ref"].Rows.Add(drNewR);
            //--
            drNewR = myTableDef.Tables["Ref"].NewRow();
            // The single reference to tblMailMsges goes through the nullable MaMsg_ID.
            drNewR["Tables_ID"] = drNewT["ID_Tables"];
            drNewR["ConstraintName"] = "FK_tblMailMsges_tblEloUpEmpfa";
            drNewR["ColumnName"] = "MaMsg_ID";
            drNewR["RefTableName"] = "tblMailMsges";
            drNewR["RefColumnName"] = "ID_MaMsg";
            myTableDef.Tables["Ref"].Rows.Add(drNewR);

            // Seven Ref rows in total, matching the seven foreign-key columns defined above.
            return myTableDef;
		}
	}
}
