/*
 * Holds either a number or a string: the string constructor sets dVal to 0, and the numeric one
 * leaves strVal null.
 */
namespace TormeLia
{
    public class LVarValue
    {
        public double dVal;
        public string strVal;

        public LVarValue(double val)
        {
            dVal = val;
            strVal = null;
        }

        public LVarValue(string val)
        {
            dVal = 0;
            strVal = val;
        }
    }
}
