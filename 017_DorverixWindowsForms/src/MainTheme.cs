namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// The program's main themes (<see cref="SkinUtil.MainTheme"/>).
    /// </summary>
    public enum MainTheme
    {
        Default = 0,
        BlueSky,
        DarkNight,
        BaseBrown,
        Silver_White,
        Black
    }
}
