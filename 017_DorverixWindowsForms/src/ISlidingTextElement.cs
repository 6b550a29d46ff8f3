namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// One element shown by <see cref="SlidingLinkText"/>: its text and the link it opens (empty for
    /// none).
    /// </summary>
    public interface ISlidingTextElement
    {
        string Contents { get; }

        string LinkURL { get; }
    }
}
