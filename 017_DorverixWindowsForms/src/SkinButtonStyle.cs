namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// How a skin button is drawn: Normal and Flat from the skin's button images, Custom from the
    /// control's own FaceImage and FaceImageRegion.
    /// </summary>
    public enum SkinButtonStyle
    {
        Normal = 0,
        Flat,
        Custom,
        Image,
        FaceImage,
        BottomLine,
        NFace,
        SmartSkin,
        Base
    }
}
