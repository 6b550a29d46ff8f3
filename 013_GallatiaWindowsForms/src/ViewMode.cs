namespace Gallatia.Windows.Forms
{
    /// <summary>
    /// SmartListBox 의 보기 방식. The list itself draws every mode the same way (a column header
    /// whenever columns are defined); derived lists read the mode to pick their own row layout.
    /// </summary>
    public enum ViewMode
    {
        Details,
        Detail,
        Report,
        ListView,
        Line
    }
}
