namespace Dorverix.Windows.Forms.VisualShape
{
    /// <summary>
    /// Part of a selected shape under the mouse: one of its eight size handles, the rotate
    /// handle, or Unknown for the body or nothing.
    /// </summary>
    public enum ShapeHandleType
    {
        Unknown = 0,
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        Rotate
    }

    /// <summary>
    /// State carried by a <see cref="ShapeEventArgs"/>.
    /// </summary>
    public enum ShapeStatus
    {
        None = 0
    }
}
