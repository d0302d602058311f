/*
 * Returns a new DataSet describing tblEloUpMaske, with one "Tab" row and five "Col" rows and no
 * "Ref" rows. The Col rows, in the order added, give the column list used by both SELECT builders.
 * Each call builds a separate instance.
 */
using System.Data;

namespace renviNo {
	public static partial class chk_tblEloUpMaske {
		public static DataSet fktGetTableDef() {

			// The empty definition must contain "Tab" and "Col"; a missing table makes the indexer
			// return null, and NewRow then throws.
			DataSet myTableDef = new zClassDsEmptyTableDef();

			DataRow drNewT;

			//-- Tables
			drNewT = myTableDef.Tables["Tab"].NewRow();
			drNewT["TableName"] = "tblEloUpMaske";
			myTableDef.Tables["Tab"].Rows.Add(drNewT);

			//-- Column
			DataRow drNewC;
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "ID_EUpMa";
			drNewC["isPK"] = "True";
			drNewC["PKname"] = "PK_tblEloUpMaske";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "False";
			// Key numbering starts at 530000000 and steps by 1.
			drNewC["AutoIncStart"] = 530000000;
			drNewC["AutoInc"] = 1;
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			// Maske is the only required column besides the key; Suchfeld, Kennzeichen and
			// Sortierung may be null.
			drNewC["ColumnName"] = "Maske";
			drNewC["ColumnType"] = "VARCHAR";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 50;
			drNewC["isNullable"] = "False";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "Suchfeld";
			drNewC["ColumnType"] = "VARCHAR";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 50;
			drNewC["isNullable"] = "True";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "Kennzeichen";
			drNewC["ColumnType"] = "VARCHAR";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 50;
			drNewC["isNullable"] = "True";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			// Sortierung is an INT column with recorded length 10, like the key.
			drNewC["ColumnName"] = "Sortierung";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "True";
			myTableDef.Tables["Col"].Rows.Add(drNewC);

			return myTableDef;
		}
	}
}
