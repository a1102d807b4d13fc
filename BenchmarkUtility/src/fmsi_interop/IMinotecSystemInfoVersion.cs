/*
 * COM interface returning the XML and binary version strings as BSTR out parameters, under
 * dispatch IDs 1 and 2.
 */
namespace fmsi_interop
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[TypeIdentifier, Guid("9A0ED57E-D4F6-4EE7-9B82-35140CD4B2A4"), ComImport]
	public interface IMinotecSystemInfoVersion
	{
		[DispId(1)]
		void getXMLVersion([MarshalAs(UnmanagedType.BStr)] out string versionstr);

		[DispId(2)]
		void getBinVersion([MarshalAs(UnmanagedType.BStr)] out string versionstr);
	}
}
