/*
 * Builds a new, self-contained description of tblEloUpCntrl on each call. It adds one row to the
 * "Tab" table for the table itself and one row per column to "Col". Both SELECT builders read the
 * Col rows, so the order of the rows here is the column order of the generated SQL. Callers
 * receive their own DataSet and can change it without affecting other callers.
 */
using System.Data;

namespace renviNo {
	public static partial class chk_tblEloUpCntrl {
		public static DataSet fktGetTableDef() {

			// The DataSet returned by zClassDsEmptyTableDef must already contain tables named
			// "Tab" and "Col". A missing table makes the string indexer return null, and the
			// NewRow call then throws.
			DataSet myTableDef = new zClassDsEmptyTableDef();

			DataRow drNewT;

			//-- Tables
			drNewT = myTableDef.Tables["Tab"].NewRow();
			drNewT["TableName"] = "tblEloUpCntrl";
			// Every column row below copies this row's ID_Tables into Tables_ID, which ties the
			// columns to this table inside the DataSet.
			myTableDef.Tables["Tab"].Rows.Add(drNewT);

			//-- Column
			DataRow drNewC;
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "ID_EUpCn";
			// Flags are stored as the text "True" or "False", not as bool values.
			drNewC["isPK"] = "True";
			drNewC["PKname"] = "PK_tblEloUpCntrl";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "False";
			// The key column is the only one given AutoIncStart and AutoInc. With these values the
			// numbering starts at 570000000 and rises by 1: 570000000, then 570000001.
			drNewC["AutoIncStart"] = 570000000;
			drNewC["AutoInc"] = 1;
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			// VARCHAR columns carry their character length; INT columns record 10.
			drNewC["ColumnName"] = "AP";
			drNewC["ColumnType"] = "VARCHAR";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 50;
			drNewC["isNullable"] = "True";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "Anzahl";
			drNewC["ColumnType"] = "INT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 10;
			drNewC["isNullable"] = "True";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "aktuell";
			drNewC["ColumnType"] = "BIT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			// BIT and SMALLDATETIME columns record a length of 0.
			drNewC["ColumnLength"] = 0;
			drNewC["isNullable"] = "False";
			// The default is kept as the literal text "((0))", parentheses included, exactly as
			// the column default is written.
			drNewC["DefaultValue"] = "((0))";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			drNewC["ColumnName"] = "Zeitwert";
			drNewC["ColumnType"] = "SMALLDATETIME";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 0;
			drNewC["isNullable"] = "True";
			myTableDef.Tables["Col"].Rows.Add(drNewC);
			//--
			drNewC = myTableDef.Tables["Col"].NewRow();
			// Six Col rows in total. A new column added here appears in both generated SELECTs
			// without any further change.
			drNewC["ColumnName"] = "ignorieren";
			drNewC["ColumnType"] = "BIT";
			drNewC["Tables_ID"] = drNewT["ID_Tables"];
			drNewC["ColumnLength"] = 0;
			drNewC["isNullable"] = "False";
			drNewC["DefaultValue"] = "((0))";
			myTableDef.Tables["Col"].Rows.Add(drNewC);

			return myTableDef;
		}
	}
}
