/*
 * Holds a display text paired with a string value.
 */
namespace TellaRa
{
    public class TextValue
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
