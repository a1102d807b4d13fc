#define TRACE

namespace BenchmarkClient
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Net;
	using System.Text;
	using System.Threading;
	using System.Xml.Linq;
	using Minotec.BenchmarkUtility;

	internal partial class ResultPackage : IResultPackage, IOnlineInteractor
	{
		/// <summary>
		/// GetUTF8XML runs first, so the stored data and the version that goes with it come from
		/// the same systemInfo.
		/// </summary>
		public void ReadSystemInfo(ISystemInfo systemInfo)
		{
			byte[] systemInfoData = systemInfo.GetUTF8XML();
			// The assert only reports null. The value is stored either way.
			System.Diagnostics.Trace.Assert(systemInfoData != null);
			this.SystemInfoData = systemInfoData;
			this.SystemInfoVersion = systemInfo.GetBinaryVersion();
		}

		private Dictionary<ServerChoice, string> m_Urls = new Dictionary<ServerChoice, string>();
		private volatile bool m_Posting = false;
		private bool m_PostSuccess = false;
		private string m_PostError = "";
		private string m_PostResponseUrl = "";

		public ResultPackage()
		{
			Clear();
		}

		public ServerChoice Server { get; set; }

		public void SetUrl(ServerChoice server, string url)
		{
			m_Urls[server] = url;
		}

		public void Clear()
		{
			Result = "";
			ResultVersion = "";
			SystemInfoData = new byte[0];
			SystemInfoVersion = "";
			ProductId = "";
			ProductName = "";
			ProductVersion = "";
			CustomVersion = "";
			FileName = "";
		}

		public string Result { get; set; }

		public string ResultVersion { get; set; }

		/// <summary>
		/// The system info data parsed as XML; null when there is none or it is not XML.
		/// </summary>
		public XElement SystemInfoXml
		{
			get
			{
				try
				{
					return XElement.Parse(Encoding.UTF8.GetString(SystemInfoData).TrimStart('\uFEFF'));
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		public byte[] SystemInfoData { get; set; }

		public string SystemInfoVersion { get; set; }

		public string ProductId { get; set; }

		public string ProductName { get; set; }

		public string ProductVersion { get; set; }

		public string CustomVersion { get; set; }

		public string FileName { get; private set; }

		/// <summary>
		/// A result file is one XML document: the product, the result XML as text and the system
		/// info data in base64, each with its version.
		/// </summary>
		public void Save(string filename)
		{
			ToXml().Save(filename);
			FileName = filename;
		}

		public void Load(string filename)
		{
			XElement package = XElement.Load(filename);
			XElement product = package.Element("product");
			ProductId = (string)product.Attribute("id");
			ProductName = (string)product.Attribute("name");
			ProductVersion = (string)product.Attribute("version");
			CustomVersion = (string)product.Attribute("customVersion");
			Result = package.Element("result").Value;
			ResultVersion = (string)package.Element("result").Attribute("version");
			SystemInfoData = Convert.FromBase64String(package.Element("systemInfo").Value);
			SystemInfoVersion = (string)package.Element("systemInfo").Attribute("version");
			FileName = filename;
		}

		private XElement ToXml()
		{
			return new XElement("resultPackage",
				new XElement("product", new XAttribute("id", ProductId), new XAttribute("name", ProductName), new XAttribute("version", ProductVersion), new XAttribute("customVersion", CustomVersion)),
				new XElement("result", new XAttribute("version", ResultVersion), Result),
				new XElement("systemInfo", new XAttribute("version", SystemInfoVersion), Convert.ToBase64String(SystemInfoData)));
		}

		/// <summary>
		/// Posts this package, as Save would write it, to the results server of the chosen Server.
		/// </summary>
		public void Post()
		{
			MemoryStream stream = new MemoryStream();
			ToXml().Save(stream);
			StartPost(stream.ToArray());
		}

		/// <summary>
		/// Posts a saved result file as it is.
		/// </summary>
		public void Post(string filename)
		{
			StartPost(File.ReadAllBytes(filename));
		}

		/// <summary>
		/// The upload runs in the background; IsPosting stays true until the server has answered
		/// with the address of the stored result or the upload has failed.
		/// </summary>
		private void StartPost(byte[] data)
		{
			m_Posting = true;
			m_PostSuccess = false;
			m_PostError = "";
			m_PostResponseUrl = "";
			string url = m_Urls.ContainsKey(Server) ? m_Urls[Server] : "";
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
					request.Method = "POST";
					request.ContentType = "application/octet-stream";
					request.ContentLength = data.Length;
					using (Stream body = request.GetRequestStream())
					{
						body.Write(data, 0, data.Length);
					}
					using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
					using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
					{
						m_PostResponseUrl = reader.ReadToEnd().Trim();
						m_PostSuccess = true;
					}
				}
				catch (Exception e)
				{
					m_PostError = e.Message;
				}
				m_Posting = false;
			});
		}

		public bool IsPosting
		{
			get { return m_Posting; }
		}

		public bool GetPostSuccess()
		{
			return m_PostSuccess;
		}

		public string GetPostError()
		{
			return m_PostError;
		}

		public string GetPostResponseUrl()
		{
			return m_PostResponseUrl;
		}
	}
}
