/*
 * Runs the Windows Forms window that talks to the EtiVo service through an EtiVoServer connection
 * and shows the service's state in six SourceGrid tables and a status panel. On load the form
 * opens one shared connection, builds each grid's header row once, fills every grid from the
 * server, and starts a timer that repeats the same refresh. Most refreshes run on the UI thread.
 * The list of shows that can be queued is fetched on a worker thread over its own connection and
 * handed back through the UpdateShowsDone event. Button handlers send delete, enqueue and AutoTivo
 * edit commands, then refill the affected grids. Each grid keeps flags for whether the user
 * resized or sorted it, so a refill keeps column widths and reapplies the last sort.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using System.IO;

using EtiVo;
using EtiVo.Service;
using EtiVo.Lib;
using EtiVo.Service.Api;

using SourceGrid2;
using SourceGrid2.Cells.Real;
using SourceGrid2.BehaviorModels;

using Button = SourceGrid2.Cells.Real.Button;
using CheckBox = SourceGrid2.Cells.Real.CheckBox;
using ColumnHeader = SourceGrid2.Cells.Real.ColumnHeader;

namespace EtiVoFace
{
	/// <summary>
	/// Main window of the front end for the EtiVo service.
	/// </summary>
	public class EtiVoFace : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl MainTab;
		private System.Windows.Forms.Label StatsTotalEncoded;
		private System.Windows.Forms.Label StatsUptime;
		private System.Windows.Forms.Label StatsSuccess;
		private System.Windows.Forms.Label StatsFailed;
		private System.Windows.Forms.Label StatsTotalFetched;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button RefreshQueuedShows;
		private SourceGrid2.Grid QueuedShows;
		private System.Windows.Forms.RadioButton AutoTivoStatusOff;
		private System.Windows.Forms.RadioButton AutoTivoStatusOn;
		private System.Windows.Forms.GroupBox AutoTivoStatusGroup;
		private System.Windows.Forms.GroupBox CompletedShowsGroup;
		private System.Windows.Forms.Button RefreshCompleted;
		private SourceGrid2.Grid CompleteShows;
		private System.Windows.Forms.Button ButtonCompleteDeletePerm;
		private System.Windows.Forms.Button ButtonCompleteDeleteSpec;
		private System.Windows.Forms.Button ButtonCompleteDelete;
		private System.Windows.Forms.GroupBox FailedGroup;
		private System.Windows.Forms.Button RefreshFailedShows;
		private SourceGrid2.Grid FailShows;
        private System.Windows.Forms.GroupBox StatsBox;
		private System.Windows.Forms.GroupBox QueuedGroup;
		private System.Windows.Forms.TextBox AboutText;
        private System.Windows.Forms.GroupBox CatalogGroup;
        private SourceGrid2.Grid Catalog;
        private System.Windows.Forms.TextBox EpisodeFilter;
        private System.Windows.Forms.TextBox TitleFilter;
        private System.Windows.Forms.Button RefreshEncodedShows;
        private System.Windows.Forms.TabPage StatusTabPage;
        private System.Windows.Forms.TabPage QueuedShowsTabPage;
        private System.Windows.Forms.TabPage CompleteShowsTabPage;
        private System.Windows.Forms.TabPage FailedShowsTabPage;
        private System.Windows.Forms.TabPage AddToQueueTabPage;
        private System.Windows.Forms.TabPage CatalogTabPage;
        private System.Windows.Forms.Button CatalogButtonDelete;
        private System.Windows.Forms.Button CatalogButtonDeleteSpec;
        private System.Windows.Forms.Button CatalogButtonDeletePerm;
        private System.Windows.Forms.Label EpisodeFilterLabel;
        private System.Windows.Forms.Label TitleFilterLabel;
        private System.Windows.Forms.TabPage AutoTivoTabPage;
        private System.Windows.Forms.TabPage AboutTabPage;
        private System.Windows.Forms.Label QueueShowFilterLabel;
        private System.Windows.Forms.TextBox QueueShowFilter;
        private System.Windows.Forms.Button RefreshQueueShow;
        private System.Windows.Forms.Button ScheduleShow;
        private SourceGrid2.Grid ShowsOnTivo;
        private System.Windows.Forms.GroupBox AutoTivoListGroup;
        private SourceGrid2.Grid AutoTivoList;
        private System.Windows.Forms.Timer RefreshTimer;
        private System.Windows.Forms.Button RefreshAutoTivoList;
        private System.Windows.Forms.Button AddAutoTivoItem;
        /// <summary>
        /// Shared connection opened in EtiVoFace_Load and used by every UI-thread call. The worker
        /// that builds the queueable list and the AutoTivo add/edit dialogs open short-lived
        /// connections of their own instead.
        /// </summary>
        private EtiVoServer server;
        /// <summary>
        /// Holds the last AutoTiVoEntry list read by UpdateAutoTivoList. The grid rows reach their
        /// entries through the Edit button's Tag, not through this list.
        /// </summary>
        private System.Collections.ArrayList autoTivoItems;

        /// <summary>
        /// Written by the worker thread on each pass of UpdateShowsOnTivoGetList and read by
        /// UpdateShowsOnTivoCallback on the UI thread. Each pass assigns a new QueueListResult
        /// rather than clearing the old one, and the UI thread only reads it inside a synchronous
        /// Invoke.
        /// </summary>
        public QueueListResult updateShowsOnTivoList;

        /// <summary>
        /// Each grid has four fields that record the arguments of its last user sort, copied from
        /// SortRangeRowsEventArgs. The matching Update method passes them back to SortRangeRows
        /// after refilling the rows, so refreshes keep the user's order.
        /// </summary>
        private int QueuedShowsAbsoluteColKeys;
        private bool QueuedShowsAcending;
        private IComparer QueuedShowsComparer;
        private Range QueuedShowsSortRange;
        private int CompleteShowsAbsoluteColKeys;
        private bool CompleteShowsAcending;
        private IComparer CompleteShowsComparer;
        private Range CompleteShowsSortRange;
        private int FailShowsAbsoluteColKeys;
        private bool FailShowsAcending;
        private IComparer FailShowsComparer;
        private Range FailShowsSortRange;
        private int CatalogAbsoluteColKeys;
        private bool CatalogAcending;
        private IComparer CatalogComparer;
        private Range CatalogSortRange;
        private int ShowsOnTivoAbsoluteColKeys;
        private bool ShowsOnTivoAcending;
        private IComparer ShowsOnTivoComparer;
        private Range ShowsOnTivoSortRange;
        private int AutoTivoListAbsoluteColKeys;
        private bool AutoTivoListAcending;
        private IComparer AutoTivoListComparer;
        private Range AutoTivoListSortRange;
        
        /// <summary>
        /// Guards that make each Init method build its header row and attach its handlers once. A
        /// second call would otherwise insert another header row and subscribe the handlers twice.
        /// </summary>
        private bool QueuedShowsInit = false;
		private bool CompleteShowsInit = false;
		private bool FailedShowsInit = false;
		private bool CatalogInit = false;
		private bool ShowsOnTivoInit = false;
		private bool AutoTivoListInit = false;

		/// <summary>
		/// True while a background fetch of the queueable shows is running. It is read and written
		/// only under UpdateSync, so a second refresh request is dropped instead of starting a
		/// parallel fetch.
		/// </summary>
		public bool UpdatingShowsList = false;
		private object UpdateSync = new object();

		/// <summary>
		/// A quick test to make sure we're ready to populate the default shows to queue to the TiVo
		/// </summary>
		private bool allReady = false;

		/// <summary>
		/// A status flag for weather or not any columns in QueuedShows have been manually resized.
		/// </summary>
		private bool QueuedShowsResized = false;
		/// <summary>
		/// Set by the grid's SortedRangeRows handler and never cleared, so after the first user
		/// sort every refresh reapplies that sort.
		/// </summary>
		private bool QueuedShowsSorted = false;
		/// <summary>
		/// A status flag for weather or not any columns in CompleteShows have been manually resized.
		/// </summary>
		private bool CompleteResized = false;
		private bool CompleteShowsSorted = false;
		/// <summary>
		/// A status flag for weather or not any columns in FailShows have been manually resized.
		/// </summary>
		private bool FailedResized = false;
		private bool FailShowsSorted = false;
		/// <summary>
		/// A status flag for weather or not any columns in Catalog have been manually resized.
		/// </summary>
		private bool CatalogResized = false;
		private bool CatalogSorted = false;
		/// <summary>
		/// A status flag for weather or not any columns in ShowsOnTivo have been manually resized.
		/// </summary>
		private bool ShowsOnTivoResized = false;
		/// <summary>
		/// Shared by all six grids. It is set just before a programmatic Columns.AutoSize so the
		/// ColumnWidthChanged handlers can tell a code-driven width change from a user drag. Each
		/// handler clears it on the first width change it sees.
		/// </summary>
		private bool AutoSizing = false;
		private bool ShowsOnTivoSorted = false;
		/// <summary>
		/// A status flag for weather or not any columns in AutoTivoList have been manually resized.
		/// </summary>
		private bool AutoTivoListResized = false;
		private bool AutoTivoListSorted = false;


		/// <summary>
		/// Only builds the controls. The server connection and the grid contents are set up later
		/// in EtiVoFace_Load, so no server call happens during construction.
		/// </summary>
		public EtiVoFace()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer-owned components, including RefreshTimer, are disposed only on an explicit
			// Dispose, not when called from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Both handlers are attached before Application.Run, so exceptions escaping UI event
			// handlers and exceptions on other threads end in a message box that shows the message
			// and stack trace.
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
			Application.Run(new EtiVoFace());
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.MainTab = new System.Windows.Forms.TabControl();
			this.StatusTabPage = new System.Windows.Forms.TabPage();
			this.StatsBox = new System.Windows.Forms.GroupBox();
			this.StatsTotalEncoded = new System.Windows.Forms.Label();
			this.StatsUptime = new System.Windows.Forms.Label();
			this.StatsSuccess = new System.Windows.Forms.Label();
			this.StatsFailed = new System.Windows.Forms.Label();
			this.StatsTotalFetched = new System.Windows.Forms.Label();
			this.AddToQueueTabPage = new System.Windows.Forms.TabPage();
			this.QueueShowFilterLabel = new System.Windows.Forms.Label();
			this.QueueShowFilter = new System.Windows.Forms.TextBox();
			this.RefreshQueueShow = new System.Windows.Forms.Button();
			this.ScheduleShow = new System.Windows.Forms.Button();
			this.ShowsOnTivo = new SourceGrid2.Grid();
			this.QueuedShowsTabPage = new System.Windows.Forms.TabPage();
			this.QueuedGroup = new System.Windows.Forms.GroupBox();
			this.RefreshQueuedShows = new System.Windows.Forms.Button();
			this.QueuedShows = new SourceGrid2.Grid();
			this.CompleteShowsTabPage = new System.Windows.Forms.TabPage();
			this.CompletedShowsGroup = new System.Windows.Forms.GroupBox();
			this.RefreshCompleted = new System.Windows.Forms.Button();
			this.ButtonCompleteDeletePerm = new System.Windows.Forms.Button();
			this.ButtonCompleteDeleteSpec = new System.Windows.Forms.Button();
			this.ButtonCompleteDelete = new System.Windows.Forms.Button();
			this.CompleteShows = new SourceGrid2.Grid();
			this.FailedShowsTabPage = new System.Windows.Forms.TabPage();
			this.FailedGroup = new System.Windows.Forms.GroupBox();
			this.RefreshFailedShows = new System.Windows.Forms.Button();
			this.FailShows = new SourceGrid2.Grid();
			this.CatalogTabPage = new System.Windows.Forms.TabPage();
			this.CatalogGroup = new System.Windows.Forms.GroupBox();
			this.CatalogButtonDelete = new System.Windows.Forms.Button();
			this.CatalogButtonDeleteSpec = new System.Windows.Forms.Button();
			this.CatalogButtonDeletePerm = new System.Windows.Forms.Button();
			this.EpisodeFilterLabel = new System.Windows.Forms.Label();
			this.EpisodeFilter = new System.Windows.Forms.TextBox();
			this.TitleFilterLabel = new System.Windows.Forms.Label();
			this.TitleFilter = new System.Windows.Forms.TextBox();
			this.RefreshEncodedShows = new System.Windows.Forms.Button();
			this.Catalog = new SourceGrid2.Grid();
			this.AutoTivoTabPage = new System.Windows.Forms.TabPage();
			this.AutoTivoListGroup = new System.Windows.Forms.GroupBox();
			this.AddAutoTivoItem = new System.Windows.Forms.Button();
			this.RefreshAutoTivoList = new System.Windows.Forms.Button();
			this.AutoTivoList = new SourceGrid2.Grid();
			this.AutoTivoStatusGroup = new System.Windows.Forms.GroupBox();
			this.AutoTivoStatusOff = new System.Windows.Forms.RadioButton();
			this.AutoTivoStatusOn = new System.Windows.Forms.RadioButton();
			this.AboutTabPage = new System.Windows.Forms.TabPage();
			this.AboutText = new System.Windows.Forms.TextBox();
			this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
			this.MainTab.SuspendLayout();
			this.StatusTabPage.SuspendLayout();
			this.StatsBox.SuspendLayout();
			this.AddToQueueTabPage.SuspendLayout();
			this.QueuedShowsTabPage.SuspendLayout();
			this.QueuedGroup.SuspendLayout();
			this.CompleteShowsTabPage.SuspendLayout();
			this.CompletedShowsGroup.SuspendLayout();
			this.FailedShowsTabPage.SuspendLayout();
			this.FailedGroup.SuspendLayout();
			this.CatalogTabPage.SuspendLayout();
			this.CatalogGroup.SuspendLayout();
			this.AutoTivoTabPage.SuspendLayout();
			this.AutoTivoListGroup.SuspendLayout();
			this.AutoTivoStatusGroup.SuspendLayout();
			this.AboutTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainTab
			// 
			this.MainTab.Alignment = System.Windows.Forms.TabAlignment.Left;
			this.MainTab.Controls.Add(this.StatusTabPage);
			this.MainTab.Controls.Add(this.AddToQueueTabPage);
			this.MainTab.Controls.Add(this.QueuedShowsTabPage);
			this.MainTab.Controls.Add(this.CompleteShowsTabPage);
			this.MainTab.Controls.Add(this.FailedShowsTabPage);
			this.MainTab.Controls.Add(this.CatalogTabPage);
			this.MainTab.Controls.Add(this.AutoTivoTabPage);
			this.MainTab.Controls.Add(this.AboutTabPage);
			this.MainTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainTab.Location = new System.Drawing.Point(0, 0);
			this.MainTab.Multiline = true;
			this.MainTab.Name = "MainTab";
			this.MainTab.SelectedIndex = 0;
			this.MainTab.Size = new System.Drawing.Size(632, 446);
			this.MainTab.TabIndex = 0;
			// 
			// StatusTabPage
			// 
			this.StatusTabPage.AutoScroll = true;
			this.StatusTabPage.Controls.Add(this.StatsBox);
			this.StatusTabPage.Location = new System.Drawing.Point(23, 4);
			this.StatusTabPage.Name = "StatusTabPage";
			this.StatusTabPage.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StatusTabPage.Size = new System.Drawing.Size(605, 438);
			this.StatusTabPage.TabIndex = 0;
			this.StatusTabPage.Text = "Status";
			this.StatusTabPage.ToolTipText = "Status lines for EtiVo";
			// 
			// StatsBox
			// 
			this.StatsBox.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.StatsBox.Controls.Add(this.StatsTotalEncoded);
			this.StatsBox.Controls.Add(this.StatsUptime);
			this.StatsBox.Controls.Add(this.StatsSuccess);
			this.StatsBox.Controls.Add(this.StatsFailed);
			this.StatsBox.Controls.Add(this.StatsTotalFetched);
			this.StatsBox.Location = new System.Drawing.Point(158, 127);
			this.StatsBox.Name = "StatsBox";
			this.StatsBox.Size = new System.Drawing.Size(288, 184);
			this.StatsBox.TabIndex = 6;
			this.StatsBox.TabStop = false;
			this.StatsBox.Text = "Stats";
			// 
			// StatsTotalEncoded
			// 
			this.StatsTotalEncoded.Location = new System.Drawing.Point(8, 80);
			this.StatsTotalEncoded.Name = "StatsTotalEncoded";
			this.StatsTotalEncoded.Size = new System.Drawing.Size(270, 24);
			this.StatsTotalEncoded.TabIndex = 9;
			this.StatsTotalEncoded.Text = "Total shows encoded on EtiVo:";
			this.StatsTotalEncoded.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StatsUptime
			// 
			this.StatsUptime.Location = new System.Drawing.Point(8, 16);
			this.StatsUptime.Name = "StatsUptime";
			this.StatsUptime.Size = new System.Drawing.Size(270, 24);
			this.StatsUptime.TabIndex = 0;
			this.StatsUptime.Text = "UpTime: ";
			this.StatsUptime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StatsSuccess
			// 
			this.StatsSuccess.Location = new System.Drawing.Point(8, 144);
			this.StatsSuccess.Name = "StatsSuccess";
			this.StatsSuccess.Size = new System.Drawing.Size(270, 24);
			this.StatsSuccess.TabIndex = 6;
			this.StatsSuccess.Text = "Successful Encodings: ";
			this.StatsSuccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StatsFailed
			// 
			this.StatsFailed.Location = new System.Drawing.Point(8, 112);
			this.StatsFailed.Name = "StatsFailed";
			this.StatsFailed.Size = new System.Drawing.Size(270, 24);
			this.StatsFailed.TabIndex = 7;
			this.StatsFailed.Text = "Failed Encodings:";
			this.StatsFailed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StatsTotalFetched
			// 
			this.StatsTotalFetched.Location = new System.Drawing.Point(8, 48);
			this.StatsTotalFetched.Name = "StatsTotalFetched";
			this.StatsTotalFetched.Size = new System.Drawing.Size(270, 24);
			this.StatsTotalFetched.TabIndex = 8;
			this.StatsTotalFetched.Text = "Total fetched megabytes:";
			this.StatsTotalFetched.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AddToQueueTabPage
			// 
			this.AddToQueueTabPage.Controls.Add(this.QueueShowFilterLabel);
			this.AddToQueueTabPage.Controls.Add(this.QueueShowFilter);
			this.AddToQueueTabPage.Controls.Add(this.RefreshQueueShow);
			this.AddToQueueTabPage.Controls.Add(this.ScheduleShow);
			this.AddToQueueTabPage.Controls.Add(this.ShowsOnTivo);
			this.AddToQueueTabPage.Location = new System.Drawing.Point(23, 4);
			this.AddToQueueTabPage.Name = "AddToQueueTabPage";
			this.AddToQueueTabPage.Size = new System.Drawing.Size(605, 438);
			this.AddToQueueTabPage.TabIndex = 4;
			this.AddToQueueTabPage.Text = "Add To Queue";
			// 
			// QueueShowFilterLabel
			// 
			this.QueueShowFilterLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.QueueShowFilterLabel.Location = new System.Drawing.Point(44, 408);
			this.QueueShowFilterLabel.Name = "QueueShowFilterLabel";
			this.QueueShowFilterLabel.Size = new System.Drawing.Size(120, 24);
			this.QueueShowFilterLabel.TabIndex = 12;
			this.QueueShowFilterLabel.Text = "Show Name Contains:";
			this.QueueShowFilterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// QueueShowFilter
			// 
			this.QueueShowFilter.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.QueueShowFilter.Location = new System.Drawing.Point(164, 410);
			this.QueueShowFilter.Name = "QueueShowFilter";
			this.QueueShowFilter.Size = new System.Drawing.Size(176, 20);
			this.QueueShowFilter.TabIndex = 11;
			this.QueueShowFilter.Text = "";
			// 
			// RefreshQueueShow
			// 
			this.RefreshQueueShow.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.RefreshQueueShow.Location = new System.Drawing.Point(348, 408);
			this.RefreshQueueShow.Name = "RefreshQueueShow";
			this.RefreshQueueShow.Size = new System.Drawing.Size(104, 24);
			this.RefreshQueueShow.TabIndex = 10;
			this.RefreshQueueShow.Text = "Refresh List";
			this.RefreshQueueShow.Click += new System.EventHandler(this.RefreshQueueShow_Click);
			// 
			// ScheduleShow
			// 
			this.ScheduleShow.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.ScheduleShow.Location = new System.Drawing.Point(460, 408);
			this.ScheduleShow.Name = "ScheduleShow";
			this.ScheduleShow.Size = new System.Drawing.Size(101, 24);
			this.ScheduleShow.TabIndex = 9;
			this.ScheduleShow.Text = "Schedule Show";
			this.ScheduleShow.Click += new System.EventHandler(this.ScheduleShow_Click);
			// 
			// ShowsOnTivo
			// 
			this.ShowsOnTivo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ShowsOnTivo.AutoSizeMinHeight = 10;
			this.ShowsOnTivo.AutoSizeMinWidth = 10;
			this.ShowsOnTivo.AutoStretchColumnsToFitWidth = false;
			this.ShowsOnTivo.AutoStretchRowsToFitHeight = false;
			this.ShowsOnTivo.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.ShowsOnTivo.CustomSort = false;
			this.ShowsOnTivo.GridToolTipActive = true;
			this.ShowsOnTivo.Location = new System.Drawing.Point(6, 8);
			this.ShowsOnTivo.Name = "ShowsOnTivo";
			this.ShowsOnTivo.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.ShowsOnTivo.Size = new System.Drawing.Size(592, 392);
			this.ShowsOnTivo.TabIndex = 8;
			// 
			// QueuedShowsTabPage
			// 
			this.QueuedShowsTabPage.Controls.Add(this.QueuedGroup);
			this.QueuedShowsTabPage.Location = new System.Drawing.Point(23, 4);
			this.QueuedShowsTabPage.Name = "QueuedShowsTabPage";
			this.QueuedShowsTabPage.Size = new System.Drawing.Size(605, 438);
			this.QueuedShowsTabPage.TabIndex = 1;
			this.QueuedShowsTabPage.Text = "Queued";
			// 
			// QueuedGroup
			// 
			this.QueuedGroup.Controls.Add(this.RefreshQueuedShows);
			this.QueuedGroup.Controls.Add(this.QueuedShows);
			this.QueuedGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.QueuedGroup.Location = new System.Drawing.Point(0, 0);
			this.QueuedGroup.Name = "QueuedGroup";
			this.QueuedGroup.Size = new System.Drawing.Size(605, 438);
			this.QueuedGroup.TabIndex = 7;
			this.QueuedGroup.TabStop = false;
			this.QueuedGroup.Text = "Queued Shows:";
			// 
			// RefreshQueuedShows
			// 
			this.RefreshQueuedShows.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.RefreshQueuedShows.Location = new System.Drawing.Point(250, 406);
			this.RefreshQueuedShows.Name = "RefreshQueuedShows";
			this.RefreshQueuedShows.TabIndex = 7;
			this.RefreshQueuedShows.Text = "Refresh";
			this.RefreshQueuedShows.Click += new System.EventHandler(this.RefreshQueuedShows_Click);
			// 
			// QueuedShows
			// 
			this.QueuedShows.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.QueuedShows.AutoSizeMinHeight = 10;
			this.QueuedShows.AutoSizeMinWidth = 10;
			this.QueuedShows.AutoStretchColumnsToFitWidth = false;
			this.QueuedShows.AutoStretchRowsToFitHeight = false;
			this.QueuedShows.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.QueuedShows.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.QueuedShows.CustomSort = false;
			this.QueuedShows.GridToolTipActive = true;
			this.QueuedShows.Location = new System.Drawing.Point(6, 16);
			this.QueuedShows.Name = "QueuedShows";
			this.QueuedShows.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.QueuedShows.Size = new System.Drawing.Size(592, 384);
			this.QueuedShows.TabIndex = 6;
			// 
			// CompleteShowsTabPage
			// 
			this.CompleteShowsTabPage.Controls.Add(this.CompletedShowsGroup);
			this.CompleteShowsTabPage.Location = new System.Drawing.Point(23, 4);
			this.CompleteShowsTabPage.Name = "CompleteShowsTabPage";
			this.CompleteShowsTabPage.Size = new System.Drawing.Size(605, 438);
			this.CompleteShowsTabPage.TabIndex = 2;
			this.CompleteShowsTabPage.Text = "Completed";
			// 
			// CompletedShowsGroup
			// 
			this.CompletedShowsGroup.Controls.Add(this.RefreshCompleted);
			this.CompletedShowsGroup.Controls.Add(this.ButtonCompleteDeletePerm);
			this.CompletedShowsGroup.Controls.Add(this.ButtonCompleteDeleteSpec);
			this.CompletedShowsGroup.Controls.Add(this.ButtonCompleteDelete);
			this.CompletedShowsGroup.Controls.Add(this.CompleteShows);
			this.CompletedShowsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CompletedShowsGroup.Location = new System.Drawing.Point(0, 0);
			this.CompletedShowsGroup.Name = "CompletedShowsGroup";
			this.CompletedShowsGroup.Size = new System.Drawing.Size(605, 438);
			this.CompletedShowsGroup.TabIndex = 9;
			this.CompletedShowsGroup.TabStop = false;
			this.CompletedShowsGroup.Text = "Completed Shows: ";
			// 
			// RefreshCompleted
			// 
			this.RefreshCompleted.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.RefreshCompleted.Location = new System.Drawing.Point(520, 408);
			this.RefreshCompleted.Name = "RefreshCompleted";
			this.RefreshCompleted.TabIndex = 4;
			this.RefreshCompleted.Text = "Refresh";
			this.RefreshCompleted.Click += new System.EventHandler(this.RefreshCompleted_Click);
			// 
			// ButtonCompleteDeletePerm
			// 
			this.ButtonCompleteDeletePerm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ButtonCompleteDeletePerm.Location = new System.Drawing.Point(200, 408);
			this.ButtonCompleteDeletePerm.Name = "ButtonCompleteDeletePerm";
			this.ButtonCompleteDeletePerm.Size = new System.Drawing.Size(112, 23);
			this.ButtonCompleteDeletePerm.TabIndex = 3;
			this.ButtonCompleteDeletePerm.Text = "Delete Permanent";
			this.ButtonCompleteDeletePerm.Click += new System.EventHandler(this.ButtonCompleteDeletePerm_Click);
			// 
			// ButtonCompleteDeleteSpec
			// 
			this.ButtonCompleteDeleteSpec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ButtonCompleteDeleteSpec.Location = new System.Drawing.Point(88, 408);
			this.ButtonCompleteDeleteSpec.Name = "ButtonCompleteDeleteSpec";
			this.ButtonCompleteDeleteSpec.Size = new System.Drawing.Size(101, 23);
			this.ButtonCompleteDeleteSpec.TabIndex = 2;
			this.ButtonCompleteDeleteSpec.Text = "Delete Specific";
			this.ButtonCompleteDeleteSpec.Click += new System.EventHandler(this.ButtonCompleteDeleteSpec_Click);
			// 
			// ButtonCompleteDelete
			// 
			this.ButtonCompleteDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ButtonCompleteDelete.Location = new System.Drawing.Point(8, 408);
			this.ButtonCompleteDelete.Name = "ButtonCompleteDelete";
			this.ButtonCompleteDelete.TabIndex = 1;
			this.ButtonCompleteDelete.Text = "Delete";
			this.ButtonCompleteDelete.Click += new System.EventHandler(this.ButtonCompleteDelete_Click);
			// 
			// CompleteShows
			// 
			this.CompleteShows.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.CompleteShows.AutoSizeMinHeight = 10;
			this.CompleteShows.AutoSizeMinWidth = 10;
			this.CompleteShows.AutoStretchColumnsToFitWidth = false;
			this.CompleteShows.AutoStretchRowsToFitHeight = false;
			this.CompleteShows.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.CompleteShows.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.CompleteShows.CustomSort = false;
			this.CompleteShows.GridToolTipActive = true;
			this.CompleteShows.Location = new System.Drawing.Point(6, 16);
			this.CompleteShows.Name = "CompleteShows";
			this.CompleteShows.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.CompleteShows.Size = new System.Drawing.Size(592, 384);
			this.CompleteShows.TabIndex = 0;
			// 
			// FailedShowsTabPage
			// 
			this.FailedShowsTabPage.Controls.Add(this.FailedGroup);
			this.FailedShowsTabPage.Location = new System.Drawing.Point(23, 4);
			this.FailedShowsTabPage.Name = "FailedShowsTabPage";
			this.FailedShowsTabPage.Size = new System.Drawing.Size(605, 438);
			this.FailedShowsTabPage.TabIndex = 3;
			this.FailedShowsTabPage.Text = "Failed";
			// 
			// FailedGroup
			// 
			this.FailedGroup.Controls.Add(this.RefreshFailedShows);
			this.FailedGroup.Controls.Add(this.FailShows);
			this.FailedGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FailedGroup.Location = new System.Drawing.Point(0, 0);
			this.FailedGroup.Name = "FailedGroup";
			this.FailedGroup.Size = new System.Drawing.Size(605, 438);
			this.FailedGroup.TabIndex = 10;
			this.FailedGroup.TabStop = false;
			this.FailedGroup.Text = "Failed Shows: ";
			// 
			// RefreshFailedShows
			// 
			this.RefreshFailedShows.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.RefreshFailedShows.Location = new System.Drawing.Point(264, 408);
			this.RefreshFailedShows.Name = "RefreshFailedShows";
			this.RefreshFailedShows.TabIndex = 1;
			this.RefreshFailedShows.Text = "Refresh";
			this.RefreshFailedShows.Click += new System.EventHandler(this.RefreshFailedShows_Click);
			// 
			// FailShows
			// 
			this.FailShows.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.FailShows.AutoSizeMinHeight = 10;
			this.FailShows.AutoSizeMinWidth = 10;
			this.FailShows.AutoStretchColumnsToFitWidth = false;
			this.FailShows.AutoStretchRowsToFitHeight = false;
			this.FailShows.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FailShows.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.FailShows.CustomSort = false;
			this.FailShows.GridToolTipActive = true;
			this.FailShows.Location = new System.Drawing.Point(6, 16);
			this.FailShows.Name = "FailShows";
			this.FailShows.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.FailShows.Size = new System.Drawing.Size(592, 384);
			this.FailShows.TabIndex = 0;
			// 
			// CatalogTabPage
			// 
			this.CatalogTabPage.Controls.Add(this.CatalogGroup);
			this.CatalogTabPage.Location = new System.Drawing.Point(23, 4);
			this.CatalogTabPage.Name = "CatalogTabPage";
			this.CatalogTabPage.Size = new System.Drawing.Size(605, 438);
			this.CatalogTabPage.TabIndex = 5;
			this.CatalogTabPage.Text = "Catalog";
			// 
			// CatalogGroup
			// 
			this.CatalogGroup.Controls.Add(this.CatalogButtonDelete);
			this.CatalogGroup.Controls.Add(this.CatalogButtonDeleteSpec);
			this.CatalogGroup.Controls.Add(this.CatalogButtonDeletePerm);
			this.CatalogGroup.Controls.Add(this.EpisodeFilterLabel);
			this.CatalogGroup.Controls.Add(this.EpisodeFilter);
			this.CatalogGroup.Controls.Add(this.TitleFilterLabel);
			this.CatalogGroup.Controls.Add(this.TitleFilter);
			this.CatalogGroup.Controls.Add(this.RefreshEncodedShows);
			this.CatalogGroup.Controls.Add(this.Catalog);
			this.CatalogGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CatalogGroup.Location = new System.Drawing.Point(0, 0);
			this.CatalogGroup.Name = "CatalogGroup";
			this.CatalogGroup.Size = new System.Drawing.Size(605, 438);
			this.CatalogGroup.TabIndex = 1;
			this.CatalogGroup.TabStop = false;
			this.CatalogGroup.Text = "Encoded Shows";
			// 
			// CatalogButtonDelete
			// 
			this.CatalogButtonDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.CatalogButtonDelete.Location = new System.Drawing.Point(80, 376);
			this.CatalogButtonDelete.Name = "CatalogButtonDelete";
			this.CatalogButtonDelete.Size = new System.Drawing.Size(144, 23);
			this.CatalogButtonDelete.TabIndex = 16;
			this.CatalogButtonDelete.Text = "Delete";
			this.CatalogButtonDelete.Click += new System.EventHandler(this.CatalogButtonDelete_Click);
			// 
			// CatalogButtonDeleteSpec
			// 
			this.CatalogButtonDeleteSpec.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.CatalogButtonDeleteSpec.Location = new System.Drawing.Point(232, 376);
			this.CatalogButtonDeleteSpec.Name = "CatalogButtonDeleteSpec";
			this.CatalogButtonDeleteSpec.Size = new System.Drawing.Size(144, 23);
			this.CatalogButtonDeleteSpec.TabIndex = 15;
			this.CatalogButtonDeleteSpec.Text = "Delete Specific";
			this.CatalogButtonDeleteSpec.Click += new System.EventHandler(this.CatalogButtonDeleteSpec_Click);
			// 
			// CatalogButtonDeletePerm
			// 
			this.CatalogButtonDeletePerm.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.CatalogButtonDeletePerm.Location = new System.Drawing.Point(384, 376);
			this.CatalogButtonDeletePerm.Name = "CatalogButtonDeletePerm";
			this.CatalogButtonDeletePerm.Size = new System.Drawing.Size(144, 23);
			this.CatalogButtonDeletePerm.TabIndex = 14;
			this.CatalogButtonDeletePerm.Text = "Delete Permanent";
			this.CatalogButtonDeletePerm.Click += new System.EventHandler(this.CatalogButtonDeletePerm_Click);
			// 
			// EpisodeFilterLabel
			// 
			this.EpisodeFilterLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.EpisodeFilterLabel.Location = new System.Drawing.Point(264, 408);
			this.EpisodeFilterLabel.Name = "EpisodeFilterLabel";
			this.EpisodeFilterLabel.Size = new System.Drawing.Size(96, 23);
			this.EpisodeFilterLabel.TabIndex = 13;
			this.EpisodeFilterLabel.Text = "Episode Contains:";
			this.EpisodeFilterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// EpisodeFilter
			// 
			this.EpisodeFilter.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.EpisodeFilter.Location = new System.Drawing.Point(360, 408);
			this.EpisodeFilter.Name = "EpisodeFilter";
			this.EpisodeFilter.Size = new System.Drawing.Size(136, 20);
			this.EpisodeFilter.TabIndex = 12;
			this.EpisodeFilter.Text = "";
			// 
			// TitleFilterLabel
			// 
			this.TitleFilterLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.TitleFilterLabel.Location = new System.Drawing.Point(16, 408);
			this.TitleFilterLabel.Name = "TitleFilterLabel";
			this.TitleFilterLabel.Size = new System.Drawing.Size(80, 23);
			this.TitleFilterLabel.TabIndex = 11;
			this.TitleFilterLabel.Text = "Title Contains:";
			this.TitleFilterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TitleFilter
			// 
			this.TitleFilter.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.TitleFilter.Location = new System.Drawing.Point(96, 408);
			this.TitleFilter.Name = "TitleFilter";
			this.TitleFilter.Size = new System.Drawing.Size(160, 20);
			this.TitleFilter.TabIndex = 10;
			this.TitleFilter.Text = "";
			// 
			// RefreshEncodedShows
			// 
			this.RefreshEncodedShows.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.RefreshEncodedShows.Location = new System.Drawing.Point(504, 408);
			this.RefreshEncodedShows.Name = "RefreshEncodedShows";
			this.RefreshEncodedShows.Size = new System.Drawing.Size(88, 23);
			this.RefreshEncodedShows.TabIndex = 9;
			this.RefreshEncodedShows.Text = "Refresh";
			this.RefreshEncodedShows.Click += new System.EventHandler(this.RefreshEncodedShows_Click);
			// 
			// Catalog
			// 
			this.Catalog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.Catalog.AutoSizeMinHeight = 10;
			this.Catalog.AutoSizeMinWidth = 10;
			this.Catalog.AutoStretchColumnsToFitWidth = false;
			this.Catalog.AutoStretchRowsToFitHeight = false;
			this.Catalog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Catalog.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.Catalog.CustomSort = false;
			this.Catalog.GridToolTipActive = true;
			this.Catalog.Location = new System.Drawing.Point(8, 16);
			this.Catalog.Name = "Catalog";
			this.Catalog.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.Catalog.Size = new System.Drawing.Size(592, 352);
			this.Catalog.TabIndex = 0;
			// 
			// AutoTivoTabPage
			// 
			this.AutoTivoTabPage.Controls.Add(this.AutoTivoListGroup);
			this.AutoTivoTabPage.Controls.Add(this.AutoTivoStatusGroup);
			this.AutoTivoTabPage.Location = new System.Drawing.Point(23, 4);
			this.AutoTivoTabPage.Name = "AutoTivoTabPage";
			this.AutoTivoTabPage.Size = new System.Drawing.Size(605, 438);
			this.AutoTivoTabPage.TabIndex = 6;
			this.AutoTivoTabPage.Text = "AutoTiVo";
			// 
			// AutoTivoListGroup
			// 
			this.AutoTivoListGroup.Controls.Add(this.AddAutoTivoItem);
			this.AutoTivoListGroup.Controls.Add(this.RefreshAutoTivoList);
			this.AutoTivoListGroup.Controls.Add(this.AutoTivoList);
			this.AutoTivoListGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AutoTivoListGroup.Location = new System.Drawing.Point(0, 48);
			this.AutoTivoListGroup.Name = "AutoTivoListGroup";
			this.AutoTivoListGroup.Size = new System.Drawing.Size(605, 390);
			this.AutoTivoListGroup.TabIndex = 5;
			this.AutoTivoListGroup.TabStop = false;
			this.AutoTivoListGroup.Text = "AutoTivoList";
			// 
			// AddAutoTivoItem
			// 
			this.AddAutoTivoItem.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.AddAutoTivoItem.Location = new System.Drawing.Point(165, 360);
			this.AddAutoTivoItem.Name = "AddAutoTivoItem";
			this.AddAutoTivoItem.TabIndex = 2;
			this.AddAutoTivoItem.Text = "Add";
			this.AddAutoTivoItem.Click += new System.EventHandler(this.AddAutoTivoItem_Click);
			// 
			// RefreshAutoTivoList
			// 
			this.RefreshAutoTivoList.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.RefreshAutoTivoList.Location = new System.Drawing.Point(365, 360);
			this.RefreshAutoTivoList.Name = "RefreshAutoTivoList";
			this.RefreshAutoTivoList.TabIndex = 1;
			this.RefreshAutoTivoList.Text = "Refresh";
			this.RefreshAutoTivoList.Click += new System.EventHandler(this.RefreshAutoTivoList_Click);
			// 
			// AutoTivoList
			// 
			this.AutoTivoList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.AutoTivoList.AutoSizeMinHeight = 10;
			this.AutoTivoList.AutoSizeMinWidth = 10;
			this.AutoTivoList.AutoStretchColumnsToFitWidth = false;
			this.AutoTivoList.AutoStretchRowsToFitHeight = false;
			this.AutoTivoList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AutoTivoList.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.AutoTivoList.CustomSort = false;
			this.AutoTivoList.GridToolTipActive = true;
			this.AutoTivoList.Location = new System.Drawing.Point(10, 16);
			this.AutoTivoList.Name = "AutoTivoList";
			this.AutoTivoList.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.AutoTivoList.Size = new System.Drawing.Size(584, 336);
			this.AutoTivoList.TabIndex = 0;
			// 
			// AutoTivoStatusGroup
			// 
			this.AutoTivoStatusGroup.Controls.Add(this.AutoTivoStatusOff);
			this.AutoTivoStatusGroup.Controls.Add(this.AutoTivoStatusOn);
			this.AutoTivoStatusGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.AutoTivoStatusGroup.Location = new System.Drawing.Point(0, 0);
			this.AutoTivoStatusGroup.Name = "AutoTivoStatusGroup";
			this.AutoTivoStatusGroup.Size = new System.Drawing.Size(605, 48);
			this.AutoTivoStatusGroup.TabIndex = 4;
			this.AutoTivoStatusGroup.TabStop = false;
			this.AutoTivoStatusGroup.Text = "AutoTiVo Status:";
			// 
			// AutoTivoStatusOff
			// 
			this.AutoTivoStatusOff.Location = new System.Drawing.Point(8, 16);
			this.AutoTivoStatusOff.Name = "AutoTivoStatusOff";
			this.AutoTivoStatusOff.Size = new System.Drawing.Size(40, 24);
			this.AutoTivoStatusOff.TabIndex = 2;
			this.AutoTivoStatusOff.Text = "Off";
			this.AutoTivoStatusOff.CheckedChanged += new System.EventHandler(this.AutoTivoStatusOff_CheckedChanged);
			// 
			// AutoTivoStatusOn
			// 
			this.AutoTivoStatusOn.Location = new System.Drawing.Point(88, 16);
			this.AutoTivoStatusOn.Name = "AutoTivoStatusOn";
			this.AutoTivoStatusOn.Size = new System.Drawing.Size(40, 24);
			this.AutoTivoStatusOn.TabIndex = 1;
			this.AutoTivoStatusOn.Text = "On";
			this.AutoTivoStatusOn.CheckedChanged += new System.EventHandler(this.AutoTivoStatusOn_CheckedChanged);
			// 
			// AboutTabPage
			// 
			this.AboutTabPage.Controls.Add(this.AboutText);
			this.AboutTabPage.Location = new System.Drawing.Point(23, 4);
			this.AboutTabPage.Name = "AboutTabPage";
			this.AboutTabPage.Size = new System.Drawing.Size(605, 438);
			this.AboutTabPage.TabIndex = 7;
			this.AboutTabPage.Text = "About";
			// 
			// AboutText
			// 
			this.AboutText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AboutText.Location = new System.Drawing.Point(0, 0);
			this.AboutText.Multiline = true;
			this.AboutText.Name = "AboutText";
			this.AboutText.ReadOnly = true;
			this.AboutText.Size = new System.Drawing.Size(605, 438);
			this.AboutText.TabIndex = 1;
			this.AboutText.Text = "";
			// 
			// RefreshTimer
			// 
			this.RefreshTimer.Interval = 30000;
			this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
			// 
			// EtiVoFace
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 446);
			this.Controls.Add(this.MainTab);
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "EtiVoFace";
			this.Text = "EtiVoFace";
			this.Load += new System.EventHandler(this.EtiVoFace_Load);
			this.MainTab.ResumeLayout(false);
			this.StatusTabPage.ResumeLayout(false);
			this.StatsBox.ResumeLayout(false);
			this.AddToQueueTabPage.ResumeLayout(false);
			this.QueuedShowsTabPage.ResumeLayout(false);
			this.QueuedGroup.ResumeLayout(false);
			this.CompleteShowsTabPage.ResumeLayout(false);
			this.CompletedShowsGroup.ResumeLayout(false);
			this.FailedShowsTabPage.ResumeLayout(false);
			this.FailedGroup.ResumeLayout(false);
			this.CatalogTabPage.ResumeLayout(false);
			this.CatalogGroup.ResumeLayout(false);
			this.AutoTivoTabPage.ResumeLayout(false);
			this.AutoTivoListGroup.ResumeLayout(false);
			this.AutoTivoStatusGroup.ResumeLayout(false);
			this.AboutTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        #region EtiVoServer Interaction

        /// <summary>
        /// Opens a new connection using the host, port, timeout and password from Config. Any
        /// exception from the factory is swallowed and treated like a null result. The caller
        /// therefore always gets either a live connection or, after one message box, a generic
        /// exception.
        /// </summary>
        private EtiVoServer CreateEtiVoServer()
        {
            //This will throw an exception in the event of an unexpected error (anything except failing to connect)
            // which should be handled by the top level user interface

            EtiVoServer newEtiVo;

            try
            {
                // All four connection settings come from Config, so a wrong config file surfaces
                // here as the "could not be contacted" message.
                newEtiVo = EtiVoServer.CreateEtiVoServer(Config.EtiVoServer, Config.EtiVoServerPort,
                    Config.EtiVoServerTimeout, Config.Password);
            }
            catch
            {
                newEtiVo = null;
            }

            //Return, allowing a warning to appear for the user.
            if (null == newEtiVo)
            {
                MessageBox.Show("The EtiVo service could not be contacted. Check that EtiVo is running and that " +
                    "your config file correctly points to the service.");
                // Throwing after the message box lets EtiVoFace_Load shut the application down. On
                // the worker thread the exception is rethrown by EndInvoke and reported through
                // Application_ThreadException.
                throw (new System.Exception("Cannot contact EtiVo."));
            }

            return newEtiVo;
        }

        /// <summary>
        /// Sends one delete command by show name over the shared connection and turns the result
        /// into user feedback. A deferred deletion and any other non-success code each produce a
        /// message box. Success is silent, so callers refresh their grid afterwards to show the
        /// result.
        /// </summary>
        public void DeleteShow(ShowQueueItem item, DeleteMethod method)
        {
            CodeResult result;

            result = (CodeResult) server.DeleteShow(method, item.ShowName);

            // DeletionDeferred is checked before the general non-success test, so a deferred
            // deletion gets its own message instead of the failure text.
            if (result.ResultNumber == (int) ReturnCode.DeletionDeferred)
                MessageBox.Show(item.ShowName + " had its deletion deffered. The files must be in use.");
            else if (result.ResultNumber != (int) ReturnCode.Success)
                MessageBox.Show(item.ShowName + " had its deletion fail. " + result.ResultString);
        }

        /// <summary>
        /// Formats a DateRange for the AutoTivo grid as one of four forms. No range gives "N/A", an
        /// end only gives "Until" plus the end date, a start only gives "From" plus the start date,
        /// and both give "start - end". Dates use the current culture's short date format.
        /// </summary>
        private string StringRange(DateRange range)
        {
            if (!range.HasRange)
                return "N/A";

            if (!range.HasStart)
                return string.Format("Until {0}", range.End.ToShortDateString());

            if (!range.HasEnd)
                return string.Format("From {0}", range.Start.ToShortDateString());

            return string.Format("{0} - {1}", range.Start.ToShortDateString(), range.End.ToShortDateString());
        }

        /// <summary>
        /// Returns true and fills message only when the text is non-empty and cannot be parsed with
        /// the invariant culture. Empty and null fields count as valid because every date in the
        /// AutoTivo dialog is optional.
        /// </summary>
        private bool DateInvalid(string date, ref string message, string name)
        {
            if (null == date || date.Length == 0)
                return false;

            try
            {
                // The invariant culture matches the month/day/four-digit-year text written by
                // AutoTivoListEditButton_Click, so dates shown in the edit dialog parse back
                // unchanged.
                System.DateTime.Parse(date, CultureInfo.InvariantCulture);
            }
            catch
            {
                message =
                    String.Format("The value entered in '{0}' was not recognized. Please make sure you enter the date " +
                    "in the form of mm/dd/yyyy.", name);
                return true;
            }
                
            return false;
        }

        /// <summary>
        /// Reads the AutoTivo on/off state from the server and mirrors it in the two radio buttons.
        /// </summary>
        public void SetAutoTivoStatus()
        {
            AutoTivoResult answer;

            answer = (AutoTivoResult)server.GetAutoTivo();

            // Setting Checked raises the radio buttons' CheckedChanged events, whose handlers call
            // server.SetAutoTivo, so this read also sends set commands back to the server.
            if (answer.On)
                AutoTivoStatusOn.Checked = true;
            else
                AutoTivoStatusOff.Checked = true;
        }

        /// <summary>
        /// Copies the server's status counters into the five labels, replacing each label's whole
        /// text including its caption.
        /// </summary>
        private void SetStatus()
        {
            StatusResult answer;

            answer = (StatusResult)server.GetStatus();
            
            StatsFailed.Text = "Failed Encodings: " + answer.FailedEncodings.ToString();
            StatsSuccess.Text = "Successful Encodings: " + answer.SuccessfulEncodings.ToString();
            StatsTotalEncoded.Text = "Total shows encoded on EtiVo: " + answer.TotalEncodedShows.ToString();
            StatsTotalFetched.Text = "Total fetched megabytes: " + answer.TotalFetchedData.ToString();
            // Only days, hours and minutes are shown. For example, an uptime of 1 day, 2 hours, 5
            // minutes and 40 seconds becomes "Uptime: 1d 2h 5m".
            StatsUptime.Text = "Uptime: " + answer.UpTime.Days.ToString() + "d " + 
                answer.UpTime.Hours.ToString() + "h " + answer.UpTime.Minutes.ToString() + "m";
        }

        /// <summary>
        /// Builds the seven-column header row of the queued-shows grid. Row 0 is the only fixed
        /// row, and every Update method relies on it staying in place when it clears rows 1 and
        /// below.
        /// </summary>
        private void InitQueuedShows()
        {
            if (!QueuedShowsInit)
            {
                QueuedShows.BorderStyle = BorderStyle.FixedSingle;
                QueuedShows.ColumnsCount = 7;
                QueuedShows.Rows.Insert(0);
                QueuedShows[0, 0] = new ColumnHeader("Show Name");
                QueuedShows[0, 1] = new ColumnHeader("Current operation");
                QueuedShows[0, 2] = new ColumnHeader("Info");
                QueuedShows[0, 3] = new ColumnHeader("Processing start");
                QueuedShows[0, 4] = new ColumnHeader("Last operation start");
                QueuedShows[0, 5] = new ColumnHeader("Completed");
                QueuedShows[0, 6] = new ColumnHeader("Source Name");
                // AutoSize runs before the width handler is attached, so this first sizing does
                // not mark the grid as resized by the user.
                QueuedShows.Columns.AutoSize(true);
                QueuedShows.Columns.ColumnWidthChanged += new ColumnInfoEventHandler(QueuedShows_Columns_ColumnWidthChanged);
                QueuedShows.SortedRangeRows += new SortRangeRowsEventHandler(QueuedShows_SortedRangeRows);
                QueuedShowsInit = true;
            }
        }

        /// <summary>
        /// Builds the completed-shows header. Column 0's header is a check box with a
        /// SelectAllBehavior instead of text, and the data rows carry their ShowQueueItem in that
        /// column's check box Tag, which the delete, play and browse handlers read back.
        /// </summary>
        private void InitCompleteShows()
        {
            if (!CompleteShowsInit)
            {
                CompleteShows.BorderStyle = BorderStyle.FixedSingle;
                CompleteShows.ColumnsCount = 8;
                CompleteShows.Rows.Insert(0);

                // A fresh check box is made per grid because a cell object is placed in one grid
                // position.
                CheckBox allCheck = new CheckBox(false);
                allCheck.Behaviors.Add(new SelectAllBehavior());

                CompleteShows[0, 0] = allCheck;
                CompleteShows[0, 1] = new ColumnHeader("Title");
                CompleteShows[0, 2] = new ColumnHeader("Episode");
                CompleteShows[0, 3] = new ColumnHeader("Size");
                CompleteShows[0, 4] = new ColumnHeader("Aired");
                CompleteShows[0, 5] = new ColumnHeader("Link");
                CompleteShows[0, 6] = new ColumnHeader("Complete");
                CompleteShows[0, 7] = new ColumnHeader("Browse To");
                CompleteShows.Columns.AutoSize(true);
                CompleteShows.Columns.ColumnWidthChanged += new ColumnInfoEventHandler(Complete_Columns_ColumnWidthChanged);
                CompleteShows.SortedRangeRows += new SortRangeRowsEventHandler(CompleteShows_SortedRangeRows);
                CompleteShowsInit = true;
            }
        }

        private void InitFailedShows()
        {
            if (!FailedShowsInit)
            {
                FailShows.BorderStyle = BorderStyle.FixedSingle;
                FailShows.ColumnsCount = 4;
                FailShows.Rows.Insert(0);
                FailShows[0, 0] = new ColumnHeader("Show Name");
                FailShows[0, 1] = new ColumnHeader("Fail Reason");
                FailShows[0, 2] = new ColumnHeader("Last Status Change");
                FailShows[0, 3] = new ColumnHeader("Enqueue Failed Show");
                FailShows.Columns.AutoSize(true);
                FailShows.Columns.ColumnWidthChanged += new ColumnInfoEventHandler(Failed_Columns_ColumnWidthChanged);
                FailShows.SortedRangeRows += new SortRangeRowsEventHandler(FailShows_SortedRangeRows);
                FailedShowsInit = true;
            }
        }

        /// <summary>
        /// Same eight-column layout as the completed grid. Column 0 holds a check box whose Tag
        /// carries the row's ShowQueueItem for the catalog's delete, play and browse handlers.
        /// </summary>
        private void InitCatalog()
        {
            if (!CatalogInit)
            {
                Catalog.BorderStyle = BorderStyle.FixedSingle;
                Catalog.ColumnsCount = 8;
                Catalog.Rows.Insert(0);

                CheckBox allCheck = new CheckBox(false);
                allCheck.Behaviors.Add(new SelectAllBehavior());

                Catalog[0, 0] = allCheck;
                Catalog[0, 1] = new ColumnHeader("Title");
                Catalog[0, 2] = new ColumnHeader("Episode");
                Catalog[0, 3] = new ColumnHeader("Size");
                Catalog[0, 4] = new ColumnHeader("Aired");
                Catalog[0, 5] = new ColumnHeader("Link");
                Catalog[0, 6] = new ColumnHeader("Complete");
                Catalog[0, 7] = new ColumnHeader("Browse To");
                Catalog.Columns.AutoSize(true);
                Catalog.Columns.ColumnWidthChanged += new ColumnInfoEventHandler(Catalog_Columns_ColumnWidthChanged);
                Catalog.SortedRangeRows += new SortRangeRowsEventHandler(Catalog_SortedRangeRows);
                CatalogInit = true;
            }
        }

        /// <summary>
        /// Builds the three-column header of the queueable-shows grid and attaches
        /// UpdateShowsOnTivoCallback to UpdateShowsDone. UpdateShowsOnTivo raises that event from
        /// the worker, so this method must run before the first UpdateShowsOnTivo call, as
        /// EtiVoFace_Load arranges.
        /// </summary>
        public void InitShowsOnTivo()
        {
            if (!ShowsOnTivoInit)
            {
                ShowsOnTivo.BorderStyle = BorderStyle.FixedSingle;
                ShowsOnTivo.ColumnsCount = 3;
                ShowsOnTivo.Rows.Insert(0);
                
                CheckBox allCheck = new CheckBox(false);
                allCheck.Behaviors.Add(new SelectAllBehavior());

                ShowsOnTivo[0, 0] = allCheck;
                ShowsOnTivo[0, 1] = new ColumnHeader("Show Name");
                ShowsOnTivo[0, 2] = new ColumnHeader("Source Name");
                ShowsOnTivo.Columns.AutoSize(true);
                ShowsOnTivo.Columns.ColumnWidthChanged += new ColumnInfoEventHandler(ShowsOnTivo_Columns_ColumnWidthChanged);
                ShowsOnTivo.SortedRangeRows += new SortRangeRowsEventHandler(ShowsOnTivo_SortedRangeRows);
                // Subscribing here, inside the one-time guard, keeps the callback from being
                // attached twice and running twice per pass.
                UpdateShowsDone += new UpdateShowsDelegate(this.UpdateShowsOnTivoCallback);
                ShowsOnTivoInit = true;
            }
        }

        /// <summary>
        /// Builds the AutoTivo grid header. Column 0 shows Edit buttons whose Tag carries the
        /// AutoTiVoEntry, and both the edit and delete handlers read the entry from that column.
        /// </summary>
        public void InitAutoTivoList()
        {
            if (!AutoTivoListInit)
            {
                AutoTivoList.BorderStyle = BorderStyle.FixedSingle;
                AutoTivoList.ColumnsCount = 8;
                AutoTivoList.Rows.Insert(0);

                AutoTivoList[0, 0] = new ColumnHeader("Edit");
                AutoTivoList[0, 1] = new ColumnHeader("Delete");
                AutoTivoList[0, 2] = new ColumnHeader("Title");
                AutoTivoList[0, 3] = new ColumnHeader("Episode");
                AutoTivoList[0, 4] = new ColumnHeader("Channel");
                AutoTivoList[0, 5] = new ColumnHeader("Active");
                AutoTivoList[0, 6] = new ColumnHeader("Air Date");
                AutoTivoList[0, 7] = new ColumnHeader("Complete Date");
                AutoTivoList.Columns.AutoSize(true);
                AutoTivoList.Columns.ColumnWidthChanged += new ColumnInfoEventHandler(AutoTivoList_Columns_ColumnWidthChanged);
                AutoTivoList.SortedRangeRows += new SortRangeRowsEventHandler(AutoTivoList_SortedRangeRows);
                AutoTivoListInit = true;
            }
        }

        /// <summary>
        /// Rebuilds the queued-shows grid from GetQueueList. Drawing is paused while rows are
        /// replaced. The user's column widths are kept if they resized, and the last user sort is
        /// reapplied.
        /// </summary>
        private void UpdateQueuedShows()
        {
            QueueListResult answer;

            answer = (QueueListResult) server.GetQueueList();

            QueuedShows.Redraw = false;

            // Removes every data row but keeps the header. For example, with RowsCount 5 this
            // removes four rows starting at row 1.
            if (QueuedShows.RowsCount > 1)
                QueuedShows.Rows.RemoveRange(1, QueuedShows.RowsCount - 1);

            string statusText;
            foreach (ShowQueueItem item in answer.List)
            {
                int rowIndex = QueuedShows.RowsCount;
                QueuedShows.Rows.Insert(rowIndex);
                QueuedShows[rowIndex, 0] = new Cell(item.ShowName, typeof(System.String));
                QueuedShows[rowIndex, 1] = new Cell(item.ItemStatus.ToString(), typeof(System.String));
                QueuedShows[rowIndex, 2] = new Cell(item.ExtraInfo, typeof(System.String));
                QueuedShows[rowIndex, 3] = new Cell(item.StartDate, typeof(System.String));
                QueuedShows[rowIndex, 4] = new Cell(item.LastStatusChange, typeof(System.String));
                // Only values from 0 to 100 are shown as a percentage, for example 42 becomes
                // "42%". Anything outside that range, such as -1, shows "N/A".
                if (item.PercentComplete >= 0 && item.PercentComplete <= 100)
                    statusText = item.PercentComplete.ToString() + "%";
                else
                    statusText = "N/A";
                QueuedShows[rowIndex, 5] = new Cell(statusText, typeof(System.String));
                QueuedShows[rowIndex, 6] = new Cell(item.Source, typeof(System.String));
            }

            QueuedShows.Redraw = true;

            // Columns are re-fitted to the new contents only until the user drags a column width.
            // AutoSizing marks this resize as code-driven for the width handler.
            if (!QueuedShowsResized)
            {
                AutoSizing = true;
                QueuedShows.Columns.AutoSize(true);
            }

            // Reapplies the range, key column, direction and comparer recorded by the last
            // SortedRangeRows event.
            if (QueuedShowsSorted)
                QueuedShows.SortRangeRows(QueuedShowsSortRange, QueuedShowsAbsoluteColKeys, QueuedShowsAcending, QueuedShowsComparer);
        }

        /// <summary>
        /// Fills the completed grid from GetCompletedList, keeping only items whose status is
        /// Success. UpdateFailShows reads the same list and keeps every other status, so each item
        /// appears in exactly one of the two grids.
        /// </summary>
        private void UpdateCompleteShows()
        {
            QueueListResult answer;
            ArrayList safeCompleteList;

            answer = (QueueListResult) server.GetCompletedList();

            safeCompleteList = new ArrayList();

            // The filtered copy is built before any rows are touched, so the grid is cleared only
            // after the server call has returned.
            foreach (ShowQueueItem item in answer.List)
                if (item.ItemStatus == ShowQueueItem.Status.Success)
                    safeCompleteList.Add(item);

            CompleteShows.Redraw = false;

            if (CompleteShows.RowsCount > 1)
                CompleteShows.Rows.RemoveRange(1, CompleteShows.RowsCount - 1);

            long size;
            foreach (ShowQueueItem item in safeCompleteList)
            {
                int rowIndex = CompleteShows.RowsCount;
                CompleteShows.Rows.Insert(rowIndex);
                // The Tag links the row to its ShowQueueItem. Sorting moves the cells with their
                // rows, so handlers that look up column 0 by row still find the right item.
                CompleteShows[rowIndex, 0] = new CheckBox(false) { Tag = item };
                CompleteShows[rowIndex, 1] = new Cell(item.Title, typeof(System.String));
                CompleteShows[rowIndex, 2] = new Cell(item.Episode, typeof(System.String));
                // Size is the raw Size value of the first video file, shown without unit
                // conversion, and 0 when the item has no video files.
                size = 0;
                if (item.VideoFileCollection.Count >= 1)
                    size = item.VideoFileCollection[0].Size;
                CompleteShows[rowIndex, 3] = new Cell(size.ToString(), typeof(System.String));
                CompleteShows[rowIndex, 4] = new Cell(item.AirDate.ToLongDateString(), typeof(System.String));
                CompleteShows[rowIndex, 5] = new SourceGrid2.Cells.Real.Button("Play File", new SourceGrid2.PositionEventHandler(this.CompleteCellButton_Click));
                CompleteShows[rowIndex, 6] = new Cell(item.FinishDate.ToLongDateString(), typeof(System.String));
                CompleteShows[rowIndex, 7] = new SourceGrid2.Cells.Real.Button("Browse To", new SourceGrid2.PositionEventHandler(this.CompleteBrowseButton_Click));
            }

            CompleteShows.Redraw = true;

            if (!CompleteResized)
            {
                AutoSizing = true;
                CompleteShows.Columns.AutoSize(true);
            }

            if (CompleteShowsSorted)
                CompleteShows.SortRangeRows(CompleteShowsSortRange, CompleteShowsAbsoluteColKeys, CompleteShowsAcending, CompleteShowsComparer);
        }

        /// <summary>
        /// Fills the failed grid with every completed-list item whose status is not Success. Each
        /// row gets an Enqueue button that resubmits the show by the name in column 0.
        /// </summary>
        private void UpdateFailShows()
        {
            QueueListResult answer;
            ArrayList safeFailList;

            answer = (QueueListResult) server.GetCompletedList();

            safeFailList = new ArrayList();

            // The test is "not Success", so any status other than Success lands here, not only an
            // explicit failure status.
            foreach (ShowQueueItem item in answer.List)
                if (item.ItemStatus != ShowQueueItem.Status.Success)
                    safeFailList.Add(item);
            
            FailShows.Redraw = false;

            if (FailShows.RowsCount > 1)
                FailShows.Rows.RemoveRange(1, FailShows.RowsCount - 1);

            foreach (ShowQueueItem item in safeFailList)
            {
                int rowIndex = FailShows.RowsCount;
                FailShows.Rows.Insert(rowIndex);
                FailShows[rowIndex, 0] = new Cell(item.ShowName, typeof(System.String));
                FailShows[rowIndex, 1] = new Cell(item.FailReason, typeof(System.String));
                FailShows[rowIndex, 2] = new Cell(item.LastStatusChange, typeof(System.String));
                FailShows[rowIndex, 3] = new Button("Enqueue", new SourceGrid2.PositionEventHandler(this.FailedShowEnqueue_Click));
            }

            if (!FailedResized)
            {
                AutoSizing = true;
                FailShows.Columns.AutoSize(true);
            }

            if (FailShowsSorted)
                FailShows.SortRangeRows(FailShowsSortRange, FailShowsAbsoluteColKeys, FailShowsAcending, FailShowsComparer);

            FailShows.Redraw = true;
        }

        /// <summary>
        /// Rebuilds the AutoTivo grid from the server's entry collection, one row per entry. Dates
        /// are shown through StringRange, and the Edit button's Tag carries the entry used by both
        /// the edit and delete handlers.
        /// </summary>
        private void UpdateAutoTivoList()
        {
            AutoTiVoListResult answer;

            answer = (AutoTiVoListResult) server.GetAutoTiVoEntryCollection();

            AutoTivoList.Redraw = false;

            if (AutoTivoList.RowsCount > 1)
                AutoTivoList.Rows.RemoveRange(1, AutoTivoList.RowsCount - 1);

            // The server's list is stored before the loop, so autoTivoItems always matches the
            // rows just drawn.
            autoTivoItems = answer.List;

            foreach (AutoTiVoEntry item in autoTivoItems)
            {
                ShowFilter filter = item.ShowFilter;

                int rowIndex = AutoTivoList.RowsCount;
                AutoTivoList.Rows.Insert(rowIndex);

                // Only the Edit button carries the entry. AutoTivoListDeleteButton_Click also
                // reads column 0 to find the entry id for a Delete click.
                AutoTivoList[rowIndex, 0] = new Button("Edit", new SourceGrid2.PositionEventHandler(this.AutoTivoListEditButton_Click)) { Tag = item };
                AutoTivoList[rowIndex, 1] = new Button("Delete", new SourceGrid2.PositionEventHandler(this.AutoTivoListDeleteButton_Click));
                AutoTivoList[rowIndex, 2] = new Cell(filter.Title, typeof(System.String));
                AutoTivoList[rowIndex, 3] = new Cell(filter.Episode, typeof(System.String));
                AutoTivoList[rowIndex, 4] = new Cell(filter.Channel, typeof(System.String));
                AutoTivoList[rowIndex, 5] = new Cell(item.Active.ToString(), typeof(System.String));
                AutoTivoList[rowIndex, 6] = new Cell(StringRange(filter.AirRange), typeof(System.String));
                AutoTivoList[rowIndex, 7] = new Cell(StringRange(filter.CompleteRange), typeof(System.String));
            }

            if (!AutoTivoListResized)
            {
                AutoSizing = true;
                AutoTivoList.Columns.AutoSize(true);
            }

            if (AutoTivoListSorted)
                AutoTivoList.SortRangeRows(AutoTivoListSortRange, AutoTivoListAbsoluteColKeys, AutoTivoListAcending, AutoTivoListComparer);

            AutoTivoList.Redraw = true;
        }

        /// <summary>
        /// Fills the catalog from the finished-show query, then filters client-side by the Title
        /// and Episode text boxes before adding rows. Only rows that pass both filters get a Tag,
        /// so delete and play act on visible rows only.
        /// </summary>
        private void UpdateCatalog()
        {
            QueueListResult answer;

            // The query passes no server-side filter. The title and episode filtering below
            // happens only in this client.
            answer =
                (QueueListResult)server.QueryFinishedList(null, null, EtiVoServer.InvalidQueryNumber,
                    Commands.SortByFinishDateVal, false, EtiVoServer.InvalidQueryNumber, EtiVoServer.InvalidQueryNumber);

            Catalog.Redraw = false;

            if (Catalog.RowsCount > 1)
                Catalog.Rows.RemoveRange(1, Catalog.RowsCount - 1);

            long size;
            foreach (ShowQueueItem item in answer.List)
            {
                // Case-insensitive substring matching through ToUpper and IndexOf. An empty filter
                // box matches every item because IndexOf of an empty string returns 0.
                if (item.Title.ToUpper().IndexOf(TitleFilter.Text.ToUpper()) >= 0 &&
                    item.Episode.ToUpper().IndexOf(EpisodeFilter.Text.ToUpper()) >= 0)
                {
                    int rowIndex = Catalog.RowsCount;
                    Catalog.Rows.Insert(rowIndex);
                    Catalog[rowIndex, 0] = new CheckBox(false) { Tag = item };
                    Catalog[rowIndex, 1] = new Cell(item.Title, typeof(System.String));
                    Catalog[rowIndex, 2] = new Cell(item.Episode, typeof(System.String));
                    size = 0;
                    // Integer division converts bytes to whole mebibytes. For example, 157286400
                    // bytes gives 150 and is shown as "150Mb", while any file under 1048576 bytes
                    // shows "0Mb".
                    if (item.VideoFileCollection.Count >= 1)
                        size = item.VideoFileCollection[0].Size / 1024 / 1024;
                    Catalog[rowIndex, 3] = new Cell(size.ToString() + "Mb", typeof(System.String));
                    Catalog[rowIndex, 4] = new Cell(item.AirDate.ToShortDateString(), typeof(System.String));
                    Catalog[rowIndex, 5] = new SourceGrid2.Cells.Real.Button("Play File", new SourceGrid2.PositionEventHandler(this.CatalogCellButton_Click));
                    Catalog[rowIndex, 6] = new Cell(item.FinishDate.ToShortDateString(), typeof(System.String));
                    Catalog[rowIndex, 7] = new SourceGrid2.Cells.Real.Button("Browse To", new SourceGrid2.PositionEventHandler(this.CatalogBrowseButton_Click));
                }
            }

            if (!CatalogResized)
            {
                AutoSizing = true;
                Catalog.Columns.AutoSize(true);
            }

            if (CatalogSorted)
                Catalog.SortRangeRows(CatalogSortRange, CatalogAbsoluteColKeys, CatalogAcending, CatalogComparer);

            Catalog.Redraw = true;
        }

        /// <summary>
        /// Raised once per worker pass and once at the end of the fetch, always through
        /// Control.Invoke, so subscribers run on the UI thread.
        /// </summary>
        public event UpdateShowsDelegate UpdateShowsDone;

        public delegate void UpdateShowsDelegate();

        /// <summary>
        /// Starts the background fetch of queueable shows unless one is already running. The check
        /// and set of UpdatingShowsList happen under UpdateSync, so overlapping calls from the
        /// timer, buttons and enqueue handlers start at most one worker at a time.
        /// </summary>
        public void UpdateShowsOnTivo()
        {
            UpdateShowsDelegate d = new UpdateShowsDelegate(this.UpdateShowsOnTivoGetList);

            AsyncCallback cb = new AsyncCallback(UpdateShowsOnTivoGetListFinished);

            // The lock pairs with the one in UpdateShowsOnTivoGetListFinished, so a new fetch can
            // start only after the previous worker has fully returned.
            lock (UpdateSync)
            {
                if (!UpdatingShowsList)
                {
                    UpdatingShowsList = true;
                    ScheduleShow.Enabled = false;
                    RefreshQueueShow.Enabled = false;
                    // The delegate itself is passed as the async state so the completion callback
                    // can call EndInvoke on it. Both buttons stay disabled until
                    // UpdateShowsOnTivoCallback re-enables them.
                    d.BeginInvoke(cb, d);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread after UpdateShowsOnTivoGetList returns or throws. Any
        /// exception, including the "Cannot contact EtiVo." one, is reported through the same
        /// handler as UI-thread exceptions. The busy flag is then cleared, and the grid is
        /// refreshed once more on the UI thread so the buttons are re-enabled.
        /// </summary>
        public void UpdateShowsOnTivoGetListFinished(IAsyncResult ar)
        {
            UpdateShowsDelegate d = (UpdateShowsDelegate)ar.AsyncState;

            try
            {
                // EndInvoke rethrows any exception that escaped the worker, which is why it sits
                // inside the try.
                d.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                Application_ThreadException(this, new ThreadExceptionEventArgs(ex));
            }

            lock (UpdateSync)
            {
                UpdatingShowsList = false;
            }

            // Invoke blocks this worker until the UI callback finishes, so the final grid refresh
            // sees the last list written by the worker.
            this.Invoke(UpdateShowsDone);
        }

        /// <summary>
        /// Worker-thread body. Over its own connection it asks for the list of video sources,
        /// collects the not-queued shows of each source whose status is Ready, publishes the
        /// combined list and asks the UI to redraw. It repeats until every source reported Ready,
        /// then disposes the connection.
        /// </summary>
        public void UpdateShowsOnTivoGetList()
        {
            // A separate connection is used on this thread. It is not in a using block, so if a
            // call below throws, the exception reaches UpdateShowsOnTivoGetListFinished before
            // Dispose runs.
            EtiVoServer newEtiVo = CreateEtiVoServer();

            allReady = false;

            // allReady is set true at the top of each pass and cleared if any source was not
            // Ready. For example, three sources with statuses Ready, not Ready and Ready give
            // [true, false, true], so the loop runs again after a 10 ms pause and rebuilds the
            // whole list.
            while (allReady == false)
            {
                allReady = true;

                VideoSourceListResult vidSources = (VideoSourceListResult)
                    newEtiVo.GetVideoSourceList();

                // A new result object each pass means the UI never sees a list that is half from
                // one pass and half from another.
                updateShowsOnTivoList = new QueueListResult();

                // One entry per source, recording whether that source was Ready on this pass.
                ArrayList statusList = new ArrayList(vidSources.List.Count);
                foreach (VideoSourceItem item in vidSources.List)
                {
                    if (SourceStatus.Ready == item.SourceStatus)
                    {
                        foreach (ShowQueueItem nitem in ((QueueListResult)newEtiVo.GetNotQueuedList(item.Name)).List)
                            updateShowsOnTivoList.List.Add(new ShowItemContainer(item.Name, nitem));
                    
                        statusList.Add(true);
                    }
                    else
                        statusList.Add(false);
                }

                foreach (bool status in statusList)
                    if (status == false)
                        allReady = false;

                // The UI is refreshed after every pass, so shows from Ready sources appear while
                // other sources are still not Ready.
                this.Invoke(UpdateShowsDone);

                Thread.Sleep(10);
            }

            // Reached only after a pass where every source was Ready.
            newEtiVo.Dispose();
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. It rebuilds the queueable grid from
        /// updateShowsOnTivoList, keeping only shows whose name contains the QueueShowFilter text,
        /// case-insensitively. Rows start unchecked, and ScheduleShow_Click reads the show name and
        /// source name back from columns 1 and 2.
        /// </summary>
        public void UpdateShowsOnTivoCallback()
        {
            QueueListResult answer = updateShowsOnTivoList;
            
            ShowsOnTivo.Redraw = false;

            if (ShowsOnTivo.RowsCount > 1)
                ShowsOnTivo.Rows.RemoveRange(1, ShowsOnTivo.RowsCount - 1);

            // An empty filter keeps every show, because IndexOf of an empty string returns 0.
            foreach (ShowItemContainer container in answer.List)
                if (container.ShowItem.ShowName.ToUpper().IndexOf(QueueShowFilter.Text.ToUpper()) >= 0)
                {
                    int rowIndex = ShowsOnTivo.RowsCount;
                    ShowsOnTivo.Rows.Insert(rowIndex);
                    ShowsOnTivo[rowIndex, 0] = new CheckBox(false);
                    ShowsOnTivo[rowIndex, 1] = new Cell(container.ShowItem.ShowName, typeof(System.String));
                    ShowsOnTivo[rowIndex, 2] = new Cell(container.SourceName, typeof(System.String));
                }

            if (!ShowsOnTivoResized)
            {
                AutoSizing = true;
                ShowsOnTivo.Columns.AutoSize(true);
            }

            if (ShowsOnTivoSorted)
                ShowsOnTivo.SortRangeRows(ShowsOnTivoSortRange, ShowsOnTivoAbsoluteColKeys, ShowsOnTivoAcending, ShowsOnTivoComparer);

            ShowsOnTivo.Redraw = true;

            // Scheduling is allowed after any pass. The refresh button stays disabled until a pass
            // has found every source Ready, which keeps a new fetch from being requested mid-poll.
            ScheduleShow.Enabled = true;
            if (allReady)
                RefreshQueueShow.Enabled = true;
        }

        #endregion

        #region Event Sinks

        /// <summary>
        /// Opens the shared connection, then fills every panel in dependency order: status labels
        /// and AutoTivo state, one-time grid headers, About text, grid contents, and finally the
        /// refresh timer. If the connection fails, CreateEtiVoServer has already shown its message,
        /// and the form closes and the application exits before any grid code runs.
        /// </summary>
        private void EtiVoFace_Load(object sender, System.EventArgs e)
        {
            // The shared server must be set before any of the calls below, since each of them uses
            // it directly.
            try
            {
                server = CreateEtiVoServer();
            }
            catch (System.Exception ex)
            {
                // Only the message goes to debug output. The user already saw the message box from
                // CreateEtiVoServer.
                Debug.WriteLine("Exception: " + ex.Message);
                this.Close();
                Application.Exit();
                return;
            }

            // Set the visual state of things

            SetStatus();

            // This sets a radio button, which raises its CheckedChanged handler and sends a
            // SetAutoTivo call over the connection opened above.
            SetAutoTivoStatus();

            // Every Init call precedes the Update calls, since the updates assume the header row
            // exists and that UpdateShowsDone already has the grid callback attached.
            InitQueuedShows();

            InitCompleteShows();

            InitFailedShows();

            InitCatalog();

            InitShowsOnTivo();

            InitAutoTivoList();

            // Fixed credits and the grid library's licence text for the About tab.
            AboutText.Text = "EtiVoFace written by Dale Varrow and is released under the same terms as EtiVoServer. The software is " +
                "released as-is with no warranties either express or implied.\r\n\r\nMuch of the functionality of EtiVoFace is implemented " +
                "by EtiVoLib written by Robin Ashcombe and is under the licence terms of EtiVoWeb.\r\n\r\nAll grids in EtiVoFace are created with " +
                "the SourceGrid control under the following licence: \r\n\r\nSourceGrid - .NET(C#) Grid control\r\n\r\nCopyright (c) 2004," +
                " Lee Harrowgate\r\n\r\nAll rights reserved.\r\n\r\n\r\nRedistribution and use in source and binary forms, with or without " +
                "modification, are permitted provided that the following conditions are met:\r\n\r\nRedistributions of source code must retain " +
                "the above copyright notice, this list of conditions and the following disclaimer.\r\n\r\nRedistributions in binary form must " +
                "reproduce the above copyright notice, this list of conditions and the following disclaimer in the documentation and/or other " +
                "materials provided with the distribution. \r\n\r\nNeither the name of the ORGANIZATION nor the names of its contributors may be " +
                "used to endorse or promote products derived from this software without specific prior written permission. \r\n\r\n" +
                "THIS SOFTWARE IS PROVIDED BY THE COPYRIGHT HOLDERS AND CONTRIBUTORS \"AS IS\" AND ANY EXPRESS OR IMPLIED WARRANTIES, INCLUDING, " +
                "BUT NOT LIMITED TO, THE IMPLIED WARRANTIES OF MERCHANTABILITY AND FITNESS FOR A PARTICULAR PURPOSE ARE DISCLAIMED. IN NO EVENT " +
                "SHALL THE COPYRIGHT OWNER OR CONTRIBUTORS BE LIABLE FOR ANY DIRECT, INDIRECT, INCIDENTAL, SPECIAL, EXEMPLARY, OR CONSEQUENTIAL " +
                "DAMAGES (INCLUDING, BUT NOT LIMITED TO, PROCUREMENT OF SUBSTITUTE GOODS OR SERVICES; LOSS OF USE, DATA, OR PROFITS; OR BUSINESS " +
                "INTERRUPTION) HOWEVER CAUSED AND ON ANY THEORY OF LIABILITY, WHETHER IN CONTRACT, STRICT LIABILITY, OR TORT (INCLUDING NEGLIGENCE OR " +
                "OTHERWISE) ARISING IN ANY WAY OUT OF THE USE OF THIS SOFTWARE, EVEN IF ADVISED OF THE POSSIBILITY OF SUCH DAMAGE.\r\n\r\n\r\n\r\n";
            AboutText.ScrollBars = ScrollBars.Vertical;

            // These fills run in sequence on the UI thread. Only UpdateShowsOnTivo returns at
            // once, leaving its grid to be filled by the worker.
            UpdateQueuedShows();

            UpdateCompleteShows();

            UpdateFailShows();

            UpdateCatalog();

            UpdateShowsOnTivo();
            
            UpdateAutoTivoList();

            // Setup the refresh timer

            int refreshInterval = Config.RefreshInterval;

            // A configured interval of -1 turns periodic refresh off. Any other value below 1000
            // ms is raised to 1000, for example 500 becomes 1000, and values of 1000 or more, such
            // as 60000, are used as they are.
            if (refreshInterval != -1)
            {
                if (refreshInterval >= 1000)
                    RefreshTimer.Interval = refreshInterval;
                else
                    RefreshTimer.Interval = 1000;
                RefreshTimer.Start();
                RefreshTimer.Enabled = true;
            }
            else
            {
                RefreshTimer.Stop();
                RefreshTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Shows any unhandled UI-thread exception with message and stack trace, except
        /// ThreadAbortException. It is also called directly by UpdateShowsOnTivoGetListFinished for
        /// worker failures.
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            if (!(e.Exception is ThreadAbortException))
                MessageBox.Show("An unhandled exception was thrown: " + e.Exception.Message + "\n" + e.Exception.StackTrace);
        }

        /// <summary>
        /// AppDomain-level handler for exceptions escaping other threads. ExceptionObject need not
        /// derive from Exception, so that case is shown through ToString.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception)
            {
                if (!(e.ExceptionObject is ThreadAbortException))
                    MessageBox.Show("An unhandled exception was thrown: " + ((Exception)e.ExceptionObject).Message
                        + "\n" + ((Exception)e.ExceptionObject).StackTrace);
            }
            else
                MessageBox.Show("A non-CLS unhandled exception was thrown: " +
                    e.ExceptionObject.ToString());
        }

        private void RefreshQueuedShows_Click(object sender, System.EventArgs e)
        {
            UpdateQueuedShows();
        }

        /// <summary>
        /// Any width change that UpdateX did not announce through AutoSizing counts as a user
        /// resize and stops later automatic column fitting for this grid. The flag is cleared
        /// either way, so only the first change after an AutoSize is treated as code-driven.
        /// </summary>
        private void QueuedShows_Columns_ColumnWidthChanged(object sender, ColumnInfoEventArgs e)
        {
            if (!AutoSizing)
                QueuedShowsResized = true;

            AutoSizing = false;
        }

        /// <summary>
        /// Records the user's sort so UpdateQueuedShows can reapply it after each refill.
        /// </summary>
        private void QueuedShows_SortedRangeRows(object sender, SortRangeRowsEventArgs e)
        {
            QueuedShowsSorted = true;
            QueuedShowsAbsoluteColKeys = e.AbsoluteColKeys;
            QueuedShowsAcending = e.Ascending;
            QueuedShowsComparer = e.CellComparer;
            QueuedShowsSortRange = e.Range;
        }

        private void RefreshCompleted_Click(object sender, System.EventArgs e)
        {
            UpdateCompleteShows();
        }

        /// <summary>
        /// Deletes every checked data row with DeleteMethod.Remove, starting at row 1 to skip the
        /// header check box, then refills the grid once. Errors for individual shows appear as
        /// separate message boxes from DeleteShow.
        /// </summary>
        private void ButtonCompleteDelete_Click(object sender, System.EventArgs e)
        {
            for (int i = 1; i < CompleteShows.RowsCount; i++)
            {
                CheckBox checkBox = (CheckBox)CompleteShows[i, 0];
                if (checkBox.Checked.Equals(true))
                {
                    // The check box at column 0 carries the row's ShowQueueItem in its Tag, set in
                    // UpdateCompleteShows.
                    DeleteShow((ShowQueueItem)CompleteShows[i, 0].Tag, DeleteMethod.Remove);
                }
            }

            UpdateCompleteShows();
        }

        private void ButtonCompleteDeleteSpec_Click(object sender, System.EventArgs e)
        {
            for (int i = 1; i < CompleteShows.RowsCount; i++)
            {
                CheckBox checkBox = (CheckBox)CompleteShows[i, 0];
                if (checkBox.Checked.Equals(true))                
                    DeleteShow((ShowQueueItem)CompleteShows[i, 0].Tag, DeleteMethod.Specific);
            }

            UpdateCompleteShows();
        }

        private void ButtonCompleteDeletePerm_Click(object sender, System.EventArgs e)
        {
            for (int i = 1; i < CompleteShows.RowsCount; i++)
            {
                CheckBox checkBox = (CheckBox)CompleteShows[i, 0];
                if (checkBox.Checked.Equals(true))
                    DeleteShow((ShowQueueItem)CompleteShows[i, 0].Tag, DeleteMethod.Permanent);
            }
            
            UpdateCompleteShows();
        }

        /// <summary>
        /// Opens the first video file through the process launcher, using the URI at index 1 of
        /// that file's ShowUriCollection. Shows with no video files do nothing.
        /// </summary>
        private void CompleteCellButton_Click(object sender, PositionEventArgs e)
        {
            int row = e.Position.Row;
            ShowQueueItem show = (ShowQueueItem)CompleteShows[row, 0].Tag;
            ProcessStartInfo pi;
            Process p;

            if (show.VideoFileCollection.Count >= 1)
            {
                pi = new ProcessStartInfo();
                // The URI text is used as the file name to start, so the system's handler for that
                // URI or file type opens it.
                pi.FileName = show.VideoFileCollection[0].ShowUriCollection[1].Uri.ToString();
                p = new Process();
                p.StartInfo = pi;
                p.Start();
            }
        }

        /// <summary>
        /// Opens the folder holding the first video file. It uses the same URI at index 1 as the
        /// play button.
        /// </summary>
        private void CompleteBrowseButton_Click(object sender, PositionEventArgs e)
        {
            int row = e.Position.Row;
            ShowQueueItem show = (ShowQueueItem)CompleteShows[row, 0].Tag;
            ProcessStartInfo pi;
            Process p;

            if (show.VideoFileCollection.Count >= 1)
            {
                pi = new ProcessStartInfo();
                pi.FileName = Path.GetDirectoryName(new Uri(show.VideoFileCollection[0].ShowUriCollection[1].Uri).LocalPath);
                p = new Process();
                p.StartInfo = pi;
                p.Start();
            }
        }

        private void Complete_Columns_ColumnWidthChanged(object sender, ColumnInfoEventArgs e)
        {
            if (!AutoSizing)
                CompleteResized = true;

            AutoSizing = false;
        }

        private void CompleteShows_SortedRangeRows(object sender, SortRangeRowsEventArgs e)
        {
            CompleteShowsSorted = true;
            CompleteShowsAbsoluteColKeys = e.AbsoluteColKeys;
            CompleteShowsAcending = e.Ascending;
            CompleteShowsComparer = e.CellComparer;
            CompleteShowsSortRange = e.Range;
        }

        private void RefreshFailedShows_Click(object sender, System.EventArgs e)
        {
            UpdateFailShows();
        }

        private void Failed_Columns_ColumnWidthChanged(object sender, ColumnInfoEventArgs e)
        {
            if (!AutoSizing)
                FailedResized = true;

            AutoSizing = false;
        }

        private void FailShows_SortedRangeRows(object sender, SortRangeRowsEventArgs e)
        {
            FailShowsSorted = true;
            FailShowsAbsoluteColKeys = e.AbsoluteColKeys;
            FailShowsAcending = e.Ascending;
            FailShowsComparer = e.CellComparer;
            FailShowsSortRange = e.Range;
        }

        /// <summary>
        /// Resubmits a failed show by the name in column 0, then refreshes the queueable, queued
        /// and failed grids, since the show can move between them.
        /// </summary>
        private void FailedShowEnqueue_Click(object sender, PositionEventArgs e)
        {
            int row = e.Position.Row;
            // Column 0 is a plain text cell here, so its Value is the show name written by
            // UpdateFailShows.
            string showName = (string)FailShows[row, 0].Value;
            server.Enqueue(showName);
            UpdateShowsOnTivo();
            UpdateQueuedShows();
            UpdateFailShows();
        }

        /// <summary>
        /// Same play logic as CompleteCellButton_Click, reading the ShowQueueItem from the
        /// catalog's column 0 Tag.
        /// </summary>
        private void CatalogCellButton_Click(object sender, PositionEventArgs e)
        {
            int row = e.Position.Row;
            ShowQueueItem show = (ShowQueueItem)Catalog[row, 0].Tag;
            ProcessStartInfo pi;
            Process p;

            if (show.VideoFileCollection.Count >= 1)
            {
                pi = new ProcessStartInfo();
                pi.FileName = show.VideoFileCollection[0].ShowUriCollection[1].Uri.ToString();
                p = new Process();
                p.StartInfo = pi;
                p.Start();
            }
        }

        /// <summary>
        /// Same folder-opening logic as CompleteBrowseButton_Click, applied to the catalog row.
        /// </summary>
        private void CatalogBrowseButton_Click(object sender, PositionEventArgs e)
        {
            int row = e.Position.Row;
            ShowQueueItem show = (ShowQueueItem) Catalog[row, 0].Tag;
            ProcessStartInfo pi;
            Process p;

            if (show.VideoFileCollection.Count >= 1)
            {
                pi = new ProcessStartInfo();
                pi.FileName = Path.GetDirectoryName(new Uri(show.VideoFileCollection[0].ShowUriCollection[1].Uri).LocalPath);
                p = new Process();
                p.StartInfo = pi;
                p.Start();
            }
        }

        /// <summary>
        /// Deletes the checked catalog rows with DeleteMethod.Remove and refills the catalog. Only
        /// rows visible under the current title and episode filters can be checked, so hidden items
        /// are never deleted.
        /// </summary>
        private void CatalogButtonDelete_Click(object sender, System.EventArgs e)
        {
            for (int i = 1; i < Catalog.RowsCount; i++)
            {
                CheckBox checkBox = (CheckBox)Catalog[i, 0];
                if (checkBox.Checked.Equals(true))
                    DeleteShow((ShowQueueItem)Catalog[i, 0].Tag, DeleteMethod.Remove);

            }
            UpdateCatalog();
        }

        private void CatalogButtonDeleteSpec_Click(object sender, System.EventArgs e)
        {
            for (int i = 1; i < Catalog.RowsCount; i++)
            {
                CheckBox checkBox = (CheckBox)Catalog[i, 0];
                if (checkBox.Checked.Equals(true))
                    DeleteShow((ShowQueueItem)Catalog[i, 0].Tag, DeleteMethod.Specific);
            }
            
            UpdateCatalog();
        }

        private void CatalogButtonDeletePerm_Click(object sender, System.EventArgs e)
        {
            for (int i = 1; i < Catalog.RowsCount; i++)
            {
                CheckBox checkBox = (CheckBox)Catalog[i, 0];
                if (checkBox.Checked.Equals(true))
                    DeleteShow((ShowQueueItem)Catalog[i, 0].Tag, DeleteMethod.Permanent);
            }

            UpdateCatalog();
        }

        private void RefreshEncodedShows_Click(object sender, System.EventArgs e)
        {
            UpdateCatalog();
        }

        private void Catalog_Columns_ColumnWidthChanged(object sender, ColumnInfoEventArgs e)
        {
            if (!AutoSizing)
                CatalogResized = true;

            AutoSizing = false;
        }

        private void Catalog_SortedRangeRows(object sender, SortRangeRowsEventArgs e)
        {
            CatalogSorted = true;
            CatalogAbsoluteColKeys = e.AbsoluteColKeys;
            CatalogAcending = e.Ascending;
            CatalogComparer = e.CellComparer;
            CatalogSortRange = e.Range;
        }

        private void RefreshQueueShow_Click(object sender, System.EventArgs e)
        {
            UpdateShowsOnTivo();
        }

        private void ScheduleShow_Click(object sender, System.EventArgs e)
        {
            /* The data is contained down columns 1 and 2 while the status of the columns are contained in
             * column 0. Rows 1 through (Grid.RowCount - 1) are used for the show data. Row 0 is reserved for UI stuff.
             */

            // 1. Go through column 0, rows (1) to (RowCount - 1) and check thier row for being set.

            for (int i = 1; i < ShowsOnTivo.RowsCount; i++)
            {
                // Row 0 holds the header check box, so rows from 1 up are data check boxes created
                // unchecked by UpdateShowsOnTivoCallback.
                CheckBox box = (CheckBox)ShowsOnTivo[i, 0];
                // The show name in column 1 and the source name in column 2 are sent with a fixed
                // encoder file string to UEnqueue. A show is sent once for each checked row, so a
                // name that appears under two sources is queued per source.
                if (box.Checked)
                {
                    // 2. If the box is checked, then send the ShowName and SourceName to enqueue.
                    server.UEnqueue(
                       ShowsOnTivo[i, 1].Value.ToString(),
                       "WmvLow.wme",
                       ShowsOnTivo[i, 2].Value.ToString());
                }
            }

            // 3. Finished: Update the list.

            UpdateShowsOnTivo();
            // Refreshing both grids moves the newly queued shows out of the queueable list and
            // into the queued list. The confirmation appears even if no row was checked.
            UpdateQueuedShows();
            MessageBox.Show("The shows have been queued for encoding.");
        }

        private void ShowsOnTivo_Columns_ColumnWidthChanged(object sender, ColumnInfoEventArgs e)
        {
            if (!AutoSizing)
                ShowsOnTivoResized = true;

            AutoSizing = false;
        }

        private void ShowsOnTivo_SortedRangeRows(object sender, SortRangeRowsEventArgs e)
        {
            ShowsOnTivoSorted = true;
            ShowsOnTivoAbsoluteColKeys = e.AbsoluteColKeys; /* You can read the documentation for meaning */
            ShowsOnTivoAcending = e.Ascending; /* You can read the documentation for meaning */
            ShowsOnTivoComparer = e.CellComparer; /* You can read the documentation for meaning */
            ShowsOnTivoSortRange = e.Range; /* You can read the documentation for meaning */
        }

        /// <summary>
        /// Fires on every change of the button's Checked state, including the one caused by
        /// SetAutoTivoStatus or by checking the other button of the group.
        /// </summary>
        private void AutoTivoStatusOff_CheckedChanged(object sender, System.EventArgs e)
        {
            server.SetAutoTivo(false);
        }

        private void AutoTivoStatusOn_CheckedChanged(object sender, System.EventArgs e)
        {
            server.SetAutoTivo(true);
        }

        /// <summary>
        /// Opens the add/edit dialog pre-filled from the entry in the clicked row's Tag. It reshows
        /// the dialog until the input passes validation and is saved or the user leaves with
        /// anything but OK. Each field is then written back under the entry's id over a fresh
        /// connection.
        /// </summary>
        private void AutoTivoListEditButton_Click(object sender, PositionEventArgs e)
        {
            AutoTiVoEntry autoTivoEntry = (AutoTiVoEntry)AutoTivoList[e.Position.Row, 0].Tag;
            string id = autoTivoEntry.Id;

            AddEditAutoTivoItem newDialog = new AddEditAutoTivoItem();
            newDialog.EditAutoTivoTitleText.Text = autoTivoEntry.ShowFilter.Title;
            newDialog.EditAutoTivoEpisodeText.Text = autoTivoEntry.ShowFilter.Episode;
            newDialog.EditAutoTivoChannelText.Text = autoTivoEntry.ShowFilter.Channel;
            // Dates use format "d" with the invariant culture, giving month/day/four-digit-year
            // text that DateInvalid parses back the same way. Missing range ends leave their boxes
            // empty.
            if (autoTivoEntry.ShowFilter.AirRange.HasStart)
                newDialog.EditAutoTivoAirDateStart.Text = autoTivoEntry.ShowFilter.AirRange.Start.ToString("d", CultureInfo.InvariantCulture);
            if (autoTivoEntry.ShowFilter.AirRange.HasEnd) 
                newDialog.EditAutoTivoAirDateEnd.Text = autoTivoEntry.ShowFilter.AirRange.End.ToString("d", CultureInfo.InvariantCulture);
            if (autoTivoEntry.ShowFilter.CompleteRange.HasStart)
                newDialog.EditAutoTivoCompleteDateStart.Text = autoTivoEntry.ShowFilter.CompleteRange.Start.ToString("d", CultureInfo.InvariantCulture);
            if (autoTivoEntry.ShowFilter.CompleteRange.HasEnd)
                newDialog.EditAutoTivoCompleteDateEnd.Text = autoTivoEntry.ShowFilter.CompleteRange.End.ToString("d", CultureInfo.InvariantCulture);
            newDialog.EditAutoTivoActiveBox.Text = autoTivoEntry.Active.ToString();
            newDialog.EditAutoTivoEncoderBox.Text = autoTivoEntry.WmeFileToUse;
            string message;
            bool exit = false;

            // After a validation message the loop shows the same dialog again with the user's text
            // kept. Cancel or close ends the loop without saving.
            while (!exit && newDialog.ShowDialog() == DialogResult.OK)
            {
                string showText, episodeText, channelText, airDateStart, airDateEnd, completeDateStart, completeDateEnd, activeText, encoderText;
                showText = newDialog.EditAutoTivoTitleText.Text;
                episodeText = newDialog.EditAutoTivoEpisodeText.Text;
                channelText = newDialog.EditAutoTivoChannelText.Text;
                airDateStart = newDialog.EditAutoTivoAirDateStart.Text;
                airDateEnd = newDialog.EditAutoTivoAirDateEnd.Text;
                completeDateStart = newDialog.EditAutoTivoCompleteDateStart.Text;
                completeDateEnd = newDialog.EditAutoTivoCompleteDateEnd.Text;
                activeText = newDialog.EditAutoTivoActiveBox.Text;
                encoderText = newDialog.EditAutoTivoEncoderBox.Text;

                // At least one filter field must be filled. The Active and encoder boxes are not
                // part of this test, so an entry with only those two set is rejected.
                if ((null == showText || showText == String.Empty) && (null == episodeText || episodeText == String.Empty) &&
                    (null == channelText || channelText == String.Empty) && (null == airDateStart || airDateStart == String.Empty) &&
                    (null == airDateEnd || airDateEnd == String.Empty) && (null == completeDateStart || completeDateStart == String.Empty) &&
                    (null == completeDateEnd || completeDateEnd == String.Empty))
                {
                    MessageBox.Show("Atleast one of Show Name, Episode, Channel, Air Date or Complete Date needs to contain data.");
                    continue;
                }
                
                message = null;

                // The else-if chain stops at the first bad date, so only one message is shown per
                // attempt and message stays null when all four dates are valid or empty.
                if (DateInvalid(airDateStart, ref message, "Air date - start")) { }
                else if (DateInvalid(airDateEnd, ref message, "Air date - end")) { }
                else if (DateInvalid(completeDateStart, ref message, "Complete date - start")) { }
                else if (DateInvalid(completeDateEnd, ref message, "Complete date - end")) { }

                if (null != message)
                    MessageBox.Show(message);
                else
                {
                    // A separate short-lived connection is opened for the writes.
                    // CreateEtiVoServer throws on failure, so the finally block only runs once a
                    // connection exists.
                    EtiVoServer etiVo = CreateEtiVoServer();

                    try
                    {
                        CodeResult result;

                        result = (CodeResult)etiVo.SetAutoTiVoEntry(id, Commands.FilterTitle, showText);
                        result = (CodeResult)etiVo.SetAutoTiVoEntry(id, Commands.FilterEpisode, episodeText);
                        result = (CodeResult)etiVo.SetAutoTiVoEntry(id, Commands.FilterChannel, channelText);
                        result = (CodeResult)etiVo.SetAutoTiVoEntry(id, Commands.FilterAirDateStart, airDateStart);
                        result = (CodeResult)etiVo.SetAutoTiVoEntry(id, Commands.FilterAirDateEnd, airDateEnd);
                        result = (CodeResult)etiVo.SetAutoTiVoEntry(id, Commands.FilterCompleteDateStart, completeDateStart);
                        result = (CodeResult)etiVo.SetAutoTiVoEntry(id, Commands.FilterCompleteDateEnd, completeDateEnd);
                        result = (CodeResult)etiVo.SetAutoTiVoEntry(id, Commands.AutoTiVoEntryActive, activeText);
                        result = (CodeResult)etiVo.SetAutoTiVoEntry(id, Commands.WmeFile, encoderText);
                    }
                    finally
                    {
                        if (null != etiVo)
                            etiVo.Dispose();
                    }

                    // Setting exit ends the loop on the next check, before ShowDialog runs again.
                    exit = true;

                    UpdateAutoTivoList();
                }
            }

            newDialog.Dispose();
        }

        /// <summary>
        /// Deletes the AutoTivo entry of the clicked row over the shared connection and refills the
        /// grid. The entry comes from the Edit button's Tag in column 0 of the same row, because
        /// the Delete button carries no Tag.
        /// </summary>
        private void AutoTivoListDeleteButton_Click(object sender, PositionEventArgs e)
        {
            AutoTiVoEntry autoTivoEntry = (AutoTiVoEntry)AutoTivoList[e.Position.Row, 0].Tag;
            string id = autoTivoEntry.Id;

            server.DeleteAutoTiVoEntry(id);

            UpdateAutoTivoList();
        }

        /// <summary>
        /// Same dialog loop and validation as the edit handler, starting from an empty dialog. A
        /// valid submission creates a new entry on the server, uses the returned Id, and sets all
        /// nine fields on it.
        /// </summary>
        private void AddAutoTivoItem_Click(object sender, System.EventArgs e)
        {
            AddEditAutoTivoItem newDialog = new AddEditAutoTivoItem();
            string message;
            bool exit = false;

            while (!exit && newDialog.ShowDialog() == DialogResult.OK)
            {
                string showText, episodeText, channelText, airDateStart, airDateEnd, completeDateStart, completeDateEnd, activeText, encoderText;
                showText = newDialog.EditAutoTivoTitleText.Text;
                episodeText = newDialog.EditAutoTivoEpisodeText.Text;
                channelText = newDialog.EditAutoTivoChannelText.Text;
                airDateStart = newDialog.EditAutoTivoAirDateStart.Text;
                airDateEnd = newDialog.EditAutoTivoAirDateEnd.Text;
                completeDateStart = newDialog.EditAutoTivoCompleteDateStart.Text;
                completeDateEnd = newDialog.EditAutoTivoCompleteDateEnd.Text;
                activeText = newDialog.EditAutoTivoActiveBox.Text;
                encoderText = newDialog.EditAutoTivoEncoderBox.Text;

                if ((null == showText || showText == String.Empty) && (null == episodeText || episodeText == String.Empty) &&
                    (null == channelText || channelText == String.Empty) && (null == airDateStart || airDateStart == String.Empty) &&
                    (null == airDateEnd || airDateEnd == String.Empty) && (null == completeDateStart || completeDateStart == String.Empty) &&
                    (null == completeDateEnd || completeDateEnd == String.Empty))
                {
                    MessageBox.Show("Atleast one of Show Name, Episode, Channel, Air Date or Complete Date needs to contain data.");
                    continue;
                }

                message = null;

                if (DateInvalid(airDateStart, ref message, "Air date - start")) { }
                else if (DateInvalid(airDateEnd, ref message, "Air date - end")) { }
                else if (DateInvalid(completeDateStart, ref message, "Complete date - start")) { }
                else if (DateInvalid(completeDateEnd, ref message, "Complete date - end")) { }

                if (null != message)
                    MessageBox.Show(message);
                else
                {
                    // The using block disposes the short-lived connection even if one of the
                    // writes throws.
                    using (EtiVoServer etiVo = CreateEtiVoServer())
                    {
                        CodeResult result;
                        string id;
                        AutoTiVoEntryCreatedResult specificResult;

                        // The server creates the entry first and returns its Id. Every following
                        // SetAutoTiVoEntry call targets that Id.
                        specificResult =
                          (AutoTiVoEntryCreatedResult)
                             (etiVo.CreateAutoTiVoEntry());

                        id = specificResult.Id;

                        result =
                            (CodeResult)etiVo.SetAutoTiVoEntry(
                                id, Commands.FilterTitle, showText);
                        result =
                            (CodeResult)etiVo.SetAutoTiVoEntry(
                                id, Commands.FilterEpisode, episodeText);
                        result =
                            (CodeResult)etiVo.SetAutoTiVoEntry(
                                id, Commands.FilterChannel, channelText);
                        result =
                            (CodeResult)etiVo.SetAutoTiVoEntry(
                                id, Commands.FilterAirDateStart, airDateStart);
                        result =
                            (CodeResult)etiVo.SetAutoTiVoEntry(
                                id, Commands.FilterAirDateEnd, airDateEnd);
                        result =
                            (CodeResult)etiVo.SetAutoTiVoEntry(
                                id, Commands.FilterCompleteDateStart, completeDateStart);
                        result =
                            (CodeResult)etiVo.SetAutoTiVoEntry(
                                id, Commands.FilterCompleteDateEnd, completeDateEnd);
                        result =
                            (CodeResult)etiVo.SetAutoTiVoEntry(
                                id, Commands.AutoTiVoEntryActive, activeText);
                        result =
                            (CodeResult)etiVo.SetAutoTiVoEntry(
                                id, Commands.WmeFile, encoderText);
                    }

                    // The grid is refilled only after the connection has been disposed and the
                    // loop is marked to end.
                    exit = true;

                    UpdateAutoTivoList();
                }
            }

            newDialog.Dispose();
        }

        private void AutoTivoList_Columns_ColumnWidthChanged(object sender, ColumnInfoEventArgs e)
        {
            if (!AutoSizing)
                AutoTivoListResized = true;

            AutoSizing = false;
        }

        private void AutoTivoList_SortedRangeRows(object sender, SortRangeRowsEventArgs e)
        {
            AutoTivoListSorted = true;
            AutoTivoListAbsoluteColKeys = e.AbsoluteColKeys;
            AutoTivoListAcending = e.Ascending;
            AutoTivoListComparer = e.CellComparer;
            AutoTivoListSortRange = e.Range;
        }

        private void RefreshAutoTivoList_Click(object sender, System.EventArgs e)
        {
            UpdateAutoTivoList();
        }

        /// <summary>
        /// Repeats the load-time refresh in the same order on each timer tick. The queueable-shows
        /// fetch is skipped while a previous fetch is still running, because UpdateShowsOnTivo
        /// drops the request when UpdatingShowsList is set.
        /// </summary>
        private void RefreshTimer_Tick(object sender, System.EventArgs e)
        {
            SetAutoTivoStatus();

            SetStatus();

            UpdateQueuedShows();

            UpdateCompleteShows();

            UpdateFailShows();

            UpdateCatalog();
            
            UpdateShowsOnTivo();
            
            UpdateAutoTivoList();
        }

        #endregion
    }
}
