/*
 * Enums for data-source and display kinds, plus a callback taking a selected index.
 */
namespace PrineVik.UI
{
    public enum DataSelectTypes
    {
        DataTable, Array
    }

    public enum DataSelectVisualTypes
    {
        Button, Grid
    }

    #region Delegates

    public delegate void OperationDelegate(int selectIndex);

    #endregion
}
