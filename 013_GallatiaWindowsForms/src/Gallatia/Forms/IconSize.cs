namespace Gallatia.Forms
{
    /// <summary>
    /// 아이콘 크기
    /// </summary>
    public enum IconSize
    {
        Small
    }
}
