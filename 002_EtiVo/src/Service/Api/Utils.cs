/*
 * Static, stateless helpers: a date formatter that shortens recent dates, a conditional element
 * reader used by StatusResult, a UTF-8 URL encoder and a null-or-empty test.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Text;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// Miscelaneous useful routines.
	/// </summary>
	internal class Utils
	{
		private Utils()
		{
		}

		/// <summary>
		/// Unparsable input comes back unchanged. With today Wednesday the 10th, a Monday-the-8th
		/// date of the same month gives "Mon, 14:30"; a same-day date gives the current culture's
		/// short time; other dates this year give "March 08, 14:30" style text; other years use
		/// full current-culture text.
		/// </summary>
		public static string CalcEasyDate(string dateString)
		{
			DateTime date;

			try
			{
				date = DateTime.Parse(dateString);
			}
			catch (FormatException)
			{
				return dateString;
			}

			DateTime now = DateTime.Now;

			string str = dateString;

			if (now.Year == date.Year)
			{
				// Same year, so lets see the last time the show was shown.
				if ( now.Month == date.Month && now.Day - date.Day < 7 && now.DayOfWeek >= date.DayOfWeek )
				{
					// Same week, so how much detail do we need?
					if ( now.DayOfWeek == date.DayOfWeek )
						// Same day, just need time.
						str = date.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern);
					else
						// Different day, need day and time.
						str = String.Format(CultureInfo.InvariantCulture, "{0}, {1}", date.ToString("ddd", CultureInfo.InvariantCulture), date.ToString("t", CultureInfo.InvariantCulture));
				}
				else
				{
					str = String.Format(CultureInfo.InvariantCulture, "{0}, {1}", date.ToString("m", CultureInfo.InvariantCulture), date.ToString("t", CultureInfo.InvariantCulture));
				}
			}
			else
			{
				str = date.ToString(CultureInfo.CurrentCulture);
			}

			return str;
		}

		/// <summary>
		/// Reads the text only when targetValue is still null or empty and the reader is on an
		/// element of that name; a field passed here therefore keeps its first value.
		/// </summary>
		public static bool ReadStringElement(XmlTextReader reader, string name, ref string targetValue)
		{
			if (targetValue != null && targetValue != String.Empty)
				return false;

			if (name != reader.Name)
				return false;

			targetValue = reader.ReadString();

			return true;
		}

		#region UrlEncoding and decoding
		/// <summary>
		/// Counts spaces and unsafe bytes first and, with none, returns the input array itself.
		/// Otherwise the buffer is count plus two per unsafe byte: a space becomes '+', and 0x2F
		/// becomes "%2f" in lowercase hex.
		/// </summary>
		private static byte[] UrlEncodeBytesToBytesInternal(byte[] bytes, int offset, int count, bool alwaysCreateReturnValue) 
		{
			int spaceCount = 0;
			int unsafeCount = 0;
			for (int i = 0; i < count; i++)
			{
				char ch = (char) bytes[offset + i];
				if (ch == ' ')
					spaceCount++;
				else if (!IsSafe(ch))
					unsafeCount++;
			}
			if (!alwaysCreateReturnValue && (spaceCount == 0) && (unsafeCount == 0))
				return bytes;
			byte[] buffer = new byte[count + (unsafeCount * 2)];
			int position = 0;
			for (int j = 0; j < count; j++)
			{
				byte value = bytes[offset + j];
				char ch = (char) value;
				if (IsSafe(ch))
					buffer[position++] = value;
				else if (ch == ' ')
					buffer[position++] = (byte) '+';
				else
				{
					buffer[position++] = (byte) '%';
					buffer[position++] = (byte) IntToHex((value >> 4) & 15);
					buffer[position++] = (byte) IntToHex(value & 15);
				}
			}
			return buffer;
		}

		/// <summary>
		/// ASCII letters, digits and the eight listed marks pass through; any char above 0x7F is
		/// unsafe.
		/// </summary>
		private static bool IsSafe(char ch)
		{
			if ((((ch >= 'a') && (ch <= 'z')) || ((ch >= 'A') && (ch <= 'Z'))) || ((ch >= '0') && (ch <= '9')))
				return true;
			if (ch > (char) 0x7f)
				return false;
			switch (ch)
			{
				case '\'':
				case '(':
				case ')':
				case '*':
				case '-':
				case '.':
				case '_':
				case '!':
					return true;
			}
			return false;
		}

		private static char IntToHex(int n)
		{
			if (n <= 9)
				return (char) (n + '0');
			return (char) ((n - 10) + 'a');
		}

		/// <summary>
		/// The string is encoded as UTF-8 first, so a non-ASCII character becomes several %xx
		/// groups.
		/// </summary>
		public static string UrlEncode(string str)
		{
			if (str == null)
				return null;

			return UrlEncode(str, Encoding.UTF8);
		}

		private static string UrlEncode(string str, Encoding e)
		{
			if (str == null)
				return null;
			byte[] bytes = UrlEncodeToBytes(str, e);
			return Encoding.ASCII.GetString(bytes, 0, bytes.Length);
		}

		public static byte[] UrlEncodeToBytes(string str, Encoding e)
		{
			if (str == null)
				return null;
			byte[] bytes = e.GetBytes(str);
			return UrlEncodeBytesToBytesInternal(bytes, 0, bytes.Length, false);
		}
		#endregion

		public static bool IsNullOrEmpty(string st)
		{
			return (st == null || st.Length == 0);
		}
	}
}
