/*
 * Supplies application settings as static properties, some fixed constants and the rest read from
 * the appSettings section. Each read property passes its key, target type, default and its own
 * cache field to GetValue, which consults the reader only while that field is null and returns the
 * cached object afterwards.
 */
using System;
using System.Configuration;

namespace EtiVoFace
{
	/// <summary>
	/// Reads application settings, falling back to defaults.
	/// </summary>
	public class Config
	{
		Config()
		{
		}

		//these are used in the singleton GetValue, and do not have any meaning outside of it.
		static AppSettingsReader reader = new AppSettingsReader();
		/// <summary>
		/// Per-setting caches; null means the setting has not been read yet.
		/// </summary>
		static object etivoServer = null;
		static object etivoServerPort = null;
		static object dataDir = null;
		static object remoteDataDir = null;
		static object password = null;
		static object refreshInterval = null;

		/// <summary>
		/// Fixed values, not read from configuration.
		/// </summary>
		public static int CatalogRecentFileCountPerTitle
		{
			get{ return 5; }
		}
        public static int CatalogMinShowsForTable
		{
			get{ return 2; }
		}
		public static int CatalogRecentFileCount
		{
			get{ return 10; }
		}

		public static string EtiVoServer
		{
			get{ return (string)GetValue("EtiVoServer", typeof(string), "localhost", ref etivoServer); }
		}
		public static int RefreshInterval 
		{
			get{ return (int) GetValue("RefreshInterval", typeof(int), 30000, ref refreshInterval); } 
		}
		public static short EtiVoServerPort
		{
			// The default is boxed as a short so the cast back succeeds; a plain int 6969 here
			// would throw InvalidCastException whenever the key is missing.
			get{ return (short)GetValue("EtiVoServerPort", typeof(short), (short)6969, ref etivoServerPort); }
		}
		public static string Password
		{
			get{ return (string)GetValue("password", typeof(string), String.Empty, ref password); }
		}
		public static int EtiVoServerTimeout
		{
			get{ return 10000; }
		}
		public static string DataDir
		{
			get{ return (string)GetValue("DataDir", typeof(string), @"c:\data", ref dataDir); }

		}
		public static string RemoteDataDir
		{
			get{ return (string)GetValue("RemoteDataDir", typeof(string), @"/Movies/", ref remoteDataDir); }
		}

		/// <summary>
		/// Returns the cached object if set; otherwise asks the reader, and when the key is missing
		/// or cannot be converted to type (InvalidOperationException) stores and returns the
		/// default instead. Later edits to the config file are not seen once a value is cached.
		/// </summary>
		static object GetValue(string id, Type type, object defaultValue, ref object currentValue)
		{
			if(null != currentValue)
				return currentValue;
			try
			{
				currentValue = reader.GetValue(id, type);
			}
			catch(InvalidOperationException)
			{
				currentValue = defaultValue;
			}
			return currentValue;
		}

		public static int CatalogMaxShowForCell 
		{
			get{ return 5; }
		}
	}
}
