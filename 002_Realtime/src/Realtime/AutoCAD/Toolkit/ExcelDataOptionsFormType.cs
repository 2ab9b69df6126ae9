namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Which project's spreadsheet layout the Excel data options dialog is for (DDRTRLS, DDRTGLU,
    /// DDRTBPI).
    /// </summary>
    public enum ExcelDataOptionsFormType
    {
        Russia,
        BLevels,
        Philippines
    }
}
