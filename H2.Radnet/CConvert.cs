/*
 * Joins the values into one string, with the separator between each pair.
 */
namespace H2.Radnet
{
    public static class CConvert
    {
        public static string ToString(string[] asValues, string sSeparator)
        {
            return string.Join(sSeparator, asValues);
        }
    }
}
