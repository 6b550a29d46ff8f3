namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// Colour theme of the older skin (<see cref="SkinUtil.ColorTheme"/>); version 5 themes are
    /// named <see cref="Dorverix.Drawing.ColorThemeInfo"/> entries instead.
    /// </summary>
    public enum ColorTheme
    {
        Silver = 0
    }
}
