namespace Gallatia.Drawing.Printing
{
    /// <summary>
    /// A print document that knows how many pages it lays out, for the report viewer's page navigation.
    /// </summary>
    public interface IPrintDocument
    {
        int PageCount { get; }
    }
}
