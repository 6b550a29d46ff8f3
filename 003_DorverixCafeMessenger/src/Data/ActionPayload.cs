namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// A request body made of an action and the data it applies to, serialized by Newtonsoft as
    /// {"action":..,"data":..}.
    /// </summary>
    public class ActionPayload<TAction, TData>
    {
        public TAction action { get; set; }

        public TData data { get; set; }

        public ActionPayload(TAction action, TData data)
        {
            this.action = action;
            this.data = data;
        }
    }
}
