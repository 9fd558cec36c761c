/*
 * Parses the service's status reply into counters, readiness, new-version details and a list of
 * locations with their free space. Read starts with Reader on the result's opening element,
 * records that name, then walks the following nodes, matching element names against
 * XmlStrings.Session constants, until an end element with the same name appears. Fields keep their
 * defaults for anything the reply omits, and the properties expose what Read stored.
 */
using System;
using System.Xml;
using System.Collections;
using System.Globalization;
using EtiVo.Lib;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Contains the status returned by the service.
	/// </summary>
	public class StatusResult : Result
	{
		public override void Read()
		{
			// Saved so the loop stops at the matching end tag and not at the end of the first
			// child.
			string elementName = Reader.Name;

            while (Reader.Read())
            {
                // Reset to null on every node, because ReadStringElement skips targets that
                // already hold text.
                string value = null;

                switch (Reader.NodeType)
				{
					case XmlNodeType.Element:
						// Each branch consumes the element's text only when the name matches;
						// m_initFailReason is passed directly, so only the first FailReason is
						// kept.
						if (Utils.ReadStringElement(Reader, XmlStrings.Session.UpTime, ref value))
							m_upTime = TimeSpan.Parse(value);
                        else if (Utils.ReadStringElement(Reader, XmlStrings.Session.SuccessfulEncodings, ref value))
							m_successfulEncodings = Int32.Parse(value, CultureInfo.InvariantCulture);
                        else if (Utils.ReadStringElement(Reader, XmlStrings.Session.FailedEncodings, ref value))
							m_failedEncodings = Int32.Parse(value, CultureInfo.InvariantCulture);
                        else if (Utils.ReadStringElement(Reader, XmlStrings.Session.TotalFetchedMegabytes, ref value))
							m_totalFetchedData = Int32.Parse(value, CultureInfo.InvariantCulture);
                        else if (Utils.ReadStringElement(Reader, XmlStrings.Session.TotalEncodedShows, ref value))
							m_totalEncodedShows = Int32.Parse(value, CultureInfo.InvariantCulture);
						else if (Reader.Name == XmlStrings.Session.NewVersion)
						{
							// Attributes are read while the reader still sits on the start tag,
							// before ReadString moves it on.
							m_newVersion = Reader.GetAttribute(XmlStrings.Session.Version);
							m_newVersionLink = Reader.GetAttribute(XmlStrings.Session.Link);
							m_newVersionDesc = Reader.ReadString();
						}
                        else if (Utils.ReadStringElement(Reader, XmlStrings.Session.EtiVoReady, ref value))
							m_ready = (value == Boolean.TrueString);
                        else if (Utils.ReadStringElement(Reader, XmlStrings.Session.InitComplete, ref value))
							m_initComplete = Double.Parse(value, CultureInfo.InvariantCulture);
						else if (Utils.ReadStringElement(Reader, XmlStrings.Session.FailReason, ref m_initFailReason))
							;
						else if (Reader.Name == XmlStrings.Session.Location)
						{
							LocationInfo info = new LocationInfo();
                            string free = Reader.GetAttribute(XmlStrings.Session.FreeSpace);

							// A missing FreeSpace leaves Free at 0, and text such as "12a" that
							// fails to parse also gives 0; either way the location is added.
							if (free != null)
							{
								try
								{
									info.Free = Int64.Parse(free, NumberStyles.Integer, CultureInfo.InvariantCulture);
								}
								catch (FormatException)
								{
									info.Free = 0;
								}
							}

							// The element's text is the directory.
							info.LocationDir = Reader.ReadString();
							m_locationList.Add(info);
						}

						break;
					case XmlNodeType.EndElement:
						if (elementName == Reader.Name)
							return;
						break;
				}
			}
		}

		public TimeSpan UpTime
		{
			get { return m_upTime; }
		}

		public int SuccessfulEncodings
		{
			get { return m_successfulEncodings; }
		}

		public int FailedEncodings
		{
			get { return m_failedEncodings; }
		}

		public int TotalFetchedData
		{
			get { return m_totalFetchedData; }
		}

		public int TotalEncodedShows
		{
			get { return m_totalEncodedShows; }
		}

		public bool HasNewVersion
		{
			// True once m_newVersion differs from its empty default, which only the NewVersion
			// branch changes.
			get { return m_newVersion != String.Empty; }
		}

		public string NewVersion
		{
			get { return m_newVersion; }
		}


		public string NewVersionDescription
		{
			get { return m_newVersionDesc; }
		}

		public string NewVersionLink
		{
			get { return m_newVersionLink; }
		}

		public bool IsReady
		{
			get { return m_ready; }
		}

		public double InitComplete
		{
			get { return m_initComplete; }
		}

		public string InitFailReason
		{
			get { return m_initFailReason; }
		}

		public ArrayList LocationList
		{
			get { return m_locationList; }
		}

		private TimeSpan m_upTime = TimeSpan.Zero;
		private int m_successfulEncodings = 0;
		private int m_failedEncodings = 0;
		private int m_totalFetchedData = 0;
		private int m_totalEncodedShows = 0;
		private string m_newVersionLink = String.Empty;
		private string m_newVersionDesc = String.Empty;
		private string m_newVersion = String.Empty;
		/// <summary>
		/// A reply without EtiVoReady therefore counts as ready.
		/// </summary>
		private bool m_ready = true;
		/// <summary>
		/// -1.0 means no InitComplete value was received.
		/// </summary>
		private double m_initComplete = -1.0;
		private string m_initFailReason = String.Empty;
		private ArrayList m_locationList = new ArrayList();
	}
}
