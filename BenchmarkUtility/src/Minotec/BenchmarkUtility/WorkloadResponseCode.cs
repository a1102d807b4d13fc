/*
 * Lists workload response codes as longs, grouped by hundreds per phase. In the SingleInit, Init
 * and Work groups the last two digits read 00 begin, 01 OK, 02 cancel and 03 error. Deinit has no
 * cancel, so its error is 402.
 */
namespace Minotec.BenchmarkUtility
{
	public enum WorkloadResponseCode : long
	{
		Unknown                 = 0,
		Ready                   = 1,
		NoResponse              = 2,
		ProcessExited           = 3,

		SingleInitBegin         = 100,
		SingleInitOK            = 101,
		SingleInitCancel        = 102,
		SingleInitError         = 103,

		InitBegin               = 200,
		InitOK                  = 201,
		InitCancel              = 202,
		InitError               = 203,

		WorkBegin               = 300,
		WorkOK                  = 301,
		WorkCancel              = 302,
		WorkError               = 303,
		/// <summary>
		/// Work adds 304 and 305 after the shared pattern.
		/// </summary>
		WorkExtra               = 304,
		WorkBatteryDepleted     = 305,

		DeinitBegin             = 400,
		DeinitOK                = 401,
		DeinitError             = 402,

		Status                  = 500,
		StatusFail              = 501,

		ResultBegin             = 700,
		ResultLine              = 701,
		ResultEnd               = 702,
		ResultFail              = 703,

		WatchdogOK              = 800,
		WatchdogFailed          = 801,

		SettingsOK              = 900,
		SettingsError           = 901,

		ExitOK                  = 1000,
	}
}
