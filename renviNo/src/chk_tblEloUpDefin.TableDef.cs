/*
 * Returns a fresh DataSet describing tblEloUpDefin. It holds one "Tab" row, four "Col" rows in
 * SELECT order, and one "Ref" row for the foreign key. Each column row and the reference row copy
 * the table row's ID_Tables, so all of them belong to that one table inside the DataSet. Each call
 * builds a new instance.
 */
using System.Data;

namespace renviNo {
	public static partial class chk_tblEloUpDefin {
		public static DataSet fktGetTableDef() {

			// Needs "Tab", "Col" and "Ref" to exist in the empty definition; a missing table makes
			// the indexer return null, and NewRow then throws.
			DataSet myTableDef = new zClassDsEmptyTableDef();

			DataRow drNewT;

			//-- Tables
			drNewT = myTableDef.Tables["Tab"].NewRow();
			drNewT["TableName"] = "tblEloUpDefin";
			myTableDef.Tables["Tab"].Rows.Add(drNewT);

			//-- Column
			DataRow drNewC;
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "ID_EUpDe";
			drNewC["isPK"] = "True";
			drNewC["PKname"] = "PK_tblEloUpDefin";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "False";
			// Identity numbering for this table starts at 490000000 and steps by 1.
			drNewC["AutoIncStart"] = 490000000;
			drNewC["AutoInc"] = 1;
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			// AufGw_ID is not nullable, and it is the column that the Ref row below links to
			// tblAuftrGwerk.
			drNewC["ColumnName"] = "AufGw_ID";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "False";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			// Art is required (isNullable "False"), while Beschreibung may be null; both are
			// VARCHAR of length 50.
			drNewC["ColumnName"] = "Art";
			drNewC["ColumnType"] = "VARCHAR";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 50;
			drNewC["isNullable"] = "False";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "Beschreibung";
			drNewC["ColumnType"] = "VARCHAR";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 50;
			drNewC["isNullable"] = "True";
			myTableDef.Tables["Col"].Rows.Add(drNewC);

			//-- Reference
			DataRow drNewR;
			// The Ref row's ColumnName must match a Col row defined above, here AufGw_ID, which
			// points at tblAuftrGwerk.ID_AufGw.
			drNewR = myTableDef.Tables["Ref"].NewRow();
			drNewR["Tables_ID"] = drNewT["ID_Tables"];
			drNewR["ConstraintName"] = "FK_tblEloUpDefin_tblAuftrGwerk";
			drNewR["ColumnName"] = "AufGw_ID";
			drNewR["RefTableName"] = "tblAuftrGwerk";
			drNewR["RefColumnName"] = "ID_AufGw";
			myTableDef.Tables["Ref"].Rows.Add(drNewR);

			return myTableDef;
		}
	}
}
