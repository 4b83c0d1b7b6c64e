/*
 * Token for a number with a fraction or beyond int range, e.g. 2.5.
 */
namespace Ntp.Analyzer.Config.Table
{
    public sealed class NumericToken : Token
    {
        public NumericToken(double value)
        {
            Value = value;
        }

        public double Value { get; }
    }
}
