/*
 * Token for a whole number that fits an int, such as 42 or -5.
 */
namespace Ntp.Analyzer.Config.Table
{
    public sealed class IntegerToken : Token
    {
        public IntegerToken(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }
}
