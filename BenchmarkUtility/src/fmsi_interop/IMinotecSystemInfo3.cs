/*
 * Embedded the same way as IMinotecSystemInfo2, but collect takes no key and the XML arrives as a
 * SAFEARRAY of bytes marshaled to byte[].
 */
namespace fmsi_interop
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[Guid("CD1ED9E7-56FB-4C95-996C-CC86DF51165B"), TypeIdentifier, ComImport]
	public interface IMinotecSystemInfo3
	{
		[DispId(1)]
		void collect();

		[DispId(2)]
		void getUTF8XML([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_UI1)] out byte[] xml);

		[DispId(3)]
		void getGuid([MarshalAs(UnmanagedType.BStr)] out string guid);
	}
}
