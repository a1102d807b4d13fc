/*
 * Status codes in hundreds; 400 differs from WorkloadResponseCode's DeinitBegin.
 */
namespace Minotec.BenchmarkUtility
{
	public enum StatusCode
	{
		OK          = 0,
		SingleInitFail = 100,
		InitFail    = 200,
		WorkFail    = 300,
		BatteryDepleted = 400,
		Cancel      = 1000,
		Disabled    = 2000
	}
}
