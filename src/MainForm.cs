/*
 * Main window of a translation editor for .lgb language files. Opening an original file fills a
 * grouped, four-column list (key, original string, translation, possible translation), and later
 * steps fill the last two columns. Those steps merge translations from another .lgb file, pull
 * suggestions from an executable, take edits typed in the text boxes, and finally rebuild and
 * write a new .lgb file. The field originalStrings is the shared gate: while it is zero, every
 * action except opening an original file refuses to run. Long operations hide the list, disable
 * the form, update a LoadingForm and call Application.DoEvents so the window keeps repainting.
 * Menu items and toolbar buttons call the same helper methods.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FoxTrans
{
	public class MainForm : Form
	{
		private IContainer components;
		private ToolStripButton openExeTsb;
		private OpenFileDialog openFileDialogExe;
		private ToolStripMenuItem readPossibleTranslationsFromEXEToolStripMenuItem;
		private ColumnHeader columnHeader4;
		private TextBox tbPossible;
		private Label lblPossible;

	/// <summary>
	/// Number of list items taken from the last successfully loaded original file; zero means
	/// nothing is loaded, which blocks translating, saving, reading the executable and the save
	/// prompt on closing.
	/// </summary>
	private int originalStrings;
		
		/// <summary>
		/// Everything before the first group marker of the original file, reused as the start of
		/// every saved file.
		/// </summary>
		private string originalHeader;
		
		private ToolStripButton findTsb;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem findToolStripMenuItem;
		private ToolStripMenuItem toolsToolStripMenuItem;
		private ToolStripButton helpTsb;
		private ToolStripButton aboutTsb;
		private ToolStripButton openFileTsb;
		private ToolStripButton saveFileTsb;
		private ToolStripButton openTranslatedGE7tsb;
		private ToolStripButton openTranslatedLT7tsb;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem foxTransHelpToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem openTranslatedFileToolStripMenuItem;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private SaveFileDialog saveFileDialogLgb;
		private ToolStripMenuItem saveFileAsToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private OpenFileDialog openFileDialogLgb;
		private ToolStripMenuItem openOriginalFileToolStripMenuItem;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader1;
		private Label lblOriginal;
		private TextBox tbOriginal;
		private TextBox tbTranslation;
		private Label lblTranslation;
		private ListView listView1;
		private SplitContainer splitContainer1;
		private ToolStrip toolBar;
		private ToolStripMenuItem fileToolStripMenuItem;
		private MenuStrip menuBar;
	
	/// <summary>
	/// Single non-modal find window, created again only after the previous one has been closed and
	/// disposed.
	/// </summary>
	private FindForm findForm;

		private HelpForm helpForm;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.menuBar = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openOriginalFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openTranslatedFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.saveFileAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.readPossibleTranslationsFromEXEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.foxTransHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolBar = new System.Windows.Forms.ToolStrip();
			this.openFileTsb = new System.Windows.Forms.ToolStripButton();
			this.openTranslatedLT7tsb = new System.Windows.Forms.ToolStripButton();
			this.openTranslatedGE7tsb = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.saveFileTsb = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.findTsb = new System.Windows.Forms.ToolStripButton();
			this.openExeTsb = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.helpTsb = new System.Windows.Forms.ToolStripButton();
			this.aboutTsb = new System.Windows.Forms.ToolStripButton();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.tbPossible = new System.Windows.Forms.TextBox();
			this.lblPossible = new System.Windows.Forms.Label();
			this.lblTranslation = new System.Windows.Forms.Label();
			this.tbTranslation = new System.Windows.Forms.TextBox();
			this.tbOriginal = new System.Windows.Forms.TextBox();
			this.lblOriginal = new System.Windows.Forms.Label();
			this.openFileDialogLgb = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialogLgb = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialogExe = new System.Windows.Forms.OpenFileDialog();
			this.menuBar.SuspendLayout();
			this.toolBar.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuBar
			// 
			this.menuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.toolsToolStripMenuItem,
			this.helpToolStripMenuItem});
			this.menuBar.Location = new System.Drawing.Point(0, 0);
			this.menuBar.Name = "menuBar";
			this.menuBar.Size = new System.Drawing.Size(782, 28);
			this.menuBar.TabIndex = 0;
			this.menuBar.Text = "menuBar";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.openOriginalFileToolStripMenuItem,
			this.openTranslatedFileToolStripMenuItem,
			this.toolStripSeparator1,
			this.saveFileAsToolStripMenuItem,
			this.toolStripSeparator2,
			this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(44, 24);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// openOriginalFileToolStripMenuItem
			// 
			this.openOriginalFileToolStripMenuItem.Name = "openOriginalFileToolStripMenuItem";
			this.openOriginalFileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.openOriginalFileToolStripMenuItem.Size = new System.Drawing.Size(268, 24);
			this.openOriginalFileToolStripMenuItem.Text = "Open original file...";
			this.openOriginalFileToolStripMenuItem.Click += new System.EventHandler(this.OpenOriginalFileToolStripMenuItemClick);
			// 
			// openTranslatedFileToolStripMenuItem
			// 
			this.openTranslatedFileToolStripMenuItem.Name = "openTranslatedFileToolStripMenuItem";
			this.openTranslatedFileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
			this.openTranslatedFileToolStripMenuItem.Size = new System.Drawing.Size(268, 24);
			this.openTranslatedFileToolStripMenuItem.Text = "Open translated file...";
			this.openTranslatedFileToolStripMenuItem.Click += new System.EventHandler(this.OpenTranslatedFileToolStripMenuItemClick);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(265, 6);
			// 
			// saveFileAsToolStripMenuItem
			// 
			this.saveFileAsToolStripMenuItem.Name = "saveFileAsToolStripMenuItem";
			this.saveFileAsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.saveFileAsToolStripMenuItem.Size = new System.Drawing.Size(268, 24);
			this.saveFileAsToolStripMenuItem.Text = "Save file as...";
			this.saveFileAsToolStripMenuItem.Click += new System.EventHandler(this.SaveFileAsToolStripMenuItemClick);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(265, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(268, 24);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItemClick);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.findToolStripMenuItem,
			this.readPossibleTranslationsFromEXEToolStripMenuItem});
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(57, 24);
			this.toolsToolStripMenuItem.Text = "Tools";
			// 
			// findToolStripMenuItem
			// 
			this.findToolStripMenuItem.Name = "findToolStripMenuItem";
			this.findToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.findToolStripMenuItem.Size = new System.Drawing.Size(307, 24);
			this.findToolStripMenuItem.Text = "Find...";
			this.findToolStripMenuItem.Click += new System.EventHandler(this.FindToolStripMenuItemClick);
			// 
			// readPossibleTranslationsFromEXEToolStripMenuItem
			// 
			this.readPossibleTranslationsFromEXEToolStripMenuItem.Name = "readPossibleTranslationsFromEXEToolStripMenuItem";
			this.readPossibleTranslationsFromEXEToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.readPossibleTranslationsFromEXEToolStripMenuItem.Size = new System.Drawing.Size(307, 24);
			this.readPossibleTranslationsFromEXEToolStripMenuItem.Text = "Read translations from EXE";
			this.readPossibleTranslationsFromEXEToolStripMenuItem.Click += new System.EventHandler(this.ReadPossibleTranslationsFromEXEToolStripMenuItemClick);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.foxTransHelpToolStripMenuItem,
			this.toolStripSeparator5,
			this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
			this.helpToolStripMenuItem.Text = "Help";
			// 
			// foxTransHelpToolStripMenuItem
			// 
			this.foxTransHelpToolStripMenuItem.Name = "foxTransHelpToolStripMenuItem";
			this.foxTransHelpToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F1)));
			this.foxTransHelpToolStripMenuItem.Size = new System.Drawing.Size(196, 24);
			this.foxTransHelpToolStripMenuItem.Text = "FoxTrans Help";
			this.foxTransHelpToolStripMenuItem.Click += new System.EventHandler(this.FoxTransHelpToolStripMenuItemClick);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(193, 6);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(196, 24);
			this.aboutToolStripMenuItem.Text = "About...";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItemClick);
			// 
			// toolBar
			// 
			this.toolBar.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.openFileTsb,
			this.openTranslatedLT7tsb,
			this.openTranslatedGE7tsb,
			this.toolStripSeparator3,
			this.saveFileTsb,
			this.toolStripSeparator6,
			this.findTsb,
			this.openExeTsb,
			this.toolStripSeparator4,
			this.helpTsb,
			this.aboutTsb});
			this.toolBar.Location = new System.Drawing.Point(0, 28);
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(782, 39);
			this.toolBar.TabIndex = 1;
			this.toolBar.Text = "toolBar";
			// 
			// openFileTsb
			// 
			this.openFileTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.openFileTsb.Image = ((System.Drawing.Image)(resources.GetObject("openFileTsb.Image")));
			this.openFileTsb.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.openFileTsb.Name = "openFileTsb";
			this.openFileTsb.Size = new System.Drawing.Size(36, 36);
			this.openFileTsb.Text = "Open original file...";
			this.openFileTsb.Click += new System.EventHandler(this.OpenFileTsbClick);
			// 
			// openTranslatedLT7tsb
			// 
			this.openTranslatedLT7tsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.openTranslatedLT7tsb.Image = ((System.Drawing.Image)(resources.GetObject("openTranslatedLT7tsb.Image")));
			this.openTranslatedLT7tsb.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.openTranslatedLT7tsb.Name = "openTranslatedLT7tsb";
			this.openTranslatedLT7tsb.Size = new System.Drawing.Size(36, 36);
			this.openTranslatedLT7tsb.Text = "Open translated file (version 6.5 or lower)";
			this.openTranslatedLT7tsb.Click += new System.EventHandler(this.OpenTranslatedLT7tsbClick);
			// 
			// openTranslatedGE7tsb
			// 
			this.openTranslatedGE7tsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.openTranslatedGE7tsb.Image = ((System.Drawing.Image)(resources.GetObject("openTranslatedGE7tsb.Image")));
			this.openTranslatedGE7tsb.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.openTranslatedGE7tsb.Name = "openTranslatedGE7tsb";
			this.openTranslatedGE7tsb.Size = new System.Drawing.Size(36, 36);
			this.openTranslatedGE7tsb.Text = "Open translated file (version 7 or greater)";
			this.openTranslatedGE7tsb.Click += new System.EventHandler(this.OpenTranslatedGE7tsbClick);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
			// 
			// saveFileTsb
			// 
			this.saveFileTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveFileTsb.Image = ((System.Drawing.Image)(resources.GetObject("saveFileTsb.Image")));
			this.saveFileTsb.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveFileTsb.Name = "saveFileTsb";
			this.saveFileTsb.Size = new System.Drawing.Size(36, 36);
			this.saveFileTsb.Text = "Save file as...";
			this.saveFileTsb.Click += new System.EventHandler(this.SaveFileTsbClick);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
			// 
			// findTsb
			// 
			this.findTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.findTsb.Image = ((System.Drawing.Image)(resources.GetObject("findTsb.Image")));
			this.findTsb.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.findTsb.Name = "findTsb";
			this.findTsb.Size = new System.Drawing.Size(36, 36);
			this.findTsb.Text = "Find an item";
			this.findTsb.Click += new System.EventHandler(this.FindTsbClick);
			// 
			// openExeTsb
			// 
			this.openExeTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.openExeTsb.Image = ((System.Drawing.Image)(resources.GetObject("openExeTsb.Image")));
			this.openExeTsb.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.openExeTsb.Name = "openExeTsb";
			this.openExeTsb.Size = new System.Drawing.Size(36, 36);
			this.openExeTsb.Text = "Read translations from EXE";
			this.openExeTsb.Click += new System.EventHandler(this.OpenExeTsbClick);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
			// 
			// helpTsb
			// 
			this.helpTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.helpTsb.Image = ((System.Drawing.Image)(resources.GetObject("helpTsb.Image")));
			this.helpTsb.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.helpTsb.Name = "helpTsb";
			this.helpTsb.Size = new System.Drawing.Size(36, 36);
			this.helpTsb.Text = "Help";
			this.helpTsb.Click += new System.EventHandler(this.HelpTsbClick);
			// 
			// aboutTsb
			// 
			this.aboutTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.aboutTsb.Image = ((System.Drawing.Image)(resources.GetObject("aboutTsb.Image")));
			this.aboutTsb.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.aboutTsb.Name = "aboutTsb";
			this.aboutTsb.Size = new System.Drawing.Size(36, 36);
			this.aboutTsb.Text = "About FoxTrans...";
			this.aboutTsb.Click += new System.EventHandler(this.AboutTsbClick);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 67);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.listView1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.tbPossible);
			this.splitContainer1.Panel2.Controls.Add(this.lblPossible);
			this.splitContainer1.Panel2.Controls.Add(this.lblTranslation);
			this.splitContainer1.Panel2.Controls.Add(this.tbTranslation);
			this.splitContainer1.Panel2.Controls.Add(this.tbOriginal);
			this.splitContainer1.Panel2.Controls.Add(this.lblOriginal);
			this.splitContainer1.Size = new System.Drawing.Size(782, 388);
			this.splitContainer1.SplitterDistance = 282;
			this.splitContainer1.TabIndex = 2;
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(782, 282);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ListView1ItemSelectionChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Key";
			this.columnHeader1.Width = 150;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Original string";
			this.columnHeader2.Width = 300;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Translation";
			this.columnHeader3.Width = 300;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Possible translation";
			this.columnHeader4.Width = 300;
			// 
			// tbPossible
			// 
			this.tbPossible.Location = new System.Drawing.Point(153, 40);
			this.tbPossible.Name = "tbPossible";
			this.tbPossible.ReadOnly = true;
			this.tbPossible.Size = new System.Drawing.Size(617, 22);
			this.tbPossible.TabIndex = 5;
			// 
			// lblPossible
			// 
			this.lblPossible.AutoSize = true;
			this.lblPossible.Location = new System.Drawing.Point(12, 43);
			this.lblPossible.Name = "lblPossible";
			this.lblPossible.Size = new System.Drawing.Size(135, 17);
			this.lblPossible.TabIndex = 4;
			this.lblPossible.Text = "Possible translation:";
			// 
			// lblTranslation
			// 
			this.lblTranslation.AutoSize = true;
			this.lblTranslation.Location = new System.Drawing.Point(12, 71);
			this.lblTranslation.Name = "lblTranslation";
			this.lblTranslation.Size = new System.Drawing.Size(83, 17);
			this.lblTranslation.TabIndex = 3;
			this.lblTranslation.Text = "Translation:";
			// 
			// tbTranslation
			// 
			this.tbTranslation.Enabled = false;
			this.tbTranslation.Location = new System.Drawing.Point(153, 68);
			this.tbTranslation.Name = "tbTranslation";
			this.tbTranslation.Size = new System.Drawing.Size(617, 22);
			this.tbTranslation.TabIndex = 2;
			this.tbTranslation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbTranslationKeyDown);
			// 
			// tbOriginal
			// 
			this.tbOriginal.Location = new System.Drawing.Point(153, 12);
			this.tbOriginal.Name = "tbOriginal";
			this.tbOriginal.ReadOnly = true;
			this.tbOriginal.Size = new System.Drawing.Size(617, 22);
			this.tbOriginal.TabIndex = 1;
			// 
			// lblOriginal
			// 
			this.lblOriginal.AutoSize = true;
			this.lblOriginal.Location = new System.Drawing.Point(12, 15);
			this.lblOriginal.Name = "lblOriginal";
			this.lblOriginal.Size = new System.Drawing.Size(100, 17);
			this.lblOriginal.TabIndex = 0;
			this.lblOriginal.Text = "Original string:";
			// 
			// openFileDialogLgb
			// 
			this.openFileDialogLgb.FileName = "Chinese.lgb";
			this.openFileDialogLgb.Filter = "Foxmail language files|*.lgb";
			this.openFileDialogLgb.Title = "Open Foxmail language file...";
			// 
			// saveFileDialogLgb
			// 
			this.saveFileDialogLgb.DefaultExt = "lgb";
			this.saveFileDialogLgb.FileName = "Chinese.lgb";
			this.saveFileDialogLgb.Filter = "Foxmail language files|*.lgb";
			this.saveFileDialogLgb.Title = "Save Foxmail Language File...";
			// 
			// openFileDialogExe
			// 
			this.openFileDialogExe.FileName = "Foxmail.exe";
			this.openFileDialogExe.Filter = "Foxmail executable (*.exe)|*.exe";
			this.openFileDialogExe.InitialDirectory = "%programfiles%\\\\Foxmail";
			this.openFileDialogExe.Title = "Open Foxmail executable...";
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(782, 455);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.menuBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuBar;
			this.MinimumSize = new System.Drawing.Size(590, 350);
			this.Name = "MainForm";
			this.Text = "FoxTrans";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormFormClosing);
			this.Resize += new System.EventHandler(this.MainFormResize);
			this.menuBar.ResumeLayout(false);
			this.menuBar.PerformLayout();
			this.toolBar.ResumeLayout(false);
			this.toolBar.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		/// <summary>
		/// Form width minus text box width, measured once after layout, so that resizing keeps the
		/// same margin and the boxes stretch with the form.
		/// </summary>
		private int textBoxSizeDiff;
		
		public MainForm()
		{
			InitializeComponent();
			
			originalStrings = 0;
			
			// Sizes the lower panel to hold the three text boxes with the same margin below as
			// above. With the designed values: 388 - 68 - 22 - 12 - 4 (default splitter width) =
			// 282.
			splitContainer1.SplitterDistance = splitContainer1.Size.Height - tbTranslation.Location.Y - tbTranslation.Size.Height - tbOriginal.Location.Y - splitContainer1.SplitterWidth;

			// Fix the strange behaviour of resizing elements in visual (Windows .NET) style, in High DPI (> 96, smaller scaling) screens
			// It works when using classic style or normal screens (96 DPI)
			//   - The distance between label and textbox should be the same in the three textboxes
			//   - There should be enough space to display the three labels
			//   - The textboxes should all end in the same X
			int labelTextDistance, textboxWidth;
			
			// lblPossible has the widest label text, so its width plus a left margin on both sides
			// sets a shared start column for the boxes. With the designed values: 12 * 2 + 135 =
			// 159, and the width becomes 782 - 159 - 12 = 611.
			labelTextDistance = lblPossible.Location.X * 2 + lblPossible.Size.Width;
			textboxWidth = listView1.Size.Width - labelTextDistance - lblPossible.Location.X;			
			
			tbOriginal.Location = new System.Drawing.Point(labelTextDistance, tbOriginal.Location.Y);
			tbPossible.Location = new System.Drawing.Point(labelTextDistance, tbPossible.Location.Y);
			tbTranslation.Location = new System.Drawing.Point(labelTextDistance, tbTranslation.Location.Y);
			
			tbOriginal.Size = new System.Drawing.Size(textboxWidth, tbOriginal.Size.Height);
			tbPossible.Size = new System.Drawing.Size(textboxWidth, tbPossible.Size.Height);
			tbTranslation.Size = new System.Drawing.Size(textboxWidth, tbTranslation.Size.Height);

			// Must run after the boxes are resized, because MainFormResize later subtracts this
			// value from the form width.
			textBoxSizeDiff = Size.Width - tbOriginal.Size.Width;
		}
		
		private void MainFormResize(object sender, EventArgs e)
		{
			tbOriginal.Width = this.Width - textBoxSizeDiff;
			tbPossible.Width = this.Width - textBoxSizeDiff;
			tbTranslation.Width = this.Width - textBoxSizeDiff;
		}
		
		void OpenOriginalFileToolStripMenuItemClick(object sender, EventArgs e)
		{
			openLGBFile();
		}
		
		/// <summary>
		/// Replaces the whole list with the groups and keys of an original file; originalStrings
		/// becomes non-zero only if every section parses.
		/// </summary>
		private void openLGBFile()
		{
			if(openFileDialogLgb.ShowDialog() == DialogResult.OK)
			{
				LoadingForm formLGBLoading = null;
				
				try
				{
					// Code page 1252 maps each byte to exactly one character, so the marker
					// strings can be searched as text and the byte values stay intact.
					string text = File.ReadAllText(openFileDialogLgb.FileName, Encoding.GetEncoding(1252));
					
					formLGBLoading = new LoadingForm(1, text.Length);
					formLGBLoading.Show();
					
					// If the file has no group marker, IndexOf returns -1 and Substring throws
					// ArgumentOutOfRangeException, which the handler below reports.
					originalHeader = text.Substring(0, text.IndexOf("ÿþý"));
					
					// Hiding and disabling prevent edits and selection events while DoEvents
					// processes messages during the load.
					listView1.Visible = false;
					listView1.Items.Clear();
					listView1.Groups.Clear();
					originalStrings = 0;
					
					this.Enabled = false;
					
					while (text.IndexOf("ÿþý") > -1)
					{
						// Takes only the text between the first opening marker and the first
						// closing marker. For example, with the opening marker at 10 and the
						// closing marker at 50, the slice starts at 13 with length 37, ending just
						// before the closing marker. A missing closing marker gives a negative
						// length and throws.
						LGBReader reader = new LGBReader(text.Substring(text.IndexOf("ÿþý") + 3, text.IndexOf("ýþÿ") - 3 - text.IndexOf("ÿþý")), false);
						
						string group = reader.getGroup();
						string[,] body = reader.getBody();
						
						// The group name is both key and header; items below attach to it by key,
						// and later steps match sections by the header.
						listView1.Groups.Add(group, group);
						
						for (int i = 0; i < body.GetLength(0); i++)
						{
							ListViewItem listItem = new ListViewItem(body[i, 0]);
							listItem.SubItems.Add(body[i, 1]);
							// Empty translation and possible-translation sub-items are created up
							// front so that SubItems[2] and SubItems[3] always exist for the other
							// handlers.
							listItem.SubItems.Add("");
							listItem.SubItems.Add("");
							listItem.Group = listView1.Groups[group];
							
							listView1.Items.Add(listItem);
							
							Application.DoEvents();
						}

						// Drops everything through the closing marker, so each pass consumes one
						// section, and the loop ends when no opening marker remains. The remaining
						// length is the progress value.
						text = text.Substring(text.IndexOf("ýþÿ") + 3);
						formLGBLoading.setValue(text.Length);
						
						Application.DoEvents();
					}
					
					// Counted only after every section has parsed, so a failed load never leaves a
					// non-zero count.
					originalStrings = listView1.Items.Count;
				}
				catch(IOException)
				{
					// Only the file read raises this, and it happens before the list is cleared,
					// so the previously loaded data and count stay as they were.
					MessageBox.Show("An error occurred when trying to open or read the file. Please, try to open it again.", "Error opening file", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch(ArgumentOutOfRangeException)
				{
					MessageBox.Show("An error occurred when trying to read the file. There are two possible reasons:\n\n1. The file is corrupted or it is not a real Foxmail language file.\n2. FoxTrans is not able to read such file.", "Error reading file", MessageBoxButtons.OK, MessageBoxIcon.Error);
					
					// A parse failure after the list was cleared discards the partial groups so
					// that no half-loaded file can be saved.
					originalStrings = 0;
					
					listView1.Items.Clear();
					listView1.Groups.Clear();
				}
				
				if (formLGBLoading != null)
					formLGBLoading.Close();
				listView1.Visible = true;
				
				this.Enabled = true;
				this.Focus();
			}
		}
		
		void OpenTranslatedFileToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (originalStrings == 0) {
				MessageBox.Show("Please, open an original translation file before opening a translated file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			if(openFileDialogLgb.ShowDialog() == DialogResult.OK)
			{
				try
				{
					string text = File.ReadAllText(openFileDialogLgb.FileName, Encoding.GetEncoding(1252));
					
					// Yes turns legacy reading off, No turns it on; the two toolbar buttons make
					// the same choice without asking.
					if (MessageBox.Show("Is this translated file from version 7 or newer?\n\nThis will allow to read some special characters and enable UTF-8 support. If you are getting troubles with symbols, try selecting the other option.", "Enable legacy support", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						loadTranslatedLGBFile(text, false);
					} else {
						loadTranslatedLGBFile(text, true);
					}
				}
				catch(IOException)
				{
					MessageBox.Show("An error occurred when trying to open or read the file. Please, try to open it again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		
		/// <summary>
		/// Merges a translated file into column 2 of the loaded list without clearing it. Keys
		/// missing from the file, and empty values in it, keep whatever translation the list
		/// already has. Sections whose group header is not in the list are skipped whole.
		/// </summary>
		private void loadTranslatedLGBFile(string text, bool enableLegacy) {
			int filledStrings = 0;
			int emptyStrings = 0;
			
			bool read = true;
			
			LoadingForm formLGBLoading = new LoadingForm(2, text.Length);
			formLGBLoading.Show();
			
			listView1.Visible = false;
			this.Enabled = false;
			
			try {
				while (text.IndexOf("ÿþý") > -1)
				{
					bool found = false;
					
					LGBReader reader = new LGBReader(text.Substring(text.IndexOf("ÿþý") + 3, text.IndexOf("ýþÿ") - 3 - text.IndexOf("ÿþý")), enableLegacy);
					
					string group = reader.getGroup();
					string[,] body = reader.getBody();
					
					// Group headers are compared case-sensitively here but ignoring case in the
					// item search below.
					for (int i = 0; i < listView1.Groups.Count; i++) {
						if (listView1.Groups[i].Header == group) {
							found = true;
						}
					}
					
					if (found) {
						for (int j = 0; j < body.GetLength(0); j++) {
							int k = 0;
							
							ListViewItem item;
							bool exactGroup = false;
							
							// Repeats FindItemWithText from just past each hit until the hit lies
							// in a group whose header matches this section ignoring case, no
							// further hit exists, or the search has passed the last item.
							do {
								item = listView1.FindItemWithText(body[j,0], false, k);
								
								if (item != null) {
									k = item.Index  + 1;
								
									exactGroup = item.Group.Header.Equals(group, StringComparison.OrdinalIgnoreCase);
								}
							} while(item != null && (!exactGroup && k < listView1.Items.Count));
							
							// When the loop stops on a hit in another group, exactGroup is false
							// and the entry is ignored and not counted.
							if (item != null)
							{
								if(exactGroup)
								{
									// Empty values are counted separately and never overwrite an
									// existing translation.
									if (body[j, 1].Equals("")) {
										emptyStrings++;
									} else {
										item.SubItems[2].Text = body[j, 1];
										filledStrings++;
									}
								}
							}
							
							Application.DoEvents();
						}
					}
					
					// Same consumption as in openLGBFile: one section per pass, with the remaining
					// length shown as progress.
					text = text.Substring(text.IndexOf("ýþÿ") + 3);
					formLGBLoading.setValue(text.Length);
					formLGBLoading.Refresh();
				}
			} catch(ArgumentOutOfRangeException) {
				// Suppresses the summary, but translations already written into the list stay.
				read = false;
				
				MessageBox.Show("An error occurred when trying to read the file. There are two possible reasons:\n\n1. The file is corrupted or it is not a real Foxmail language file.\n2. FoxTrans is not able to read such file.\n\nThe strings that were succesfully read will be kept.", "Error reading file", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
			formLGBLoading.Close();
			listView1.Visible = true;
			
			this.Enabled = true;
			this.Focus();
			
			if (read) {
				// Percentage of all original keys now holding a non-empty translation from this
				// file. For example, 150 filled of 600 gives 25; 1 of 3 gives 33.33 with at most
				// two decimals. Callers guarantee originalStrings is non-zero.
				MessageBox.Show("Translated file has been read succesfully. FoxTrans found " + (filledStrings + emptyStrings) + " strings in the file that appears in the original translation file, but " + emptyStrings + " were empty.\n\nOn the whole, " + filledStrings + " were translated of " + originalStrings + " (" + string.Format("{0:0.##}", filledStrings * 100d / originalStrings) + "%).", "Results info", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		
		void SaveFileAsToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (originalStrings == 0) {
				MessageBox.Show("Please, open an original translation file before saving a language file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			saveLGBFile();
		}
		
		/// <summary>
		/// Rebuilds a file from the list. It writes the stored header, then for each group an
		/// opening marker, a type character and the name, one line per kept entry, and a closing
		/// type character, name and marker.
		/// </summary>
		private void saveLGBFile() {
			if(saveFileDialogLgb.ShowDialog() == DialogResult.OK)
			{
				bool addEmptyStrings = false;
				
				if (MessageBox.Show("Would you like to save empty strings?\n\nIf Foxmail doesn't find a string, it will try to load its English default translation.", "Saving empty strings", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					addEmptyStrings = true;
				}
				
				LoadingForm formLGBLoading = null;
				
				try
				{
					int saved = 0;
					
					// Replaces the header's GB2312 text with Custom before anything is appended.
					string text = originalHeader.Replace("GB2312", "Custom");
					
					formLGBLoading = new LoadingForm(3, originalStrings);
					formLGBLoading.Show();
					
					listView1.Visible = false;
					this.Enabled = false;

					for (int i = 0; i < listView1.Groups.Count; i++)
					{
						string group = listView1.Groups[i].Header;
						// Splits a header such as "Main.(5)" into the name "Main" and the number
						// 5, which is written as the character with that code.
						string groupType = group.Substring(group.LastIndexOf('.'));
						groupType = groupType.Substring(groupType.LastIndexOf('(') + 1, groupType.LastIndexOf(')') - (groupType.LastIndexOf('(') + 1));
						group = group.Substring(0, group.LastIndexOf('.'));
						
						char charValue = (char) int.Parse(groupType);
						
						text = text + "ÿþý" + charValue + group;
						
						for (int j = 0; j < listView1.Groups[i].Items.Count; j++)
						{
							string name = listView1.Groups[i].Items[j].Text;
							// A key such as "Button1.Caption" splits into the name "Button1" and
							// the type "Caption".
							string type = name.Substring(name.LastIndexOf('.') + 1);
							name = name.Substring(0, name.LastIndexOf('.'));
							
							// Converts the text to UTF-8 bytes and maps each byte to one 1252
							// character, so writing with 1252 stores those UTF-8 bytes. For
							// example, "é" becomes bytes C3 A9, written as two characters.
							string translation = Encoding.GetEncoding(1252).GetString(Encoding.UTF8.GetBytes(listView1.Groups[i].Items[j].SubItems[2].Text));

							// Non-empty translations are always written; empty ones are written
							// only if the user chose to keep them.
							if (addEmptyStrings || (!addEmptyStrings && !translation.Equals(""))) {
								// ResStrings entries are written as name=value with no type
								// character.
								if(type.Equals("ResStrings")) {
									text = text + name + "=" + translation + "\r\n";
								} else {
									char typeChar;
									// Known type names map to fixed character codes. Any other
									// type must carry its code in parentheses, for example "(9)",
									// which gives the character with code 9.
									switch(type) {
										case "Caption":
											typeChar = (char)0x1;
											break;
										case "Hint":
											typeChar = (char)0x2;
											break;
										case "Items":
											typeChar = (char)0x3;
											break;
										case "Text":
											typeChar = (char)0x4;
											break;
										case "WideCaption":
											typeChar = (char)0x7;
											break;
										default:
											type = type.Substring(type.LastIndexOf('(') + 1, type.LastIndexOf(')') - (type.LastIndexOf('(') + 1));

											typeChar = (char) int.Parse(type);
											break;
									}
									
									text = text + name + "." + typeChar + "=" + translation + "\r\n";
								}
							}
							
							// Counts every item, written or skipped, so the progress value reaches
							// zero exactly when all originalStrings items have been visited.
							saved++;
							formLGBLoading.setValue(originalStrings - saved);
							
							Application.DoEvents();
						}
						
						// Closes the group with its type character and name, mirroring the opening
						// written above.
						text = text + charValue + group + "ýþÿ";
					}
					
					File.WriteAllText(saveFileDialogLgb.FileName, text, Encoding.GetEncoding(1252));
					
					formLGBLoading.Close();
					listView1.Visible = true;
					
					this.Enabled = true;
					this.Focus();
				}
				// A write-protected target throws UnauthorizedAccessException, not IOException
				catch(Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
				{
					MessageBox.Show("An error occurred when trying to open or read the file. Please, try to open it again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					
					if (formLGBLoading != null)
						formLGBLoading.Close();
					listView1.Visible = true;
					this.Enabled = true;
				}
			}
		}
		
		void ListView1ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// With MultiSelect off, a selection change can fire once for the old item and once for
			// the new one; the deselect pass clears the boxes and disables the translation box.
			if (listView1.SelectedItems.Count > 0) {
				ListViewItem item = listView1.SelectedItems[0];

				tbOriginal.Text = item.SubItems[1].Text;
				tbPossible.Text = item.SubItems[3].Text;
				tbTranslation.Text = item.SubItems[2].Text;
				
				tbTranslation.Enabled = true;
			} else {
				tbOriginal.Text = "";
				tbPossible.Text = "";
				tbTranslation.Text = "";
				
				tbTranslation.Enabled = false;
			}
		}
		
		void TbTranslationKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return && listView1.SelectedItems.Count > 0) {
				ListViewItem item = listView1.SelectedItems[0];
				
				int newItem = item.Index;

				// When pressing Intro key on last Listview element, selection returns to first element
				if (item.Index == listView1.Items.Count - 1) {
					newItem = 0;
				} else {
					newItem = item.Index + 1;
				}
				
				// Stores the edit before changing the selection, because selecting the next item
				// raises ListView1ItemSelectionChanged, which overwrites tbTranslation with that
				// item's text.
				item.SubItems[2].Text = tbTranslation.Text;
				
				// With MultiSelect off, selecting the new item also deselects the current one.
				listView1.Items[newItem].Selected = true;
				listView1.EnsureVisible(newItem);
				tbTranslation.Focus();
			}
		}
	
		void MainFormFormClosing(object sender, FormClosingEventArgs e)
		{
			// The prompt appears only once an original file is loaded. Choosing Yes closes the
			// form after saveLGBFile returns, whatever happened in the save dialog.
			if (originalStrings > 0) {
				DialogResult saveFileBeforeClosing = MessageBox.Show("Would you like to save current translation before closing FoxTrans?", "Saving changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				
				// If user wants to, save translation
				if (saveFileBeforeClosing == DialogResult.Yes) {
					saveLGBFile();
				} else if (saveFileBeforeClosing == DialogResult.Cancel) {
					// If user does not want to save and close, cancel the process
					e.Cancel = true;
				}
			}
		}
		
		void ExitToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Application.Exit raises FormClosing on open forms, so the save prompt and its Cancel
			// option still apply here.
			Application.Exit();
		}
		
		void OpenTranslatedLT7tsbClick(object sender, EventArgs e)
		{
			if (originalStrings == 0) {
				MessageBox.Show("Please, open an original translation file before opening a translated file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			if(openFileDialogLgb.ShowDialog() == DialogResult.OK)
			{
				try
				{
					string text = File.ReadAllText(openFileDialogLgb.FileName, Encoding.GetEncoding(1252));
					
					loadTranslatedLGBFile(text, true);
				}
				catch(IOException)
				{
					MessageBox.Show("An error occurred when trying to open or read the file. Please, try to open it again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		
		void OpenTranslatedGE7tsbClick(object sender, EventArgs e)
		{
			if (originalStrings == 0) {
				MessageBox.Show("Please, open an original translation file before opening a translated file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			if(openFileDialogLgb.ShowDialog() == DialogResult.OK)
			{
				try
				{
					string text = File.ReadAllText(openFileDialogLgb.FileName, Encoding.GetEncoding(1252));
					
					loadTranslatedLGBFile(text, false);
				}
				catch(IOException)
				{
					MessageBox.Show("An error occurred when trying to open or read the file. Please, try to open it again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		
		void SaveFileTsbClick(object sender, EventArgs e)
		{
			if (originalStrings == 0) {
				MessageBox.Show("Please, open an original translation file before saving a language file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			saveLGBFile();
		}
		
		void OpenFileTsbClick(object sender, EventArgs e)
		{
			openLGBFile();
		}
		
		void AboutToolStripMenuItemClick(object sender, EventArgs e)
		{
			showAboutForm();
		}
		
		void AboutTsbClick(object sender, EventArgs e)
		{
			showAboutForm();
		}
		
		void showAboutForm() {
			AboutForm formAbout = new AboutForm();
			formAbout.ShowDialog();
		}
		
		void FindToolStripMenuItemClick(object sender, EventArgs e)
		{
			showFindForm();
		}
		
		void FindTsbClick(object sender, EventArgs e)
		{
			showFindForm();
		}
		
		void showFindForm() {
			// The find window receives the list itself and works on the live items.
			if (findForm == null || findForm.IsDisposed) {
				findForm = new FindForm(listView1);
				findForm.Show();
			} else {
				findForm.Focus();
			}
		}
		
		void FoxTransHelpToolStripMenuItemClick(object sender, EventArgs e)
		{
			showHelpForm();
		}
		
		void HelpTsbClick(object sender, EventArgs e)
		{
			showHelpForm();
		}
		
		void showHelpForm() {
			if (helpForm == null || helpForm.IsDisposed) {
				helpForm = new HelpForm();
				helpForm.Show();
			} else {
				helpForm.Focus();
			}
		}

		void ReadPossibleTranslationsFromEXEToolStripMenuItemClick(object sender, EventArgs e)
		{
			loadExe();
		}
		
		void OpenExeTsbClick(object sender, EventArgs e)
		{
			loadExe();
		}
		
		/// <summary>
		/// Fills column 3 with suggestions from an executable, group by group, in list order.
		/// </summary>
		void loadExe()
		{
			if (originalStrings == 0) {
				MessageBox.Show("Please, open an original translation file before opening the Foxmail executable to translate strings.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			if (MessageBox.Show("Analyzing the original Foxmail executable can take several minutes and it can cause your computer to work slower.\n\nWould you like to continue anyway?", "Continue analyzing?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				return;
			}
			
			if(openFileDialogExe.ShowDialog() == DialogResult.OK)
			{
				LoadingForm formEXELoading = null;
				
				try
				{
					int analyzedStrings = 0;
					
					formEXELoading = new LoadingForm(4, originalStrings);
					formEXELoading.Show();
					
					// ASCII decoding turns every byte above 127 into '?', keeping one character
					// per byte so indexes still line up.
					string text = File.ReadAllText(openFileDialogExe.FileName, Encoding.ASCII);
					
					// Parsing starts at the first "TPF0". If it is absent, Substring(-1) throws
					// ArgumentOutOfRangeException, which is reported below.
					EXEReader reader = new EXEReader(text.Substring(text.IndexOf("TPF0")));
					
					listView1.Visible = false;
					this.Enabled = false;
					
					for (int i = 0; i < listView1.Groups.Count; i++)
					{
						// A false result skips the group's items, whose column 3 is left
						// unchanged.
						bool moreData = reader.setGroup(listView1.Groups[i].Header);
						
						if (moreData) {
							for (int j = 0; j < listView1.Groups[i].Items.Count; j++)
							{
								string newValue = reader.analizeItem(listView1.Groups[i].Items[j].Text);
								
								listView1.Groups[i].Items[j].SubItems[3].Text = newValue;
								
								analyzedStrings++;
								formEXELoading.setValue(originalStrings - analyzedStrings);
								
								Application.DoEvents();
							}
						} else {
							// Skipped items are still counted, so progress stays in step with
							// originalStrings.
							analyzedStrings = analyzedStrings + listView1.Groups[i].Items.Count;
							formEXELoading.setValue(originalStrings - analyzedStrings);
							
							Application.DoEvents();
						}
					}
				}
				catch(IOException)
				{
					MessageBox.Show("An error occurred when trying to open or read the file. Please, try to open it again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				} catch(ArgumentOutOfRangeException) {
					MessageBox.Show("An error occurred when trying to read the file. There are two possible reasons:\n\n1. The file is corrupted or it is not the real Foxmail executable.\n2. FoxTrans is not able to read the file.\n\nThe strings that were succesfully read will be kept.", "Error reading file", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				
				formEXELoading.Close();
				listView1.Visible = true;
				
				this.Enabled = true;
				this.Focus();
			}
		}
	}
}
