using System.Collections.Generic;

namespace KostenberechnungWPF.PDF.PDFTemplates
{
    /// <summary>
    /// A form template (tblDynFoTempl) with its field definitions (tblDynFoTemplDef), as
    /// DatabaseHandler.UpdateDynFoFieldItems writes them; an item without ID_Item is new.
    /// </summary>
    public class PdfTemplateVorlage
    {
        public string Name { get; set; } = "";
        public List<Item> items { get; set; } = new List<Item>();

        public class Item
        {
            public string ID_Item { get; set; } = "";
            public string FeldName { get; set; } = "";
            public string Definition { get; set; } = "";
        }
    }
}
