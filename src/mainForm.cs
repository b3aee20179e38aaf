/*
 * Keeps the desktop wallpaper rotating from a tray icon. The constructor loads saved lists and
 * options through xmlHandler, and a WinForms timer then fires masterTimer_Tick. Each tick takes
 * the next enabled source in turn: Panoramio search areas, local files or saved favorites. It then
 * sets the wallpaper through SystemParametersInfo. Panoramio images arrive later through the
 * panoramioHandeler event, which panoramioImages_handleImagesFromWeb moves onto the UI thread
 * before applying them. Several ArrayLists are kept in step with list boxes by index, and closing
 * the window only hides it to the tray; the two Exit menu items save state and end the process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Net;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
namespace WallChanger
{
    /// <summary>
    /// Owns the tray icon, the rotation timer and the persisted lists. Every handler runs on the UI
    /// thread, so the shared index fields need no locking between handlers.
    /// </summary>
    public class mainForm : Form
    {
        /// <summary>
        /// Win32 call used here only with SPI_SETDESKWALLPAPER, where lpvParam carries the full
        /// path of the image file to show; the returned status is not checked.
        /// </summary>
        [DllImport("USER32.DLL", EntryPoint = "SystemParametersInfo", SetLastError = true)]
        extern static Int32 SystemParametersInfo(Int32 uAction, Int32 uParam, String lpvParam, Int32 fuWinIni);
        /// <summary>
        /// Action code that asks Windows to set the desktop wallpaper from the file path passed as
        /// lpvParam.
        /// </summary>
        const Int32 SPI_SETDESKWALLPAPER = 20;
        /// <summary>
        /// Together with SPIF_SENDWININICHANGE this makes the flag value 3: the change is written
        /// to the user profile and then broadcast to running windows.
        /// </summary>
        const Int32 SPIF_UPDATEINIFILE = 0x1;
        const Int32 SPIF_SENDWININICHANGE = 2;
        private System.Windows.Forms.Button btnOkay;
        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Label lblTrackSetting;
        private System.Windows.Forms.Label lbl1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lstLocalImages;
        private System.Windows.Forms.Button btnAddLocalImages;
        private System.Windows.Forms.Button btnRemoveFromRotation;
        private System.Windows.Forms.GroupBox grpOptions;
        private System.Windows.Forms.GroupBox grpWebImages;
        private System.Windows.Forms.GroupBox grpImageRotation;
        private IContainer components = null;
        /// <summary>
        /// Downloads Panoramio images; the constructor subscribes to its handleImagesFromWeb event,
        /// and netimgData on it holds the data of the last fetched image.
        /// </summary>
        public panoramioHandeler panoramioImages = new panoramioHandeler();
        /// <summary>
        /// Holds the bytes of the latest downloaded image between its arrival and its use as a
        /// preview or wallpaper; it is replaced and then disposed inside each image callback.
        /// </summary>
        private Stream st = new MemoryStream();
        private WebClient client = new WebClient();
        /// <summary>
        /// Reads and writes the XML configuration, including the area, blocked, favorite and local
        /// image lists and the master options.
        /// </summary>
        private xmlHandler xmlConfig = new xmlHandler();
        /// <summary>
        /// Index into netImageSearchList of the next area to query; masterTimer_Tick wraps it to 0
        /// once it passes the last entry.
        /// </summary>
        private int currentPanSearchIndex = 0;
        /// <summary>
        /// Source that the next tick tries first: 0 is Panoramio, 1 is local files and 2 is
        /// favorites; values above 2 are reset to 0.
        /// </summary>
        private int imageTypeCycle = 0;
        /// <summary>
        /// Next position in lstFavorites to show; it wraps to 0 when it runs past the end of the
        /// list.
        /// </summary>
        public int currentFavImage = 0;
        /// <summary>
        /// Next position in lstLocalImages to show, wrapping the same way as currentFavImage.
        /// </summary>
        public int currentLocalImage = 0;
        /// <summary>
        /// Enabled flags for the three sources, using the same indices as imageTypeCycle and
        /// mirroring the three "Use ..." check boxes.
        /// </summary>
        private bool[] imageTypeSwitch = new bool[3];
        /// <summary>
        /// True only while the wallpaper is a Panoramio download; this gates adding the current
        /// wallpaper to favorites, which copies currentPaper.img.
        /// </summary>
        private bool currentImageIsPanoramio = false;
        /// <summary>
        /// Loop guard for masterTimer_Tick; once one source has been handled, the other branches in
        /// the same pass are skipped.
        /// </summary>
        private bool processedUpdateRequest = false;
        private System.Windows.Forms.Button btnAddSearchWord;
        private System.Windows.Forms.Button btnRemoveSearchWord;
        private System.Windows.Forms.NotifyIcon systrayMain;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabOptions;
        private System.Windows.Forms.TabPage tabLocalImages;
        private Label label2;
        private TabPage tabNetImages;
        private Label label3;
        private PictureBox picPoweredByGoogle;
        private PictureBox pictureBox2;
        private TabPage tabNetImagesData;
        private Label label5;
        public ListBox lstSearchWords;
        public TextBox txtAddSearchWord;
        public WebBrowser webBrowser1;
        public PictureBox picNetImagesPreview;
        private Button btnPanPreviewArea;
        private GroupBox groupBox2;
        private Label label7;
        private Label label6;
        private GroupBox groupBox1;
        private Panel panel1;
        private Label label8;
        private Label label9;
        private Label lblPanImgTitle;
        private Label lblPanImgAuthor;
        private ToolStripMenuItem fileToolStripMenuItem1;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ContextMenuStrip contextSysTray;
        private ToolStripTextBox toolStripTextBox1;
        private ToolStripMenuItem openOptionsToolStripMenuItem;
        private LinkLabel lbllnkPanImgHome;
        private LinkLabel lbllnkPanImgURL;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripTextBox toolStripTextBox2;
        private ToolStripMenuItem imageAuthorToolStripMenuItem;
        private ToolStripMenuItem imageTitleToolStripMenuItem;
        private ToolStripMenuItem imageHomeToolStripMenuItem;
        private ToolStripMenuItem imageDirectURLToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripTextBox toolStripTextBox3;
        private ToolStripMenuItem skipToNextImageToolStripMenuItem;
        private ToolStripMenuItem jumpToPanoramioSectionToolStripMenuItem;
        private ToolStripMenuItem addCurrentWallpaperToFavoritesToolStripMenuItem;
        private ToolStripMenuItem addPanoramioImageToBlockListToolStripMenuItem;
        private ToolStripMenuItem addPanoramioAuthorToBlockListToolStripMenuItem;
        private TabPage tabFavorites;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem exitToolStripMenuItem1;
        public TrackBar trackInterval;
        public CheckBox chkEnabled;
        public CheckBox chkAutoChangeEnabledOnStart;
        /// <summary>
        /// Drives rotation; it is recreated by initMasterTimer and its Interval is in milliseconds,
        /// the trackbar minutes times 60000.
        /// </summary>
        private System.Windows.Forms.Timer masterTimer;
        public ToolStripMenuItem disableWallpaperChangesToolStripMenuItem;
        private GroupBox groupBox3;
        private Button btnSetFav;
        private Label label4;
        private PictureBox picFavPreview;
        private ListBox lstFavorites;
        private Image currentWallpaper;
        private Button btnSetLocalImageAsWallpaper;
        private Label label10;
        private PictureBox picLocalImagepreview;
        private OpenFileDialog dlgFileDialog;
        private ToolStripMenuItem imageAreaToolStripMenuItem;
        private ImageList imglstSystrayIcons;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem2;
        private Button btnAllowSelected;
        private ListBox lstBlockedList;
        public CheckBox chkStartMinimized;
        public CheckBox chkUseFavimages;
        public CheckBox chkUsePanImages;
        public CheckBox chkUseLocalImages;
        private ToolStripMenuItem donateToolStripMenuItem;
        private ToolStripMenuItem eMailVelvaRioToolStripMenuItem;
        /// <summary>
        /// Panoramio image IDs, loaded from and saved to the config unchanged by the code in this
        /// class.
        /// </summary>
        public System.Collections.ArrayList usedPicIDs;
        /// <summary>
        /// Area entries stored as "tag-searchString"; the tag is the text before the first '-', and
        /// each index matches lstSearchWords.
        /// </summary>
        public System.Collections.ArrayList netImageSearchList;
        /// <summary>
        /// Blocked entries are either "imageID|title" for single images or a bare author name; each
        /// index matches lstBlockedList.
        /// </summary>
        public System.Collections.ArrayList blockedImagesList;
        /// <summary>
        /// Local image entries stored as "fileName|fullPath"; each index matches lstLocalImages, so
        /// removals must use the same index in both.
        /// </summary>
        public System.Collections.ArrayList localImageList;
        /// <summary>
        /// Besides the designer container, it disposes the tray icon and its menu so the icon
        /// leaves the notification area when the form goes away.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                systrayMain.Dispose();
                contextSysTray.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the control tree and wires the event handlers used below. The trackbar allows 1
        /// to 500 minutes, tab index 2 holds the map browser and tab index 4 holds the favorites.
        /// ValueChanged on trackInterval is routed to trackInterval_Scroll, so any change to its
        /// value, including one made while loading, runs that handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
            this.btnOkay = new System.Windows.Forms.Button();
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trackInterval = new System.Windows.Forms.TrackBar();
            this.lblTrackSetting = new System.Windows.Forms.Label();
            this.lbl1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lstLocalImages = new System.Windows.Forms.ListBox();
            this.lstSearchWords = new System.Windows.Forms.ListBox();
            this.btnAddLocalImages = new System.Windows.Forms.Button();
            this.btnRemoveFromRotation = new System.Windows.Forms.Button();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkUseFavimages = new System.Windows.Forms.CheckBox();
            this.chkUsePanImages = new System.Windows.Forms.CheckBox();
            this.chkUseLocalImages = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbllnkPanImgURL = new System.Windows.Forms.LinkLabel();
            this.lbllnkPanImgHome = new System.Windows.Forms.LinkLabel();
            this.lblPanImgTitle = new System.Windows.Forms.Label();
            this.lblPanImgAuthor = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkStartMinimized = new System.Windows.Forms.CheckBox();
            this.chkAutoChangeEnabledOnStart = new System.Windows.Forms.CheckBox();
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.grpWebImages = new System.Windows.Forms.GroupBox();
            this.btnPanPreviewArea = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.picPoweredByGoogle = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.picNetImagesPreview = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAddSearchWord = new System.Windows.Forms.TextBox();
            this.btnAddSearchWord = new System.Windows.Forms.Button();
            this.btnRemoveSearchWord = new System.Windows.Forms.Button();
            this.grpImageRotation = new System.Windows.Forms.GroupBox();
            this.btnSetLocalImageAsWallpaper = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.picLocalImagepreview = new System.Windows.Forms.PictureBox();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.systrayMain = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextSysTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.disableWallpaperChangesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBox2 = new System.Windows.Forms.ToolStripTextBox();
            this.imageAreaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageAuthorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageTitleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageHomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageDirectURLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBox3 = new System.Windows.Forms.ToolStripTextBox();
            this.skipToNextImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jumpToPanoramioSectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addPanoramioImageToBlockListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addPanoramioAuthorToBlockListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCurrentWallpaperToFavoritesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabOptions = new System.Windows.Forms.TabPage();
            this.tabLocalImages = new System.Windows.Forms.TabPage();
            this.tabNetImages = new System.Windows.Forms.TabPage();
            this.tabNetImagesData = new System.Windows.Forms.TabPage();
            this.btnAllowSelected = new System.Windows.Forms.Button();
            this.lstBlockedList = new System.Windows.Forms.ListBox();
            this.tabFavorites = new System.Windows.Forms.TabPage();
            this.btnSetFav = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.picFavPreview = new System.Windows.Forms.PictureBox();
            this.lstFavorites = new System.Windows.Forms.ListBox();
            this.dlgFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.imglstSystrayIcons = new System.Windows.Forms.ImageList(this.components);
            this.donateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eMailVelvaRioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackInterval)).BeginInit();
            this.grpOptions.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.grpWebImages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPoweredByGoogle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNetImagesPreview)).BeginInit();
            this.grpImageRotation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLocalImagepreview)).BeginInit();
            this.contextSysTray.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabOptions.SuspendLayout();
            this.tabLocalImages.SuspendLayout();
            this.tabNetImages.SuspendLayout();
            this.tabNetImagesData.SuspendLayout();
            this.tabFavorites.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFavPreview)).BeginInit();
            this.SuspendLayout();
            this.btnOkay.Location = new System.Drawing.Point(385, 37);
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.Size = new System.Drawing.Size(97, 23);
            this.btnOkay.TabIndex = 2;
            this.btnOkay.Text = "Okay";
            this.btnOkay.UseVisualStyleBackColor = true;
            this.btnOkay.Click += new System.EventHandler(this.btnOkay_Click);
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.helpToolStripMenuItem});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(520, 24);
            this.menuMain.TabIndex = 5;
            this.menuMain.Text = "menuStrip1";
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem1.Text = "File";
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkForUpdatesToolStripMenuItem,
            this.aboutToolStripMenuItem2,
            this.donateToolStripMenuItem,
            this.eMailVelvaRioToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check For Updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            this.aboutToolStripMenuItem2.Name = "aboutToolStripMenuItem2";
            this.aboutToolStripMenuItem2.Size = new System.Drawing.Size(176, 22);
            this.aboutToolStripMenuItem2.Text = "About";
            this.aboutToolStripMenuItem2.Click += new System.EventHandler(this.aboutToolStripMenuItem2_Click);
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.aboutToolStripMenuItem.Text = "About";
            this.trackInterval.AutoSize = false;
            this.trackInterval.BackColor = System.Drawing.Color.White;
            this.trackInterval.Location = new System.Drawing.Point(5, 37);
            this.trackInterval.Maximum = 500;
            this.trackInterval.Minimum = 1;
            this.trackInterval.Name = "trackInterval";
            this.trackInterval.Size = new System.Drawing.Size(196, 23);
            this.trackInterval.TabIndex = 6;
            this.trackInterval.Value = 1;
            this.trackInterval.ValueChanged += new System.EventHandler(this.trackInterval_Scroll);
            this.lblTrackSetting.AutoSize = true;
            this.lblTrackSetting.Location = new System.Drawing.Point(306, 42);
            this.lblTrackSetting.Name = "lblTrackSetting";
            this.lblTrackSetting.Size = new System.Drawing.Size(13, 13);
            this.lblTrackSetting.TabIndex = 7;
            this.lblTrackSetting.Text = "0";
            this.lbl1.AutoSize = true;
            this.lbl1.Location = new System.Drawing.Point(190, 42);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(116, 13);
            this.lbl1.TabIndex = 8;
            this.lbl1.Text = "Cycle Wallpaper every:";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(325, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = " (Minutes)";
            this.lstLocalImages.FormattingEnabled = true;
            this.lstLocalImages.HorizontalScrollbar = true;
            this.lstLocalImages.Location = new System.Drawing.Point(9, 19);
            this.lstLocalImages.Name = "lstLocalImages";
            this.lstLocalImages.Size = new System.Drawing.Size(355, 212);
            this.lstLocalImages.TabIndex = 12;
            this.lstLocalImages.SelectedIndexChanged += new System.EventHandler(this.lstLocalImages_SelectedIndexChanged);
            this.lstSearchWords.FormattingEnabled = true;
            this.lstSearchWords.Location = new System.Drawing.Point(6, 19);
            this.lstSearchWords.Name = "lstSearchWords";
            this.lstSearchWords.Size = new System.Drawing.Size(196, 69);
            this.lstSearchWords.TabIndex = 13;
            this.btnAddLocalImages.Location = new System.Drawing.Point(369, 153);
            this.btnAddLocalImages.Name = "btnAddLocalImages";
            this.btnAddLocalImages.Size = new System.Drawing.Size(122, 22);
            this.btnAddLocalImages.TabIndex = 14;
            this.btnAddLocalImages.Text = "Add Images To List";
            this.btnAddLocalImages.UseVisualStyleBackColor = true;
            this.btnAddLocalImages.Click += new System.EventHandler(this.btnAddLocalImages_Click);
            this.btnRemoveFromRotation.Location = new System.Drawing.Point(369, 181);
            this.btnRemoveFromRotation.Name = "btnRemoveFromRotation";
            this.btnRemoveFromRotation.Size = new System.Drawing.Size(122, 22);
            this.btnRemoveFromRotation.TabIndex = 15;
            this.btnRemoveFromRotation.Text = "Remove Selected";
            this.btnRemoveFromRotation.UseVisualStyleBackColor = true;
            this.btnRemoveFromRotation.Click += new System.EventHandler(this.btnRemoveFromRotation_Click);
            this.grpOptions.Controls.Add(this.groupBox3);
            this.grpOptions.Controls.Add(this.groupBox2);
            this.grpOptions.Controls.Add(this.groupBox1);
            this.grpOptions.Location = new System.Drawing.Point(6, 6);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(500, 244);
            this.grpOptions.TabIndex = 17;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "Options";
            this.groupBox3.Controls.Add(this.chkUseFavimages);
            this.groupBox3.Controls.Add(this.chkUsePanImages);
            this.groupBox3.Controls.Add(this.chkUseLocalImages);
            this.groupBox3.Location = new System.Drawing.Point(333, 20);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(161, 150);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Wallpaper Rotation Options";
            this.chkUseFavimages.AutoSize = true;
            this.chkUseFavimages.Location = new System.Drawing.Point(6, 72);
            this.chkUseFavimages.Name = "chkUseFavimages";
            this.chkUseFavimages.Size = new System.Drawing.Size(123, 17);
            this.chkUseFavimages.TabIndex = 2;
            this.chkUseFavimages.Text = "Use Favorite Images";
            this.chkUseFavimages.UseVisualStyleBackColor = true;
            this.chkUseFavimages.CheckedChanged += new System.EventHandler(this.chkUseFavimages_CheckedChanged);
            this.chkUsePanImages.AutoSize = true;
            this.chkUsePanImages.Location = new System.Drawing.Point(6, 49);
            this.chkUsePanImages.Name = "chkUsePanImages";
            this.chkUsePanImages.Size = new System.Drawing.Size(135, 17);
            this.chkUsePanImages.TabIndex = 1;
            this.chkUsePanImages.Text = "Use Panoramio Images";
            this.chkUsePanImages.UseVisualStyleBackColor = true;
            this.chkUsePanImages.CheckedChanged += new System.EventHandler(this.chkUsePanImages_CheckedChanged);
            this.chkUseLocalImages.AutoSize = true;
            this.chkUseLocalImages.Location = new System.Drawing.Point(6, 26);
            this.chkUseLocalImages.Name = "chkUseLocalImages";
            this.chkUseLocalImages.Size = new System.Drawing.Size(111, 17);
            this.chkUseLocalImages.TabIndex = 0;
            this.chkUseLocalImages.Text = "Use Local Images";
            this.chkUseLocalImages.UseVisualStyleBackColor = true;
            this.chkUseLocalImages.CheckedChanged += new System.EventHandler(this.chkUseLocalImages_CheckedChanged);
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Location = new System.Drawing.Point(6, 19);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(321, 151);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "PanOramio Current Image Options";
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.lbllnkPanImgURL);
            this.panel1.Controls.Add(this.lbllnkPanImgHome);
            this.panel1.Controls.Add(this.lblPanImgTitle);
            this.panel1.Controls.Add(this.lblPanImgAuthor);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Location = new System.Drawing.Point(6, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(301, 103);
            this.panel1.TabIndex = 5;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.lbllnkPanImgURL.AutoSize = true;
            this.lbllnkPanImgURL.Location = new System.Drawing.Point(99, 53);
            this.lbllnkPanImgURL.Name = "lbllnkPanImgURL";
            this.lbllnkPanImgURL.Size = new System.Drawing.Size(0, 13);
            this.lbllnkPanImgURL.TabIndex = 10;
            this.lbllnkPanImgURL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbllnkPanImgURL_LinkClicked);
            this.lbllnkPanImgHome.AutoSize = true;
            this.lbllnkPanImgHome.Location = new System.Drawing.Point(99, 82);
            this.lbllnkPanImgHome.Name = "lbllnkPanImgHome";
            this.lbllnkPanImgHome.Size = new System.Drawing.Size(0, 13);
            this.lbllnkPanImgHome.TabIndex = 9;
            this.lbllnkPanImgHome.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbllnkPanImgHome_LinkClicked);
            this.lblPanImgTitle.Location = new System.Drawing.Point(100, 29);
            this.lblPanImgTitle.Name = "lblPanImgTitle";
            this.lblPanImgTitle.Size = new System.Drawing.Size(170, 23);
            this.lblPanImgTitle.TabIndex = 6;
            this.lblPanImgTitle.Text = "None";
            this.lblPanImgAuthor.Location = new System.Drawing.Point(99, 7);
            this.lblPanImgAuthor.Name = "lblPanImgAuthor";
            this.lblPanImgAuthor.Size = new System.Drawing.Size(170, 23);
            this.lblPanImgAuthor.TabIndex = 5;
            this.lblPanImgAuthor.Text = "None";
            this.label7.Location = new System.Drawing.Point(3, 29);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 22);
            this.label7.TabIndex = 2;
            this.label7.Text = "Image Title:";
            this.label8.Location = new System.Drawing.Point(4, 78);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(78, 17);
            this.label8.TabIndex = 4;
            this.label8.Text = "Image Home:";
            this.label6.Location = new System.Drawing.Point(4, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(78, 23);
            this.label6.TabIndex = 1;
            this.label6.Text = "Image Author:";
            this.label9.Location = new System.Drawing.Point(3, 53);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 25);
            this.label9.TabIndex = 3;
            this.label9.Text = "Image  URL:";
            this.groupBox1.Controls.Add(this.chkStartMinimized);
            this.groupBox1.Controls.Add(this.chkAutoChangeEnabledOnStart);
            this.groupBox1.Controls.Add(this.chkEnabled);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lbl1);
            this.groupBox1.Controls.Add(this.lblTrackSetting);
            this.groupBox1.Controls.Add(this.trackInterval);
            this.groupBox1.Controls.Add(this.btnOkay);
            this.groupBox1.Location = new System.Drawing.Point(5, 169);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(489, 68);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Master Options";
            this.chkStartMinimized.AutoSize = true;
            this.chkStartMinimized.Location = new System.Drawing.Point(294, 19);
            this.chkStartMinimized.Name = "chkStartMinimized";
            this.chkStartMinimized.Size = new System.Drawing.Size(97, 17);
            this.chkStartMinimized.TabIndex = 12;
            this.chkStartMinimized.Text = "Start Minimized";
            this.chkStartMinimized.UseVisualStyleBackColor = true;
            this.chkAutoChangeEnabledOnStart.AutoSize = true;
            this.chkAutoChangeEnabledOnStart.Location = new System.Drawing.Point(16, 19);
            this.chkAutoChangeEnabledOnStart.Name = "chkAutoChangeEnabledOnStart";
            this.chkAutoChangeEnabledOnStart.Size = new System.Drawing.Size(153, 17);
            this.chkAutoChangeEnabledOnStart.TabIndex = 11;
            this.chkAutoChangeEnabledOnStart.Text = "Enable Auto Cycle on Start";
            this.chkAutoChangeEnabledOnStart.UseVisualStyleBackColor = true;
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new System.Drawing.Point(175, 19);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(113, 17);
            this.chkEnabled.TabIndex = 10;
            this.chkEnabled.Text = "Enable Auto Cycle";
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
            this.grpWebImages.Controls.Add(this.btnPanPreviewArea);
            this.grpWebImages.Controls.Add(this.label5);
            this.grpWebImages.Controls.Add(this.pictureBox2);
            this.grpWebImages.Controls.Add(this.picPoweredByGoogle);
            this.grpWebImages.Controls.Add(this.label3);
            this.grpWebImages.Controls.Add(this.picNetImagesPreview);
            this.grpWebImages.Controls.Add(this.label2);
            this.grpWebImages.Controls.Add(this.txtAddSearchWord);
            this.grpWebImages.Controls.Add(this.btnAddSearchWord);
            this.grpWebImages.Controls.Add(this.lstSearchWords);
            this.grpWebImages.Controls.Add(this.btnRemoveSearchWord);
            this.grpWebImages.Location = new System.Drawing.Point(5, 3);
            this.grpWebImages.Name = "grpWebImages";
            this.grpWebImages.Size = new System.Drawing.Size(498, 167);
            this.grpWebImages.TabIndex = 18;
            this.grpWebImages.TabStop = false;
            this.grpWebImages.Text = "Panoramio.com image search locations";
            this.btnPanPreviewArea.Location = new System.Drawing.Point(109, 141);
            this.btnPanPreviewArea.Name = "btnPanPreviewArea";
            this.btnPanPreviewArea.Size = new System.Drawing.Size(90, 20);
            this.btnPanPreviewArea.TabIndex = 27;
            this.btnPanPreviewArea.Text = "Preview Area";
            this.btnPanPreviewArea.UseVisualStyleBackColor = true;
            this.btnPanPreviewArea.Click += new System.EventHandler(this.btnPanPreviewArea_Click);
            this.label5.Location = new System.Drawing.Point(205, 107);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(123, 41);
            this.label5.TabIndex = 26;
            this.label5.Text = "Zoom closer on map to narrow picture search in area";
            this.pictureBox2.Image = WallChanger.Properties.Resources.panoram;
            this.pictureBox2.Location = new System.Drawing.Point(208, 53);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(120, 35);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 23;
            this.pictureBox2.TabStop = false;
            this.picPoweredByGoogle.Image = WallChanger.Properties.Resources.powered_by_google_135x35;
            this.picPoweredByGoogle.Location = new System.Drawing.Point(208, 14);
            this.picPoweredByGoogle.Name = "picPoweredByGoogle";
            this.picPoweredByGoogle.Size = new System.Drawing.Size(120, 33);
            this.picPoweredByGoogle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picPoweredByGoogle.TabIndex = 22;
            this.picPoweredByGoogle.TabStop = false;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(334, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(142, 13);
            this.label3.TabIndex = 21;
            this.label3.Text = "Random Preview From Area:";
            this.picNetImagesPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.picNetImagesPreview.Location = new System.Drawing.Point(334, 30);
            this.picNetImagesPreview.Name = "picNetImagesPreview";
            this.picNetImagesPreview.Size = new System.Drawing.Size(158, 122);
            this.picNetImagesPreview.TabIndex = 20;
            this.picNetImagesPreview.TabStop = false;
            this.picNetImagesPreview.Click += new System.EventHandler(this.picNetImagesPreview_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 99);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(116, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Tag Name for Location";
            this.txtAddSearchWord.Location = new System.Drawing.Point(6, 115);
            this.txtAddSearchWord.Name = "txtAddSearchWord";
            this.txtAddSearchWord.Size = new System.Drawing.Size(196, 20);
            this.txtAddSearchWord.TabIndex = 18;
            this.btnAddSearchWord.Location = new System.Drawing.Point(6, 141);
            this.btnAddSearchWord.Name = "btnAddSearchWord";
            this.btnAddSearchWord.Size = new System.Drawing.Size(97, 20);
            this.btnAddSearchWord.TabIndex = 16;
            this.btnAddSearchWord.Text = "Add Area";
            this.btnAddSearchWord.UseVisualStyleBackColor = true;
            this.btnAddSearchWord.Click += new System.EventHandler(this.btnAddSearchWord_Click);
            this.btnRemoveSearchWord.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveSearchWord.Location = new System.Drawing.Point(144, 93);
            this.btnRemoveSearchWord.Margin = new System.Windows.Forms.Padding(0);
            this.btnRemoveSearchWord.Name = "btnRemoveSearchWord";
            this.btnRemoveSearchWord.Size = new System.Drawing.Size(58, 19);
            this.btnRemoveSearchWord.TabIndex = 17;
            this.btnRemoveSearchWord.Text = "Remove";
            this.btnRemoveSearchWord.UseVisualStyleBackColor = true;
            this.btnRemoveSearchWord.Click += new System.EventHandler(this.btnRemoveSearchWord_Click);
            this.grpImageRotation.Controls.Add(this.btnSetLocalImageAsWallpaper);
            this.grpImageRotation.Controls.Add(this.label10);
            this.grpImageRotation.Controls.Add(this.picLocalImagepreview);
            this.grpImageRotation.Controls.Add(this.lstLocalImages);
            this.grpImageRotation.Controls.Add(this.btnAddLocalImages);
            this.grpImageRotation.Controls.Add(this.btnRemoveFromRotation);
            this.grpImageRotation.Location = new System.Drawing.Point(6, 6);
            this.grpImageRotation.Name = "grpImageRotation";
            this.grpImageRotation.Size = new System.Drawing.Size(498, 237);
            this.grpImageRotation.TabIndex = 19;
            this.grpImageRotation.TabStop = false;
            this.grpImageRotation.Text = "Local Images";
            this.btnSetLocalImageAsWallpaper.Location = new System.Drawing.Point(369, 209);
            this.btnSetLocalImageAsWallpaper.Name = "btnSetLocalImageAsWallpaper";
            this.btnSetLocalImageAsWallpaper.Size = new System.Drawing.Size(122, 22);
            this.btnSetLocalImageAsWallpaper.TabIndex = 18;
            this.btnSetLocalImageAsWallpaper.Text = "Set as Wallpaper";
            this.btnSetLocalImageAsWallpaper.UseVisualStyleBackColor = true;
            this.btnSetLocalImageAsWallpaper.Click += new System.EventHandler(this.btnSetLocalImageAsWallpaper_Click);
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(370, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(45, 13);
            this.label10.TabIndex = 17;
            this.label10.Text = "Preview";
            this.picLocalImagepreview.Location = new System.Drawing.Point(369, 32);
            this.picLocalImagepreview.Name = "picLocalImagepreview";
            this.picLocalImagepreview.Size = new System.Drawing.Size(122, 115);
            this.picLocalImagepreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLocalImagepreview.TabIndex = 16;
            this.picLocalImagepreview.TabStop = false;
            this.webBrowser1.AllowWebBrowserDrop = false;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(5, 173);
            this.webBrowser1.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Size = new System.Drawing.Size(498, 416);
            this.webBrowser1.TabIndex = 20;
            this.webBrowser1.WebBrowserShortcutsEnabled = false;
            this.systrayMain.ContextMenuStrip = this.contextSysTray;
            this.systrayMain.Icon = ((System.Drawing.Icon)(resources.GetObject("systrayMain.Icon")));
            this.systrayMain.Text = "VelvaRio World Display";
            this.systrayMain.Visible = true;
            this.systrayMain.DoubleClick += new System.EventHandler(this.systrayMain_DoubleClick);
            this.contextSysTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBox1,
            this.disableWallpaperChangesToolStripMenuItem,
            this.openOptionsToolStripMenuItem,
            this.toolStripSeparator2,
            this.toolStripTextBox2,
            this.imageAreaToolStripMenuItem,
            this.imageAuthorToolStripMenuItem,
            this.imageTitleToolStripMenuItem,
            this.imageHomeToolStripMenuItem,
            this.imageDirectURLToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripTextBox3,
            this.skipToNextImageToolStripMenuItem,
            this.jumpToPanoramioSectionToolStripMenuItem,
            this.addPanoramioImageToBlockListToolStripMenuItem,
            this.addPanoramioAuthorToBlockListToolStripMenuItem,
            this.addCurrentWallpaperToFavoritesToolStripMenuItem,
            this.toolStripSeparator3,
            this.exitToolStripMenuItem1});
            this.contextSysTray.Name = "contextSysTray";
            this.contextSysTray.Size = new System.Drawing.Size(312, 377);
            this.toolStripTextBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.ReadOnly = true;
            this.toolStripTextBox1.Size = new System.Drawing.Size(225, 21);
            this.toolStripTextBox1.Text = "VelvaRio World Display";
            this.disableWallpaperChangesToolStripMenuItem.Name = "disableWallpaperChangesToolStripMenuItem";
            this.disableWallpaperChangesToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
            this.disableWallpaperChangesToolStripMenuItem.Text = "Disable Auto Wallpaper Changes";
            this.disableWallpaperChangesToolStripMenuItem.Click += new System.EventHandler(this.disableWallpaperChangesToolStripMenuItem_Click);
            this.openOptionsToolStripMenuItem.Name = "openOptionsToolStripMenuItem";
            this.openOptionsToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
            this.openOptionsToolStripMenuItem.Text = "Open Options...";
            this.openOptionsToolStripMenuItem.Click += new System.EventHandler(this.openOptionsToolStripMenuItem_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(308, 6);
            this.toolStripTextBox2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripTextBox2.Name = "toolStripTextBox2";
            this.toolStripTextBox2.ReadOnly = true;
            this.toolStripTextBox2.Size = new System.Drawing.Size(225, 21);
            this.toolStripTextBox2.Text = "Panoramio Current Image Information";
            this.imageAreaToolStripMenuItem.Name = "imageAreaToolStripMenuItem";
            this.imageAreaToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
            this.imageAreaToolStripMenuItem.Text = "Image Area: None";
            this.imageAuthorToolStripMenuItem.Name = "imageAuthorToolStripMenuItem";
            this.imageAuthorToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
            this.imageAuthorToolStripMenuItem.Text = "Image Author: None";
            this.imageTitleToolStripMenuItem.Name = "imageTitleToolStripMenuItem";
            this.imageTitleToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
            this.imageTitleToolStripMenuItem.Text = "Image Title: None";
            this.imageHomeToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imageHomeToolStripMenuItem.ForeColor = System.Drawing.Color.Blue;
            this.imageHomeToolStripMenuItem.Name = "imageHomeToolStripMenuItem";
            this.imageHomeToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
            this.imageHomeToolStripMenuItem.Text = "Image Home None";
            this.imageHomeToolStripMenuItem.Click += new System.EventHandler(this.imageHomeToolStripMenuItem_Click);
            this.imageDirectURLToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imageDirectURLToolStripMenuItem.ForeColor = System.Drawing.Color.Blue;
            this.imageDirectURLToolStripMenuItem.Name = "imageDirectURLToolStripMenuItem";
            this.imageDirectURLToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
            this.imageDirectURLToolStripMenuItem.Text = "Image Direct URL None";
            this.imageDirectURLToolStripMenuItem.Click += new System.EventHandler(this.imageDirectURLToolStripMenuItem_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(308, 6);
            this.toolStripTextBox3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripTextBox3.Name = "toolStripTextBox3";
            this.toolStripTextBox3.ReadOnly = true;
            this.toolStripTextBox3.Size = new System.Drawing.Size(225, 21);
            this.toolStripTextBox3.Text = "Panoramio Current Image Options";
            this.toolStripTextBox3.Click += new System.EventHandler(this.toolStripTextBox3_Click);
            this.skipToNextImageToolStripMenuItem.Name = "skipToNextImageToolStripMenuItem";
            this.skipToNextImageToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
            this.skipToNextImageToolStripMenuItem.Text = "Skip To Next Image in Panoramio Area";
            this.skipToNextImageToolStripMenuItem.Click += new System.EventHandler(this.skipToNextImageToolStripMenuItem_Click);
            this.jumpToPanoramioSectionToolStripMenuItem.Name = "jumpToPanoramioSectionToolStripMenuItem";
            this.jumpToPanoramioSectionToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
            this.jumpToPanoramioSectionToolStripMenuItem.Text = "Jump To Panoramio Section";
            this.addPanoramioImageToBlockListToolStripMenuItem.Name = "addPanoramioImageToBlockListToolStripMenuItem";
            this.addPanoramioImageToBlockListToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
            this.addPanoramioImageToBlockListToolStripMenuItem.Text = "Add Panoramio Image to Block list";
            this.addPanoramioImageToBlockListToolStripMenuItem.Click += new System.EventHandler(this.addPanoramioImageToBlockListToolStripMenuItem_Click);
            this.addPanoramioAuthorToBlockListToolStripMenuItem.Name = "addPanoramioAuthorToBlockListToolStripMenuItem";
            this.addPanoramioAuthorToBlockListToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
            this.addPanoramioAuthorToBlockListToolStripMenuItem.Text = "Add Panoramio Author to Block list";
            this.addPanoramioAuthorToBlockListToolStripMenuItem.Click += new System.EventHandler(this.addPanoramioAuthorToBlockListToolStripMenuItem_Click);
            this.addCurrentWallpaperToFavoritesToolStripMenuItem.Name = "addCurrentWallpaperToFavoritesToolStripMenuItem";
            this.addCurrentWallpaperToFavoritesToolStripMenuItem.Size = new System.Drawing.Size(311, 22);
            this.addCurrentWallpaperToFavoritesToolStripMenuItem.Text = "Add Current Panoramio Wallpaper To Favorites";
            this.addCurrentWallpaperToFavoritesToolStripMenuItem.Click += new System.EventHandler(this.addCurrentWallpaperToFavoritesToolStripMenuItem_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(308, 6);
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(311, 22);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
            this.tabControl.Controls.Add(this.tabOptions);
            this.tabControl.Controls.Add(this.tabLocalImages);
            this.tabControl.Controls.Add(this.tabNetImages);
            this.tabControl.Controls.Add(this.tabNetImagesData);
            this.tabControl.Controls.Add(this.tabFavorites);
            this.tabControl.Location = new System.Drawing.Point(0, 27);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(520, 624);
            this.tabControl.TabIndex = 21;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            this.tabOptions.Controls.Add(this.grpOptions);
            this.tabOptions.Location = new System.Drawing.Point(4, 22);
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tabOptions.Size = new System.Drawing.Size(512, 598);
            this.tabOptions.TabIndex = 0;
            this.tabOptions.Text = "Options";
            this.tabOptions.UseVisualStyleBackColor = true;
            this.tabLocalImages.Controls.Add(this.grpImageRotation);
            this.tabLocalImages.Location = new System.Drawing.Point(4, 22);
            this.tabLocalImages.Name = "tabLocalImages";
            this.tabLocalImages.Padding = new System.Windows.Forms.Padding(3);
            this.tabLocalImages.Size = new System.Drawing.Size(512, 598);
            this.tabLocalImages.TabIndex = 1;
            this.tabLocalImages.Text = "Local Images";
            this.tabLocalImages.UseVisualStyleBackColor = true;
            this.tabNetImages.Controls.Add(this.grpWebImages);
            this.tabNetImages.Controls.Add(this.webBrowser1);
            this.tabNetImages.Location = new System.Drawing.Point(4, 22);
            this.tabNetImages.Name = "tabNetImages";
            this.tabNetImages.Size = new System.Drawing.Size(512, 598);
            this.tabNetImages.TabIndex = 2;
            this.tabNetImages.Text = "Panoramio.Com Images";
            this.tabNetImages.UseVisualStyleBackColor = true;
            this.tabNetImagesData.Controls.Add(this.btnAllowSelected);
            this.tabNetImagesData.Controls.Add(this.lstBlockedList);
            this.tabNetImagesData.Location = new System.Drawing.Point(4, 22);
            this.tabNetImagesData.Name = "tabNetImagesData";
            this.tabNetImagesData.Size = new System.Drawing.Size(512, 598);
            this.tabNetImagesData.TabIndex = 3;
            this.tabNetImagesData.Text = "Panoramio Blocked List";
            this.tabNetImagesData.UseVisualStyleBackColor = true;
            this.btnAllowSelected.Location = new System.Drawing.Point(384, 223);
            this.btnAllowSelected.Name = "btnAllowSelected";
            this.btnAllowSelected.Size = new System.Drawing.Size(120, 23);
            this.btnAllowSelected.TabIndex = 1;
            this.btnAllowSelected.Text = "Allow Selected";
            this.btnAllowSelected.UseVisualStyleBackColor = true;
            this.btnAllowSelected.Click += new System.EventHandler(this.btnAllowSelected_Click);
            this.lstBlockedList.FormattingEnabled = true;
            this.lstBlockedList.Location = new System.Drawing.Point(8, 5);
            this.lstBlockedList.Name = "lstBlockedList";
            this.lstBlockedList.Size = new System.Drawing.Size(496, 212);
            this.lstBlockedList.TabIndex = 0;
            this.tabFavorites.Controls.Add(this.btnSetFav);
            this.tabFavorites.Controls.Add(this.label4);
            this.tabFavorites.Controls.Add(this.picFavPreview);
            this.tabFavorites.Controls.Add(this.lstFavorites);
            this.tabFavorites.Location = new System.Drawing.Point(4, 22);
            this.tabFavorites.Name = "tabFavorites";
            this.tabFavorites.Size = new System.Drawing.Size(512, 598);
            this.tabFavorites.TabIndex = 4;
            this.tabFavorites.Text = "Panoramio Favorites";
            this.tabFavorites.UseVisualStyleBackColor = true;
            this.btnSetFav.Location = new System.Drawing.Point(382, 208);
            this.btnSetFav.Name = "btnSetFav";
            this.btnSetFav.Size = new System.Drawing.Size(122, 35);
            this.btnSetFav.TabIndex = 3;
            this.btnSetFav.Text = "Set Wallpaper To Selected";
            this.btnSetFav.UseVisualStyleBackColor = true;
            this.btnSetFav.Click += new System.EventHandler(this.btnSetFav_Click);
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(383, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Preview";
            this.picFavPreview.Location = new System.Drawing.Point(382, 21);
            this.picFavPreview.Name = "picFavPreview";
            this.picFavPreview.Size = new System.Drawing.Size(122, 122);
            this.picFavPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picFavPreview.TabIndex = 1;
            this.picFavPreview.TabStop = false;
            this.lstFavorites.FormattingEnabled = true;
            this.lstFavorites.HorizontalScrollbar = true;
            this.lstFavorites.Location = new System.Drawing.Point(8, 5);
            this.lstFavorites.Name = "lstFavorites";
            this.lstFavorites.Size = new System.Drawing.Size(368, 238);
            this.lstFavorites.TabIndex = 0;
            this.lstFavorites.SelectedIndexChanged += new System.EventHandler(this.lstFavorites_SelectedIndexChanged);
            this.imglstSystrayIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imglstSystrayIcons.ImageSize = new System.Drawing.Size(16, 16);
            this.imglstSystrayIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.donateToolStripMenuItem.Name = "donateToolStripMenuItem";
            this.donateToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.donateToolStripMenuItem.Text = "Donate";
            this.donateToolStripMenuItem.Click += new System.EventHandler(this.donateToolStripMenuItem_Click);
            this.eMailVelvaRioToolStripMenuItem.Name = "eMailVelvaRioToolStripMenuItem";
            this.eMailVelvaRioToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.eMailVelvaRioToolStripMenuItem.Text = "E-Mail VelvaRio";
            this.eMailVelvaRioToolStripMenuItem.Click += new System.EventHandler(this.eMailVelvaRioToolStripMenuItem_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 304);
            this.ControlBox = false;
            this.Controls.Add(this.menuMain);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MainMenuStrip = this.menuMain;
            this.Name = "mainForm";
            this.Text = "(BETA) VelvaRio World Display Wallpaper Manager (c) 2007";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mainForm_FormClosing);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackInterval)).EndInit();
            this.grpOptions.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpWebImages.ResumeLayout(false);
            this.grpWebImages.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPoweredByGoogle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNetImagesPreview)).EndInit();
            this.grpImageRotation.ResumeLayout(false);
            this.grpImageRotation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLocalImagepreview)).EndInit();
            this.contextSysTray.ResumeLayout(false);
            this.contextSysTray.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabOptions.ResumeLayout(false);
            this.tabLocalImages.ResumeLayout(false);
            this.tabNetImages.ResumeLayout(false);
            this.tabNetImagesData.ResumeLayout(false);
            this.tabFavorites.ResumeLayout(false);
            this.tabFavorites.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFavPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// The order matters: the controls must exist before the lists are filled, and the empty
        /// ArrayLists are created before loadConfigXML replaces them with saved data.
        /// Program.mainFormRef is set before the config is read.
        /// </summary>
        public mainForm()
        {
            InitializeComponent();
            // The window shows the active icon while the tray starts with the disabled one, until
            // a timer change or an applied image switches it.
            Icon = WallChanger.Properties.Resources.activeworld;
            systrayMain.Icon = WallChanger.Properties.Resources.disabledworld;
            webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser1_DocumentCompleted);
            panoramioImages.handleImagesFromWeb += new panoramioHandeler.handleImages(panoramioImages_handleImagesFromWeb);
            usedPicIDs = new System.Collections.ArrayList();
            netImageSearchList = new System.Collections.ArrayList();
            blockedImagesList = new System.Collections.ArrayList();
            localImageList = new System.Collections.ArrayList();
            Program.mainFormRef = this;
            loadConfigXML();
            // When start minimized is saved, the form hides at once and only the tray icon
            // remains; double-clicking the icon brings the window back.
            if (chkStartMinimized.Checked == true)
            {
                this.ShowInTaskbar = false;
                this.WindowState = FormWindowState.Minimized;
                this.Hide();
            }
            // If loading changed trackInterval, its ValueChanged handler will already have enabled
            // a timer. Recreating the timer here and then applying chkEnabled leaves it running
            // only when auto cycle is checked.
            lblTrackSetting.Text = trackInterval.Value.ToString();
            initMasterTimer();
            masterTimer.Enabled = chkEnabled.Checked;
        }
        /// <summary>
        /// Runs on first start or restores saved state. The saved lists are copied into their list
        /// boxes and the tray jump menu, and the three source flags are rebuilt from the check
        /// boxes.
        /// </summary>
        private void loadConfigXML()
        {
            // Creates masterTimer before any check box or trackbar is set, because their change
            // handlers touch the timer.
            initMasterTimer();
            // A false result is treated as a first run: a default XML is created, the welcome box
            // is shown and Panoramio is turned on. Checking the box fires
            // chkUsePanImages_CheckedChanged, which sets imageTypeSwitch[0].
            if (xmlConfig.loadOptionsXml() == false)
            {
                xmlConfig.createXML();
                MessageBox.Show("Welcome to VelvaRio World Display Wallpaper Manager!\n\nThis software is BETA software and may have bugs / crashes. The author of this software\n takes NO RESPONSIBILITY for problems caused by this software or its use!\n", "Welcome to World Display!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                chkUsePanImages.Checked = true;
            }
            else
            {
                System.Collections.ArrayList favoriteList;
                usedPicIDs = xmlConfig.getPanoramioUsedImagesList();  //get a list of used Panoramio images from the XML config file
                blockedImagesList = xmlConfig.getBlockedList(); //get the lsit of the blocked images
                netImageSearchList = xmlConfig.getPanoramioAreasList(); //get a list of areas to cycle through to find new images from
                favoriteList = xmlConfig.getFavoriteList();
                localImageList = xmlConfig.getLocalImageList();//Get the list of local image locations to gel into the list box
                if (usedPicIDs == null) //ensure that the list isn't NUll -> If it is, Initialize a new Array List
                {
                    usedPicIDs = new ArrayList();
                }

                if (blockedImagesList == null) //ensure that the list isn't NUll -> If it is, Initialize a new Array List
                {
                    blockedImagesList = new ArrayList();
                }

                if (netImageSearchList == null) //ensure that the list isn't NUll -> If it is, Initialize a new Array List
                {
                    netImageSearchList = new ArrayList();
                }

                if (favoriteList != null) //Enure that the list isn't null, and if not proceed to add them to the list box
                {
                    foreach (string row in favoriteList)
                    {
                        // A favorite row looks like "Image ID: 42 - Image Title: Bay - Image File:
                        // 42.img". The last '-' segment, " Image File: 42.img", loses its label
                        // and is trimmed to "42.img". Using the last segment keeps titles that
                        // contain '-' working, and rows whose file is missing from the Favorites
                        // folder are not listed.
                        if (File.Exists(Path.Combine(Environment.CurrentDirectory, "Favorites", row.Split('-')[row.Split('-').Length - 1].Remove(0, " Image File: ".Length).Trim())))
                        {
                            this.lstFavorites.Items.Add(row);
                        }
                    }
                }
                if (netImageSearchList != null)
                {
                    foreach (string row in netImageSearchList) //Enure that the list isn't null, and if not proceed to add them to the list box
                    {
                        // The text before the first '-' is the whole tag, because
                        // btnAddSearchWord_Click rejects tags containing '-'. The same tag becomes
                        // a jump menu item whose text is later looked up in lstSearchWords.
                        this.lstSearchWords.Items.Add(row.Split('-')[0]); //add the Panoramio locations to the correct lists
                        this.jumpToPanoramioSectionToolStripMenuItem.DropDownItems.Add(row.Split('-')[0], null, new System.EventHandler(this.jumpToMenuItem_OnClick));
                    }
                }

                // The null check above has already replaced a missing list, so Count is safe here.
                // An entry with a '|' is an image, shown with its ID and title, and anything else
                // is an author.
                if (blockedImagesList.Count > 0) //Enure that the list isn't null, and if not proceed to add them to the list box
                {
                    foreach (string row in blockedImagesList)
                    {
                        if (row.Split('|').Length > 1)
                        {
                            this.lstBlockedList.Items.Add("Image ID: " + row.Split('|')[0] + " | Image Title: " + row.Split('|')[1]);
                        }
                        else
                        {
                            this.lstBlockedList.Items.Add("Author: " + row);
                        }
                    }
                }

                if (localImageList != null) //Enure that the list isn't null, and if not proceed to add them to the list box
                {
                    foreach (string row in localImageList)
                    {
                        // The stored "name|path" pair is shown as "File Name: name - Full Path:
                        // path". The tick and preview code later find the path again by searching
                        // for "Full Path: ".
                        this.lstLocalImages.Items.Add("File Name: " + row.Split('|')[0] + " - Full Path: " + row.Split('|')[1]);
                    }
                }
                else
                {
                    localImageList = new ArrayList();
                }
                //grab the Master Options values from the XML
                xmlConfig.getMasterOptions();
                if (chkUsePanImages.Checked == true) //If panoramio is checked also set it for better performance
                {
                    imageTypeSwitch[0] = true;
                }
                if (chkUseLocalImages.Checked == true) //If local images are checked also set it for better performance
                {
                    imageTypeSwitch[1] = true;
                }

                if (chkUseFavimages.Checked == true) //If Panoramio Favorites is checked also set it for better performance
                {
                    imageTypeSwitch[2] = true;
                }

                // If no source ended up enabled, Panoramio becomes the default. Checking the box
                // raises its CheckedChanged handler, which sets the matching flag.
                if ((imageTypeSwitch[0] == false && imageTypeSwitch[1] == false) && imageTypeSwitch[2] == false)
                {
                    chkUsePanImages.Checked = true;
                }
            }
        }
        //jump to a certain search area on Panoramio
        private void jumpToMenuItem_OnClick(object sender, EventArgs e)
        {
            imageTypeCycle = 0;
            currentPanSearchIndex = lstSearchWords.Items.IndexOf(((ToolStripMenuItem)sender).Text); //Jump to the index of the selected location
            masterTimer_Tick(null, null);
            currentPanSearchIndex = Math.Max(currentPanSearchIndex - 1, 0);
        }
        /// <summary>
        /// This only runs on a real close, because FormClosing cancels ordinary closes. The
        /// blocked, area and used-image lists are written here.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            xmlConfig.writeBlockedList(blockedImagesList); //save the Panoramio Block list when we go away
            xmlConfig.writePanoramioAreasList(netImageSearchList); //save the Panoramio Areas list
            xmlConfig.writePanoramioUsedImages(usedPicIDs);  //save the list of used Panoramio author image IDs 
            base.OnClosed(e);
        }
        /// <summary>
        /// Handles one downloaded image, with flags choosing the path. A preview request only fills
        /// picNetImagesPreview. A call that is neither a preview nor an update records a new area.
        /// An update sets the wallpaper, fills the info labels and tray items, and restarts the
        /// timer.
        /// </summary>
        private void panoramioImages_handleImagesFromWeb(panoramioHandeler.netImageData imageDataStruct, bool previewRequest, bool adding, bool updating)
        {
            // The event can be raised off the UI thread. Invoke re-runs this method on the UI
            // thread and waits for it, so the else branch always touches controls safely.
            if (this.InvokeRequired)
            {
                this.Invoke(new panoramioHandeler.handleImages(panoramioImages_handleImagesFromWeb), new object[] { imageDataStruct, previewRequest, adding, updating });
            }
            else
            {
                if (!adding)
                {
                    picNetImagesPreview.SizeMode = PictureBoxSizeMode.StretchImage;
                    st = new MemoryStream(imageDataStruct.imgData); //make stream in memeory to put it back as an image again
                    if (!updating)
                    {
                        // Copying into a new Bitmap makes the preview independent of st, which is
                        // disposed at the end of this method.
                        picNetImagesPreview.Image = new Bitmap(Image.FromStream(st));
                    }
                }
                // This records a new area under the tag typed in txtAddSearchWord. The search
                // string is appended after a '-' so that masterTimer_Tick can split it off, and
                // the area list is saved at once.
                if (previewRequest == false && !updating)
                {
                    lstSearchWords.Items.Add(txtAddSearchWord.Text);
                    netImageSearchList.Add(txtAddSearchWord.Text + "-" + imageDataStruct.panoSearchString);
                    if (netImageSearchList != null)
                    {
                        xmlConfig.writePanoramioAreasList(netImageSearchList);
                    }
                }
                if (updating)
                {
                    lblPanImgAuthor.Text = imageDataStruct.imageAuthor;
                    lblPanImgTitle.Text = imageDataStruct.imageTitle;
                    lbllnkPanImgHome.Links.Clear();
                    lbllnkPanImgURL.Links.Clear();
                    // Each link covers the whole caption and carries the URL as LinkData, which
                    // the LinkClicked handlers read.
                    lbllnkPanImgURL.Links.Add(0, "Image Direct URL".Length, imageDataStruct.imageLocation);
                    lbllnkPanImgURL.Text = "Image Direct URL";
                    lbllnkPanImgHome.Links.Add(0, "Image Home Page".Length, imageDataStruct.imageURLSpace);
                    lbllnkPanImgHome.Text = "Image Home Page";
                    imageAuthorToolStripMenuItem.Text = "Author: " + imageDataStruct.imageAuthor;
                    imageTitleToolStripMenuItem.Text = "Title: " + imageDataStruct.imageTitle;
                    imageDirectURLToolStripMenuItem.Text = "Direct Link: " + imageDataStruct.imageLocation;
                    imageHomeToolStripMenuItem.Text = "Image Home: " + imageDataStruct.imageURLSpace;
                    // updateWallpaper resets currentImageIsPanoramio to false, so setting it to
                    // true has to come after this call.
                    updateWallpaper(Image.FromStream(st));
                    currentImageIsPanoramio = true;
                    // The Panoramio branch of the tick stopped the timer while waiting for the
                    // image. Restarting it here makes the full interval count from the moment the
                    // wallpaper changed.
                    masterTimer.Stop();
                    masterTimer.Start();
                    systrayMain.Icon = WallChanger.Properties.Resources.activeworld;
                }
                // Releases the image bytes; every path that needs them (preview copy or wallpaper
                // save) has used them by this point.
                st.Dispose();
            }
        }
        /// <summary>
        /// Runs on every value change, not only on drags. The value in minutes becomes
        /// milliseconds, for example 15 gives 900000 and the maximum of 500 gives 30000000, which
        /// fits in an int. The timer restarts with the new period and the tray shows the active
        /// icon.
        /// </summary>
        private void trackInterval_Scroll(object sender, EventArgs e)
        {
            lblTrackSetting.Text = trackInterval.Value.ToString();
            masterTimer.Stop();
            systrayMain.Icon = WallChanger.Properties.Resources.disabledworld;
            masterTimer.Enabled = false;
            masterTimer.Interval = trackInterval.Value * 60000;
            masterTimer.Enabled = true;
            masterTimer.Start();
            systrayMain.Icon = WallChanger.Properties.Resources.activeworld;
        }
        /// <summary>
        /// The tag must be non-empty, free of '-' and not already listed, because the stored
        /// "tag-search" form is split at the first '-' and tags identify jump menu items. The
        /// search string is the text of the loaded map page's body, so the map must have finished
        /// loading, which the disabled buttons enforce.
        /// </summary>
        private void btnAddSearchWord_Click(object sender, EventArgs e)
        {
            if (txtAddSearchWord.Text == "")
            {
                MessageBox.Show("Please provide a tag for this location!");
            }
            else if (txtAddSearchWord.Text.IndexOf('-') > -1)
            {
                MessageBox.Show("Tag cannot include the character \"-\"!");
            }
            else
            {
                for (int i = 0; i < lstSearchWords.Items.Count; i++)
                {
                    if (txtAddSearchWord.Text == lstSearchWords.Items[i].ToString())
                    {
                        MessageBox.Show("Location already in list, please change location tag");
                        return;
                    }
                }
                panoramioImages.callGetImagesFromPanoramio(false, webBrowser1.Document.Body.InnerText, true,false);
            }
        }
        /// <summary>
        /// Disposes any previous timer so only one Tick subscription is active. The new timer
        /// starts disabled, and callers decide when to enable it.
        /// </summary>
        private void initMasterTimer()
        {
            if (masterTimer != null)
            {
                masterTimer.Dispose();
            }
            masterTimer = new System.Windows.Forms.Timer();
            masterTimer.Interval = trackInterval.Value * 60000; //Set the initial cycle check.
            masterTimer.Tick += new System.EventHandler(masterTimer_Tick);
        }
        /// <summary>
        /// Picks one source per tick. If imageTypeCycle names an enabled source, that source is
        /// handled and the cycle moves past it; a disabled source just advances the cycle and the
        /// loop tries again. For example, with flags {true,false,true} and the cycle at 1, the loop
        /// passes 1, handles favorites at 2 and leaves the cycle at 3, so the next tick resets it
        /// and uses Panoramio.
        /// </summary>
        private void masterTimer_Tick(object sender, EventArgs e)
        {
            // Without at least one enabled source the loop below would never set
            // processedUpdateRequest and would spin forever.
            if (imageTypeSwitch[0] == false && imageTypeSwitch[1] == false && imageTypeSwitch[2] == false)
            {
                return;
            }
            processedUpdateRequest = false;
            while (processedUpdateRequest == false)   //Loop until we get an image that can be processed.
            {
                if (imageTypeCycle > 2)  //Make sure we loop through the correct image types to check for new images from.
                {
                    imageTypeCycle = 0;
                }
                // An enabled source counts as handled even when its list is empty, so such a tick
                // ends with no wallpaper change.
                if (imageTypeCycle == 0 && imageTypeSwitch[imageTypeCycle] == true && processedUpdateRequest == false) //Check if we should get a new Panaoramio image, if we already processed a update we should skip.
                {
                    processedUpdateRequest = true; //Denote that fact that we will get a new image now.
                    imageTypeCycle += 1; //Increment our image type check for the next loop if we don't get an image next time.
                    if (netImageSearchList.Count > 0) //Check if we have areas to check for on Panorammio.
                    {
                        // The timer is started again by panoramioImages_handleImagesFromWeb when
                        // the image arrives, since the download can outlast the interval.
                        masterTimer.Stop(); //Stop our timer, as we could be longer then the timer will allow.
                        systrayMain.Icon = WallChanger.Properties.Resources.busyworld;
                        // If the index is inside the list it is used; otherwise it wraps to 0. For
                        // example, with 3 areas and the index at 3, area 0 is queried and the
                        // index becomes 1.
                        if (!(netImageSearchList.Count - 1 < currentPanSearchIndex))
                        {
                            imageAreaToolStripMenuItem.Text = "Image Area: " + netImageSearchList[currentPanSearchIndex].ToString().Split('-')[0];
                            skipToNextImageToolStripMenuItem.Text = "Skip to next image in area: " + netImageSearchList[currentPanSearchIndex].ToString().Split('-')[0];
                            // Removing the tag length plus one strips "tag-" and keeps the rest
                            // intact. For example, "Paris-abc-def" gives the tag "Paris" and the
                            // search string "abc-def".
                            panoramioImages.callGetImagesFromPanoramio(false, netImageSearchList[currentPanSearchIndex].ToString().Remove(0, netImageSearchList[currentPanSearchIndex].ToString().Split('-')[0].Length + 1), false, true);
                            currentPanSearchIndex = currentPanSearchIndex + 1;
                        }
                        else
                        {
                            currentPanSearchIndex = 0;
                            imageAreaToolStripMenuItem.Text = "Image Area: " + netImageSearchList[currentPanSearchIndex].ToString().Split('-')[0];
                            skipToNextImageToolStripMenuItem.Text = "Skip to next image in area: " + netImageSearchList[currentPanSearchIndex].ToString().Split('-')[0];
                            panoramioImages.callGetImagesFromPanoramio(false, netImageSearchList[currentPanSearchIndex].ToString().Remove(0, netImageSearchList[currentPanSearchIndex].ToString().Split('-')[0].Length + 1), false, true);
                            currentPanSearchIndex = currentPanSearchIndex + 1;
                        }
                    }
                }
                if (imageTypeCycle == 1 && imageTypeSwitch[imageTypeCycle] == true && processedUpdateRequest == false) //Check if we should get a Local Image, if we already have processed a update we should skip.
                {
                    processedUpdateRequest = true; //Denote that fact that we will get a new image now.
                    imageTypeCycle += 1; //Increment our image type check for the next loop if we don't get an image next time.
                    if (lstLocalImages.Items.Count > 0) //Check if we have local images to switch the wallpaper too.
                    {
                        // Wraps past the end of the list. A file that no longer exists is skipped
                        // silently and still uses up this tick.
                        if (currentLocalImage > (lstLocalImages.Items.Count - 1))
                        {
                            currentLocalImage = 0;
                            // The path is everything after "Full Path: " in the list box text, so
                            // it stays correct even if the path contains " - ".
                            string imgLocation = lstLocalImages.Items[currentLocalImage].ToString().Remove(0, lstLocalImages.Items[currentLocalImage].ToString().IndexOf("Full Path: ") + "Full Path: ".Length);//Grab the full path and name of the image file to set as wallpaper
                            if (File.Exists(imgLocation))
                            {
                                masterTimer.Stop(); //Stop our timer, as we could be longer then the timer will allow.
                                // updateWallpaper takes ownership of the loaded image and disposes
                                // it, which releases the lock Image.FromFile holds on the file.
                                updateWallpaper(Image.FromFile(imgLocation));
                                masterTimer.Start(); //Start the timer up again.
                            }
                        }
                        else
                        {
                            string imgLocation = lstLocalImages.Items[currentLocalImage].ToString().Remove(0, lstLocalImages.Items[currentLocalImage].ToString().IndexOf("Full Path: ") + "Full Path: ".Length);//Grab the full path and name of the image file to set as wallpaper
                            if (File.Exists(imgLocation))
                            {
                                masterTimer.Stop(); //Stop our timer, as we could be longer then the timer will allow.
                                updateWallpaper(Image.FromFile(imgLocation));
                                masterTimer.Start(); //Start the timer up again.
                            }

                        }
                    }
                    // The index moves forward even when nothing was shown, so a missing file is
                    // passed over on the next local turn.
                    currentLocalImage += 1; //Increment the current index into the Local Image list
                }
                if (imageTypeCycle == 2 && imageTypeSwitch[imageTypeCycle] == true && processedUpdateRequest == false)  //Check if we should get a Panoramio Favorite, if we already have processed a update we should skip.
                {
                    processedUpdateRequest = true; //Denote that fact that we will get a new image now.
                    imageTypeCycle += 1;//Set the next image type check paramater
                    if (lstFavorites.Items.Count > 0)
                    {
                        if (currentFavImage > (lstFavorites.Items.Count - 1))
                        {
                            currentFavImage = 0;
                            string imgLocation = lstFavorites.Items[currentFavImage].ToString().Remove(0, lstFavorites.Items[currentFavImage].ToString().IndexOf("Image File: ") + "Image File: ".Length);//Grab the full path and name of the image file to set as wallpaper
                            // Favorites store only a file name; the file lives in a Favorites
                            // folder under the current directory.
                            imgLocation = Path.Combine(Environment.CurrentDirectory, "Favorites", imgLocation);
                            if (File.Exists(imgLocation))
                            {
                                masterTimer.Stop(); //Stop our timer, as we could be longer then the timer will allow.
                                updateWallpaper(Image.FromFile(imgLocation));
                                masterTimer.Start(); //Start the timer up again.
                            }
                        }
                        else
                        {
                            string imgLocation = lstFavorites.Items[currentFavImage].ToString().Remove(0, lstFavorites.Items[currentFavImage].ToString().IndexOf("Image File: ") + "Image File: ".Length);//Grab the full path and name of the image file to set as wallpaper
                            imgLocation = Path.Combine(Environment.CurrentDirectory, "Favorites", imgLocation);
                            if (File.Exists(imgLocation))
                            {
                                masterTimer.Stop(); //Stop our timer, as we could be longer then the timer will allow.
                                updateWallpaper(Image.FromFile(imgLocation));
                                masterTimer.Start(); //Start the timer up again.
                            }
                        }
                    }
                    currentFavImage += 1; //Increment the current index into the Panoramio Favorites List.
                }
                // Reached only when the current source was disabled, so the next pass of the loop
                // tries the following source.
                if (processedUpdateRequest == false)  //Increment our image type if we have not processed a update.
                {
                    imageTypeCycle += 1;
                }
            }
        }
        /// <summary>
        /// Parses the favorite row the same way as loadConfigXML and points Windows straight at the
        /// saved file, with no copy to currentPaper.img. The favorite files are copies of
        /// currentPaper.img, so they already hold BMP data despite the .img extension.
        /// </summary>
        private void updateWallpaperToFav(string imgLocation)
        {
            int count;
            count = imgLocation.Split('-').Length;
            string locationFinal;
            locationFinal = Path.Combine(Environment.CurrentDirectory, "Favorites", imgLocation.Split('-')[count - 1].Remove(0, " Image File: ".Length).Trim());

            if (File.Exists(locationFinal))
            {
                SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, locationFinal, SPIF_SENDWININICHANGE | SPIF_UPDATEINIFILE);
                currentImageIsPanoramio = false;
            }
        }
        /// <summary>
        /// Always writes to the same currentPaper.img in the current directory, replacing the
        /// previous wallpaper file, and then points Windows at it. The passed image is disposed
        /// here, so callers must not use it afterwards.
        /// </summary>
        private void updateWallpaper(Image img)
        {
            string filePath = Path.Combine(Environment.CurrentDirectory, "currentPaper.img");
            // The data is saved as BMP whatever the extension; that file is also what the
            // favorites later copy.
            img.Save(filePath, System.Drawing.Imaging.ImageFormat.Bmp);
            SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, filePath, SPIF_SENDWININICHANGE | SPIF_UPDATEINIFILE);
            img.Dispose();
            currentImageIsPanoramio = false;
        }
        /// <summary>
        /// The selected index and item are read before the list box entry is removed, because both
        /// the ArrayList removal and the jump menu match depend on them. The updated list is saved
        /// at once.
        /// </summary>
        private void btnRemoveSearchWord_Click(object sender, EventArgs e)
        {
            if (lstSearchWords.SelectedIndex > -1)
            {
                netImageSearchList.RemoveAt(lstSearchWords.SelectedIndex);
                foreach (ToolStripItem jumpItem in jumpToPanoramioSectionToolStripMenuItem.DropDownItems)
                {
                    if (jumpItem.Text == lstSearchWords.SelectedItem.ToString())
                    {
                        jumpToPanoramioSectionToolStripMenuItem.DropDownItems.Remove(jumpItem);
                        break;
                    }
                }
                lstSearchWords.Items.RemoveAt(lstSearchWords.SelectedIndex); //Remove the item selected in the list box, if one is selected.
                xmlConfig.writePanoramioAreasList(netImageSearchList);
            }
        }
        /// <summary>
        /// Tab index 2 is the map page, and the form grows to fit the browser. The first visit
        /// starts loading the map and disables the area buttons until DocumentCompleted. Any other
        /// tab shrinks the form again, and leaving the favorites tab (index 4) disposes the
        /// preview, releasing the file lock taken by Image.FromFile.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl.SelectedIndex == 2)
            {
                try
                {
                    if (webBrowser1.Document == null) //If the webbrowser has not yet been generated at least once then we should load it
                    {
                        webBrowser1.Navigate("http://www.worlddisplay.example/wp-content/gmaps.html");
                        btnAddSearchWord.Enabled = false;
                        btnRemoveSearchWord.Enabled = false;
                        btnPanPreviewArea.Enabled = false;
                        btnAddSearchWord.Text = "Loading Map!";
                        btnAddSearchWord.ForeColor = Color.Red;
                    }
                    this.Size = new System.Drawing.Size(527, 670);
                    tabControl.Size = new System.Drawing.Size(525, 668);
                }
                catch (Exception ex)  //if there is a problem trying to load google maps, mention this.
                {
                    MessageBox.Show("An Unknown Error Occured Loading Google Maps From the website. The website could possibly be down, try again later!\n");
                }
            }
            else
            {
                this.Size = new System.Drawing.Size(527, 335);
                tabControl.Size = new System.Drawing.Size(525, 332);
            }
            if (tabControl.SelectedIndex != 4 && picFavPreview.Image != null)
            {
                picFavPreview.Image.Dispose();
                picFavPreview.Image = null; //this garbge collects the image holder
            }
        }
        /// <summary>
        /// Fires once the map page has loaded. It is the only place the area buttons are re-enabled
        /// after the first navigation.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            btnAddSearchWord.Text = "Add Area";
            btnAddSearchWord.ForeColor = Color.Black;
            btnAddSearchWord.Enabled = true;
            btnRemoveSearchWord.Enabled = true;
            btnPanPreviewArea.Enabled = true;
        }
        /// <summary>
        /// The new preview arrives later through the image callback with its preview flag set;
        /// until then the box stays empty.
        /// </summary>
        private void btnPanPreviewArea_Click(object sender, EventArgs e)
        {
            picNetImagesPreview.Image = null; //Clear the preview box while we generate a new preview
            picNetImagesPreview.Click -= new System.EventHandler(picNetImagesPreview_Click);
            panoramioImages.callGetImagesFromPanoramio(true, webBrowser1.Document.Body.InnerText, false,false);
            picNetImagesPreview.Click += new System.EventHandler(picNetImagesPreview_Click);
        }
        /// <summary>
        /// Shows the current preview at 800 by 600 in a modal window; the zoomed box shares the
        /// same Image object as the preview box.
        /// </summary>
        private void picNetImagesPreview_Click(object sender, EventArgs e)
        {
            PictureBox picZoomedImage = new PictureBox();
            picZoomedImage.Size = new System.Drawing.Size(800, 600);
            picZoomedImage.Location = new System.Drawing.Point(0, 0);
            picZoomedImage.Image = picNetImagesPreview.Image;
            picZoomedImage.SizeMode = PictureBoxSizeMode.StretchImage;
            Form frmZoomedImage = new Form();
            frmZoomedImage.Size = picZoomedImage.Size;
            frmZoomedImage.StartPosition = FormStartPosition.CenterParent;
            frmZoomedImage.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            frmZoomedImage.Controls.Add(picZoomedImage);
            frmZoomedImage.ShowDialog();
        }
        /// <summary>
        /// Restores the window and shows it in the taskbar again, without touching the timer.
        /// </summary>
        private void openOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            this.Focus();
            this.ShowInTaskbar = true;
            
        }
        /// <summary>
        /// Ordinary closes are cancelled and turned into a hide to the tray, with the timer set
        /// back to whatever chkEnabled says.
        /// </summary>
        private void mainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The Exit handlers call Close, which this handler cancels, and then Application.Exit.
            // That second close arrives with ApplicationExitCall and passes through here, so
            // OnClosed runs and saves.
            if (e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.WindowsShutDown)
            {
                return;
            }
            e.Cancel = true;
            masterTimer.Stop();
            // Setting Enabled to true starts the timer again from a full interval.
            masterTimer.Enabled = chkEnabled.Checked;
            systrayMain.Icon = WallChanger.Properties.Resources.activeworld;
            this.WindowState = FormWindowState.Minimized;
            this.tabControl.SelectedIndex = 0;
            this.ShowInTaskbar = false;
        }
        private void systrayMain_DoubleClick(object sender, EventArgs e)
        {
            //Open UP the Master Options if the user clicks on the systray icon
            masterTimer.Stop();
            // Opening the window pauses rotation; btnOkay or closing the window starts it again.
            systrayMain.Icon = WallChanger.Properties.Resources.disabledworld;
            Show();
            this.WindowState = FormWindowState.Normal;
            this.ShowInTaskbar = true;
            this.Focus();
        }
        /// <summary>
        /// Enabling also resets the tray toggle caption so it offers to disable. Disabling leaves
        /// the caption as it is.
        /// </summary>
        private void chkEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (chkEnabled.Checked == true)
            {
                this.masterTimer.Enabled = true;
                
                disableWallpaperChangesToolStripMenuItem.Text = "Disable Wallpaper Changes";
            }
            else
            {
                this.masterTimer.Enabled = false;
            }
        }
        private void lblPanImgURL_Click(object sender, EventArgs e)
        {

        }
        private void lblPanImgHome_Click(object sender, EventArgs e)
        {

        }
        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Accepts only absolute http or https URIs; a relative path or a file URI returns false,
        /// so only web addresses reach Process.Start.
        /// </summary>
        private static bool isWebLink(string link)
        {
            Uri uri;
            return Uri.TryCreate(link, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
        private void lbllnkPanImgURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // LinkData holds the URL stored by the image callback through Links.Add.
            if (e.Link.LinkData != null && isWebLink(e.Link.LinkData.ToString()))
            {
                System.Diagnostics.Process.Start(e.Link.LinkData.ToString()); //open up the link
            }
        }
        private void lbllnkPanImgHome_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Link.LinkData != null && isWebLink(e.Link.LinkData.ToString()))
            {
                System.Diagnostics.Process.Start(e.Link.LinkData.ToString());//open up the link
            }
        }
        private void imageHomeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The caption reads "Image Home None" until an image callback sets it to "Image Home:
            // " plus the URL; that prefix is stripped here to recover the address.
            if (imageHomeToolStripMenuItem.Text != "Image Home None")
            {
                string imgHome = imageHomeToolStripMenuItem.Text.Remove(0, "Image Home: ".Length);

                try
                {
                    if (isWebLink(imgHome))
                    {
                        System.Diagnostics.Process.Start(imgHome);
                    }
                }
                catch (Exception ex)
                {
                    //Do nohthing
                }
            }
        }
        /// <summary>
        /// The toggle state is read from the caption text. Pausing from the tray also greys out
        /// chkEnabled, so the options page cannot restart the timer while it is paused.
        /// </summary>
        private void disableWallpaperChangesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (disableWallpaperChangesToolStripMenuItem.Text.Contains("Disable") == true)
            {
                masterTimer.Stop();
                systrayMain.Icon = WallChanger.Properties.Resources.disabledworld;
                disableWallpaperChangesToolStripMenuItem.Text = "Enable Auto Wallpaper Changes";
                chkEnabled.Enabled = false;
            }
            else
            {
                disableWallpaperChangesToolStripMenuItem.Text = "Disable Auto Wallpaper Changes";
                masterTimer.Stop();
                masterTimer.Start();
                systrayMain.Icon = WallChanger.Properties.Resources.activeworld;
                chkEnabled.Enabled = true;
            }


        }


        private void imageDirectURLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (imageDirectURLToolStripMenuItem.Text != "Image Direct URL None")
            {
                // The callback sets this caption to "Direct Link: " plus the URL, so removing that
                // prefix leaves the address.
                string imgURL = imageDirectURLToolStripMenuItem.Text.Remove(0, "Direct Link: ".Length);

                try
                {
                    if (isWebLink(imgURL))
                    {
                        System.Diagnostics.Process.Start(imgURL);
                    }
                }
                catch (Exception ex)
                {
                    //Do nohthing
                }
            }
        }
        /// <summary>
        /// Saves all four lists and the master options, stops the timer and ends the app. Local
        /// images and master options are written only by the two exit handlers.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            xmlConfig.writePanoramioAreasList(netImageSearchList);
            xmlConfig.writeBlockedList(blockedImagesList);
            xmlConfig.writeMasterOptions();
            xmlConfig.writeLocalImageList(localImageList);
            masterTimer.Enabled = false;
            this.Close();
            Application.Exit();
        }
        /// <summary>
        /// Tray version of File &gt; Exit, with the same saves and the same Close then
        /// Application.Exit sequence.
        /// </summary>
        private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            xmlConfig.writePanoramioAreasList(netImageSearchList);
            xmlConfig.writeBlockedList(blockedImagesList);
            xmlConfig.writeMasterOptions();
            xmlConfig.writeLocalImageList(localImageList);
            masterTimer.Enabled = false;
            this.Close();
            Application.Exit();
        }
        /// <summary>
        /// Runs a tick with Panoramio first and then steps the area index back by one, never below
        /// 0. For example, with the index at 2 the skip queries area 2, the index moves to 3 and
        /// returns to 2, so the next timed tick uses the same area again.
        /// </summary>
        private void skipToNextImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            imageTypeCycle = 0;
            masterTimer_Tick(null, null);
            currentPanSearchIndex = Math.Max(currentPanSearchIndex - 1, 0); //Decrement the index so we go back and cycle through the current search.
        }
        /// <summary>
        /// Runs a tick at once, starting from whichever source imageTypeCycle currently names.
        /// </summary>
        private void skipToNextPanoramioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            masterTimer_Tick(null, null);
        }
        /// <summary>
        /// Stores "imageID|title", the format loadConfigXML recognises as an image entry, and saves
        /// the blocked list straight away. Nothing is added until an image has been fetched.
        /// </summary>
        private void addPanoramioImageToBlockListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                if (panoramioImages.netimgData.imageID != null)
                {
                    blockedImagesList.Add(panoramioImages.netimgData.imageID + "|" + panoramioImages.netimgData.imageTitle);
                    lstBlockedList.Items.Add("Image ID: " + panoramioImages.netimgData.imageID + " | Image Title: " + panoramioImages.netimgData.imageTitle);
                }
            }
            xmlConfig.writeBlockedList(blockedImagesList);
        }
        /// <summary>
        /// Stores the bare author name with no '|', which loadConfigXML reads back as an author
        /// entry.
        /// </summary>
        private void addPanoramioAuthorToBlockListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                if (panoramioImages.netimgData.imageID != null)
                {
                    blockedImagesList.Add(panoramioImages.netimgData.imageAuthor);
                    lstBlockedList.Items.Add("Image Author: " + panoramioImages.netimgData.imageAuthor);
                }
            }
            xmlConfig.writeBlockedList(blockedImagesList);
        }
        /// <summary>
        /// Restarts the timer from a full interval if auto cycle is on, then returns to the first
        /// tab and hides the window to the tray.
        /// </summary>
        private void btnOkay_Click(object sender, EventArgs e)
        {
            if (this.chkEnabled.Checked == true)
            {
                masterTimer.Stop();
                masterTimer.Start();
                systrayMain.Icon = WallChanger.Properties.Resources.activeworld;
            }
            tabControl.SelectedIndex = 0;
            this.ShowInTaskbar = false;
            this.WindowState = FormWindowState.Minimized;
            this.Hide();
            GC.Collect();
        }
        /// <summary>
        /// Only a Panoramio wallpaper can be saved. currentPaper.img is copied into Favorites as
        /// imageID.img, and an existing file of that name or a missing ID cancels the save, so one
        /// image ID is stored at most once. The row text matches the format the favorite parsers
        /// expect, and the whole list box is written back to the config.
        /// </summary>
        private void addCurrentWallpaperToFavoritesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string filename;
            System.Collections.ArrayList listOfFavorites;
            if (!Directory.Exists(Path.Combine(Environment.CurrentDirectory, "Favorites")))
            {
                Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, "Favorites"));
            }
            if (currentImageIsPanoramio == true)
            {
                lock (this)
                {
                    if (panoramioImages.netimgData.imageID != null && !File.Exists(Path.Combine(Environment.CurrentDirectory, "Favorites", panoramioImages.netimgData.imageID + ".img")))
                    {
                        filename = panoramioImages.netimgData.imageID + ".img";
                    }
                    else
                    {
                        return;
                    }
                }
                File.Copy(Path.Combine(Environment.CurrentDirectory, "currentPaper.img"), Path.Combine(Environment.CurrentDirectory, "Favorites", filename));
                string favNameString = "Image ID: " + panoramioImages.netimgData.imageID + " - Image Title: " + panoramioImages.netimgData.imageTitle + " - Image File: " + filename;
                lstFavorites.Items.Add(favNameString);
                listOfFavorites = new System.Collections.ArrayList();
                listOfFavorites.AddRange(lstFavorites.Items);
                xmlConfig.writeFavoriteList(listOfFavorites);
            }
        }
        /// <summary>
        /// Uses the same last-segment parse as loadConfigXML. The previous preview is disposed
        /// before loading the next file so its file lock is released.
        /// </summary>
        private void lstFavorites_SelectedIndexChanged(object sender, EventArgs e)
        {
            string imgLoca = lstFavorites.SelectedItem.ToString();
            int count;
            count = imgLoca.Split('-').Length;
            string locationFinal;
            locationFinal = Path.Combine(Environment.CurrentDirectory, "Favorites", lstFavorites.SelectedItem.ToString().Split('-')[count - 1].Remove(0, " Image File: ".Length).Trim());
            if (File.Exists(locationFinal))
            {
                if (picFavPreview.Image != null)
                {
                    picFavPreview.Image.Dispose();
                }
                picFavPreview.Image = Image.FromFile(locationFinal);
            }
        }
        /// <summary>
        /// A shown preview means a favorite is selected and its file was found, so the selected row
        /// can be parsed.
        /// </summary>
        private void btnSetFav_Click(object sender, EventArgs e)
        {
            if (picFavPreview.Image != null)
            {
                updateWallpaperToFav(lstFavorites.SelectedItem.ToString());
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {

        }

        private void btnApply_Click(object sender, EventArgs e)
        {

        }
        private void toolStripTextBox3_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// FilterIndex is 1-based, so 4 selects "All Supported Images". For each chosen file, the
        /// name after the last '\' (for example "a.jpg" from a path ending in \Pics\a.jpg) and the
        /// full path are appended to both lists in the same order, so their indexes stay matched.
        /// </summary>
        private void btnAddLocalImages_Click(object sender, EventArgs e)
        {
            dlgFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
            dlgFileDialog.Filter = "BitMaps (*.bmp)|*.bmp|JPEGs (*.jpg)|*.jpg;*.jpeg| GIFs (*.gif)|*.gif |All Supported Images (*.jpg, *.bmp, *.gif)|*.jpg;*.jpeg;*.gif;*.bmp";
            dlgFileDialog.FilterIndex = 4;
            dlgFileDialog.Multiselect = true;
            dlgFileDialog.ShowDialog(); //Generate the browser dialog
            int count;
            foreach (string fil in dlgFileDialog.FileNames)
            {
                count = fil.Split('\\').Length;
                this.lstLocalImages.Items.Add("File Name: " + fil.Split('\\')[count - 1] + " - Full Path: " + fil);
                this.localImageList.Add(fil.Split('\\')[count - 1] + "|" + fil); //Add it to our array
            }
            dlgFileDialog.Dispose();
        }
        private void lstLocalImages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstLocalImages.SelectedItem != null )
            {

                // The path is everything after "Full Path: ", the same parse that masterTimer_Tick
                // uses.
                string localImagePath = lstLocalImages.SelectedItem.ToString().Remove(0,lstLocalImages.SelectedItem.ToString().IndexOf("Full Path: ") + "Full Path: ".Length);
                
                    if (File.Exists(localImagePath) == true)
                    {
                        if (picLocalImagepreview.Image != null)
                        {
                            picLocalImagepreview.Image.Dispose();
                        }
                        picLocalImagepreview.Image = Image.FromFile(localImagePath);
                    }
                    else //File Not Found
                    {
                        MessageBox.Show("Could not find the selected image file! Removing entry from the list", "Couldn't find local file!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        // The index is read before the list box entry is removed, so both lists
                        // drop the same position.
                        localImageList.RemoveAt(((ListBox)sender).SelectedIndex);
                        lstLocalImages.Items.Remove(lstLocalImages.SelectedItem);
                    }
                GC.Collect();
            }

        }

        /// <summary>
        /// Shows the about box modally and disposes it once it closes.
        /// </summary>
        private void aboutToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            about frmAbout = new about();
            frmAbout.ShowDialog();
            frmAbout.Dispose();
        }

        /// <summary>
        /// Removes the same index from both lists. The change is written to the config later, in
        /// OnClosed or an Exit handler.
        /// </summary>
        private void btnAllowSelected_Click(object sender, EventArgs e)
        {
            if (lstBlockedList.SelectedIndex > -1)
            {
                blockedImagesList.RemoveAt(lstBlockedList.SelectedIndex);
                lstBlockedList.Items.RemoveAt(lstBlockedList.SelectedIndex); //Remove the item selected in the list box, if one is selected.
            }
        }

        /// <summary>
        /// Removes the selected image from the rotation list and the list box at the same index;
        /// localImageList is saved only on exit.
        /// </summary>
        private void btnRemoveFromRotation_Click(object sender, EventArgs e)
        {
            if (lstLocalImages.SelectedIndex > -1)
            {
                localImageList.RemoveAt(lstLocalImages.SelectedIndex);
                lstLocalImages.Items.RemoveAt(lstLocalImages.SelectedIndex); //Remove the item selected in the list box, if one is selected.
            }
        }

        /// <summary>
        /// Takes the path from localImageList rather than the list box text; this relies on the two
        /// lists sharing indexes.
        /// </summary>
        private void btnSetLocalImageAsWallpaper_Click(object sender, EventArgs e)
        {
            if (lstLocalImages.SelectedIndex > -1)
            {
                string imgLocation = localImageList[lstLocalImages.SelectedIndex].ToString().Split('|')[1].Trim();
                if (File.Exists(imgLocation) == true)
                {
                    updateWallpaper(Image.FromFile(imgLocation));
                }
            }

        }

        /// <summary>
        /// Keeps imageTypeSwitch[1] in step with the local images box so the next tick sees the
        /// change.
        /// </summary>
        private void chkUseLocalImages_CheckedChanged(object sender, EventArgs e)
        {
            if (chkUseLocalImages.Checked == true)
            {
                imageTypeSwitch[1] = true;
            }
            else
            {
                imageTypeSwitch[1] = false;
            }
        }

        /// <summary>
        /// Keeps imageTypeSwitch[0] in step with the Panoramio box.
        /// </summary>
        private void chkUsePanImages_CheckedChanged(object sender, EventArgs e)
        {
            if (chkUsePanImages.Checked == true)
            {
                imageTypeSwitch[0] = true;
            }
            else
            {
                imageTypeSwitch[0] = false;
            }
        }

        /// <summary>
        /// Keeps imageTypeSwitch[2] in step with the favorites box.
        /// </summary>
        private void chkUseFavimages_CheckedChanged(object sender, EventArgs e)
        {
            if (chkUseFavimages.Checked == true)
            {
                imageTypeSwitch[2] = true;
            }
            else
            {
                imageTypeSwitch[2] = false;
            }
        }

        /// <summary>
        /// Downloads the latest version text into verupdata.dat and compares it with this
        /// assembly's ProductVersion, part by part. For example, current 1.2.3 against latest 1.3.0
        /// has equal majors and a lower minor, so an update is reported. A failed download only
        /// shows a message, and any verupdata.dat left from an earlier check is still compared.
        /// Each compared part must parse as an integer.
        /// </summary>
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string currentAssemblyVersion;
            string latestVersion;
            WebClient client = new WebClient();
            try
            {
                client.DownloadFile(@"Http://www.worlddisplay.example/wp-content/worlddisplaycurrentver.txt", Path.Combine(Environment.CurrentDirectory, "verupdata.dat"));
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Could not contact website to check for updates");
            }
            if (File.Exists(Path.Combine(Environment.CurrentDirectory, "verupdata.dat")) == true)
            {
                StreamReader sr = new StreamReader(Path.Combine(Environment.CurrentDirectory, "verupdata.dat"));
                latestVersion = sr.ReadToEnd();
                sr.Close();
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                currentAssemblyVersion = fileVersionInfo.ProductVersion;
                if (Convert.ToInt32(currentAssemblyVersion.Split('.')[0]) < Convert.ToInt32(latestVersion.Split('.')[0]))
                {
                    System.Windows.Forms.MessageBox.Show("There is a new version located at Http://www.worlddisplay.example", "An update is available!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (Convert.ToInt32(currentAssemblyVersion.Split('.')[0]) == Convert.ToInt32(latestVersion.Split('.')[0]) && Convert.ToInt32(currentAssemblyVersion.Split('.')[1])  < Convert.ToInt32(latestVersion.Split('.')[1]))
                {
                    System.Windows.Forms.MessageBox.Show("There is a new version located at Http://www.worlddisplay.example", "An update is available!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (Convert.ToInt32(currentAssemblyVersion.Split('.')[0]) == Convert.ToInt32(latestVersion.Split('.')[0]) && Convert.ToInt32(currentAssemblyVersion.Split('.')[1]) == Convert.ToInt32(latestVersion.Split('.')[1]) && Convert.ToInt32(currentAssemblyVersion.Split('.')[2]) < Convert.ToInt32(latestVersion.Split('.')[2]))
                {
                    System.Windows.Forms.MessageBox.Show("There is a new version located at Http://www.worlddisplay.example", "An update is available!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("No updates available.", "No updates.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Opens the donation page with the default handler; any failure to start it is ignored.
        /// </summary>
        private void donateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string donateLink = "http://www.worlddisplay.example/wp-content/worlddisplaydonate.html";

            try
            {
                System.Diagnostics.Process.Start(donateLink);
            }
            catch (Exception ex)
            {
                //Do nohthing
            }
        }

        /// <summary>
        /// Starts the default mail client with a mailto address; any failure is ignored.
        /// </summary>
        private void eMailVelvaRioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string mailLink = "mailto:contact@worlddisplay.example";

            try
            {
                System.Diagnostics.Process.Start(mailLink);
            }
            catch (Exception ex)
            {
                //Do nohthing
            }

        }
    }
}
