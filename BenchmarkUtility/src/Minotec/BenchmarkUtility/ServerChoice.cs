/*
 * ResultPackage maps choices to URLs via SetUrl; an unset choice gets an empty URL.
 */
namespace Minotec.BenchmarkUtility
{
	public enum ServerChoice
	{
		Official = 0,
		Development = 1,
		Localhost = 2
	}
}
