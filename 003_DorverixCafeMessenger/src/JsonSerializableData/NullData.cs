namespace Dorverix.CafeMessenger.JsonSerializableData
{
    /// <summary>
    /// Stands for "no data" where a serialized member must not be null; it serializes as {}.
    /// </summary>
    public class NullData
    {
    }
}
