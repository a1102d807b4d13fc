/*
 * COM interface for basic hardware queries: CPU name and vendor, GPU name and OS come back as BSTR
 * out strings, and memory as an out ulong.
 */
namespace fmsi_interop
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[Guid("5722DB8F-81CD-4B90-88F3-C21B90654226"), TypeIdentifier, ComImport]
	public interface IMinotecSystemInfoQuery
	{
		[DispId(1)]
		void getCPUName([MarshalAs(UnmanagedType.BStr)] out string name);

		[DispId(2)]
		void getCPUVendor([MarshalAs(UnmanagedType.BStr)] out string vendor);

		[DispId(3)]
		void getGPUName([MarshalAs(UnmanagedType.BStr)] out string card);

		[DispId(4)]
		void getOS([MarshalAs(UnmanagedType.BStr)] out string os);

		[DispId(5)]
		void getMemory(out ulong memory);
	}
}
