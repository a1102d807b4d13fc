/*
 * COM interface matched by its GUID as an embedded interop type; strings cross as BSTRs, collect
 * takes a key string, and getXMLStyled takes a style.
 */
namespace fmsi_interop
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[Guid("93382A45-8441-4A42-BE09-95C7D0550B94"), TypeIdentifier, ComImport]
	public interface IMinotecSystemInfo2
	{
		[DispId(1)]
		void collect([In, MarshalAs(UnmanagedType.BStr)] string key);

		[DispId(2)]
		void getXML([MarshalAs(UnmanagedType.BStr)] out string xml);

		[DispId(3)]
		void getXMLStyled([MarshalAs(UnmanagedType.BStr)] out string xml, [MarshalAs(UnmanagedType.BStr), In] string style);
	}
}
