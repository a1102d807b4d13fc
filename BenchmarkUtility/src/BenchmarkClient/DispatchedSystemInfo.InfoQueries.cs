/*
 * Runs system-info queries on the thread that owns the dispatcher field. Each public getter wraps
 * its matching FMSI-suffixed method in a delegate and calls dispatcher.Invoke at Normal priority,
 * which blocks until that method returns. Each getter checks state before it dispatches. The XML,
 * UTF-8 and guid getters need both isInitialized and hasPendingData. The CPU, GPU and OS getters
 * throw SystemInfoException when not initialized, and the storage and version getters return a
 * StringTable value instead. A null from the dispatched call fails a Trace assertion and is then
 * replaced by a fallback. Defining TRACE keeps those Trace.Assert calls compiled in.
 */
#define TRACE

namespace BenchmarkClient
{
	internal partial class DispatchedSystemInfo : Minotec.BenchmarkUtility.ISystemInfo
	{
		public string GetXML()
		{
			string returnString;
			// Both flags must be true to dispatch; with isInitialized true but hasPendingData
			// false, the fallback is still returned without touching the dispatcher.
			if (!isInitialized || !hasPendingData)
			{
				returnString = StringTable.ReadSegment159();
			}
			else
			{
				DispatchedSystemInfo.StringCallback d = new DispatchedSystemInfo.StringCallback(this.GetXMLFMSI);
				// Invoke returns object; the cast accepts a string or null and would throw
				// InvalidCastException on any other type.
				returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
				System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment162());
				// Trace.Assert reports a failure but does not by itself stop execution, so this
				// branch still swaps the null for the fallback.
				if (returnString == null)
				{
					returnString = StringTable.ReadSegment159();
				}
			}
			return returnString;
		}

		public string GetStyledXML(string style)
		{
			string returnString;
			if (!isInitialized || !hasPendingData)
			{
				returnString = StringTable.ReadSegment159();
			}
			else
			{
				DispatchedSystemInfo.StringParamCallback d = new DispatchedSystemInfo.StringParamCallback(this.GetStyledXMLFMSI);
				// The style string goes through Invoke as the single argument of GetStyledXMLFMSI.
				returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d, style);
				System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment160());
				if (returnString == null)
				{
					returnString = StringTable.ReadSegment159();
				}
			}
			return returnString;
		}

		/// <summary>
		/// ResultPackage.ReadSystemInfo stores this array as SystemInfoData after asserting it is
		/// not null.
		/// </summary>
		public byte[] GetUTF8XML()
		{
			byte[] returnArray;
			if (!isInitialized || !hasPendingData)
			{
				// The fallback is the same StringTable text GetXML returns, encoded as UTF-8
				// bytes.
				returnArray = System.Text.Encoding.UTF8.GetBytes(StringTable.ReadSegment159());
			}
			else
			{
				DispatchedSystemInfo.BytesCallback d = new DispatchedSystemInfo.BytesCallback(this.GetUTF8XMLFMSI);
				returnArray = (byte[])this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
				System.Diagnostics.Trace.Assert(returnArray != null, StringTable.ReadSegment193());
				if (returnArray == null)
				{
					returnArray = System.Text.Encoding.UTF8.GetBytes(StringTable.ReadSegment159());
				}
			}
			return returnArray;
		}

		public string GetGuid()
		{
			string returnString;
			if (!isInitialized || !hasPendingData)
			{
				// The guid getter falls back to an empty string rather than to a StringTable
				// value.
				returnString = "";
			}
			else
			{
				DispatchedSystemInfo.StringCallback d = new DispatchedSystemInfo.StringCallback(this.GetGuidFMSI);
				returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
				System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment191());
				if (returnString == null)
				{
					returnString = "";
				}
			}
			return returnString;
		}

		public string GetCPUName()
		{
			// Only isInitialized is checked here, and hasPendingData does not matter; without
			// initialization the getter raises an exception rather than returning a fallback
			// value.
			if (!isInitialized)
			{
				throw new Minotec.BenchmarkUtility.SystemInfoException(StringTable.ReadSegment190());
			}
			DispatchedSystemInfo.StringCallback d = new DispatchedSystemInfo.StringCallback(this.GetCPUNameFMSI);
			string returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
			System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment157());
			if (returnString == null)
			{
				// A null result becomes an empty string, so callers of this getter need not test
				// for null.
				returnString = "";
			}
			return returnString;
		}

		public string GetCPUVendor()
		{
			if (!isInitialized)
			{
				throw new Minotec.BenchmarkUtility.SystemInfoException(StringTable.ReadSegment190());
			}
			DispatchedSystemInfo.StringCallback d = new DispatchedSystemInfo.StringCallback(this.GetCPUVendorFMSI);
			string returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
			System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment155());
			if (returnString == null)
			{
				returnString = "";
			}
			return returnString;
		}

		public string GetGPUName()
		{
			if (!isInitialized)
			{
				throw new Minotec.BenchmarkUtility.SystemInfoException(StringTable.ReadSegment190());
			}
			DispatchedSystemInfo.StringCallback d = new DispatchedSystemInfo.StringCallback(this.GetGPUNameFMSI);
			string returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
			System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment153());
			if (returnString == null)
			{
				returnString = "";
			}
			return returnString;
		}

		public string GetOperatingSystem()
		{
			if (!isInitialized)
			{
				throw new Minotec.BenchmarkUtility.SystemInfoException(StringTable.ReadSegment190());
			}
			DispatchedSystemInfo.StringCallback d = new DispatchedSystemInfo.StringCallback(this.GetOperatingSystemFMSI);
			string returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
			System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment151());
			if (returnString == null)
			{
				returnString = "";
			}
			return returnString;
		}

		public string GetStorageInfo()
		{
			string returnString;
			// Storage info needs only isInitialized; the uninitialized case and a null result
			// share the same StringTable fallback.
			if (!isInitialized)
			{
				returnString = StringTable.ReadSegment145();
			}
			else
			{
				DispatchedSystemInfo.StringCallback d = new DispatchedSystemInfo.StringCallback(this.GetStorageInfoFMSI);
				returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
				System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment148());
				if (returnString == null)
				{
					returnString = StringTable.ReadSegment145();
				}
			}
			return returnString;
		}

		public string GetXMLVersion()
		{
			string returnString;
			if (!isInitialized)
			{
				// Before initialization a StringTable value is returned, yet a null from the
				// dispatched call becomes an empty string, so the two fallbacks differ.
				returnString = StringTable.DecodeAt100Len2();
			}
			else
			{
				DispatchedSystemInfo.StringCallback d = new DispatchedSystemInfo.StringCallback(this.GetXMLVersionFMSI);
				returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
				System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment143());
				if (returnString == null)
				{
					returnString = "";
				}
			}
			return returnString;
		}

		/// <summary>
		/// ResultPackage.ReadSystemInfo stores this value as SystemInfoVersion beside the UTF-8
		/// XML.
		/// </summary>
		public string GetBinaryVersion()
		{
			string returnString;
			if (!isInitialized)
			{
				returnString = StringTable.DecodeAt100Len2();
			}
			else
			{
				DispatchedSystemInfo.StringCallback d = new DispatchedSystemInfo.StringCallback(this.GetBinaryVersionFMSI);
				returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
				System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment140());
				if (returnString == null)
				{
					returnString = "";
				}
			}
			return returnString;
		}
	}
}
