namespace CafeRemote.Client.Enums
{
    /// <summary>
    /// How the controller view shows the remote screen. AUTO_SIZE is the default (0), the mode the
    /// view starts in.
    /// </summary>
    public enum ViewSizeMode
    {
        AUTO_SIZE,
        ORIGINAL_SIZE
    }
}
