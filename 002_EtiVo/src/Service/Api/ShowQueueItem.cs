/*
 * Parses one show-queue entry from XML into mostly read-only state, with a few settable show-info
 * fields. Read walks the elements under the current reader node and passes each start element to
 * ProcessBaseInfo. ProcessBaseInfo matches the tag name and stores its text, date or number, and
 * hands VideoFiles and the actor, guest-star and producer lists to helpers that consume their own
 * subtrees. After the walk, Read fills defaults and turns the status and show-type text into
 * enums. The properties then expose the parsed values and a few derived ones: the show directory,
 * the info file path and a remaining-time estimate.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Xml;

namespace EtiVo.Service.Api
{
	/// <summary>
	/// ShowQueueItem encapsulates one item in the show queue.
	/// </summary>
	public class ShowQueueItem : Result
	{

		#region Private Member Variables

		private string			m_showName			= String.Empty;
		/// <summary>
		/// -1 means no PercentComplete was read; EstimatedTime treats any value outside 0 to 100 as
		/// unknown.
		/// </summary>
		private int				m_percentComplete	= -1;
		/// <summary>
		/// Holds the display text from Utils.CalcEasyDate, not a DateTime.
		/// </summary>
		private string			m_startDate			= String.Empty;
		private string			m_source			= String.Empty;
		private string			m_lastStatusChange	= String.Empty;
		private string			m_failReason		= String.Empty;
		/// <summary>
		/// Stays MinValue until a LastStatusChange element is parsed, and while it does,
		/// EstimatedTime returns null.
		/// </summary>
		private DateTime		m_lastStatusChangeDate	= DateTime.MinValue;
		private string			m_extraInfo			= String.Empty;
		/// <summary>
		/// This names the nested Status enum. It is assigned only at the end of Read, and only when
		/// the status text matches a member name.
		/// </summary>
		private Status			m_status            = Status.NotInQueue;
		private string			m_statusString      = String.Empty;
		/// <summary>
		/// Episodic is kept whenever the ShowType text does not name a defined ShowType member.
		/// </summary>
		private EtiVo.Lib.ShowType			m_showType				=EtiVo.Lib.ShowType.Episodic;
		private string			m_showTypeString		=String.Empty;
		private string			m_title=String.Empty;
		private string			m_episode=String.Empty;
		private string			m_description=String.Empty;
		private string			m_channel=String.Empty;
		private DateTime		m_finishDate=DateTime.MinValue;
		private DateTime		m_airDate=DateTime.MinValue;
		private VideoFileCollection m_videoFiles=new VideoFileCollection();
		/// <summary>
		/// Null means the Actors list has not been read yet. The null test in ProcessBaseInfo means
		/// only the first Actors element is used, and Read swaps a remaining null for an empty
		/// collection.
		/// </summary>
		private StringCollection m_actors=null;
		private StringCollection m_guestStars=null;
		private StringCollection m_execProducers=null;
		private string			m_remoteShowDirectory=String.Empty;
		/// <summary>
		/// This starts at the not-ready sentinel that IsPreviewImagesReady compares against; only a
		/// parsed PreviewPictureImageCount changes it.
		/// </summary>
		private int				m_previewImageCount=EtiVo.Lib.XmlStrings.Session.PreviewImageCountNotReady;
		private string			m_previewImagePrefix=String.Empty;
		/// <summary>
		/// Set when a ShowInfo element is met, whether or not any of its children are present.
		/// </summary>
		private bool			m_hasExtendedInfo=false;

		#endregion // End Private Member Variables

		#region Public Structures and Enumerations

		/// <summary>
		/// Member names must match the server's status text exactly, because Read converts it by
		/// name with a case-sensitive lookup. Declaration order gives values 0 to 9.
		/// </summary>
		public enum Status
		{
			NotInQueue,
			Pending,
			Preparing,
			Fetching,
			Fetched,
			Encoding,
			Encoded,
			GeneratingPreviews,
			Success,
			Failed
		}

		#endregion // End Public Structures and Enumerations

		#region Private Methods

		/// <summary>
		/// Processes general tag types.
		/// </summary>
		/// <param name="reader"></param>
		private void ProcessBaseInfo( XmlTextReader reader )
		{
			// Handles one start element, and the first test that matches wins. ShowInfo only sets
			// m_hasExtendedInfo, and Read's loop then visits its Title, Episode and other children
			// on later calls. VideoFiles and the name lists go to helpers that read up to their
			// own end tag, so Read resumes after that subtree. Malformed numbers or dates make the
			// Parse calls throw, and the exception escapes Read before the defaults are filled.
			string nextString=null;
			if( Utils.ReadStringElement( reader, "ShowName", ref m_showName ) )
				return;

			if( Utils.ReadStringElement( reader, "Status", ref m_statusString ) )
				return;

			// Parsed with the invariant culture, so "45" gives 45. A value outside 0 to 100 is
			// stored as is and later ignored by EstimatedTime.
			if( Utils.ReadStringElement( reader, "PercentComplete", ref nextString ) )
				m_percentComplete=int.Parse( nextString, CultureInfo.InvariantCulture );

			else if( Utils.ReadStringElement( reader, "StartTime", ref nextString ) )
				m_startDate=Utils.CalcEasyDate( nextString );

			else if( Utils.ReadStringElement( reader, "Source", ref m_source ) )
				return;

			else if( Utils.ReadStringElement( reader, "LastStatusChange", ref nextString ) )
			{
				// Both forms are kept: EstimatedTime needs the exact DateTime, while
				// LastStatusChange exposes the display text.
				m_lastStatusChangeDate=DateTime.Parse( nextString, CultureInfo.InvariantCulture );
				m_lastStatusChange=Utils.CalcEasyDate( nextString );
			}

			else if( Utils.ReadStringElement( reader, "FailReason", ref m_failReason ) )
				return;

			else if( Utils.ReadStringElement( reader, "ExtraInfo", ref m_extraInfo ) )
				return;

			else if( Utils.ReadStringElement( reader, "ShowType", ref m_showTypeString ) )
				return;

			else if( reader.Name=="ShowInfo" )
				m_hasExtendedInfo=true;

				// ShowInfo.xml tags
			else if( Utils.ReadStringElement( reader, "Title", ref m_title ) )
				return;

			else if( Utils.ReadStringElement( reader, "Episode", ref m_episode ) )
				return;

			else if( Utils.ReadStringElement( reader, "Description", ref m_description ) )
				return;

			else if( Utils.ReadStringElement( reader, "Channel", ref m_channel ) )
				return;

			else if( Utils.ReadStringElement( reader, "FinishDate", ref nextString ) )
				m_finishDate=DateTime.Parse( nextString, CultureInfo.InvariantCulture );

			else if( Utils.ReadStringElement( reader, "AirDate", ref nextString ) )
				m_airDate=DateTime.Parse( nextString, CultureInfo.InvariantCulture );

			else if( Utils.ReadStringElement( reader, "ExtraInfo", ref m_extraInfo ) )
				return;

			else if( reader.Name=="VideoFiles" )
				ProcessVideoFiles( reader );

			else if( m_actors==null && reader.Name=="Actors" )
				ReadCollection( reader, ref m_actors );

			else if( m_guestStars==null&&reader.Name=="GuestStars" )
				ReadCollection( reader, ref m_guestStars );

			else if( m_execProducers==null&&reader.Name=="ExecProducers" )
				ReadCollection( reader, ref m_execProducers );

			else if( Utils.ReadStringElement( reader, "ShowBaseUri", ref m_remoteShowDirectory ) )
				return;

			else if( Utils.ReadStringElement( reader, "PreviewImagePrefix", ref m_previewImagePrefix ) )
				return;

			else if( Utils.ReadStringElement( reader, "PreviewPictureImageCount", ref nextString ) )
				m_previewImageCount=int.Parse( nextString, CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// Adds one VideoFile to m_videoFiles for each VideoFile element, until the VideoFiles end
		/// tag. A Uris element is given to the most recently added file, and one that appears
		/// before any VideoFile is ignored.
		/// </summary>
		private void ProcessVideoFiles( XmlTextReader reader )
		{
			// A self-closing <VideoFiles/> produces no end tag, so reading on would consume the
			// parent's remaining content.
			if( reader.IsEmptyElement )
				return;

			string endElementName=reader.Name;
			VideoFile nextVideoFile=null;
			while( reader.Read() )
				switch( reader.NodeType )
			{
				case XmlNodeType.EndElement:
					if( reader.Name==endElementName )
						return;
					break;
				case XmlNodeType.Element:
					if( reader.Name=="VideoFile" )
					{
						nextVideoFile=new VideoFile();

						// A missing attribute gives null, which throws ArgumentNullException, and
						// bad text throws FormatException; both are caught and leave Size at its
						// default. NumberStyles.Number allows group separators, so "1,048,576"
						// parses to 1048576. A value beyond the Int64 range throws
						// OverflowException, which is not caught.
						string fileSize= reader.GetAttribute( "FileSize" );
						try
						{
							nextVideoFile.Size=Int64.Parse( fileSize, NumberStyles.Number, CultureInfo.InvariantCulture );
						}
						catch( FormatException )
						{
							// after all if it fails to parse, then it aint a big deal.
						}
						catch( ArgumentNullException )
						{
							// nor if it is not there at all.
						}
						// GetAttribute returns null when Type is absent, so FormatName can be
						// null.
						nextVideoFile.FormatName= reader.GetAttribute( "Type" );

						// adding it to the collection
						m_videoFiles.Add( nextVideoFile );
					}
					else if( reader.Name=="Uris" &&
						nextVideoFile != null )
					{
						nextVideoFile.ReadUris( reader );
					}

					break;
			}
		}

		/// <summary>
		/// Reads a string collection from the xml reader.
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="coll"></param>
		private void ReadCollection( XmlTextReader reader, ref StringCollection coll )
		{
			// A self-closing list element leaves coll null; Read later replaces that null with an
			// empty collection.
			if( reader.IsEmptyElement )
				return;

			string endElementName=reader.Name;
			// The collection is created only after the empty check. For a non-empty element, an
			// empty result therefore means the list had no children.
			coll=new StringCollection();
			while( reader.Read() )
				switch( reader.NodeType )
			{
				case XmlNodeType.EndElement:
					if( reader.Name==endElementName )
						return;
					break;
				case XmlNodeType.Element:
					// Each child element becomes one entry whatever its name, so
					// <Actor>A</Actor><Actor>B</Actor> gives A and B. ReadString leaves the reader
					// on the child's end tag, which the next Read steps past.
					string name= reader.ReadString();
					coll.Add( name );
					break;
			}
		}

		#endregion // End Private Methods

		#region XmlFileReader Implementation

		/// <summary>
		/// Reader must be positioned on the item's start element, and that element's name marks
		/// where the walk ends.
		/// </summary>
		public override void Read()
		{
			// keeps reading until it hits the end of the element it started on.
			string endElementName=Reader.Name;
			// A flag is used instead of an early return so that the defaulting and enum conversion
			// below always run after the walk.
			bool doneReading=false;
			while( !doneReading && Reader.Read() )
				switch( Reader.NodeType )
			{
				case XmlNodeType.Element:
					ProcessBaseInfo( Reader );
					break;
				case XmlNodeType.EndElement:
					if( Reader.Name==endElementName )
						doneReading=true;
					break;
			}

			// An item with no Status element is reported as NotInQueue in both ItemStatusString
			// and ItemStatus.
			if( m_statusString==string.Empty )
				m_statusString="NotInQueue";

			// After Read, all three name lists are non-null, whether their elements were missing,
			// empty or present.
			if( m_actors==null )
				m_actors=new StringCollection();

			if( m_execProducers==null )
				m_execProducers=new StringCollection();

			if( m_guestStars==null )
				m_guestStars=new StringCollection();

			// IsDefined is case-sensitive, so "success" leaves m_status at NotInQueue while
			// ItemStatusString still returns "success".
			if( Enum.IsDefined( typeof( Status ), m_statusString ) )
				m_status=(Status) Enum.Parse( typeof( Status ), m_statusString );

			if( Enum.IsDefined( typeof( EtiVo.Lib.ShowType ), m_showTypeString ) )
				m_showType=(EtiVo.Lib.ShowType) Enum.Parse( typeof( EtiVo.Lib.ShowType ), m_showTypeString );
		}

		#endregion // End XmlFileReader Implementation

		#region Public Properties

		public string ShowName
		{
			get
			{
				return m_showName;
			}
		}

		public Status ItemStatus
		{
			get
			{
				return m_status;
			}
		}

		public EtiVo.Lib.ShowType ShowType
		{
			get
			{
				return m_showType;
			}
		}

		public string ShowTypeString
		{
			get
			{
				return m_showTypeString;
			}
		}

		public string ItemStatusString
		{
			get
			{
				return m_statusString;
			}
		}

		public int PercentComplete
		{
			get
			{
				return m_percentComplete;
			}
		}

		public string StartDate
		{
			get
			{
				return m_startDate;
			}
		}

		public string Source
		{
			get
			{
				return m_source;
			}
		}

		/// <summary>
		/// Returns directory name where show files are contained.
		/// </summary>
		public string ShowDir
		{
			get
			{
				// For example, the ShowName "Avengers_1" gives "Avengers_1.show".
				return ShowName + ".show";
			}
		}

		/// <summary>
		/// Returns the .xml file name for the show info.
		/// </summary>
		public string XmlFileName
		{
			get
			{
				// Joins the show directory and ShowInfo.xml with the platform separator, e.g.
				// Avengers_1.show\ShowInfo.xml on Windows.
				return Path.Combine( ShowDir, "ShowInfo.xml" );
			}
		}

		/// <summary>
		/// Returns the Human Readable Last Status Change date.
		/// </summary>
		public string LastStatusChange
		{
			get
			{
				return m_lastStatusChange;
			}
		}

		public string FailReason
		{
			get
			{
				return m_failReason;
			}
		}

		public string ExtraInfo
		{
			get
			{
				return m_extraInfo;
			}
		}

		/// <summary>
		/// This is deprecated. The moment that we got the system to be able to provide
		///   multiple downloadable files for each show, it rended this obsolete. Users of this
		///   class should begin to use the VideoFileCollection.
		/// <p>This will return the size of the first file.</p>
		/// </summary>
		[Obsolete("ShowQueueItem now has a collection of available files. Please use the VideoFileCollection to get to the available files.")]
		public long FileSize
		{
			get
			{
				// Returns 0 when there are no files, instead of throwing on the index.
				if( VideoFileCollection.Count==0 )
					return 0;
				return VideoFileCollection[0].Size;
			}
		}

		public VideoFileCollection VideoFileCollection
		{
			get
			{
				return m_videoFiles;
			}
		}

		/// <summary>
		/// Figures out how long this download/encode will take
		/// </summary>
		public string EstimatedTime
		{
			get
			{
				// Elapsed time is measured from the last status change, so without that date there
				// is nothing to extrapolate from.
				if( m_lastStatusChangeDate == DateTime.MinValue )
					return null;

				if( PercentComplete < 0 ||
					PercentComplete > 100 )
					return null;

				TimeSpan spent=DateTime.Now-m_lastStatusChangeDate;
				double pct=PercentComplete/100.0;
				// At 0 percent the division would give infinity, which TimeSpan.FromSeconds
				// rejects.
				if( pct==0.0 )
					return null;
				// Scales elapsed time up to a full run and subtracts what has passed. For example,
				// 600 s spent at 25% gives 2400 s in total, so 1800 s remain, shown as "00:30:00".
				TimeSpan totalTaskTime=TimeSpan.FromSeconds( spent.TotalSeconds/pct );
				totalTaskTime-=spent;
				// Hours come from the cast TotalHours, so an estimate over a day shows "27:..."
				// rather than wrapping; the value uses DateTime.Now and changes on every read.
				return string.Format( CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", (int) totalTaskTime.TotalHours, totalTaskTime.Minutes, totalTaskTime.Seconds );
			}
		}

		public string Title
		{
			get
			{
				return m_title;
			}
			set
			{
				m_title=value;
			}
		}

		public string Episode
		{
			get
			{
				return m_episode;
			}
			set
			{
				m_episode=value;
			}
		}

		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description=value;
			}
		}

		public string Channel
		{
			get
			{
				return m_channel;
			}
			set
			{
				m_channel=value;
			}
		}

		public DateTime FinishDate
		{
			get
			{
				return m_finishDate;
			}
			set
			{
				m_finishDate=value;
			}
		}

		public DateTime AirDate
		{
			get
			{
				return m_airDate;
			}
			set
			{
				m_airDate=value;
			}
		}

		/// <summary>
		/// This is deprecated in lieu of the cooler VideoFileCollection.
		/// <p>This will return a ShowUriCollection for the first file.</p>
		/// </summary>
		[Obsolete("ShowQueueItem now has a collection of available files. Please use the VideoFileCollection to get to the available files.")]
		public ShowUriCollection ShowUriCollection
		{
			get
			{
				// Returns a new empty collection rather than null when there are no files.
				if( VideoFileCollection.Count==0 )
					return new ShowUriCollection();
				return VideoFileCollection[0].ShowUriCollection;
			}
		}
        
		public StringCollection GuestStars
		{
			get
			{
				return m_guestStars;
			}
			set
			{
				m_guestStars=value;
			}
		}

		public StringCollection ExecProducers
		{
			get
			{
				return m_execProducers;
			}
			set
			{
				m_execProducers=value;
			}
		}

		public StringCollection Actors
		{
			get
			{
				return m_actors;
			}
			set
			{
				m_actors=value;
			}
		}

		public bool HasExtendedInfo
		{
			get
			{
				return m_hasExtendedInfo;
			}
		}

		public string RemoteShowDirectory
		{
			get
			{
				return m_remoteShowDirectory;
			}
		}

		public int PreviewImageCount
		{
			get
			{
				return m_previewImageCount;
			}
		}

		public string PreviewImagePrefix
		{
			get
			{
				return m_previewImagePrefix;
			}
		}

		public bool IsPreviewImagesReady
		{
			get
			{
				// True once any preview image count other than the not-ready sentinel has been
				// parsed, including 0.
				return m_previewImageCount != EtiVo.Lib.XmlStrings.Session.PreviewImageCountNotReady;
			}
		}

		#endregion // End Public Properties

	}
}
