/*
 * COM interface for clock queries and per-area updates. CPU clocks take update and core bytes,
 * while GPU clocks take only a core byte. Every clock arrives as an out ulong.
 */
namespace fmsi_interop
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[Guid("CA02ED4B-BCCA-4800-9167-E209D65B0DD4"), TypeIdentifier, ComImport]
	public interface IMinotecSystemInfoLegacyQuery
	{
		[DispId(1)]
		void getCPUMaxClock([In] byte update, [In] byte core, out ulong clock);

		[DispId(2)]
		void getCPUIdleClock([In] byte update, [In] byte core, out ulong clock);

		[DispId(3)]
		void getGPUEngineClock([In] byte core, out ulong clock);

		[DispId(4)]
		void getGPUMemoryClock([In] byte core, out ulong clock);

		[DispId(5)]
		void updateCPU();

		[DispId(6)]
		void updateGPU();

		[DispId(7)]
		void updateApplications();

		[DispId(8)]
		void updateProcesses();
	}
}
