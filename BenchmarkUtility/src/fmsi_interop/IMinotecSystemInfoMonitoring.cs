/*
 * COM interface for monitoring control: begin takes an int interval, pause a byte, and marks a
 * long ID.
 */
namespace fmsi_interop
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[Guid("0B5E3ED6-812F-42A3-AE6E-2831BC73869A"), TypeIdentifier, ComImport]
	public interface IMinotecSystemInfoMonitoring
	{
		[DispId(1)]
		void beginMonitoring([In] int interval);

		[DispId(2)]
		void endMonitoring();

		[DispId(3)]
		void pauseMonitoring([In] byte paused);

		[DispId(4)]
		void monitoringMark([In] long id);
	}
}
