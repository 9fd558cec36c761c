namespace EtiVo.Lib
{
	/// <summary>
	/// Defines all the commands that are available for the EtiVo server command line interface
	/// </summary>
	public sealed class Commands
	{

		#region Common Commands

		/// <summary>
		/// Def:<B>NOOP</B> - no op command. Always succeeds - doesnt do anything.
		/// </summary>
		public const string NoOp="NOOP";
		
		#endregion // End Common Commands

	
		#region Listing Commands
		
		/// <summary>
		/// Def:<B>LIST</B> - Lists the queue that is on the Ready list on the server.
		///     The optional character 'R' can be appended to the LIST command to
		///     restrict the list to only the ready shows.  
		/// Ex: C:LIST
		///     S: 601
		///        ARG_KCSM-HD_80_86521050, 30 mins, Success
		///        ARG_PBS_80_79747590, 28 mins, Success
		///        ARG_WGBH_80_157981498, 0 mins, Preparing
		///        ARG_KCSM-HD_80_86521050, 30 mins, Success
		///        ARG_KCSM-HD_80_86521050, 30 mins, Success
		///        .
		/// </summary>
		public const string List="LIST";
		
		/// <summary>
		/// Def:<B>ULIST</B> - Lists the tivos that are available for this server to fetch
		///     video from.
		/// Ex: C:ULIST
		///     S: 601
		///        ULISTEND|
		/// </summary>
		public const string UList="ULIST";
        
		
		/// <summary>
		/// Def:<B>SOURCE</B> - Used immediately following the ULIST and AUTOTIVO commands.
		///     Specifies a source to queue items for. Once you have specified a source 
		///     you can use commands without having to specify the source address. 
		///     If you do specify the source, it overrides the source set by the original SOURCE command 
		///     only for the command you are sending (ie, it doesnt change the SOURCE that all future 
		///     commands are sent to). 
		///     The source is persistent throughout a connection, but not between connections, thus 
		///     you have to specify a source every time you create a new connection.
		/// Ex: C:SOURCE something
		///     S: 601
		/// </summary>
		public const string Source="SOURCE";


		/// <summary>
		/// Def: <B>STATUS</B> - name is bit ambiguous. Actually used to get the general status of 
		///     what video, if any
		///     is currently being downloaded or encoded.
		/// EXAMPLE: C: STATUS
		///     S:600 An available item
		///     S:reason This is the reason that the item is here
		/// </summary>
		public const string UListStatus="STATUS";
		
		/// <summary>
		/// Every value in this class is a keyword sent as-is on the wire. A client and server must
		/// agree on each one, so renaming a value breaks any peer still using the old text. These
		/// are const, so assemblies that reference them compile the value in and must be rebuilt
		/// after a change.
		/// </summary>
		public const string UListSignatureSearch="SIGSEARCH";

		/// <summary>
		/// Def: <B>Enqueue</B> - Enqueues the specified EtiVo item index for the 
		///     previously specified source(see SOURCE)
		/// EXAMPLE: C:ENQ EtiVoItemIndex foo.
		///     S: OK
		/// </summary>
		public const string Enqueue="ENQ";

		/// <summary>
		/// Def: <B>ListQueue</B> - Lists all available items in the queue, including
		/// those that are not in the Ready state.
		/// EXAMPLE: C:LQ
		///     S: 601
		///        ARG_KCSM-HD_80_86521050, 30 mins, Success
		///        ARG_PBS_80_79747590, 28 mins, Success
		///        ARG_WGBH_80_157981498, 0 mins, Preparing
		///        ARG_KCSM-HD_80_86521050, 30 mins, Success
		///        ARG_KCSM-HD_80_86521050, 30 mins, Success
		///        .
		/// </summary>
		public const string ListQueue="LQ";

		/// <summary>
		/// Def:<B>QUIT</B> - Disconnects from the etivo service. 
		/// Ex: C:QUIT
		/// </summary>
		public const string Quit="QUIT";
		#endregion // End Listing Commands

		#region List Complete Report Commands

		/// <summary>
		/// Def:<B>LC</B> - List Complete - 
		///     lists the count of successful downloaded EtiVo files.
		/// Ex:C:LC
		///     S:601 345
		/// </summary>
		public const string ListComplete="LC";

		/// <summary>
		/// Def:<B>RESAUTOTIVO</B> - Resets the elapsed time of the autotivo check
		///     timer.  
		/// </summary>
		public const string ResetAutoTivoTimer="RESAUTOTIVO";

		#endregion // End List Complete Report Commands
		
		#region Server State Commands

		/// <summary>
		/// Def: <B>STAT</B> - Gets the server status on whether or not it will 
		/// automatically retrieve more items from the etivo queue 
		/// </summary>
		public const string Status="STAT";
		
		/// <summary>
		/// Def:<B>AUTOTIVO</B> - On/Off whether or not the server gets more items from 
		/// the tivo queue.  
		/// Ex: C:AUTOTIVO ON
		///     S:600 OK
		/// 	C:AUTOTIVO OFF
		///     S:600 OK
		/// 	C:AUTOTIVO SOURCE 192.168.1.64
		///     S:600 OK
		/// </summary>
		public const string AutoTivo="AUTOTIVO";
		/// <summary>
		/// ON and OFF are arguments to AUTOTIVO, as in the examples above, not commands on their
		/// own.
		/// </summary>
		public const string On="ON";
		public const string Off="OFF";
		
		#endregion // End Server State Commands

		public const string ListReady="LR";

		/// <summary>
		/// From here on, the values mix top-level commands with argument keywords that only mean
		/// something after a command. Several values repeat: TITLE, EPISODE, STATUS, ID and ACTIVE
		/// each sit under two or three names. A parser must therefore choose by position and by the
		/// command in effect, not by looking up the value alone.
		/// </summary>
		public const string Prompt="PROMPT";
		public const string Prioritize="PRI";
		public const string CreateNotification="CN";
		public const string SetNotification="SN";
		public const string NotificationId="ID";
		public const string NotificationActive="ACTIVE";
		public const string NotificationOptions="OPTIONS";
		public const string NotificationList="LN";
		public const string NotificationEmail="EMAIL";
		public const string DeleteNotification="DN";
		public const string Password="PASSWORD";
		public const string Shutdown="SHUTDOWN";
		/// <summary>
		/// EncoderStatus has the same value as UListStatus, so the word STATUS alone does not say
		/// which one is meant; only what precedes it does.
		/// </summary>
		public const string EncoderCommand="ENCODER";
		public const string EncoderSource="SRC";
		public const string EncoderResultPrefix="RESULT";
		public const string EncoderTransformationFile="TRANS";
		public const string EncoderWorkDir="WORK";
		public const string EncoderStart="START";
		public const string EncoderStatus="STATUS";
		public const string EncoderEnd="END";
		public const string EncoderAvail="AVAIL";
		public const string EncoderAvailAlways="ALWAYS";
		public const string EncoderAvailNever="NEVER";
		public const string UListReady="ULR";
		/// <summary>
		/// TitleArg, SortByTitleVal and FilterTitle all equal TITLE. In SORTBY TITLE the word is a
		/// sort key, while TITLE followed by a string is a title filter.
		/// </summary>
		public const string TitleArg="TITLE";
		public const string ShowTypeArg="SHOWTYPE";
		public const string ShowTypeMovie="MOVIE";
		public const string ShowTypeSeries="SERIES";
		/// <summary>
		/// EpisodeArg and SortByEpisodeVal are both EPISODE. The AutoTiVo filter keyword is
		/// EPISODENAME instead, a distinct token.
		/// </summary>
		public const string EpisodeArg="EPISODE";
		/// <summary>
		/// RECENTDAYS takes a day count. For example, RECENTDAYS 7 keeps only items up to 7 days
		/// old, as the SEARCH description states.
		/// </summary>
		public const string RecentDaysArg="RECENTDAYS";
		/// <summary>
		/// FROM gives the starting index and COUNT the number of items to return, per the SEARCH
		/// description below.
		/// </summary>
		public const string FromIndexArg="FROM";
		public const string CountIndexArg="COUNT";
		public const string SortByArg="SORTBY";
		public const string SortDirArg="SORTDIR";
		/// <summary>
		/// These four are the values accepted after SORTBY; ASC and DESC are the values after
		/// SORTDIR.
		/// </summary>
		public const string SortByFinishDateVal="FINISHDATE";
		public const string SortByTitleVal="TITLE";
		public const string SortByAirDateVal="AIRDATE";
		public const string SortByEpisodeVal="EPISODE";
		public const string SortDirAscVal="ASC";
		public const string SortDirDescVal="DESC";
		public const string ListTitles="LT";
		public const string Delete="DEL";
		public const string DeletePermanent="PERM";
		public const string DeleteSpecific="SPEC";
		public const string DeleteRemove="REMOVE";
		/// <summary>
		/// SETAUTOTIVO and SAT are different keywords with different values even though both names
		/// read as setting AutoTiVo data, so they cannot be swapped for each other.
		/// </summary>
		public const string SetAutoTiVoInfo="SETAUTOTIVO";
		public const string QueueAllByDefault="QUEUEALLBYDEFAULT";
		public const string EncoderSettingList="LE";
		public const string ListVideoSources="LVS";

		public const string UEnqueue="UENQ";

		public const string ShowName="SHOWNAME";

		public const string WmeFile="WMEFILE";

		public const string MoveTo="MOVETO";
        

		/// <summary>
		/// Def: <B>Search</B> Issues search for specified title(s).
		///     If no search string is present, then views all items. 
		///     If the count specifier is available, will only return the
		///     first 'count' items found.
		///     
		/// Filtering options:
		///		FROM index - specifies starting index COUNT items we should retrieve
		///		COUNT count - specifies count items we should retriev
		///		SORTBY by - specifies the sorting order:
		///				FINISHDATE 
		///				TITLE
		///				AIRDATE
		///				EPISODE
		///		SORTDIR AES | DESC - sort direction
		///		TITLE search string - a way to filter all shows to ones that
		///			contain the specified title string. If we are searching for movies,
		///         then this is the only way to filter movies. If we are searching for series,
		///         then if we also specify SHOWTYPE of movie, we again will only get movies back (whose
		///			titles match the specified string).
		///		SHOWTYPE SERIES | MOVIE - filter down items by showtype (specified with SHOWTYPE)
		///		EPISODE - specifies an episode string - works only for SERIES
		///		RECENTDAYS count - returns only items that are up to 'count' days old.
		///	
		/// EXAMPLE: C:SEARCH COUNT 30 SORTBY FINISHDATE SORTDIR DESC TITLE 'You've Got Mail'.
		///     S: OK
		///     S: Name<TAB>FinishDate<TAB>AirDate<TAB>ChannelName<TAB>ShowType>\n
		///     S: idx708_Adevillefootball ch2-4_4648808790 [27.9 MB] <TAB> Dec 05/04 09:00 PM <TAB> 03/11/02 08:00 PM <TAB>2-4 UPN- NORTHERN NEW YORK (Adevill) <TAB> Movie
		///     S: Avengers_The Antidote_80_70863_311108868 [600 MB] <TAB> Dec 04/04 09:49 PM <TAB> 06/16/00 08:30 PM <TAB>234 -WTVH-DT (Syracuse, North Syracuse) <TAB> Series
		///     S: Avengers_The Master Plan_80_70864_311108775 [757.2 MB] <TAB> Dec 04/04 09:49 PM <TAB> 06/23/00 08:30 PM <TAB>234 -WTVH-DT (Syracuse, North Syracuse) <TAB> Series
		///     S: p312_The Master Plan_80_70864_311108775 [470 MB] <TAB><TAB><TAB> Series
		///     S: .
		///     S: Tab delimited stream of Name, FinishDate, AirDate, ChannelName
		///     .
		/// To get a parse-able list of items back, we issue the above exact command. That
		/// should return the items in the format above. A second request
		///  with the same output format specified is needed if you require episode
		/// details. 
		/// Simply add a DEBUG arg to the command and rerun the above search. The items below are what is expanded.
		/// 
		///     S: Name<TAB>FinishDate<TAB>AirDate<TAB>ChannelName<TAB>ShowType<TAB>Title<TAB>Episode<TAB>Description>\n
		///     S: idx708_Adevillefootball ch2-4_4648808790 [27.9 MB] <TAB> Dec 05/04 09:00 PM <TAB> 03/11/02 08:00 PM <TAB>2-4 UPN- NORTHERN NEW YORK (Adevill) <TAB> Movie <TAB> Mail...
		///     S: Avengers_The Antidote_80_70863_311108868 [600 MB] <TAB> Dec 04/04 09:49 PM <TAB> 06/16/00 08:30 PM <TAB>234 -WTVH-DT (Syracuse, North Syracuse) <TAB> Series <TAB> Avengers <TAB> The Antidote <TAB> Steed is sent for...
		///     S: Avengers_The Master Plan_80_70864_311108775 [757.2 MB] <TAB> Dec 04/04 09:49 PM <TAB> 06/23/00 08:30 PM <TAB>234 -WTVH-DT (Syracuse, North Syracuse) <TAB> Series <TAB> Avengers <TAB> The Master Plan <TAB> Patrons of a famous art gallery...
		///     S: p312_The Master Plan_80_70864_311108775 [470 MB] <TAB><TAB><TAB> Series
		///     S: .
		/// 
		/// Example search: C:SEARCH SOURCE 192.168.0.64:123 DEBUG TITLE "Roman"
		///     S: 707 Output Record
		/// </summary>
		public const string Search="SEARCH";

		/// <summary>
		/// Def: <B>CAT</B> - Short for Create AutoTiVo entry. Tells the server to create a
		/// new auto tivo entry and return to us the new ID of it.
		/// EX: 	C: CAT
		///     S: 710 1
		///      
		/// </summary>
		public const string CreateAutoTiVo="CAT";

		/// <summary>
		/// Def: <B>SAT</B> - Short for Set AutoTiVo entry. Tells the server to update the
		/// AutoTiVo entry with the specified settings.
		/// EXAMPLE: C: SAT ID 1 ACTIVE TRUE TITLE 'Avengers' CHANNEL 24 <enter>
		///     S: 711 AutoTiVo entry set successfully.
		/// </summary>
		public const string SetAutoTiVo="SAT";

		/// <summary>
		/// Def: <B>DAT</B> - Short for Delete AutoTiVo entry. Tells the server to remove
		///      the specified AutoTiVo entry
		/// EXAMPLE: C: DAT ID 1 <enter>
		/// 	S:712 AutoTiVo entry removed successfully.
		/// </summary>
		public const string DeleteAutoTiVo="DAT";

		/// <summary>
		/// Def: <B>LAT</B> - Short for List AutoTiVo entry. Lists all AutoTiVo entries
		///     currently active in the server's AutoTiVo Database
		/// EXAMPLE: C: LAT <enter>
		///     S: 713 
		///     S: 1,ACTIVE,TITLE=Avengers,CHANNEL=24
		///     S: 2,ACTIVE,TITLE=Midsomer Murders
		///     S: .
		/// </summary>
		public const string ListAutoTiVo="LAT";

		#region AutoTiVo Filter Commands

		/// <summary>
		/// These are filter keywords for AutoTiVo entries; the LAT example shows TITLE and CHANNEL
		/// as entry fields. FilterTitle reuses TITLE, so the same word names a filter field here
		/// and a title search in SEARCH.
		/// </summary>
		public const string FilterTitle="TITLE";
		public const string FilterEpisode="EPISODENAME";
		public const string FilterChannel="CHANNEL";
		/// <summary>
		/// Each date filter comes as a START/END pair of keywords, one pair for air date and one
		/// for completion date.
		/// </summary>
		public const string FilterAirDateStart="AIRSTART";
		public const string FilterAirDateEnd="AIREND";
		public const string FilterCompleteDateStart="COMPLETESTART";
		public const string FilterCompleteDateEnd="COMPLETEEND";
		public const string FilterInclusion="INCLUDE";

		#endregion // End AutoTiVo Filter Commands

		#region AutoTiVo Entry Property Commands

		/// <summary>
		/// ACTIVE and ID repeat the values of NotificationActive and NotificationId, so the same
		/// property words appear in both the notification and the AutoTiVo command families.
		/// </summary>
		public const string AutoTiVoEntryActive="ACTIVE";

		public const string AutoTiVoEntryId="ID";

		#endregion // End AutoTiVo Entry Property Commands

		public const string Restart="RESTART";

		/// <summary>
		/// Hidden from the public.
		/// </summary>
		private Commands()
		{
		}
	}
}
