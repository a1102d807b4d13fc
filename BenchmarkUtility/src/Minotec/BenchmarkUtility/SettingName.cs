namespace Minotec.BenchmarkUtility
{
    /// <summary>
    /// Base of the products' setting name classes.
    /// </summary>
    public class SettingName
    {
    }
}
