/*
 * Returns text about the system from the component through a dispatcher and never hands back null.
 * A null from the component first fails a Trace assertion and is then replaced by a fallback. The
 * XML getters need both initialization and a pending collection. Storage info needs only
 * initialization and falls back to a fixed text before it. The CPU, GPU, operating system and
 * version getters call Init on demand and fall back to an empty string. TRACE is defined so that
 * the Trace.Assert calls in this file are compiled in.
 */
#define TRACE

namespace BenchmarkClient
{
	internal partial class LazySystemInfo : Minotec.BenchmarkUtility.ISystemInfo
	{
		/// <summary>
		/// Same rule as the dispatched variant: without initialization and a pending collect, the
		/// fallback text is returned.
		/// </summary>
		public string GetXML()
		{
			string returnString;
			// With either flag false, the component is not called at all and the fallback text
			// comes back instead.
			if (!initialized || !collectPending)
			{
				returnString = StringTable.ReadSegment159();
			}
			else
			{
				LazySystemInfo.StringCallback d = new LazySystemInfo.StringCallback(this.GetXMLFMSI);
				// Invoke blocks until the worker thread has run GetXMLFMSI; the boxed result is
				// cast back to string.
				returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
				// Trace.Assert reports a failed condition and then lets execution go on, so the
				// null check below still runs.
				System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment162());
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
			if (!initialized || !collectPending)
			{
				returnString = StringTable.ReadSegment159();
			}
			else
			{
				LazySystemInfo.StringParamCallback d = new LazySystemInfo.StringParamCallback(this.GetStyledXMLFMSI);
				// style reaches GetStyledXMLFMSI as the Invoke argument and is passed on to the
				// component as the style.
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
		/// Hardware queries here call Init themselves, so the first call may take longer.
		/// </summary>
		public string GetCPUName()
		{
			if (!initialized)
			{
				// Init must leave dispatcher set or throw, because the next lines use it without a
				// check.
				this.Init();
			}
			LazySystemInfo.StringCallback d = new LazySystemInfo.StringCallback(this.GetCPUNameFMSI);
			string returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
			System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment157());
			if (returnString == null)
			{
				// These hardware getters fall back to an empty string, while the XML and storage
				// getters fall back to fixed texts.
				returnString = "";
			}
			return returnString;
		}

		public string GetCPUVendor()
		{
			if (!initialized)
			{
				this.Init();
			}
			LazySystemInfo.StringCallback d = new LazySystemInfo.StringCallback(this.GetCPUVendorFMSI);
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
			if (!initialized)
			{
				this.Init();
			}
			LazySystemInfo.StringCallback d = new LazySystemInfo.StringCallback(this.GetGPUNameFMSI);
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
			if (!initialized)
			{
				this.Init();
			}
			LazySystemInfo.StringCallback d = new LazySystemInfo.StringCallback(this.GetOperatingSystemFMSI);
			string returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
			System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment151());
			if (returnString == null)
			{
				returnString = "";
			}
			return returnString;
		}

		/// <summary>
		/// Storage info does not call Init itself. Before Init it returns the fallback text.
		/// </summary>
		public string GetStorageInfo()
		{
			string returnString;
			// Unlike the hardware getters, this check does not call Init and returns the fallback
			// text.
			if (!initialized)
			{
				returnString = StringTable.ReadSegment145();
			}
			else
			{
				LazySystemInfo.StringCallback d = new LazySystemInfo.StringCallback(this.GetStorageInfoFMSI);
				returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
				System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment148());
				if (returnString == null)
				{
					// A null from the component gives the same fallback text as the uninitialized
					// case.
					returnString = StringTable.ReadSegment145();
				}
			}
			return returnString;
		}

		public string GetXMLVersion()
		{
			if (!initialized)
			{
				// The version getters initialize on demand like the hardware getters, so they work
				// before any collection has run.
				this.Init();
			}
			LazySystemInfo.StringCallback d = new LazySystemInfo.StringCallback(this.GetXMLVersionFMSI);
			string returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
			System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment143());
			if (returnString == null)
			{
				returnString = "";
			}
			return returnString;
		}

		public string GetBinaryVersion()
		{
			if (!initialized)
			{
				this.Init();
			}
			LazySystemInfo.StringCallback d = new LazySystemInfo.StringCallback(this.GetBinaryVersionFMSI);
			string returnString = (string)this.dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, d);
			System.Diagnostics.Trace.Assert(returnString != null, StringTable.ReadSegment140());
			if (returnString == null)
			{
				// An empty string here can mean either that the component returned null or that it
				// returned an empty version.
				returnString = "";
			}
			return returnString;
		}
	}
}
