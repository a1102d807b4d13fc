/*
 * COM interface returning storage information as a BSTR out string named xml.
 */
namespace fmsi_interop
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[Guid("A9FE1EB5-8D0A-46D3-B6FE-72FE98F92444"), TypeIdentifier, ComImport]
	public interface IMinotecSystemInfoQueryStorage
	{
		[DispId(1)]
		void getStorageInfo([MarshalAs(UnmanagedType.BStr)] out string xml);
	}
}
