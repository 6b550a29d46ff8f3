namespace Gallatia.Windows.Forms
{
    /// <summary>
    /// A container that hands its background slices to the MenuButtons placed on it.
    /// </summary>
    public interface IMenuButtonContainer
    {
        event MenuButtonPaintBackgroundEventHandler MenuButtonPaintBackground;
    }

    public delegate void MenuButtonPaintEventHandler(object sender, MenuButtonPaintEventArgs e);

    public delegate void MenuButtonPaintBackgroundEventHandler(object sender, MenuButtonPaintBackgroundEventArgs e);

    public delegate void SmartGroupBoxBorderPaintHandler(object sender, SmartGroupBoxBorderPaintArgs e);
}
