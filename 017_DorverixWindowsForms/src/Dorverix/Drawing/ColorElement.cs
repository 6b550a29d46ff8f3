namespace Dorverix.Drawing
{
    /// <summary>
    /// The colours of a <see cref="ColorThemeInfo"/>. Values start at 1 in the order of its text
    /// form.
    /// </summary>
    public enum ColorElement
    {
        Border = 1,
        BorderDark,
        Start,
        End,
        FloatingBorder,
        FloatingStart,
        FloatingEnd,
        LcdBorderStart,
        LcdBorderEnd,
        LcdColorBlend1,
        LcdColorBlend2,
        LcdColorBlend3,
        LcdColorBlend4
    }
}
