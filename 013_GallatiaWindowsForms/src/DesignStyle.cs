namespace Gallatia.Windows.Forms
{
    /// <summary>
    /// 컨트롤의 디자인 스타일
    /// </summary>
    public enum DesignStyle
    {
        Default,
        Black,
        Orange,
        Red
    }
}
