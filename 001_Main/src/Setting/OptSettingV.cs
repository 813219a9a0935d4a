/*
 * Builds and drives the options panel. At construction it loads language, view style, font,
 * colors, website and database backup settings from the INI file into the controls and private
 * fields, and wires the toolbar buttons and picker dialogs. The font and color dialogs only change
 * the fields and previews; nothing is persisted until the Save handler writes every value back to
 * the INI file, pushes colors and view style into ThemeInfo, switches the language and asks the
 * main form to redraw. The database group copies the SQLite file between the startup folder and
 * the chosen backup folder, then refreshes the main form's tree views.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Common;
using Common.Define;
using Main.BaseForm;
using Main.AppLibrary;
using Main.MainForm;
using Main.Resources;
using Main.Resources.Language;
using Main.Initialization;
using System.IO;

namespace Main.Setting
{
    public partial class OptSettingV : BasePanelForm
    {
        public static event EventHandler _show;

        /// <summary>
        /// Assigned by the constructor only after InitializeView has run, so it is null during
        /// InitializeView. The handlers use it for navigation, favorites, help placement and tree
        /// refreshes.
        /// </summary>
        private MainFormV mainFormV;

        /// <summary>
        /// Pending font and color choices. They are loaded from the INI file, changed by the
        /// dialogs and the defaults handler, and written back only by btnSave_Click. The color
        /// components feed Color.FromArgb, so each must stay within 0–255.
        /// </summary>
        private string fontName;
        private float fontSize;
        private int backColorR;
        private int backColorG;
        private int backColorB;
        private int fontColorR;
        private int fontColorG;
        private int fontColorB;

        /// <summary>
        /// Toolbar buttons kept as fields so the hover handlers can swap their images.
        /// </summary>
        private Button Back;
        private Button Save;
        private Button Reset;
        private Button Help;
        private Button Favorite;

        public OptSettingV(MainFormV _mainFormV)
            : base()
        {
            // The designer controls must exist before InitializeView fills and wires them.
            InitializeComponent();
            InitializeView();
            this.mainFormV = _mainFormV;
        }

        private void InitializeView()
        {
            ThemeInfo.SetThemeAllControls(pnlMain);

            // x and y are grid positions passed to CreateButtons. The post-increments give Back
            // (0,0), Save (1,0), Help (2,0) and Favorite (2,1), leaving both x and y at 2.
            int x = 0;
            int y = 0;

            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Back
                , new System.EventHandler(btnBack_Click)
                , new System.EventHandler(btnBack_MouseEnter)
                , new System.EventHandler(btnBack_MouseLeave));
            Save = AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Save
                , new System.EventHandler(btnSave_Click)
                , new System.EventHandler(btnSave_MouseEnter)
                , new System.EventHandler(btnSave_MouseLeave));
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, ConstDefine.BtnList.Help
                , new System.EventHandler(btnHelp_Click)
                , new System.EventHandler(btnHelp_MouseEnter)
                , new System.EventHandler(btnHelp_MouseLeave));
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, ConstDefine.BtnList.Favorite
                , new System.EventHandler(btnFavor_Click)
                , new System.EventHandler(btnFavor_MouseEnter)
                , new System.EventHandler(btnFavor_MouseLeave));

            btnFont.Image = global::Main.Properties.Resources.font;
            btnFont.Click += new System.EventHandler(btnFont_Click);
            btnFontColor.Image = global::Main.Properties.Resources.fontcolor;
            btnFontColor.Click += new System.EventHandler(btnFontColor_Click);
            btnBackColor.Image = global::Main.Properties.Resources.backcolor;
            btnBackColor.Click += new System.EventHandler(btnBackColor_Click);

            // These text boxes are previews only; their values change through the buttons beside
            // them.
            txtFont.Enabled = false;
            txtBackColor.Enabled = false;
            txtFontColor.Enabled = false;

            string[] arTempLanguage = new string[] { "ENGLISH", "ENGLISH_UK", "SWEDISH", "NORWEGIAN", "FINNISH", "DUTCH", "GERMAN", "ARABIC"};
            cmbLanguage.Items.AddRange(arTempLanguage);
            // The items are added first, and the saved language is then set as the text of the
            // DropDownList combo so that it shows as the selection.
            cmbLanguage.Text = InitIni.GetIniValue("FORM", "LANGUAGE");

            this.fontName = InitIni.GetIniValue("FORM", "FONTNAME");
            // Convert.ToSingle parses with the current culture, the same culture
            // fontSize.ToString() uses when btnSave_Click writes the value. For example, Calibri
            // and 9 show as "Calibri, 9pt".
            this.fontSize = Convert.ToSingle(InitIni.GetIniValue("FORM", "FONTSIZE"));
            txtFont.Text = string.Format("{0}, {1}pt", this.fontName, this.fontSize.ToString());
            txtWebsite.Text = InitIni.GetIniValue("VERSION_INFO", "WEBSITE");

            // The path is loaded before the checkbox because setting Checked raises
            // chkDBBackupOption_CheckedChanged, which warns and clears the box when the path is
            // empty.
            txtDBPath.Text = InitIni.GetIniValue("DATABASE", "BACKUP_PATH");
            // Only the exact string "1" turns auto backup on; any other value leaves it off.
            bool isChecked = InitIni.GetIniValue("DATABASE", "AUTO_BACKUP_OPTION") == "1";
            chkDBBackupOption.Checked = isChecked;

            // Convert.ToInt32 throws FormatException on non-numeric text, and Color.FromArgb
            // throws ArgumentException if any component lies outside 0–255.
            this.fontColorR = Convert.ToInt32(InitIni.GetIniValue("FORM", "FONTCOLOR_R"));
            this.fontColorG = Convert.ToInt32(InitIni.GetIniValue("FORM", "FONTCOLOR_G"));
            this.fontColorB = Convert.ToInt32(InitIni.GetIniValue("FORM", "FONTCOLOR_B"));
            System.Drawing.Color _FontColor = System.Drawing.Color.FromArgb(this.fontColorR, this.fontColorG, this.fontColorB);
            txtFontColor.BackColor = _FontColor;

            this.backColorR = Convert.ToInt32(InitIni.GetIniValue("FORM", "BACKCOLOR_R"));
            this.backColorG = Convert.ToInt32(InitIni.GetIniValue("FORM", "BACKCOLOR_G"));
            this.backColorB = Convert.ToInt32(InitIni.GetIniValue("FORM", "BACKCOLOR_B"));
            System.Drawing.Color _BackColor = System.Drawing.Color.FromArgb(this.backColorR, this.backColorG, this.backColorB);
            txtBackColor.BackColor = _BackColor;

            string[] arTempViewStyle = new string[] { "NONE", "RAISED", "RAISED HORIZONTAL", "RAISED VERTICAL", "SINGLE"
                , "SINGLE HORIZONTAL", "SINGLE VERTICAL", "SUNKEN", "SUNKEN HORIZONTAL", "SUNKEN VERTICAL" };
            cmbViewStyle.Items.AddRange(arTempViewStyle);
            cmbViewStyle.Text = InitIni.GetIniValue("FORM", "VIEWSTYLE");

            // These four texts come from DescList, so they follow the language in effect at load
            // time. The other designer texts stay as written.
            lblLanguage.Text = DescList.LANGUAGE;
            lblWebsite.Text = DescList.WEBSITE + " " + DescList.PATH;
            lblDBBackupPath.Text = "DATABASE BACKUP " + DescList.PATH;
            chkDBBackupOption.Text = DescList.OPT_DB_AUTO_BACKUP;
        }

        /// <summary>
        /// Each hover pair swaps its own button's image: the plain image on enter and the Col_
        /// image on leave.
        /// </summary>
        private void btnBack_MouseEnter(object sender, System.EventArgs e)
        {
            Back.Image = global::Main.Properties.Resources.back;
        }

        private void btnBack_MouseLeave(object sender, System.EventArgs e)
        {
            Back.Image = global::Main.Properties.Resources.Col_back;
        }

        private void btnSave_MouseEnter(object sender, System.EventArgs e)
        {
            Save.Image = global::Main.Properties.Resources.save;
        }

        private void btnSave_MouseLeave(object sender, System.EventArgs e)
        {
            Save.Image = global::Main.Properties.Resources.Col_save;
        }

        private void btnReset_MouseEnter(object sender, System.EventArgs e)
        {
            Reset.Image = global::Main.Properties.Resources.reset;
        }

        private void btnReset_MouseLeave(object sender, System.EventArgs e)
        {
            Reset.Image = global::Main.Properties.Resources.Col_reset;
        }

        private void btnHelp_MouseEnter(object sender, System.EventArgs e)
        {
            Help.Image = global::Main.Properties.Resources.help;
        }

        private void btnHelp_MouseLeave(object sender, System.EventArgs e)
        {
            Help.Image = global::Main.Properties.Resources.Col_help;
        }

        private void btnFavor_MouseEnter(object sender, System.EventArgs e)
        {
            Favorite.Image = global::Main.Properties.Resources.favorite;
        }

        private void btnFavor_MouseLeave(object sender, System.EventArgs e)
        {
            Favorite.Image = global::Main.Properties.Resources.Col_favorite;
        }

        private void btnHome_Click(object sender, System.EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        /// <summary>
        /// Back always opens the home view rather than the previous view.
        /// </summary>
        private void btnBack_Click(object sender, System.EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        /// <summary>
        /// Skips the insert when the current view is already a favorite, so each view is stored
        /// once. The favorites tree is rebuilt only after a new insert.
        /// </summary>
        private void btnFavor_Click(object sender, EventArgs e)
        {
            if (MainFormM.SearchFavorite(mainFormV.CurrentView) == true)
            {
                return;
            }

            MainFormM.InsertFavorite(mainFormV.CurrentView);

            mainFormV.Controller.UpdateFavorTreeview();
        }

        /// <summary>
        /// Persists every setting, then applies what can change live: colors and view style go into
        /// ThemeInfo, the language is switched, and the main form redraws its menus, the favorites
        /// root label and the current view. Font name and size are written to the INI file only; no
        /// ThemeInfo field is set for them here.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            InitIni.SetIniValue("FORM", "LANGUAGE", cmbLanguage.Text);

            InitIni.SetIniValue("FORM", "BACKCOLOR_R", this.backColorR.ToString());
            InitIni.SetIniValue("FORM", "BACKCOLOR_G", this.backColorG.ToString());
            InitIni.SetIniValue("FORM", "BACKCOLOR_B", this.backColorB.ToString());
            ThemeInfo.BackColorR = this.backColorR;
            ThemeInfo.BackColorG = this.backColorG;
            ThemeInfo.BackColorB = this.backColorB;

            InitIni.SetIniValue("FORM", "FONTCOLOR_R", this.fontColorR.ToString());
            InitIni.SetIniValue("FORM", "FONTCOLOR_G", this.fontColorG.ToString());
            InitIni.SetIniValue("FORM", "FONTCOLOR_B", this.fontColorB.ToString());
            ThemeInfo.FontColorR = this.fontColorR;
            ThemeInfo.FontColorG = this.fontColorG;
            ThemeInfo.FontColorB = this.fontColorB;

            InitIni.SetIniValue("FORM", "FONTNAME", this.fontName);
            InitIni.SetIniValue("FORM", "FONTSIZE", this.fontSize.ToString());

            InitIni.SetIniValue("FORM", "VIEWSTYLE", cmbViewStyle.Text);
            InitIni.SetIniValue("VERSION_INFO", "WEBSITE", txtWebsite.Text);
            InitIni.SetIniValue("DATABASE", "BACKUP_PATH", txtDBPath.Text);
            // Stored as "1" or "0", the form that InitializeView compares against when reading it
            // back.
            string isChecked = (chkDBBackupOption.Checked ? "1" : "0");
            InitIni.SetIniValue("DATABASE", "AUTO_BACKUP_OPTION", isChecked);

            ThemeInfo.viewStyle = cmbViewStyle.Text;

            Color _FontColor = Color.FromArgb(this.fontColorR, this.fontColorG, this.fontColorB);
            txtFontColor.BackColor = _FontColor;

            // The language is switched before DescList is read again, so the label, the menu strip
            // and the favorites root take their text after the switch.
            ThemeInfo.SetLanguage(cmbLanguage.Text);
            lblLanguage.Text = DescList.LANGUAGE;

            mainFormV.RenameMenuStrip();
            mainFormV.TreeFavor.Nodes[0].Text = DescList.FAVORITES;

            // Runs after ThemeInfo and the language are updated, so the redrawn view uses the new
            // values.
            mainFormV.ShowCurrentView();

            MainFormV.ShowMsgBox(DescList.MSG_SAVED, DescList.SAVE
                , MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Restores defaults into the fields and previews only: English, background 235,235,235,
        /// black font and Calibri 9pt. Nothing reaches the INI file until btnSave_Click runs.
        /// </summary>
        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            cmbLanguage.Text = "ENGLISH";

            this.backColorR = 235;
            this.backColorG = 235;
            this.backColorB = 235;
            System.Drawing.Color setBackColor = System.Drawing.Color.FromArgb(this.backColorR, this.backColorG, this.backColorB);
            txtBackColor.BackColor = setBackColor;

            this.fontColorR = 0;
            this.fontColorG = 0;
            this.fontColorB = 0;
            System.Drawing.Color setFontColor = System.Drawing.Color.FromArgb(this.fontColorR, this.fontColorG, this.fontColorB);
            txtFontColor.BackColor = setFontColor;

            this.fontName = "Calibri";
            this.fontSize = 9f;
            txtFont.Text = string.Format("{0}, {1}pt", this.fontName, this.fontSize);
        }

        /// <summary>
        /// Only OK updates the fields. The preview box also takes the chosen font, so its text is
        /// drawn in that font.
        /// </summary>
        private void btnFont_Click(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            DialogResult dr = dlg.ShowDialog();
            if (dr == DialogResult.OK)
            {
                System.Drawing.Font font = dlg.Font;
                this.fontName = font.Name;
                this.fontSize = font.Size;
                txtFont.Text = string.Format("{0}, {1}pt", font.Name, font.Size);
                txtFont.Font = font;
            }
        }

        /// <summary>
        /// Rebuilding the color from R, G and B gives an opaque preview (alpha 255), and only those
        /// three components are kept for saving. Cancel leaves everything unchanged.
        /// </summary>
        private void btnFontColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            if (cd.ShowDialog() == DialogResult.OK)
            {
                System.Drawing.Color _Color = cd.Color;
                System.Drawing.Color _FontColor = Color.FromArgb(_Color.R, cd.Color.G, cd.Color.B);
                txtFontColor.BackColor = _FontColor;

                this.fontColorR = cd.Color.R;
                this.fontColorG = cd.Color.G;
                this.fontColorB = cd.Color.B;
            }
        }

        /// <summary>
        /// Works like the font color handler, but sets the background fields and preview.
        /// </summary>
        private void btnBackColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            if (cd.ShowDialog() == DialogResult.OK)
            {
                System.Drawing.Color _Color = cd.Color;
                System.Drawing.Color _FontColor = Color.FromArgb(_Color.R, cd.Color.G, cd.Color.B);
                txtBackColor.BackColor = _FontColor;

                this.backColorR = cd.Color.R;
                this.backColorG = cd.Color.G;
                this.backColorB = cd.Color.B;
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpV_Show();
        }

        /// <summary>
        /// Opens help at the centre of the main form; for example, a form at X 100 with width 800
        /// gives x = 500. The current view's name is passed to HelpV.
        /// </summary>
        private void HelpV_Show()
        {
            int x = MainFormV.CurrentLocationX + (MainFormV.CurrentWidth / 2);
            int y = MainFormV.CurrentLocationY + (MainFormV.CurrentHeight / 2);

            HelpV _HelpV = new HelpV(this.mainFormV.CurrentView.ToString(), x, y);
            _HelpV.Show();
        }

        /// <summary>
        /// F1 opens help but does not return, so the key still reaches the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                HelpV_Show();
            }

            // Shortcut

            Keys tempKeyData = (keyData & ~Keys.Control);

            // Control is masked out so that Ctrl+Backspace matches the Back case. Control|Back
            // becomes Back with the Control bit still set in keyData and opens the home view,
            // while a plain Backspace breaks out to the base handler.
            switch (tempKeyData)
            {
                case Keys.Back:
                    if ((keyData & Keys.Control) != 0)
                    {
                        mainFormV.ShowChildForm(MainFormV.FormList.Home);
                        return true;
                    }

                    break;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Copies the live database from the startup folder into the backup folder, overwriting any
        /// copy already there, once a path is set and the user confirms. A missing source file
        /// stops with a warning. IO and access errors are shown and stop before the success
        /// message; other exception types are not caught here.
        /// </summary>
        private void btnDBBackUp_Click(object sender, EventArgs e)
        {
            if (txtDBPath.Text == "")
            {
                MainFormV.ShowWarningMsg(DescList.MSG_INPUT_DB_BACKUP_PATH);
            }
            else
            {
                DialogResult result = MainFormV.ShowMsgBox(DescList.MSG_Q_DB_BACKUP, DescList.SAVE, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // The file name is DbName plus ".db" in both folders, so only the folder
                    // differs between source and target.
                    string sDbFile = SQLiteDatabase.DbName + ".db";
                    string sOriginDirectory = System.Windows.Forms.Application.StartupPath;
                    string sBackupDirectory = txtDBPath.Text;

                    string sOriginDbFile = System.IO.Path.Combine(sOriginDirectory, sDbFile);
                    string sBackupDbFile = System.IO.Path.Combine(sBackupDirectory, sDbFile);

                    if (!File.Exists(sOriginDbFile))
                    {
                        MainFormV.ShowWarningMsg(DescList.MSG_FILE_IS_NOT_EXIST);
                        return;
                    }
                    else
                    {
                        try
                        {
                            File.Copy(sOriginDbFile, sBackupDbFile, true);
                        }
                        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                        {
                            MainFormV.ShowWarningMsg(ex.Message);
                            return;
                        }
                        MainFormV.ShowMsgBox(DescList.SUCCESS, DescList.SAVE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Reverse of the backup: the file in the backup folder overwrites the live database in the
        /// startup folder. Both files must already exist, so a restore never creates a live
        /// database where none was.
        /// </summary>
        private void btnDBRestore_Click(object sender, EventArgs e)
        {
            if (txtDBPath.Text == "")
            {
                MainFormV.ShowWarningMsg(DescList.MSG_INPUT_DB_BACKUP_PATH);
            }
            else
            {
                DialogResult result = MainFormV.ShowMsgBox(DescList.MSG_Q_DB_RESTORE, DescList.SAVE, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    string sDbFile = SQLiteDatabase.DbName + ".db";
                    string sOriginDirectory = txtDBPath.Text;
                    string sBackupDirectory = System.Windows.Forms.Application.StartupPath;

                    string sOriginDbFile = System.IO.Path.Combine(sOriginDirectory, sDbFile);
                    string sBackupDbFile = System.IO.Path.Combine(sBackupDirectory, sDbFile);

                    if (!File.Exists(sOriginDbFile) || !File.Exists(sBackupDbFile))
                    {
                        MainFormV.ShowWarningMsg(DescList.MSG_FILE_IS_NOT_EXIST);
                        return;
                    }
                    else
                    {
                        File.Copy(sOriginDbFile, sBackupDbFile, true);
                        MainFormV.ShowMsgBox(DescList.SUCCESS, DescList.SAVE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        // Invoke runs each refresh on the main form's UI thread and waits for it
                        // to finish. Both trees are therefore refreshed after the copy and after
                        // ShowMsgBox returns, and before this handler returns.
                        mainFormV.Invoke(new MethodInvoker(() =>
                        {
                            mainFormV.Controller.UpdateConnTreeview();
                        }));

                        mainFormV.Invoke(new MethodInvoker(() =>
                        {
                            mainFormV.Controller.UpdateFavorTreeview();
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// After a Stop-icon confirmation, overwrites DbName.db in the startup folder with
        /// ResetDbName.db from the same folder. sOriginDbFileOnly holds the ResetDbName path and is
        /// the copy source; sRestoreDbFileOnly holds the DbName path and is the file overwritten.
        /// Both must exist, or the handler warns and stops.
        /// </summary>
        private void btnDBReset_Click(object sender, EventArgs e)
        {
            DialogResult result = MainFormV.ShowMsgBox(DescList.MSG_Q_DB_RESET, DescList.REMOVE, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Stop);
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                string sRestoreDbFile = SQLiteDatabase.ResetDbName + ".db";
                string sOriginDbFile = SQLiteDatabase.DbName + ".db";

                string sOriginDirectory = System.Windows.Forms.Application.StartupPath;
                string sRestoreDirectory = System.Windows.Forms.Application.StartupPath;

                string sOriginDbFileOnly = System.IO.Path.Combine(sOriginDirectory, sRestoreDbFile);
                string sRestoreDbFileOnly = System.IO.Path.Combine(sRestoreDirectory, sOriginDbFile);

                if (!File.Exists(sOriginDbFileOnly) || !File.Exists(sRestoreDbFileOnly))
                {
                    MainFormV.ShowWarningMsg(DescList.MSG_FILE_IS_NOT_EXIST);
                    return;
                }
                else
                {
                    File.Copy(sOriginDbFileOnly, sRestoreDbFileOnly, true);
                    MainFormV.ShowMsgBox(DescList.SUCCESS, DescList.SAVE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    mainFormV.Invoke(new MethodInvoker(() =>
                    {
                        mainFormV.Controller.UpdateConnTreeview();
                    }));

                    mainFormV.Invoke(new MethodInvoker(() =>
                    {
                        mainFormV.Controller.UpdateFavorTreeview();
                    }));
                }
            }
        }

        /// <summary>
        /// txtDBPath is disabled in the designer, so this dialog is the only way to set the backup
        /// folder. Cancel keeps the old path.
        /// </summary>
        private void btnDirectory_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string sFolderPath = dlg.SelectedPath;
                txtDBPath.Text = sFolderPath;
            }
        }

        /// <summary>
        /// Refuses to turn auto backup on without a backup path. Setting Checked to false raises
        /// this handler again, but the unchecked state skips the test, so it does not loop.
        /// Unchecking never needs a path.
        /// </summary>
        private void chkDBBackupOption_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDBBackupOption.Checked)
            {
                if (txtDBPath.Text == "")
                {
                    MainFormV.ShowWarningMsg(DescList.MSG_INPUT_DB_BACKUP_PATH);
                    chkDBBackupOption.Checked = false;
                }
            }
        }
    }
}
