/*
 * Lists the content styles for data grid cells; None comes first, so it is the default value.
 */
namespace KostenberechnungWPF
{
    public enum DataGridContentStyle
    {
        None,
        DataContent_DataGrid_Left,
        DataContent_DataGrid_Center,
        Body_Content_DataGrid_Centering,
        DataContent_DataGrid_NoTextWrap,
        DataContent_DataImage
    }
}
