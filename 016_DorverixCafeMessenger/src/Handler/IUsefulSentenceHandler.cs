namespace Dorverix.CafeMessenger.Handler
{
    /// <summary>
    /// A holder of the saved-phrase menu of a message box (ToolStrip or DevExpress bar form), which
    /// keeps its items in step with DataManager.UsefulSentenceChanged.
    /// </summary>
    internal interface IUsefulSentenceHandler
    {
    }
}
