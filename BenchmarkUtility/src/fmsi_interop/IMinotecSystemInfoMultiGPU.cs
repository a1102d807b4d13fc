/*
 * COM interface returning the GPU count as uint; ISystemInfo exposes it as int.
 */
namespace fmsi_interop
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[Guid("529EEE5B-86C5-4DB1-A27E-BC2633BEC7D2"), TypeIdentifier, ComImport]
	public interface IMinotecSystemInfoMultiGPU
	{
		[DispId(1)]
		void getMultiGPUCount(out uint count);
	}
}
