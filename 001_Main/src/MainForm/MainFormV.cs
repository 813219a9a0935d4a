/*
 * Runs the main window of the register utility. It holds a menu strip, a sidebar with a favourites
 * tree and a store/register tree, and a content panel that embeds one child view at a time. The
 * constructor prepares the database, loads INI settings into ThemeInfo and builds the menus; Shown
 * then restores the last register or opens store setup on first run. Menu and tree handlers
 * usually check with the controller that a register is selected, then call ShowChildForm, which
 * builds a fresh view from a FormList value. Static bounds, the wait form and the message helpers
 * let other views show dialogs centred on this window, and on close the layout and selected
 * register are written back to the INI.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Main.Initialization;
using Main.MainForm;
using Main.Properties;
using Main.Report;
using Main.Resources.Language;
using Main.Setting;
using Main.BaseForm;
using Main.Program;
using Main.Communication;
using Common;

namespace Main.MainForm
{
    public partial class MainFormV : Form
    {
        /// <summary>
        /// Created after the menus and image lists exist. Almost every menu handler calls it,
        /// either to check that a register is selected or to refresh the trees.
        /// </summary>
        public MainFormC Controller;
        ServerC serverC;
        /// <summary>
        /// Static and created once in the constructor, then only shown and hidden. The static
        /// ShowPlzWait and ClosePlzWait helpers depend on it, so calling them before a MainFormV
        /// has been constructed throws NullReferenceException.
        /// </summary>
        public static PlzWait waitForm;

        /// <summary>
        /// Icons for the two sidebar trees. CreateImageList copies them into ImageLists, and their
        /// order there sets the index each tree node uses.
        /// </summary>
        Image ICON_FAVOLITE = Properties.Resources.favor_tree;
        Image ICON_STORE = Properties.Resources.store_tree;
        Image ICON_REG = Properties.Resources.Reg_tree;
        Image ICON_CHECK = Properties.Resources.check_tree;
        Image ICON_STORE_CHECK = Properties.Resources.chkstore_tree;
        
        /// <summary>
        /// The register the editing and report views work on. The Sub*_Click handlers treat StoreId
        /// 0 as meaning no store has been chosen yet. Its StoreId and RegId are written to the INI
        /// on close and read back in MainFormV_Shown.
        /// </summary>
        public EcrInfo selectedEcr = new EcrInfo();
        public List<EcrInfo> connectEcr = new List<EcrInfo>();
        /// <summary>
        /// Starts as an empty Form so that the first ShowChildForm call always has something to
        /// Close. After that it always holds the view embedded in the content panel.
        /// </summary>
        public Form form = new Form();
        
        Point mousePoint;

        /// <summary>
        /// Set before GetCurrentView runs, so it decides which view is built. Its enum name is also
        /// passed to HelpV as text.
        /// </summary>
        public FormList CurrentView { get; set; }
        
        /// <summary>
        /// The first top-level menu item. Its text is an arrow showing whether the sidebar panel is
        /// open, and hovering expands that arrow into a localized label.
        /// </summary>
        public ToolStripMenuItem SideBar;

        public ToolStripMenuItem UtilMenu;
        public ToolStripMenuItem VersionMenu;

        public ToolStripMenuItem SubRegister;
        
        public ToolStripMenuItem SubUp;
        public ToolStripMenuItem SubEdit;
        public ToolStripMenuItem SubDown;
        public ToolStripMenuItem SubConvPgm;
        
        public ToolStripMenuItem SubRptUp;
        public ToolStripMenuItem SubRptView;
        
        public ToolStripMenuItem SubSetting;

        public ToolStripMenuItem itemPlu;
        public ToolStripMenuItem itemGrp;
        public ToolStripMenuItem itemTax;
        public ToolStripMenuItem itemOpt;
        public ToolStripMenuItem itemTime;
        public ToolStripMenuItem itemFunc;
        public ToolStripMenuItem itemClk;
        public ToolStripMenuItem itemLogo;
        public ToolStripMenuItem itemStk;
        public ToolStripMenuItem itemNlu;
        public ToolStripMenuItem itemMacro;
        public ToolStripMenuItem itemKbd;
        public ToolStripMenuItem itemPort;
        public ToolStripMenuItem itemMnm;
        public ToolStripMenuItem itemMemory;
        public ToolStripMenuItem itemImage;

        public ToolStripMenuItem SubHelp;
        public ToolStripMenuItem SubWebSite;
        public ToolStripMenuItem SubVersion;

        /// <summary>
        /// Names every view the content panel can show. HelpV receives a member's name through
        /// ToString, so renaming a member changes the text the help dialog gets.
        /// </summary>
        public enum FormList
        {
            Home,
            SetStore,

            ProgramUp,
            ProgramDown,
            EditClerk,
            EditGroup,
            EditTax,
            EditOptions,
            EditTimeAndDate,
            EditFunctionKey,
            EditLogo,
            EditPlu,
            EditStock,
            EditNlu,
            EditKbdLayout,
            EditMixAndMatch,
            MemoryAllocation,
            PgmIo,

            ReportUp,
            ReportSearch,
            EditFinMsg,
            EditClkMsg,

            OptSetting,

            EditPort,
            EditMacro,

            ProgramEdit,
            EditImageLogo,
            Version
        }
        
        
        /// <summary>
        /// Static copies of the window bounds. LocationChanged and SizeChanged keep them current,
        /// so the static dialog helpers can centre dialogs without holding a reference to the
        /// window.
        /// </summary>
        public static int CurrentWidth { get; set; }
        public static int CurrentHeight { get; set; }
        public static int CurrentLocationX { get; set; }
        public static int CurrentLocationY { get; set; }
        
       
        /// <summary>
        /// Builds a new view for CurrentView on every call, passing this window so the view can
        /// reach the controller and selectedEcr. Enum values without a case here, such as
        /// EditFinMsg, EditClkMsg and ReportUp's neighbours that are not listed, fall to the
        /// default and show HomeV.
        /// </summary>
        public Form GetCurrentView()
        {
            switch (CurrentView)
            {
                case FormList.Home:
                    form = new HomeV(this);
                    break;
                case FormList.SetStore:
                    form = new SetStoreV(this);
                    break;
                case FormList.ProgramUp:
                    form = new PgmUpV(this);
                    break;
                case FormList.ProgramDown:
                    form = new PgmDownV(this);
                    break;
                case FormList.ProgramEdit:
                    form = new EditPgmV(this);
                    break;
                case FormList.PgmIo:
                    form = new PgmIoV(this);
                    break;
                case FormList.ReportUp:
                    form = new ReportUpV(this);
                    break;
                case FormList.ReportSearch:
                    form = new ReportSearchV(this);
                    break;
                case FormList.OptSetting:
                    form = new OptSettingV(this);
                    break;
                case FormList.EditPlu:
                    form = new PluV(this);
                    break;
                case FormList.EditGroup:
                    form = new GroupV(this);
                    break;
                case FormList.EditTax:
                    form = new TaxV(this);
                    break;
                case FormList.EditOptions:
                    form = new OptionsV(this);
                    break;
                case FormList.EditTimeAndDate:
                    form = new TimeAndDateV(this);
                    break;
                case FormList.EditFunctionKey:
                    form = new FunctionKeyV(this);
                    break;
                case FormList.EditClerk:
                    form = new ClerkV(this);
                    break;
                case FormList.EditLogo:
                    form = new LogoDescV(this);
                    break;
                case FormList.EditStock:
                    form = new StockV(this);
                    break;
                case FormList.EditNlu:
                    form = new NluV(this);
                    break;
                case FormList.EditMacro:
                    form = new MacroV(this);
                    break;
                case FormList.EditKbdLayout:
                    form = new KeyboardLayoutV(this);
                    break;
                case FormList.EditPort:
                    form = new PortV(this);
                    break;
                case FormList.EditMixAndMatch:
                    form = new MixAndMatchV(this);
                    break;
                case FormList.EditImageLogo:
                    form = new ImageLogoV(this);
                    break;
                case FormList.MemoryAllocation:
                    form = new MemoryAllocationV(this);
                    break;
                case FormList.Version:
                    form = new VersionInfoV(this);
                    break;
                default:
                    form = new HomeV(this);
                    break;
            }

            return form;
        }

        /// <summary>
        /// The order of these steps matters. Controls must exist before InitializeView wires tree
        /// events and sizes the window. The INI must be initialized before any value is read from
        /// it. Menu labels are read from DescList only after the INI language has been passed to
        /// ThemeInfo.SetLanguage.
        /// </summary>
        public MainFormV()
        {
			try
			{
	            InitializeComponent();

	            // Creates the database when its file is missing. This happens before the INI and
	            // view setup, and before the controller can query registers.
	            LoadDatabase();

	            InitIni.Initialization();

	            InitializeView();

	            CreateMenuStrip();
	            CreateImageList();
	
	            // Both objects receive this window. They are created only after the trees and
	            // menus exist.
	            serverC = new ServerC(this);
	            Controller = new MainFormC(this);

	            CurrentView = FormList.Home;

                waitForm = new PlzWait();
                waitForm.Hide();

	            // Sets the UI culture from the same INI language code. This affects resources and
	            // formatting for forms created after this point on this thread.
	            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(ThemeInfo.GetCultureCode(InitIni.GetIniValue("FORM", "LANGUAGE")));
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
        }

        /// <summary>
        /// Copies the FORM section of the INI into ThemeInfo, then sizes the window and subscribes
        /// the tree handlers. A non-numeric colour, size or position value makes Convert.ToInt32
        /// throw FormatException, which the constructor's catch then reports.
        /// </summary>
        public void InitializeView()
        {
            ThemeInfo.SetLanguage(InitIni.GetIniValue("FORM", "LANGUAGE"));
            ThemeInfo.BackColorR = System.Convert.ToInt32(InitIni.GetIniValue("FORM", "BACKCOLOR_R"));
            ThemeInfo.BackColorG = System.Convert.ToInt32(InitIni.GetIniValue("FORM", "BACKCOLOR_G"));
            ThemeInfo.BackColorB = System.Convert.ToInt32(InitIni.GetIniValue("FORM", "BACKCOLOR_B"));
            ThemeInfo.FontColorR = System.Convert.ToInt32(InitIni.GetIniValue("FORM", "FONTCOLOR_R"));
            ThemeInfo.FontColorG = System.Convert.ToInt32(InitIni.GetIniValue("FORM", "FONTCOLOR_G"));
            ThemeInfo.FontColorB = System.Convert.ToInt32(InitIni.GetIniValue("FORM", "FONTCOLOR_B"));
            ThemeInfo.FontName = InitIni.GetIniValue("FORM", "FONTNAME");
            // Any value other than the exact text "False" counts as true, so "false" or an empty
            // value turns fullscreen on. BackupIni writes bool.ToString(), which produces "False",
            // so a saved value round-trips.
            ThemeInfo.FormFullscreen = InitIni.GetIniValue("FORM", "FULLSCREEN") == "False" ? false : true;
            ThemeInfo.FormSidebar = InitIni.GetIniValue("FORM", "SIDEBAR") == "False" ? false : true;
            ThemeInfo.FormSizeWidth = System.Convert.ToInt32(InitIni.GetIniValue("FORM", "WIDTH"));
            ThemeInfo.FormSizeHeight = System.Convert.ToInt32(InitIni.GetIniValue("FORM", "HEIGHT"));
            ThemeInfo.FormPositionX = System.Convert.ToInt32(InitIni.GetIniValue("FORM", "POSITIONX"));
            ThemeInfo.FormPositionY = System.Convert.ToInt32(InitIni.GetIniValue("FORM", "POSITIONY"));
            ThemeInfo.viewStyle = InitIni.GetIniValue("FORM", "VIEWSTYLE");

            // When maximized, the window is sized to the primary screen's working area. Otherwise
            // the saved width and height are applied with a sizable border.
            this.StartPosition = FormStartPosition.Manual;
            if (ThemeInfo.FormFullscreen == true)
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                this.Width = Screen.PrimaryScreen.WorkingArea.Width;
                this.Height = Screen.PrimaryScreen.WorkingArea.Height;

                Point p = new Point(ThemeInfo.FormPositionX, ThemeInfo.FormPositionY);
                this.Location = p;
            }
            else
            {
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                this.Size = new Size(ThemeInfo.FormSizeWidth, ThemeInfo.FormSizeHeight);

                Point p = new Point(ThemeInfo.FormPositionX, ThemeInfo.FormPositionY);
                this.Location = p;
            }

            menuStrip.ForeColor = Color.White;

            // TreeConn's single-click handler is wired by the designer, while its double-click
            // handler and all TreeFavor handlers are wired here.
            TreeConn.NodeMouseDoubleClick += ConnTree_NodeMouseDoubleClick;

            TreeFavor.NodeMouseDoubleClick += FavorTree_NodeMouseDoubleClick;
            TreeFavor.NodeMouseClick += FavorTree_NodeMouseClick;
            TreeFavor.AfterLabelEdit += FavorTree_AfterLabelEdit;

            // Seeds the static bounds before any move or resize event fires, so dialogs centre
            // correctly even if the window never moves.
            CurrentWidth = this.Width;
            CurrentHeight = this.Height;
            CurrentLocationX = this.Location.X;
            CurrentLocationY = this.Location.Y;
        }

        /// <summary>
        /// Builds the whole menu tree in code so labels come from DescList in the current language.
        /// Utility holds register setup, the program commands, the report commands and settings;
        /// Help holds help, the website and version.
        /// </summary>
        private void CreateMenuStrip()
        {
            this.SideBar = new ToolStripMenuItem("<");

            this.UtilMenu = new ToolStripMenuItem(DescList.UTILITY);
            this.VersionMenu = new ToolStripMenuItem(DescList.HELP);

            this.SubRegister = new ToolStripMenuItem(DescList.SET_REGISTER);

            this.SubUp = new ToolStripMenuItem(DescList.UP_PROGRAM);
            this.SubEdit = new ToolStripMenuItem(DescList.EDIT_PROGRAM);
            this.SubDown = new ToolStripMenuItem(DescList.DOWN_PROGRAM);
            this.SubConvPgm = new ToolStripMenuItem(DescList.CONVERT_PGM);

            this.SubRptUp = new ToolStripMenuItem(DescList.POLL_REPORT);
            this.SubRptView = new ToolStripMenuItem(DescList.VIEW_REPORT);

            this.SubSetting = new ToolStripMenuItem(DescList.SETTING);

            this.itemPlu = new ToolStripMenuItem(DescList.PLU);
            this.itemGrp = new ToolStripMenuItem(DescList.GROUP);
            this.itemTax = new ToolStripMenuItem(DescList.TAX);
            this.itemOpt = new ToolStripMenuItem(DescList.OPTIONS);
            this.itemTime = new ToolStripMenuItem(DescList.TIME_SCHEDULE);
            this.itemFunc = new ToolStripMenuItem(DescList.FUNCTION_KEY);
            this.itemClk = new ToolStripMenuItem(DescList.CLERK);
            this.itemLogo = new ToolStripMenuItem(DescList.LOGO);
            this.itemStk = new ToolStripMenuItem(DescList.STOCK);
            this.itemNlu = new ToolStripMenuItem(DescList.NLU);
            this.itemMacro = new ToolStripMenuItem(DescList.MACRO);
            this.itemKbd = new ToolStripMenuItem(DescList.KEYBOARD_LAYOUT);
            this.itemPort = new ToolStripMenuItem(DescList.PORT);
            this.itemMnm = new ToolStripMenuItem(DescList.MIX_AND_MATCH);
            this.itemMemory = new ToolStripMenuItem(DescList.MEMORY_ALLOCATION);
            this.itemImage = new ToolStripMenuItem(DescList.IMAGE_LOGO);

            // The "(F1)" suffix is only label text; no key binding is set in this method.
            this.SubHelp = new ToolStripMenuItem(DescList.HELP + "(F1)");
            this.SubWebSite = new ToolStripMenuItem(DescList.GO_TO_WEBSITE);
            this.SubVersion = new ToolStripMenuItem(DescList.VERSION + " eSpresso");



            menuStrip.Items.Add(SideBar);
            menuStrip.Items.Add(UtilMenu);
            menuStrip.Items.Add(VersionMenu);

            this.UtilMenu.DropDownItems.Add(SubRegister);
            this.UtilMenu.DropDownItems.Add(new ToolStripSeparator());

            this.UtilMenu.DropDownItems.Add(SubUp);
            this.UtilMenu.DropDownItems.Add(SubEdit);
            this.UtilMenu.DropDownItems.Add(SubDown);
            this.UtilMenu.DropDownItems.Add(SubConvPgm);
            this.UtilMenu.DropDownItems.Add(new ToolStripSeparator());

            this.UtilMenu.DropDownItems.Add(SubRptUp);
            this.UtilMenu.DropDownItems.Add(SubRptView);
            this.UtilMenu.DropDownItems.Add(new ToolStripSeparator());

            this.UtilMenu.DropDownItems.Add(SubSetting);

            this.VersionMenu.DropDownItems.Add(SubHelp);
            this.VersionMenu.DropDownItems.Add(SubWebSite);
            this.VersionMenu.DropDownItems.Add(SubVersion);

            // The Edit Program item is clickable itself and also opens a submenu with one entry
            // per programming area.
            this.SubEdit.DropDownItems.Add(itemPlu);
            this.SubEdit.DropDownItems.Add(itemGrp);
            this.SubEdit.DropDownItems.Add(itemTax);
            this.SubEdit.DropDownItems.Add(itemOpt);
            this.SubEdit.DropDownItems.Add(itemTime);
            this.SubEdit.DropDownItems.Add(itemFunc);
            this.SubEdit.DropDownItems.Add(itemClk);
            this.SubEdit.DropDownItems.Add(itemLogo);
            this.SubEdit.DropDownItems.Add(itemStk);
            this.SubEdit.DropDownItems.Add(itemNlu);
            this.SubEdit.DropDownItems.Add(itemMacro);
            this.SubEdit.DropDownItems.Add(itemKbd);
            this.SubEdit.DropDownItems.Add(itemPort);
            this.SubEdit.DropDownItems.Add(itemMnm);
            this.SubEdit.DropDownItems.Add(itemMemory);
            this.SubEdit.DropDownItems.Add(itemImage);


            SideBar.Click += SideBar_Click;
            this.SideBar.MouseHover += SideBar_MouseHover;
            this.SideBar.MouseLeave += SideBar_MouseLeave;

            SubRegister.Click += SubRegister_Click;

            SubUp.Click += SubUp_Click;
            SubEdit.Click += SubEdit_Click;
            SubDown.Click += SubDown_Click;
            SubConvPgm.Click += SubConvPgm_Click;

            SubRptUp.Click += SubRptUp_Click;
            SubRptView.Click += SubRptView_Click;

            SubSetting.Click += SubSetting_Click;

            SubHelp.Click += SubHelp_Click;
            SubWebSite.Click += SubWebSite_Click;
            SubVersion.Click += SubVersion_Click;

            this.itemPlu.Click += new System.EventHandler(this.itemPlu_Click);
            this.itemGrp.Click += new System.EventHandler(this.itemGrp_Click);
            this.itemTax.Click += new System.EventHandler(this.itemTax_Click);
            this.itemOpt.Click += new System.EventHandler(this.itemOpt_Click);
            this.itemTime.Click += new System.EventHandler(this.itemTime_Click);
            this.itemFunc.Click += new System.EventHandler(this.itemFunc_Click);
            this.itemClk.Click += new System.EventHandler(this.itemClk_Click);
            this.itemLogo.Click += new System.EventHandler(this.itemLogo_Click);
            this.itemStk.Click += new System.EventHandler(this.itemStk_Click);
            this.itemNlu.Click += new System.EventHandler(this.itemNlu_Click);
            this.itemMacro.Click += new System.EventHandler(this.itemMacro_Click);
            this.itemKbd.Click += new System.EventHandler(this.itemKbd_Click);
            this.itemPort.Click += new System.EventHandler(this.itemPort_Click);
            this.itemMnm.Click += new System.EventHandler(this.itemMnm_Click);
            this.itemMemory.Click += new System.EventHandler(this.itemMemory_Click);
            this.itemImage.Click += new System.EventHandler(this.itemImage_Click);
        }

        /// <summary>
        /// Re-reads every label from DescList so a language change shows without rebuilding the
        /// menus. SideBar is skipped because its text is an arrow, and its hover text is built from
        /// DescList when it is needed.
        /// </summary>
        public void RenameMenuStrip()
        {
            UtilMenu.Text = DescList.UTILITY;
            VersionMenu.Text = DescList.HELP;

            SubRegister.Text = DescList.SET_REGISTER;
            SubUp.Text = DescList.UP_PROGRAM;
            SubEdit.Text = DescList.EDIT_PROGRAM;
            SubDown.Text = DescList.DOWN_PROGRAM;
            SubConvPgm.Text = DescList.CONVERT_PGM;
            SubRptUp.Text = DescList.POLL_REPORT;
            SubRptView.Text = DescList.VIEW_REPORT;

            SubSetting.Text = DescList.SETTING;

            itemPlu.Text = DescList.PLU;
            itemGrp.Text = DescList.GROUP;
            itemTax.Text = DescList.TAX;
            itemOpt.Text = DescList.OPTIONS;
            itemTime.Text = DescList.TIME_SCHEDULE;
            itemFunc.Text = DescList.FUNCTION_KEY;
            itemClk.Text = DescList.CLERK;
            itemLogo.Text = DescList.LOGO;
            itemStk.Text = DescList.STOCK;
            itemNlu.Text = DescList.NLU;
            itemMacro.Text = DescList.MACRO;
            itemKbd.Text = DescList.KEYBOARD_LAYOUT;
            itemPort.Text = DescList.PORT;
            itemMnm.Text = DescList.MIX_AND_MATCH;
            itemMemory.Text = DescList.MEMORY_ALLOCATION;
            itemImage.Text = DescList.IMAGE_LOGO;

            SubHelp.Text = DescList.HELP + "(F1)";
            SubWebSite.Text = DescList.GO_TO_WEBSITE;
            SubVersion.Text = DescList.VERSION + " eSpresso";
        }

        /// <summary>
        /// Replaces the designer's image lists with 12x12, 32-bit lists built from the resource
        /// icons. In connImg the order sets the indices: 0 store, 1 register, 2 check, 3
        /// store-check.
        /// </summary>
        private void CreateImageList()
        {
            ImageList favorImg = new ImageList();
            favorImg.ColorDepth = ColorDepth.Depth32Bit;
            favorImg.ImageSize = new Size(12, 12);
            favorImg.Images.Add(ICON_FAVOLITE);

            TreeFavor.ImageList = favorImg;

            ImageList connImg = new ImageList();
            connImg.ColorDepth = ColorDepth.Depth32Bit;
            connImg.ImageSize = new Size(12, 12);
            connImg.Images.Add(ICON_STORE);
            connImg.Images.Add(ICON_REG);
            connImg.Images.Add(ICON_CHECK);
            connImg.Images.Add(ICON_STORE_CHECK);

            TreeConn.ImageList = connImg;
        }

        private void MainFormV_Load(object sender, EventArgs e)
        {
            // Switches to system rendering, replacing the designer's Professional mode.
            menuStrip.RenderMode = ToolStripRenderMode.System;

            // Restores the sidebar state saved in the INI. The arrow points left when the panel is
            // open and right when it is collapsed.
            if (ThemeInfo.FormSidebar == true)
            {
                SideBar.Text = "<";
                spSub.Panel1Collapsed = false;
                spSub.Panel1.Show();
                ThemeInfo.FormSidebar = true;
            }
            else
            {
                SideBar.Text = ">";
                spSub.Panel1Collapsed = true;
                spSub.Panel1.Hide();
                ThemeInfo.FormSidebar = false;
            }
        }

        /// <summary>
        /// On a later run, this reloads the register saved in the INI and marks it in the
        /// controller. On first run, when no register exists, it copies the database to the reset
        /// file and opens store setup. In both cases the trees are filled afterwards.
        /// </summary>
        public void MainFormV_Shown(object sender, EventArgs e)
        {           
            if (Controller.IsThereRegister())
            {
                int storeId = System.Convert.ToInt32(InitIni.GetIniValue("ECR_INFO", "STORE_ID"));
                int regId = System.Convert.ToInt32(InitIni.GetIniValue("ECR_INFO", "REG_ID"));

                // The store and register ids are set on the returned object explicitly. This keeps
                // selectedEcr's ids equal to the INI values that are written back on close.
                selectedEcr = EcrInfo.GetAllEcrInfo(storeId, regId);
                selectedEcr.StoreId = storeId;
                selectedEcr.RegId = regId;

                Controller.CheckCurrentRegister(selectedEcr.StoreDesc, selectedEcr.RegDesc);
            }
            else
            {
                CopyInitDatabase();

                CurrentView = FormList.SetStore;
            }
		
            Controller.UpdateFavorTreeview();
            Controller.UpdateConnTreeview();

            // On the first-run path CurrentView is SetStore. Otherwise it shows Home, which the
            // constructor set.
            ShowCurrentView();
        }

        /// <summary>
        /// Copies the working database file to a file named after SQLiteDatabase.ResetDbName in the
        /// same startup folder, overwriting any copy already there. It runs only from the first-run
        /// path in Shown.
        /// </summary>
        private void CopyInitDatabase()
        {
            string dbName = SQLiteDatabase.DbName + ".db";
            string resetDbName = SQLiteDatabase.ResetDbName + ".db";

            string startupPath = Application.StartupPath;
            string startupPath2 = Application.StartupPath;

            string originFile = Path.Combine(startupPath, dbName);
            string copyFile = Path.Combine(startupPath2, resetDbName);
           
            File.Copy(originFile, copyFile, true);
        }

        private void MenuPanel_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Swaps the embedded view. It closes the old view, builds a new one, clears the panel,
        /// then adds the new form. TopLevel must be false before the form is added, because
        /// WinForms refuses to place a top-level form inside a control. Dock Fill makes the view
        /// follow the panel size.
        /// </summary>
        public void ShowChildForm(FormList _formList)
        {
            form.Close();
            this.CurrentView = _formList;
            form = GetCurrentView();

            spSub.Panel2.Controls.Clear();

            form.TopLevel = false;
            form.AutoScroll = true;
            spSub.Panel2.Controls.Add(form);

            form.Dock = DockStyle.Fill;
            form.Show();
            form.Focus();
        }
        
        public void ShowCurrentView()
        {
            ShowChildForm(CurrentView);
        }
        
        private void MainFormV_FormClosed(object sender, FormClosedEventArgs e)
		{
            BackupIni();
            BackupDatabase();
        }

        /// <summary>
        /// Captures the live window state into ThemeInfo and writes it to the FORM section, along
        /// with the selected store and register ids. MainFormV_Shown reads those ids to restore the
        /// selection on the next start.
        /// </summary>
        public void BackupIni()
        {
            ThemeInfo.FormFullscreen = this.WindowState == FormWindowState.Maximized;
            ThemeInfo.FormSizeWidth = this.Size.Width;
            ThemeInfo.FormSizeHeight = this.Size.Height;
            ThemeInfo.FormPositionX = this.Location.X;
            ThemeInfo.FormPositionY = this.Location.Y;

            InitIni.SetIniValue("FORM", "FULLSCREEN", ThemeInfo.FormFullscreen.ToString());
            InitIni.SetIniValue("FORM", "SIDEBAR", ThemeInfo.FormSidebar.ToString());
            InitIni.SetIniValue("FORM", "WIDTH", ThemeInfo.FormSizeWidth.ToString());
            InitIni.SetIniValue("FORM", "HEIGHT", ThemeInfo.FormSizeHeight.ToString());
            InitIni.SetIniValue("FORM", "POSITIONX", ThemeInfo.FormPositionX.ToString());
            InitIni.SetIniValue("FORM", "POSITIONY", ThemeInfo.FormPositionY.ToString());
            InitIni.SetIniValue("ECR_INFO", "STORE_ID", selectedEcr.StoreId.ToString());
            InitIni.SetIniValue("ECR_INFO", "REG_ID", selectedEcr.RegId.ToString());         
        }

        /// <summary>
        /// Runs only when AUTO_BACKUP_OPTION is exactly "1". It copies the database file to
        /// BACKUP_PATH under the same file name and overwrites the previous backup.
        /// </summary>
        public void BackupDatabase()
        {
            if (InitIni.GetIniValue("DATABASE", "AUTO_BACKUP_OPTION") == "1")
            {
                string dbName = SQLiteDatabase.DbName + ".db";
                string startupPath = Application.StartupPath;
                string path = InitIni.GetIniValue("DATABASE", "BACKUP_PATH");

                string originFile = Path.Combine(startupPath, dbName);
                string copyFile = Path.Combine(path, dbName);

                File.Copy(originFile, copyFile, true);
            }
        }

        /// <summary>
        /// Checks only for the database file in the startup folder. If it is missing,
        /// InitDatabase.Initialization creates it. Errors are shown and swallowed, so construction
        /// continues.
        /// </summary>
        public void LoadDatabase()
        {
            try
            {
                string dbName = SQLiteDatabase.DbName + ".db";
                string dummyPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\eSpresso\Database";
                string startupPath = Application.StartupPath;
                string backupDbPath = Path.Combine(dummyPath, dbName);
                string originDbPath = Path.Combine(startupPath, dbName);

                if (File.Exists(originDbPath + "") == false)
                {
                    Initialization.InitDatabase.Initialization();
                }
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Level 0 nodes are stores and deeper nodes are registers, so only a register double-click
        /// changes the selection. Tree positions are turned into ids by indexing the arrays from
        /// GetAllStoreId and GetAllRegId, so the tree must list stores and registers in the same
        /// order as those arrays.
        /// </summary>
        private void ConnTree_NodeMouseDoubleClick(Object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left && TreeConn.SelectedNode.Level > 0)
            {
                // For example, the second register under the first store gives storeIndex1 0 and
                // regIndex1 1. That selects storeIdArray1[0] and then the register id at
                // regIdArray1[1] for that store.
                int storeIndex1 = TreeConn.SelectedNode.Parent.Index;
                int regIndex1 = TreeConn.SelectedNode.Index;

                EcrInfo ecr1 = new EcrInfo();
                EcrInfo _ecr = new EcrInfo();

                int[] storeIdArray1 = EcrInfo.GetAllStoreId();
                ecr1.StoreId = storeIdArray1[storeIndex1];

                int[] regIdArray1 = EcrInfo.GetAllRegId(ecr1.StoreId);
                ecr1.RegId = regIdArray1[regIndex1];

                _ecr = EcrInfo.GetAllEcrInfo(ecr1.StoreId, ecr1.RegId);
                _ecr.StoreId = ecr1.StoreId;
                _ecr.RegId = ecr1.RegId;
                selectedEcr = _ecr;

                // The tree is refreshed and the current view rebuilt after this call, so the open
                // view reloads its data for the newly selected register.
                Controller.CheckCurrentRegister(storeIndex1, regIndex1);

                Controller.UpdateConnTreeview();
                ShowCurrentView();
            }
        }

        /// <summary>
        /// On a right-click on a register, this moves the selection to the node under the pointer
        /// and offers status and information commands for it.
        /// </summary>
        private void TreeConn_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.Node.Level > 0)
            {
                TreeNode treeNodeTemp;
                treeNodeTemp = TreeConn.GetNodeAt(e.X, e.Y);
                treeNodeTemp = TreeConn.GetNodeAt(e.X, e.Y);
                TreeConn.SelectedNode = treeNodeTemp;

                if (e.Node.Level > 0)
                {
                    int storeIndex = TreeConn.SelectedNode.Parent.Index;
                    int regIndex = TreeConn.SelectedNode.Index;
                    
                    EcrInfo ecrTemp = new EcrInfo();

                    int[] storeIdArray = EcrInfo.GetAllStoreId();
                    ecrTemp.StoreId = storeIdArray[storeIndex];

                    int[] regIdArray = EcrInfo.GetAllRegId(ecrTemp.StoreId);
                    ecrTemp.RegId = regIdArray[regIndex];

                    // The clicked register is stored in Controller.ecr, not in selectedEcr. The
                    // context commands therefore act on that register without changing the
                    // register the views are working on.
                    Controller.ecr = EcrInfo.GetAllEcrInfo(ecrTemp.StoreId, ecrTemp.RegId);

                    // Connect ContextMenu
                    ContextMenu contextMenu = new ContextMenu();
                    MenuItem menuItem1 = new MenuItem();
                    MenuItem menuItem3 = new MenuItem();

                    menuItem1.Text = "Check Status";
                    menuItem3.Text = "ECR Information";

                    menuItem1.Click += (sender2, e2) => Controller.CheckStatus();
                    menuItem3.Click += (sender2, e2) => Controller.GetECRInformation();

                    contextMenu.MenuItems.Add(menuItem1);
                    contextMenu.MenuItems.Add(menuItem3);

                    contextMenu.Show(TreeConn, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Top-level favourite nodes cannot be renamed, while their child entries can. A
        /// right-click on a child selects it and shows Open, Rename and Delete.
        /// </summary>
        private void FavorTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            if (e.Node.Level == 0)
            {
                TreeFavor.LabelEdit = false;
            }
            else
            {
                TreeFavor.LabelEdit = true;
            }

            if (e.Button == MouseButtons.Right)
            {
                TreeNode treeNodeTemp;
                treeNodeTemp = TreeFavor.GetNodeAt(e.X, e.Y);
                treeNodeTemp = TreeFavor.GetNodeAt(e.X, e.Y);
                TreeFavor.SelectedNode = treeNodeTemp;

                if (e.Node.Level > 0)
                {
                    // Favorite ContextMenu
                    ContextMenu contextMenu = new ContextMenu();
                    MenuItem menuItem1 = new MenuItem();
                    MenuItem menuItem2 = new MenuItem();
                    MenuItem menuItem3 = new MenuItem();

                    menuItem1.Text = DescList.OPEN;
                    menuItem2.Text = DescList.RENAME;
                    menuItem3.Text = DescList.DELETE;

                    // The lambdas capture this click's event args. Open and Delete therefore act
                    // on the node that was right-clicked, even if the selection changes before the
                    // menu item is chosen.
                    menuItem1.Click += (sender2, e2) => Controller.OpenFavorite(e);
                    menuItem2.Click += (sender2, e2) => { TreeFavor.SelectedNode.BeginEdit(); };
                    menuItem3.Click += (sender2, e2) => Controller.DeleteFavorite(e.Node.Text);

                    contextMenu.MenuItems.Add(menuItem1);
                    contextMenu.MenuItems.Add(menuItem2);
                    contextMenu.MenuItems.Add(menuItem3);

                    contextMenu.Show(TreeFavor, new Point(e.X, e.Y));
                }
            }
        }

        private void FavorTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Controller.OpenFavorite(e);
            }
        }

        /// <summary>
        /// When a label edit is cancelled, e.Label is null and ToString throws
        /// NullReferenceException. The catch then keeps the node's current text, so RenameFavorite
        /// gets the same old and new name.
        /// </summary>
        private void FavorTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            string changeLabel = "";
            try { changeLabel = e.Label.ToString(); }
            catch (System.NullReferenceException) { changeLabel = e.Node.Text; }
            Controller.RenameFavorite(e.Node.Text, changeLabel);
        }

        private void UtilTab_Click(object sender, EventArgs e)
        {
        }

        private void ToolTab_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Toggles the sidebar panel and records the state in ThemeInfo.FormSidebar, which
        /// BackupIni saves on close.
        /// </summary>
        private void SideBar_Click(object sender, EventArgs e)
        {
            if (spSub.Panel1Collapsed == true)
            {
                SideBar.Text = "<";
                spSub.Panel1Collapsed = false;
                spSub.Panel1.Show();
                ThemeInfo.FormSidebar = true;
            }
            else
            {
                SideBar.Text = ">";
                spSub.Panel1Collapsed = true;
                spSub.Panel1.Hide();
                ThemeInfo.FormSidebar = false;
            }
        }

        /// <summary>
        /// While the pointer is over the item, the arrow is expanded into a localized show or hide
        /// label. MouseLeave puts back the bare arrow that matches the panel state.
        /// </summary>
        private void SideBar_MouseHover(object sender, EventArgs e)
        {
            if (spSub.Panel1Collapsed == true)
            {
                SideBar.Text = "> " + DescList.SIDEBAR + " " + DescList.SHOW;
            }
            else
            {
                SideBar.Text = "< " + DescList.SIDEBAR + " " + DescList.HIDE;
            }
        }

        private void SideBar_MouseLeave(object sender, EventArgs e)
        {
            if (spSub.Panel1Collapsed == true)
            {
                SideBar.Text = ">";
            }
            else
            {
                SideBar.Text = "<";
            }
        }

        private void SubRegister_Click(object sender, EventArgs e)
        {
            ShowChildForm(FormList.SetStore);
        }

        /// <summary>
        /// When no store is chosen and exactly one store exists, that store is selected
        /// automatically. When several exist, the controller must confirm a register selection or
        /// the view does not open. When no store exists, the program upload view opens anyway.
        /// RegId is not changed by this handler.
        /// </summary>
        private void SubUp_Click(object sender, EventArgs e)
        {
            if (selectedEcr.StoreId == 0)
            {
                int[] storeIdArray = EcrInfo.GetAllStoreId();

                if (storeIdArray.Length == 1)
                    selectedEcr.StoreId = storeIdArray[0];
                else if (storeIdArray.Length > 1)
                {
                    if (!Controller.IsSelectedRegister())
                    {
                        return;
                    }
                }
            }

            ShowChildForm(FormList.ProgramUp);
        }

        private void SubEdit_Click(object sender, EventArgs e)
        {
            ShowChildForm(FormList.ProgramEdit);
        }

        /// <summary>
        /// Uses the same store selection rules as SubUp_Click before opening the program download
        /// view.
        /// </summary>
        private void SubDown_Click(object sender, EventArgs e)
        {
            if (selectedEcr.StoreId == 0)
            {
                int[] storeIdArray = EcrInfo.GetAllStoreId();

                if (storeIdArray.Length == 1)
                    selectedEcr.StoreId = storeIdArray[0];
                else if (storeIdArray.Length > 1)
                {
                    if (!Controller.IsSelectedRegister())
                    {
                        return;
                    }
                }
            }

            ShowChildForm(FormList.ProgramDown);
        }

        /// <summary>
        /// This and the report and edit handlers below open their view only after the controller
        /// confirms a register is selected.
        /// </summary>
        private void SubConvPgm_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.PgmIo);
        }

        private void SubRptUp_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.ReportUp);
        }

        private void SubRptView_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.ReportSearch);
        }

        private void SubSetting_Click(object sender, EventArgs e)
        {
            ShowChildForm(FormList.OptSetting);
        }

        /// <summary>
        /// Centres the help dialog on the window. For example, X 100 and width 1100 give a centre X
        /// of 100 + 550 = 650. The dialog is modeless, so the main window stays usable.
        /// </summary>
        private void SubHelp_Click(object sender, EventArgs e)
        {
            int centerX = CurrentLocationX + (CurrentWidth / 2);
            int centerY = CurrentLocationY + (CurrentHeight / 2);

            HelpV dialog = new HelpV(this.CurrentView.ToString(), centerX, centerY);
            dialog.Show();
        }

        private void SubWebSite_Click(object sender, EventArgs e)
        {
            // Opens the WEBSITE value from the INI with the shell, which normally starts the
            // default browser for a URL.
            System.Diagnostics.Process.Start(InitIni.GetIniValue("VERSION_INFO", "WEBSITE"));
        }

        /// <summary>
        /// Uses the same centring sum as SubHelp_Click, but builds the VersionInfoV dialog itself
        /// instead of embedding it in the content panel.
        /// </summary>
        private void SubVersion_Click(object sender, EventArgs e)
        {
            int centerX = CurrentLocationX + (CurrentWidth / 2);
            int centerY = CurrentLocationY + (CurrentHeight / 2);

            VersionInfoV dialog = new VersionInfoV(centerX, centerY);
            dialog.Show();
        }

        private void itemPlu_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditPlu);
        }

        private void itemGrp_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }
            
            ShowChildForm(FormList.EditGroup);
        }

        private void itemTax_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditTax);
        }

        private void itemOpt_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditOptions);
        }

        private void itemTime_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditTimeAndDate);
        }

        private void itemFunc_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditFunctionKey);
        }

        private void itemClk_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditClerk);
        }

        private void itemLogo_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditLogo);
        }

        private void itemStk_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditStock);
        }

        private void itemNlu_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditNlu);
        }

        private void itemMacro_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditMacro);
        }

        private void itemKbd_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditKbdLayout);
        }

        private void itemPort_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditPort);
        }

        private void itemMnm_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditMixAndMatch);
        }

        private void itemMemory_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.MemoryAllocation);
        }

        private void itemImage_Click(object sender, EventArgs e)
        {
            if (!Controller.IsSelectedRegister())
            {
                return;
            }

            ShowChildForm(FormList.EditImageLogo);
        }

        /// <summary>
        /// The static message helpers centre each box on the form returned by GetActiveForm.
        /// PrepToCenterMessageBoxOnForm is called immediately before every MessageBox.Show.
        /// </summary>
        public static void ShowErrorMsg(string _msg)
        {
            string title = DescList.ERROR;

            MessageBoxHelper.PrepToCenterMessageBoxOnForm(GetActiveForm());
            MessageBox.Show(_msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowWarningMsg(string _msg)
        {
            string title = DescList.WARNING;

            MessageBoxHelper.PrepToCenterMessageBoxOnForm(GetActiveForm());
            MessageBox.Show(_msg, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Returns Yes or No so the caller can branch on the answer. This overload also passes the
        /// form as the owner of the message box.
        /// </summary>
        public static DialogResult ShowQuestionMsg(string _msg)
        {
            string title = DescList.QUESTION;

            MessageBoxHelper.PrepToCenterMessageBoxOnForm(GetActiveForm());
            DialogResult msgResult = MessageBox.Show(GetActiveForm(), _msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            return msgResult;
        }

        public static void ShowMsgBox(string _msg)
        {
            MessageBoxHelper.PrepToCenterMessageBoxOnForm(GetActiveForm());
            MessageBox.Show(GetActiveForm(), _msg);
        }

        public static void ShowMsgBox(string _msg, string _title)
        {
            MessageBoxHelper.PrepToCenterMessageBoxOnForm(GetActiveForm());
            MessageBox.Show(_msg, _title, MessageBoxButtons.OK);
        }

        /// <summary>
        /// The only helper that lets the caller choose both the buttons and the icon. It returns
        /// the button the user pressed.
        /// </summary>
        public static DialogResult ShowMsgBox(string _msg, string _title, MessageBoxButtons _btn, MessageBoxIcon _icon)
        {
            MessageBoxHelper.PrepToCenterMessageBoxOnForm(GetActiveForm());
            DialogResult msgResult = MessageBox.Show(_msg, _title, _btn, _icon);

            return msgResult;
        }

        /// <summary>
        /// Centres the wait form on the window using the static bounds. For example, with X 100,
        /// width 1100 and a 300-wide wait form, the left edge is 100 + 550 - 150 = 500. Activate
        /// brings it to the front.
        /// </summary>
        public static void ShowPlzWait()
        {
            waitForm.lblPlzWait.Text = DescList.PLEASE_WAIT + " ...";
            waitForm.Location = new Point(CurrentLocationX + ((CurrentWidth / 2) - (waitForm.Width / 2)), CurrentLocationY + ((CurrentHeight / 2) - (waitForm.Height / 2)));
            waitForm.Show();
            waitForm.Activate();
        }

        public static void ClosePlzWait()
        {
            waitForm.Hide();
        }

        /// <summary>
        /// Hides the wait form, brings the first open form back to the front, then shows the result
        /// message with an empty title. The overload below does the same with a caller-supplied
        /// title.
        /// </summary>
        public static void ClosePlzWait(string _msg, MessageBoxIcon _icon)
        {
            string title = "";

            waitForm.Hide();

            Form tempForm = GetActiveForm();
            tempForm.Show();
            tempForm.Activate();

            MessageBoxHelper.PrepToCenterMessageBoxOnForm(tempForm);
            MessageBox.Show(_msg, title, MessageBoxButtons.OK, _icon);
        }

        public static void ClosePlzWait(string _title, string _msg, MessageBoxIcon _icon)
        {
            waitForm.Hide();

            Form tempForm = GetActiveForm();
            tempForm.Show();
            tempForm.Activate();

            MessageBoxHelper.PrepToCenterMessageBoxOnForm(tempForm);
            MessageBox.Show(_msg, _title, MessageBoxButtons.OK, _icon);
        }

        /// <summary>
        /// Returns the first entry of Application.OpenForms, which is the first form opened in the
        /// application. It throws when no form is open.
        /// </summary>
        public static Form GetActiveForm()
        {
            FormCollection fc = Application.OpenForms;
            return fc[0];
        }

        /// <summary>
        /// Keeps the static position current for the centring helpers.
        /// </summary>
        private void MainFormV_LocationChanged(object sender, EventArgs e)
        {
            CurrentLocationX = this.Location.X;
            CurrentLocationY = this.Location.Y;
        }

        private void MainFormV_SizeChanged(object sender, EventArgs e)
        {
            CurrentWidth = this.Width;
            CurrentHeight = this.Height;
        }

        /// <summary>
        /// Tracks maximized versus normal as the window changes. Minimizing leaves the last value
        /// unchanged, and BackupIni reads WindowState again on close.
        /// </summary>
        private void MainFormV_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                ThemeInfo.FormFullscreen = true;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                ThemeInfo.FormFullscreen = false;
            }
        }
    }
}
