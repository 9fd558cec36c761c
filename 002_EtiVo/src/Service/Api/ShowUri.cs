/*
 * Holds one address for a show file together with its protocol label; both are settable strings
 * that start as null.
 */
using System;

namespace EtiVo.Service.Api
{
	public class ShowUri
	{
		private string m_uri;
		private string m_protocol;
	
		public string Uri
		{
			set
			{
				m_uri=value;
			}
			get
			{
				return m_uri;
			}
		}
        
		public string Protocol
		{
			set
			{
				m_protocol=value;
			}
			get
			{
				return m_protocol;
			}
		}
	}
}
