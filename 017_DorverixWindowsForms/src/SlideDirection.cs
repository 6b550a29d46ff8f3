namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// Direction in which <see cref="SlidingLinkText"/> moves its elements in.
    /// </summary>
    public enum SlideDirection
    {
        BottomToTop = 0,
        TopToBottom,
        LeftToRight,
        RightToLeft
    }
}
