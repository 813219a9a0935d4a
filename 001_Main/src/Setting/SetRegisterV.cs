/*
 * Runs the store-register settings screen: a list of registers on the left, an editor for the
 * selected register's model, keyboard, printer and communication settings on the right, and a row
 * of toolbar buttons built at run time in splitContainer1.Panel1. Reading, saving, deleting and
 * loading data is left to the SetRegisterC controller, which receives this view, the store view
 * and the main form. The buttons are found again by their Name strings ("btnCreate", "btnSave",
 * "btnRemove", "btnSelect") and toggled between an insert layout and an edit layout. The addtype
 * field links the list selection to Create and Save, and the Serial/Ethernet radio buttons decide
 * whether the port and baud-rate fields or the IP-address fields are shown.
 */
namespace Main.Setting
{
    using Common.Define;
    using static Common.SQLiteDatabase;
    using CodeBureau;
    using Main;
    using Main.AppLibrary;
    using Main.BaseForm;
    using Main.MainForm;
    using Main.Properties;
    using Main.Resources.Language;
    using Main.Setting;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Form whose controls are mostly public fields, so the controller can read and fill them
    /// directly.
    /// </summary>
    public class SetRegisterV : BaseSplitPanelForm
    {
        public TextBox txtMac;
        /// <summary>
        /// The only image added to RegimageList, which serves as the list view's large icons.
        /// </summary>
        private Image ICON_REG = Main.Properties.Resources.tree_reg;
        private IContainer components;
        public Label lblBaudrate;
        public Label lblKeyboard;
        public Label lblMac;
        public Label lblModel;
        public Label lblPort;
        public Label lblPrinter;
        public Label lblRegName;
        public Label lblStoreName;
        public ListView lvReg;
        /// <summary>
        /// Passed to SaveData by both Create and Save; the selection handler sets it to UPDATE, and
        /// Save sets it back to INSERT.
        /// </summary>
        public AddType addtype;
        private Button Back;
        private SetRegisterC Controller;
        private Button Create;
        public MainFormV mainFormV;
        public ComboBox cmbBuadrate;
        public ComboBox cmbKeyboard;
        public ComboBox cmbModel;
        public ComboBox cmbPort;
        public GroupBox grpCommType;
        public ComboBox cmbPrinter;
        public Label lblIPAddress;
        public TextBox txtIPAddress;
        public RadioButton rdoEthernet;
        public RadioButton rdoSerial;
        private Button Help;
        public RadioButton rdoPort3;
        public ImageList RegimageList;
        private Button Remove;
        private Button Save;
        private Button Search;
        private Button Select;
        public TextBox txtRegName;
        public TextBox txtStoreName;
        public GroupBox grpPortCount;
        public RadioButton rdoPort2;
        public GroupBox grpEmvMpp;
        public RadioButton rdoEmv;
        public RadioButton rdoMpp;

        /// <summary>
        /// InitializeComponent must run first, because every control field used below is created
        /// there.
        /// </summary>
        public SetRegisterV(MainFormV _mainFormV, SetStoreV _setStoreV)
        {
            this.InitializeComponent();
            this.mainFormV = _mainFormV;
            this.Controller = new SetRegisterC(this, _setStoreV, _mainFormV);
            ThemeInfo.SetThemeAllControls(this.pnlMain);
            // x is incremented after each button, so the seven buttons take columns 0 to 6 of row
            // 0; Help is the last one, so it uses x without incrementing it.
            int x = 0;
            int y = 0;
            this.Back = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Back, new System.EventHandler(this.btnBack_Click), new System.EventHandler(this.btnBack_MouseEnter), new System.EventHandler(this.btnBack_MouseLeave));
            this.Create = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Create, new System.EventHandler(this.btnCreate_Click), new System.EventHandler(this.btnCreate_MouseEnter), new System.EventHandler(this.btnCreate_MouseLeave));
            this.Save = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Save, new System.EventHandler(this.btnSave_Click), new System.EventHandler(this.btnSave_MouseEnter), new System.EventHandler(this.btnSave_MouseLeave));
            this.Remove = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Remove, new System.EventHandler(this.btnRemove_Click), new System.EventHandler(this.btnRemove_MouseEnter), new System.EventHandler(this.btnRemove_MouseLeave));
            this.Select = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Select, new System.EventHandler(this.btnSelect_Click), new System.EventHandler(this.btnSelect_MouseEnter), new System.EventHandler(this.btnSelect_MouseLeave));
            this.Search = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Search, new System.EventHandler(this.btnSearch_Click), new System.EventHandler(this.btnSearch_MouseEnter), new System.EventHandler(this.btnSearch_MouseLeave));
            this.Help = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, x, y++, ConstDefine.BtnList.Help, new System.EventHandler(this.btnHelp_Click), new System.EventHandler(this.btnHelp_MouseEnter), new System.EventHandler(this.btnHelp_MouseLeave));
            this.RegimageList = new ImageList();
            this.RegimageList.ColorDepth = ColorDepth.Depth32Bit;
            // 0x2d is 45, so each list icon is drawn at 45 by 45 pixels.
            this.RegimageList.ImageSize = new Size(0x2d, 0x2d);
            this.RegimageList.Images.Add(this.ICON_REG);
            this.lvReg.LargeImageList = this.RegimageList;
            // Keeps the chosen register highlighted while focus moves into the editor fields on
            // the right.
            this.lvReg.HideSelection = false;
            // Overrides the LabelEdit = true set in InitializeComponent, so register names cannot
            // be renamed inside the list.
            this.lvReg.LabelEdit = false;
            this.lblStoreName.Text = DescList.STORE_NAME;
            this.lblRegName.Text = DescList.REGISTER_NAME;
            this.lblModel.Text = DescList.MODEL;
            this.lblKeyboard.Text = DescList.KEYBOARD;
            this.lblPrinter.Text = DescList.PRINTER;
            this.lblPort.Text = DescList.PORT;
            this.lblBaudrate.Text = DescList.BAUDRATE;
            this.lblIPAddress.Text = DescList.IP_ADDRESS;
            this.lblMac.Text = DescList.MAC_ADDRESS;
            this.grpCommType.Text = DescList.COMM_TYPE;
            grpPortCount.Text = DescList.SERIAL_PORT_COUNT;

            this.cmbModel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbKeyboard.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPrinter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPort.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBuadrate.DropDownStyle = ComboBoxStyle.DropDownList;
            // Attached before the model names are added, so any later selection, by the user or by
            // the controller, goes through UpdateComboBoxItems.
            this.cmbModel.SelectedIndexChanged += new System.EventHandler(this.cmbModel_SelectedIndexChanged);
            foreach (ConstDefine.ModelList item in Enum.GetValues(typeof(ConstDefine.ModelList)))
            {
                // The combo text is the enum's string value, and cmbModel_SelectedIndexChanged
                // compares against exactly that text.
                this.cmbModel.Items.Add(StringEnum.GetStringValue(item));
            }
            // The store name is copied from the store view once, when the form is built, and stays
            // read-only here.
            this.txtStoreName.Text = _setStoreV.txtStoreName.Text;
            this.txtStoreName.ReadOnly = true;

            this.txtMac.ReadOnly = true;

            this.rdoSerial.Text = DescList.SERIAL;
            this.rdoEthernet.Text = DescList.ETHERNET;
            // Only rdoEthernet has a CheckedChanged handler, and it stays unchecked here, so this
            // line does not run the visibility switch.
            this.rdoSerial.Checked = true;

            // Two-port is the default, and three ports stay disabled until the model handler
            // allows them; the whole group starts hidden.
            this.rdoPort2.Text = "2 " + DescList.PORT;
            this.rdoPort3.Text = "3 " + DescList.PORT;
            this.rdoPort2.Checked = true;
            this.rdoPort3.Enabled = false;
            this.grpPortCount.Visible = false;

            this.grpEmvMpp.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form is closed before the controller is asked to navigate back.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Controller.GoBack();
        }

        private void btnBack_MouseEnter(object sender, EventArgs e)
        {
            this.Back.Image = Resources.back;
        }

        private void btnBack_MouseLeave(object sender, EventArgs e)
        {
            this.Back.Image = Resources.Col_back;
        }

        /// <summary>
        /// Saves with whatever addtype is current; unlike Save, it does not reset addtype or the
        /// button states afterwards.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            this.Controller.SaveData(this.addtype);
        }

        private void btnCreate_MouseEnter(object sender, EventArgs e)
        {
            this.Create.Image = Resources.create;
        }

        private void btnCreate_MouseLeave(object sender, EventArgs e)
        {
            this.Create.Image = Resources.Col_create;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.HelpV_Show();
        }

        private void btnHome_Click(object sender, EventArgs e)
        {
        }

        private void btnHelp_MouseEnter(object sender, EventArgs e)
        {
            this.Help.Image = Resources.help;
        }

        private void btnHelp_MouseLeave(object sender, EventArgs e)
        {
            this.Help.Image = Resources.Col_help;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Delete needs a selected register; otherwise only a warning is shown and nothing
            // reaches the controller.
            if (this.lvReg.SelectedItems.Count > 0)
            {
                this.Controller.DeleteData();
            }
            else
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REGISTER);
            }
        }

        private void btnRemove_MouseEnter(object sender, EventArgs e)
        {
            this.Remove.Image = Resources.remove;
        }

        private void btnRemove_MouseLeave(object sender, EventArgs e)
        {
            this.Remove.Image = Resources.Col_remove;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // After saving, the screen returns to insert mode, with the same button layout that
            // SetRegisterV_Shown sets up.
            this.Controller.SaveData(this.addtype);
            this.addtype = AddType.INSERT;
            foreach (Control control in this.splitContainer1.Panel1.Controls)
            {
                string name = control.Name;
                if (name == "btnCreate")
                {
                    control.Enabled = true;
                }
                else if (name == "btnSave")
                {
                    control.Enabled = false;
                }
                else if (name == "btnRemove")
                {
                    control.Enabled = false;
                }
                else if (name == "btnSelect")
                {
                    control.Enabled = false;
                }
            }
        }

        private void btnSave_MouseEnter(object sender, EventArgs e)
        {
            this.Save.Image = Resources.save;
        }

        private void btnSave_MouseLeave(object sender, EventArgs e)
        {
            this.Save.Image = Resources.Col_save;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.Controller.Search();
        }

        private void btnSearch_MouseEnter(object sender, EventArgs e)
        {
            this.Search.Image = Resources.search;
        }

        private void btnSearch_MouseLeave(object sender, EventArgs e)
        {
            this.Search.Image = Resources.Col_search;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // With nothing selected, Select does nothing at all, without the warning that Remove
            // shows.
            if (this.lvReg.SelectedItems.Count > 0)
            {
                this.Controller.SelectRegister();
            }
        }

        private void btnSelect_MouseEnter(object sender, EventArgs e)
        {
            this.Select.Image = Resources.select;
        }

        private void btnSelect_MouseLeave(object sender, EventArgs e)
        {
            this.Select.Image = Resources.Col_select;
        }

        private void cmbModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The controller refreshes the dependent combo boxes for the new model before the
            // port-count rule below runs.
            this.Controller.UpdateComboBoxItems(this.cmbModel.Text);
            // Only "NR-500" and "ER-260EJ" may choose three serial ports. Any other model is
            // forced back to two, so switching from NR-500 with 3 ports to another model silently
            // resets the choice to 2.
            if ((this.cmbModel.Text != "NR-500") && (cmbModel.Text != "ER-260EJ"))
            {
                rdoPort2.Checked = true;
                rdoPort3.Checked = false;
                rdoPort3.Enabled = false;
            }
            else
            {
                rdoPort3.Enabled = true;
            }
        }

        private void HelpV_Show()
        {
            // Centres the help window on the main form. For example, a left edge of 100 and a
            // width of 800 give x = 100 + 400 = 500.
            int x = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;
            // The current view's name is passed so the help window can match the screen the user
            // is on.
            new Main.MainForm.HelpV(this.mainFormV.CurrentView.ToString(), x, y).Show();
        }

        private void InitializeComponent()
        {
            this.lvReg = new System.Windows.Forms.ListView();
            this.txtStoreName = new System.Windows.Forms.TextBox();
            this.lblStoreName = new System.Windows.Forms.Label();
            this.txtRegName = new System.Windows.Forms.TextBox();
            this.lblRegName = new System.Windows.Forms.Label();
            this.lblModel = new System.Windows.Forms.Label();
            this.cmbModel = new System.Windows.Forms.ComboBox();
            this.cmbKeyboard = new System.Windows.Forms.ComboBox();
            this.lblKeyboard = new System.Windows.Forms.Label();
            this.cmbPrinter = new System.Windows.Forms.ComboBox();
            this.lblPrinter = new System.Windows.Forms.Label();
            this.grpCommType = new System.Windows.Forms.GroupBox();
            this.rdoEthernet = new System.Windows.Forms.RadioButton();
            this.rdoSerial = new System.Windows.Forms.RadioButton();
            this.cmbPort = new System.Windows.Forms.ComboBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.cmbBuadrate = new System.Windows.Forms.ComboBox();
            this.lblBaudrate = new System.Windows.Forms.Label();
            this.txtMac = new System.Windows.Forms.TextBox();
            this.lblMac = new System.Windows.Forms.Label();
            this.grpPortCount = new System.Windows.Forms.GroupBox();
            this.rdoPort3 = new System.Windows.Forms.RadioButton();
            this.rdoPort2 = new System.Windows.Forms.RadioButton();
            this.grpEmvMpp = new System.Windows.Forms.GroupBox();
            this.rdoMpp = new System.Windows.Forms.RadioButton();
            this.rdoEmv = new System.Windows.Forms.RadioButton();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.lblIPAddress = new System.Windows.Forms.Label();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.grpCommType.SuspendLayout();
            this.grpPortCount.SuspendLayout();
            this.grpEmvMpp.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.lvReg);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.splitContainer2.Panel2.Controls.Add(this.txtIPAddress);
            this.splitContainer2.Panel2.Controls.Add(this.lblIPAddress);
            this.splitContainer2.Panel2.Controls.Add(this.grpEmvMpp);
            this.splitContainer2.Panel2.Controls.Add(this.grpPortCount);
            this.splitContainer2.Panel2.Controls.Add(this.txtMac);
            this.splitContainer2.Panel2.Controls.Add(this.lblMac);
            this.splitContainer2.Panel2.Controls.Add(this.cmbBuadrate);
            this.splitContainer2.Panel2.Controls.Add(this.lblBaudrate);
            this.splitContainer2.Panel2.Controls.Add(this.cmbPort);
            this.splitContainer2.Panel2.Controls.Add(this.lblPort);
            this.splitContainer2.Panel2.Controls.Add(this.grpCommType);
            this.splitContainer2.Panel2.Controls.Add(this.cmbPrinter);
            this.splitContainer2.Panel2.Controls.Add(this.lblPrinter);
            this.splitContainer2.Panel2.Controls.Add(this.cmbKeyboard);
            this.splitContainer2.Panel2.Controls.Add(this.lblKeyboard);
            this.splitContainer2.Panel2.Controls.Add(this.cmbModel);
            this.splitContainer2.Panel2.Controls.Add(this.lblModel);
            this.splitContainer2.Panel2.Controls.Add(this.txtRegName);
            this.splitContainer2.Panel2.Controls.Add(this.lblRegName);
            this.splitContainer2.Panel2.Controls.Add(this.txtStoreName);
            this.splitContainer2.Panel2.Controls.Add(this.lblStoreName);
            this.splitContainer2.SplitterDistance = 350;
            // 
            // pnlMain
            // 
            this.pnlMain.Size = new System.Drawing.Size(784, 362);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.splitContainer1.Size = new System.Drawing.Size(784, 362);
            // 
            // lvReg
            // 
            this.lvReg.BackColor = System.Drawing.SystemColors.Window;
            this.lvReg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvReg.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvReg.LabelEdit = true;
            this.lvReg.Location = new System.Drawing.Point(0, 0);
            this.lvReg.MultiSelect = false;
            this.lvReg.Name = "lvReg";
            this.lvReg.Size = new System.Drawing.Size(350, 323);
            this.lvReg.TabIndex = 76;
            this.lvReg.UseCompatibleStateImageBehavior = false;
            this.lvReg.SelectedIndexChanged += new System.EventHandler(this.ReglistView_SelectedIndexChanged);
            this.lvReg.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ReglistView_MouseDoubleClick);
            // 
            // txtStoreName
            // 
            this.txtStoreName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtStoreName.Location = new System.Drawing.Point(2, 18);
            this.txtStoreName.Name = "txtStoreName";
            this.txtStoreName.Size = new System.Drawing.Size(220, 21);
            this.txtStoreName.TabIndex = 3;
            // 
            // lblStoreName
            // 
            this.lblStoreName.AutoSize = true;
            this.lblStoreName.Location = new System.Drawing.Point(3, 0);
            this.lblStoreName.Name = "lblStoreName";
            this.lblStoreName.Size = new System.Drawing.Size(41, 15);
            this.lblStoreName.TabIndex = 2;
            this.lblStoreName.Text = "label1";
            // 
            // txtRegName
            // 
            this.txtRegName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRegName.Location = new System.Drawing.Point(2, 71);
            this.txtRegName.Name = "txtRegName";
            this.txtRegName.Size = new System.Drawing.Size(220, 21);
            this.txtRegName.TabIndex = 5;
            // 
            // lblRegName
            // 
            this.lblRegName.AutoSize = true;
            this.lblRegName.Location = new System.Drawing.Point(3, 53);
            this.lblRegName.Name = "lblRegName";
            this.lblRegName.Size = new System.Drawing.Size(41, 15);
            this.lblRegName.TabIndex = 4;
            this.lblRegName.Text = "label1";
            // 
            // lblModel
            // 
            this.lblModel.AutoSize = true;
            this.lblModel.Location = new System.Drawing.Point(3, 109);
            this.lblModel.Name = "lblModel";
            this.lblModel.Size = new System.Drawing.Size(41, 15);
            this.lblModel.TabIndex = 6;
            this.lblModel.Text = "label1";
            // 
            // cmbModel
            // 
            this.cmbModel.FormattingEnabled = true;
            this.cmbModel.Location = new System.Drawing.Point(2, 127);
            this.cmbModel.Name = "cmbModel";
            this.cmbModel.Size = new System.Drawing.Size(130, 23);
            this.cmbModel.TabIndex = 7;
            // 
            // cmbKeyboard
            // 
            this.cmbKeyboard.FormattingEnabled = true;
            this.cmbKeyboard.Location = new System.Drawing.Point(138, 127);
            this.cmbKeyboard.Name = "cmbKeyboard";
            this.cmbKeyboard.Size = new System.Drawing.Size(130, 23);
            this.cmbKeyboard.TabIndex = 9;
            // 
            // lblKeyboard
            // 
            this.lblKeyboard.AutoSize = true;
            this.lblKeyboard.Location = new System.Drawing.Point(139, 109);
            this.lblKeyboard.Name = "lblKeyboard";
            this.lblKeyboard.Size = new System.Drawing.Size(41, 15);
            this.lblKeyboard.TabIndex = 8;
            this.lblKeyboard.Text = "label1";
            // 
            // cmbPrinter
            // 
            this.cmbPrinter.FormattingEnabled = true;
            this.cmbPrinter.Location = new System.Drawing.Point(274, 127);
            this.cmbPrinter.Name = "cmbPrinter";
            this.cmbPrinter.Size = new System.Drawing.Size(130, 23);
            this.cmbPrinter.TabIndex = 11;
            // 
            // lblPrinter
            // 
            this.lblPrinter.AutoSize = true;
            this.lblPrinter.Location = new System.Drawing.Point(270, 109);
            this.lblPrinter.Name = "lblPrinter";
            this.lblPrinter.Size = new System.Drawing.Size(41, 15);
            this.lblPrinter.TabIndex = 10;
            this.lblPrinter.Text = "label1";
            // 
            // grpCommType
            // 
            this.grpCommType.Controls.Add(this.rdoEthernet);
            this.grpCommType.Controls.Add(this.rdoSerial);
            this.grpCommType.Location = new System.Drawing.Point(3, 177);
            this.grpCommType.Name = "grpCommType";
            this.grpCommType.Size = new System.Drawing.Size(179, 48);
            this.grpCommType.TabIndex = 12;
            this.grpCommType.TabStop = false;
            this.grpCommType.Text = "groupBox1";
            // 
            // rdoEthernet
            // 
            this.rdoEthernet.AutoSize = true;
            this.rdoEthernet.Location = new System.Drawing.Point(77, 20);
            this.rdoEthernet.Name = "rdoEthernet";
            this.rdoEthernet.Size = new System.Drawing.Size(95, 19);
            this.rdoEthernet.TabIndex = 1;
            this.rdoEthernet.TabStop = true;
            this.rdoEthernet.Text = "radioButton1";
            this.rdoEthernet.UseVisualStyleBackColor = true;
            this.rdoEthernet.CheckedChanged += new System.EventHandler(this.rdoEthernet_CheckedChanged);
            // 
            // rdoSerial
            // 
            this.rdoSerial.AutoSize = true;
            this.rdoSerial.Location = new System.Drawing.Point(7, 20);
            this.rdoSerial.Name = "rdoSerial";
            this.rdoSerial.Size = new System.Drawing.Size(95, 19);
            this.rdoSerial.TabIndex = 0;
            this.rdoSerial.TabStop = true;
            this.rdoSerial.Text = "radioButton1";
            this.rdoSerial.UseVisualStyleBackColor = true;
            // 
            // cmbPort
            // 
            this.cmbPort.FormattingEnabled = true;
            this.cmbPort.Location = new System.Drawing.Point(187, 193);
            this.cmbPort.Name = "cmbPort";
            this.cmbPort.Size = new System.Drawing.Size(104, 23);
            this.cmbPort.TabIndex = 14;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(187, 175);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(41, 15);
            this.lblPort.TabIndex = 13;
            this.lblPort.Text = "label1";
            // 
            // cmbBuadrate
            // 
            this.cmbBuadrate.FormattingEnabled = true;
            this.cmbBuadrate.Location = new System.Drawing.Point(300, 193);
            this.cmbBuadrate.Name = "cmbBuadrate";
            this.cmbBuadrate.Size = new System.Drawing.Size(104, 23);
            this.cmbBuadrate.TabIndex = 16;
            // 
            // lblBaudrate
            // 
            this.lblBaudrate.AutoSize = true;
            this.lblBaudrate.Location = new System.Drawing.Point(300, 175);
            this.lblBaudrate.Name = "lblBaudrate";
            this.lblBaudrate.Size = new System.Drawing.Size(41, 15);
            this.lblBaudrate.TabIndex = 15;
            this.lblBaudrate.Text = "label1";
            // 
            // txtMac
            // 
            this.txtMac.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMac.Location = new System.Drawing.Point(187, 249);
            this.txtMac.Name = "txtMac";
            this.txtMac.Size = new System.Drawing.Size(217, 21);
            this.txtMac.TabIndex = 18;
            // 
            // lblMac
            // 
            this.lblMac.AutoSize = true;
            this.lblMac.Location = new System.Drawing.Point(188, 231);
            this.lblMac.Name = "lblMac";
            this.lblMac.Size = new System.Drawing.Size(41, 15);
            this.lblMac.TabIndex = 17;
            this.lblMac.Text = "label1";
            // 
            // grpPortCount
            // 
            this.grpPortCount.Controls.Add(this.rdoPort3);
            this.grpPortCount.Controls.Add(this.rdoPort2);
            this.grpPortCount.Location = new System.Drawing.Point(2, 231);
            this.grpPortCount.Name = "grpPortCount";
            this.grpPortCount.Size = new System.Drawing.Size(179, 48);
            this.grpPortCount.TabIndex = 13;
            this.grpPortCount.TabStop = false;
            this.grpPortCount.Text = "groupBox1";
            // 
            // rdoPort3
            // 
            this.rdoPort3.AutoSize = true;
            this.rdoPort3.Location = new System.Drawing.Point(77, 20);
            this.rdoPort3.Name = "rdoPort3";
            this.rdoPort3.Size = new System.Drawing.Size(95, 19);
            this.rdoPort3.TabIndex = 1;
            this.rdoPort3.TabStop = true;
            this.rdoPort3.Text = "radioButton1";
            this.rdoPort3.UseVisualStyleBackColor = true;
            // 
            // rdoPort2
            // 
            this.rdoPort2.AutoSize = true;
            this.rdoPort2.Location = new System.Drawing.Point(7, 20);
            this.rdoPort2.Name = "rdoPort2";
            this.rdoPort2.Size = new System.Drawing.Size(95, 19);
            this.rdoPort2.TabIndex = 0;
            this.rdoPort2.TabStop = true;
            this.rdoPort2.Text = "radioButton1";
            this.rdoPort2.UseVisualStyleBackColor = true;
            // 
            // grpEmvMpp
            // 
            this.grpEmvMpp.Controls.Add(this.rdoMpp);
            this.grpEmvMpp.Controls.Add(this.rdoEmv);
            this.grpEmvMpp.Location = new System.Drawing.Point(1, 285);
            this.grpEmvMpp.Name = "grpEmvMpp";
            this.grpEmvMpp.Size = new System.Drawing.Size(179, 48);
            this.grpEmvMpp.TabIndex = 19;
            this.grpEmvMpp.TabStop = false;
            this.grpEmvMpp.Text = "DATATRAN / MPP";
            // 
            // rdoMpp
            // 
            this.rdoMpp.AutoSize = true;
            this.rdoMpp.Location = new System.Drawing.Point(77, 20);
            this.rdoMpp.Name = "rdoMpp";
            this.rdoMpp.Size = new System.Drawing.Size(95, 19);
            this.rdoMpp.TabIndex = 1;
            this.rdoMpp.TabStop = true;
            this.rdoMpp.Text = "radioButton1";
            this.rdoMpp.UseVisualStyleBackColor = true;
            // 
            // rdoEmv
            // 
            this.rdoEmv.AutoSize = true;
            this.rdoEmv.Location = new System.Drawing.Point(7, 20);
            this.rdoEmv.Name = "rdoEmv";
            this.rdoEmv.Size = new System.Drawing.Size(95, 19);
            this.rdoEmv.TabIndex = 0;
            this.rdoEmv.TabStop = true;
            this.rdoEmv.Text = "radioButton1";
            this.rdoEmv.UseVisualStyleBackColor = true;
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtIPAddress.Location = new System.Drawing.Point(187, 193);
            this.txtIPAddress.MaxLength = 15;
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(217, 21);
            this.txtIPAddress.TabIndex = 21;
            this.txtIPAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtIPAddress_KeyPress);
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.AutoSize = true;
            this.lblIPAddress.Location = new System.Drawing.Point(188, 175);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(41, 15);
            this.lblIPAddress.TabIndex = 20;
            this.lblIPAddress.Text = "label1";
            // 
            // SetRegisterV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 362);
            this.Name = "SetRegisterV";
            this.Shown += new System.EventHandler(this.SetRegisterV_Shown);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.grpCommType.ResumeLayout(false);
            this.grpCommType.PerformLayout();
            this.grpPortCount.ResumeLayout(false);
            this.grpPortCount.PerformLayout();
            this.grpEmvMpp.ResumeLayout(false);
            this.grpEmvMpp.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// CheckedChanged fires when rdoEthernet becomes either checked or unchecked, so both
        /// directions arrive here, and the branch is chosen by rdoSerial.
        /// </summary>
        private void rdoEthernet_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoSerial.Checked)
            {
                this.lblPort.Visible = true;
                this.cmbPort.Visible = true;
                this.lblBaudrate.Visible = true;
                this.cmbBuadrate.Visible = true;

                // The IP fields occupy the same spot as the port combo (187,193), so exactly one
                // of the two sets is made visible.
                this.lblIPAddress.Visible = false;
                this.txtIPAddress.Visible = false;

                // The MAC fields are hidden in both branches; nothing in this file makes them
                // visible.
                this.lblMac.Visible = false;
                this.txtMac.Visible = false;
            }
            else
            {
                this.lblPort.Visible = false;
                this.cmbPort.Visible = false;
                this.lblBaudrate.Visible = false;
                this.cmbBuadrate.Visible = false;

                this.lblIPAddress.Visible = true;
                this.txtIPAddress.Visible = true;

                this.lblMac.Visible = false;
                this.txtMac.Visible = false;
            }
        }

        private void txtIPAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through only digits, backspace and '.'; any other key is swallowed by setting
            // Handled.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != '\b' && e.KeyChar != '.')
            {
                e.Handled = true;
            }

            if (e.KeyChar == '.')
            {
                string[] strValues = txtIPAddress.Text.Split('.');
                if (strValues.Length > 3)
                {
                    e.Handled = true;
                }
            }
        }

        private void ReglistView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A left double-click on a selected item does the same thing as the Select button.
            if ((e.Button == MouseButtons.Left) && (this.lvReg.SelectedItems.Count > 0))
            {
                this.Controller.SelectRegister();
            }
        }

        private void ReglistView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With a selection, the editor is filled from the controller and the screen switches
            // to edit mode: Create is disabled and Save, Remove and Select are enabled.
            if (this.lvReg.SelectedItems.Count > 0)
            {
                foreach (Control control in this.splitContainer1.Panel1.Controls)
                {
                    string name = control.Name;
                    if (name == "btnCreate")
                    {
                        // This runs inside the btnCreate branch, so the fields are filled and
                        // addtype becomes UPDATE only if a control with that name exists in
                        // Panel1.
                        this.Controller.UpdateRegisterDataControls(this.lvReg.SelectedItems[0].Index);
                        this.addtype = AddType.UPDATE;
                        control.Enabled = false;
                    }
                    else if (name == "btnSave")
                    {
                        control.Enabled = true;
                    }
                    else if (name == "btnRemove")
                    {
                        control.Enabled = true;
                    }
                    else if (name == "btnSelect")
                    {
                        control.Enabled = true;
                    }
                }
            }
            else
            {
                // With no selection (for example, after a deselect), the initial values are
                // restored and the buttons go back to the insert layout.
                this.Controller.SetInitValue();
                foreach (Control control2 in this.splitContainer1.Panel1.Controls)
                {
                    string name = control2.Name;
                    if (name == "btnCreate")
                    {
                        // The register fields are cleared only when a control named btnCreate is
                        // found, in the same way the edit branch fills them.
                        this.Controller.ClearRegisterData();
                        control2.Enabled = true;
                    }
                    else if (name == "btnSave")
                    {
                        control2.Enabled = false;
                    }
                    else if (name == "btnRemove")
                    {
                        control2.Enabled = false;
                    }
                    else if (name == "btnSelect")
                    {
                        control2.Enabled = false;
                    }
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 shows help but is not consumed, so the key still passes on to the base handling.
            if (keyData == Keys.F1)
            {
                this.HelpV_Show();
            }
            // The Control flag is masked off so that the remaining key can be tested.
            // Ctrl+Backspace leaves Back and acts as the Back button. Ctrl+Shift+Backspace leaves
            // Shift|Back, which does not match.
            Keys keys = keyData & ~Keys.Control;
            if ((keys == Keys.Back) && ((keyData & Keys.Control) != Keys.None))
            {
                this.btnBack_Click(this, EventArgs.Empty);
                // Returning true marks Ctrl+Backspace as handled, so it is not passed on after the
                // form has closed.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void SetRegisterV_Shown(object sender, EventArgs e)
        {
            // Data is loaded only once the form is on screen, and the initial button layout is
            // applied after the controller has loaded.
            this.Controller.LoadForm();
            foreach (Control control in this.splitContainer1.Panel1.Controls)
            {
                string name = control.Name;
                if (name == "btnCreate")
                {
                    control.Enabled = true;
                }
                else if (name == "btnSave")
                {
                    control.Enabled = false;
                }
                else if (name == "btnRemove")
                {
                    control.Enabled = false;
                }
                else if (name == "btnSelect")
                {
                    control.Enabled = false;
                }
            }
            // Hidden after LoadForm runs, so the MAC fields start out hidden no matter what
            // loading did to them.
            lblMac.Visible = false;
            txtMac.Visible = false;
        }
    }
}
