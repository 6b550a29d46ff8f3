namespace Gallatia.Drawing.Printing
{
    /// <summary>
    /// 보고서에 적용되는 확대/축소 유형
    /// </summary>
    public enum ZoomMode
    {
        PageWidth,
        FullPage,
        ActualSize
    }
}
