/*
 * Holds SQL Server batch texts that each list one catalog level (A1, A2, A3, N1 or A4) for one
 * tblAuftrGwerk record. Every batch follows the same pattern. It reads that record's reduce flag
 * for its level. If the flag is null or 0, it lists the whole catalog table. Otherwise it lists
 * only the rows linked to the record in the matching AufGw link table. In both cases, rows with a
 * tblDccAgTrans entry for that record show its BeschDe/BeschEn, and the other rows keep their own
 * texts.
 */
using System.Data.SqlClient;
using System.Linq;

namespace zClassPlanNr
{
    /// <summary>
    /// The class has only public static string fields and no methods, so callers read the texts
    /// directly and do the placeholder substitution themselves.
    /// </summary>
    public class sqlValues
    {
        public static string sqlDccAufGwPlaceHolder = "###AufGwId###";

        public static string sqlA1 =
            "DECLARE @AufGwId int \r\n" +
            "Declare @reduce bit \r\n\r\nSET @AufGwId = ###AufGwId###\r\n" +
            "set @reduce = (select reduceDCCA1 from tblAuftrGwerk where ID_AufGw = @AufGwId)\r\n\r\n" +
            "  if (@reduce is null or @reduce = 0)\r\n" +
            "  (\r\n" +
            "  select tblDccA1.ID_DccA1,tblDccA1.BeschDe,tblDccA1.BeschEn,tblDccA1.istDIN,\r\n" +
            "  ID_DccA1 as Nummer, tblDccA1.BeschDe as Bezeichnung\r\n" +
            "  from tblDccA1\r\n" +
            "  left outer join tblDccAgTrans on ID_DccA1 = DccA1_ID and tblDccAgTrans.AufGw_ID = @AufGwId\r\n" +
            "  where tblDccAgTrans.DccA1_ID is null\r\n" +
            "  union\r\n" +
            "  select tblDccA1.ID_DccA1,tblDccAgTrans.BeschDe,tblDccAgTrans.BeschEn,tblDccA1.istDIN,\r\n" +
            "  ID_DccA1 as Nummer, tblDccAgTrans.BeschDe as Bezeichnung\r\n" +
            "  from tblDccA1\r\n" +
            "  left outer join tblDccAgTrans on ID_DccA1 = DccA1_ID\r\n" +
            "  where tblDccAgTrans.DccA1_ID is not null and tblDccAgTrans.AufGw_ID = @AufGwId\r\n" +
            "  )\r\n" +
            "  ELSE\r\n" +
            "  (\r\n" +
            "  select tblDccA1.ID_DccA1,tblDccA1.BeschDe,tblDccA1.BeschEn,tblDccA1.istDIN,\r\n" +
            "  ID_DccA1 as Nummer, tblDccA1.BeschDe as Bezeichnung\r\n" +
            "  from tblDccA1AufGw \r\n" +
            "  left outer join tblDccA1 on ID_DccA1 = tblDccA1AufGw.DccA1_ID\r\n" +
            "  left outer join tblDccAgTrans on ID_DccA1 = tblDccAgTrans.DccA1_ID and tblDccAgTrans.AufGw_ID = @AufGwId\r\n" +
            "  where tblDccA1AufGw.AufGw_ID = @AufGwId and tblDccAgTrans.DccA1_ID is null\r\n" +
            "  union\r\n" +
            "  select tblDccA1.ID_DccA1,tblDccAgTrans.BeschDe,tblDccAgTrans.BeschEn,tblDccA1.istDIN,\r\n" +
            "  ID_DccA1 as Nummer, tblDccAgTrans.BeschDe as Bezeichnung\r\n" +
            "  from tblDccA1AufGw \r\n" +
            "  left outer join tblDccA1 on ID_DccA1 = tblDccA1AufGw.DccA1_ID\r\n" +
            "  left outer join tblDccAgTrans on ID_DccA1 = tblDccAgTrans.DccA1_ID \r\n" +
            "  where tblDccA1AufGw.AufGw_ID = @AufGwId and tblDccAgTrans.AufGw_ID = @AufGwId and tblDccAgTrans.DccA1_ID is not null\r\n" +
            "  ) ";

        #region  NEU AUFRUF MIT AUFTRAGS-PARAMETER

        /// <summary>
        /// Same pattern as sqlA1, switched by reduceDCCA2 and also returning Definition.
        /// </summary>
        public static string sqlA2 =
            @"DECLARE @AufGwId int 
Declare @reduce bit 

SET @AufGwId = ###AufGwId###
set @reduce = (select reduceDCCA2 from tblAuftrGwerk where ID_AufGw = @AufGwId)

  if (@reduce is null or @reduce = 0)
  (
  select tblDccA2.ID_DccA2,tblDccA2.BeschDe,tblDccA2.BeschEn,tblDccA2.Definition,tblDccA2.istDIN,
  ID_DccA2 as Nummer, tblDccA2.BeschDe as Bezeichnung
  from tblDccA2
  left outer join tblDccAgTrans on ID_DccA2 = DccA2_ID and tblDccAgTrans.AufGw_ID = @AufGwId
  where tblDccAgTrans.DccA2_ID is null
  union
  select tblDccA2.ID_DccA2,tblDccAgTrans.BeschDe,tblDccAgTrans.BeschEn,tblDccA2.Definition,tblDccA2.istDIN,
  ID_DccA2 as Nummer, tblDccAgTrans.BeschDe as Bezeichnung
  from tblDccA2
  left outer join tblDccAgTrans on ID_DccA2 = DccA2_ID
  where tblDccAgTrans.DccA2_ID is not null and tblDccAgTrans.AufGw_ID = @AufGwId
  )
  ELSE
  (
  select tblDccA2.ID_DccA2,tblDccA2.BeschDe,tblDccA2.BeschEn,tblDccA2.Definition,tblDccA2.istDIN,
  ID_DccA2 as Nummer, tblDccA2.BeschDe as Bezeichnung
  from tblDccA2AufGw 
  left outer join tblDccA2 on ID_DccA2 = tblDccA2AufGw.DccA2_ID
  left outer join tblDccAgTrans on ID_DccA2 = tblDccAgTrans.DccA2_ID and tblDccAgTrans.AufGw_ID = @AufGwId
  where tblDccA2AufGw.AufGw_ID = @AufGwId and tblDccAgTrans.DccA2_ID is null
  union
  select tblDccA2.ID_DccA2,tblDccAgTrans.BeschDe,tblDccAgTrans.BeschEn,tblDccA2.Definition,tblDccA2.istDIN,
  ID_DccA2 as Nummer, tblDccAgTrans.BeschDe as Bezeichnung
  from tblDccA2AufGw 
  left outer join tblDccA2 on ID_DccA2 = tblDccA2AufGw.DccA2_ID
  left outer join tblDccAgTrans on ID_DccA2 = tblDccAgTrans.DccA2_ID 
  where tblDccA2AufGw.AufGw_ID = @AufGwId and tblDccAgTrans.AufGw_ID = @AufGwId and tblDccAgTrans.DccA2_ID is not null
  ) ";

        /// <summary>
        /// Unlike A1 and A2, Nummer here is the DccA3 code column rather than the ID. DccA2_ID is
        /// returned as well, so a caller can relate each A3 row to its parent A2 entry. The reduce
        /// switch is reduceDCCA3, and the link table is tblDccA3AufGw.
        /// </summary>
        public static string sqlA3 =
            @"DECLARE @AufGwId int 
Declare @reduce bit 

SET @AufGwId = ###AufGwId###
set @reduce = (select reduceDCCA3 from tblAuftrGwerk where ID_AufGw = @AufGwId)

  if (@reduce is null or @reduce = 0)
  (
  select tblDccA3.ID_DccA3,tblDccA3.DccA2_ID,tblDccA3.DccA3,tblDccA3.BeschDe,tblDccA3.BeschEn,tblDccA3.Definition,tblDccA3.istDIN,
  DccA3 as Nummer, tblDccA3.BeschDe as Bezeichnung
  from tblDccA3
  left outer join tblDccAgTrans on ID_DccA3 = DccA3_ID and tblDccAgTrans.AufGw_ID = @AufGwId
  where tblDccAgTrans.DccA3_ID is null
  union
  select tblDccA3.ID_DccA3,tblDccA3.DccA2_ID,tblDccA3.DccA3,tblDccAgTrans.BeschDe,tblDccAgTrans.BeschEn,tblDccA3.Definition,tblDccA3.istDIN,
  DccA3 as Nummer, tblDccAgTrans.BeschDe as Bezeichnung 
  from tblDccA3
  left outer join tblDccAgTrans on ID_DccA3 = DccA3_ID
  where tblDccAgTrans.DccA3_ID is not null and tblDccAgTrans.AufGw_ID = @AufGwId
  )
  ELSE
  (
  select tblDccA3.ID_DccA3,tblDccA3.DccA2_ID,tblDccA3.DccA3,tblDccA3.BeschDe,tblDccA3.BeschEn,tblDccA3.Definition,tblDccA3.istDIN,
  DccA3 as Nummer, tblDccA3.BeschDe as Bezeichnung
  from tblDccA3AufGw 
  left outer join tblDccA3 on ID_DccA3 = tblDccA3AufGw.DccA3_ID
  left outer join tblDccAgTrans on ID_DccA3 = tblDccAgTrans.DccA3_ID and tblDccAgTrans.AufGw_ID = @AufGwId
  where tblDccA3AufGw.AufGw_ID = @AufGwId and tblDccAgTrans.DccA3_ID is null
  union
  select tblDccA3.ID_DccA3,tblDccA3.DccA2_ID,tblDccA3.DccA3,tblDccAgTrans.BeschDe,tblDccAgTrans.BeschEn,tblDccA3.Definition,tblDccA3.istDIN,
  DccA3 as Nummer, tblDccAgTrans.BeschDe as Bezeichnung
  from tblDccA3AufGw 
  left outer join tblDccA3 on ID_DccA3 = tblDccA3AufGw.DccA3_ID
  left outer join tblDccAgTrans on ID_DccA3 = tblDccAgTrans.DccA3_ID 
  where tblDccA3AufGw.AufGw_ID = @AufGwId and tblDccAgTrans.AufGw_ID = @AufGwId and tblDccAgTrans.DccA3_ID is not null
  ) ";

        /// <summary>
        /// Same two-branch union pattern, switched by reduceDCCN1. DccA3_ID links each row to its
        /// A3 parent, Nummer is the DccN1 code column, and Bezeichnung follows the translated or
        /// the plain BeschDe, just as in the other batches.
        /// </summary>
        public static string sqlN1 =
            @"DECLARE @AufGwId int 
Declare @reduce bit 

SET @AufGwId = ###AufGwId###
set @reduce = (select reduceDCCN1 from tblAuftrGwerk where ID_AufGw = @AufGwId)

  if (@reduce is null or @reduce = 0)
  (
  select tblDccN1.ID_DccN1,tblDccN1.DccA3_ID,tblDccN1.DccN1,tblDccN1.BeschDe,tblDccN1.BeschEn,tblDccN1.istDIN,
  DccN1 as Nummer, tblDccN1.BeschDe as Bezeichnung
  from tblDccN1
  left outer join tblDccAgTrans on ID_DccN1 = DccN1_ID and tblDccAgTrans.AufGw_ID = @AufGwId
  where tblDccAgTrans.DccN1_ID is null
  union
  select tblDccN1.ID_DccN1,tblDccN1.DccA3_ID,tblDccN1.DccN1,tblDccAgTrans.BeschDe,tblDccAgTrans.BeschEn,tblDccN1.istDIN,
  DccN1 as Nummer, tblDccAgTrans.BeschDe as Bezeichnung
  from tblDccN1
  left outer join tblDccAgTrans on ID_DccN1 = DccN1_ID
  where tblDccAgTrans.DccN1_ID is not null and tblDccAgTrans.AufGw_ID = @AufGwId
  )
  ELSE
  (
  select tblDccN1.ID_DccN1,tblDccN1.DccA3_ID,tblDccN1.DccN1,tblDccN1.BeschDe,tblDccN1.BeschEn,tblDccN1.istDIN,
  DccN1 as Nummer, tblDccN1.BeschDe as Bezeichnung
  from tblDccN1AufGw 
  left outer join tblDccN1 on ID_DccN1 = tblDccN1AufGw.DccN1_ID
  left outer join tblDccAgTrans on ID_DccN1 = tblDccAgTrans.DccN1_ID and tblDccAgTrans.AufGw_ID = @AufGwId
  where tblDccN1AufGw.AufGw_ID = @AufGwId and tblDccAgTrans.DccN1_ID is null
  union
  select tblDccN1.ID_DccN1,tblDccN1.DccA3_ID,tblDccN1.DccN1,tblDccAgTrans.BeschDe,tblDccAgTrans.BeschEn,tblDccN1.istDIN,
  DccN1 as Nummer, tblDccAgTrans.BeschDe as Bezeichnung
  from tblDccN1AufGw 
  left outer join tblDccN1 on ID_DccN1 = tblDccN1AufGw.DccN1_ID
  left outer join tblDccAgTrans on ID_DccN1 = tblDccAgTrans.DccN1_ID 
  where tblDccN1AufGw.AufGw_ID = @AufGwId and tblDccAgTrans.AufGw_ID = @AufGwId and tblDccAgTrans.DccN1_ID is not null
  ) ";

        /// <summary>
        /// Same pattern, switched by reduceDCCA4. DccN1_ID links each row to its N1 parent, and the
        /// batch also returns Maske_ID. Nummer is the DccA4 code column. In the reduced branch,
        /// tblDccA4AufGw is the driving table, and tblDccA4 is joined to it by DccA4_ID.
        /// </summary>
        public static string sqlA4 =
            @"DECLARE @AufGwId int 
Declare @reduce bit 

SET @AufGwId = ###AufGwId###
set @reduce = (select reduceDCCA4 from tblAuftrGwerk where ID_AufGw = @AufGwId)

  if (@reduce is null or @reduce = 0)
  (
  select tblDccA4.ID_DccA4,tblDccA4.DccN1_ID,tblDccA4.DccA4,tblDccA4.BeschDe,tblDccA4.BeschEn,tblDccA4.istDIN,tblDccA4.Maske_ID,
  DccA4 as Nummer, tblDccA4.BeschDe as Bezeichnung
  from tblDccA4
  left outer join tblDccAgTrans on ID_DccA4 = DccA4_ID and tblDccAgTrans.AufGw_ID = @AufGwId
  where tblDccAgTrans.DccA4_ID is null
  union
  select tblDccA4.ID_DccA4,tblDccA4.DccN1_ID,tblDccA4.DccA4,tblDccAgTrans.BeschDe,tblDccAgTrans.BeschEn,tblDccA4.istDIN,tblDccA4.Maske_ID,
  DccA4 as Nummer, tblDccAgTrans.BeschDe as Bezeichnung
  from tblDccA4
  left outer join tblDccAgTrans on ID_DccA4 = DccA4_ID
  where tblDccAgTrans.DccA4_ID is not null and tblDccAgTrans.AufGw_ID = @AufGwId
  )
  ELSE
  (
  select tblDccA4.ID_DccA4,tblDccA4.DccN1_ID,tblDccA4.DccA4,tblDccA4.BeschDe,tblDccA4.BeschEn,tblDccA4.istDIN,tblDccA4.Maske_ID,
  DccA4 as Nummer, tblDccA4.BeschDe as Bezeichnung
  from tblDccA4AufGw 
  left outer join tblDccA4 on ID_DccA4 = tblDccA4AufGw.DccA4_ID
  left outer join tblDccAgTrans on ID_DccA4 = tblDccAgTrans.DccA4_ID and tblDccAgTrans.AufGw_ID = @AufGwId
  where tblDccA4AufGw.AufGw_ID = @AufGwId and tblDccAgTrans.DccA4_ID is null
  union
  select tblDccA4.ID_DccA4,tblDccA4.DccN1_ID,tblDccA4.DccA4,tblDccAgTrans.BeschDe,tblDccAgTrans.BeschEn,tblDccA4.istDIN,tblDccA4.Maske_ID,
  DccA4 as Nummer, tblDccAgTrans.BeschDe as Bezeichnung
  from tblDccA4AufGw 
  left outer join tblDccA4 on ID_DccA4 = tblDccA4AufGw.DccA4_ID
  left outer join tblDccAgTrans on ID_DccA4 = tblDccAgTrans.DccA4_ID 
  where tblDccA4AufGw.AufGw_ID = @AufGwId and tblDccAgTrans.AufGw_ID = @AufGwId and tblDccAgTrans.DccA4_ID is not null
  ) ";

        #endregion
    }
}
