/*
 * Pairs a display caption with a typed value; ToString returns the caption, so list controls show
 * it while Value carries the data.
 */
namespace Dorverix.CafeMessenger.Data
{
    public class ComboBoxValue<T>
    {
        public string Caption { get; set; }
        public T Value { get; set; }

        public ComboBoxValue(string disp, T value)
        {
            Caption = disp;
            Value = value;
        }

        public override string ToString()
        {
            return Caption;
        }
    }
}
