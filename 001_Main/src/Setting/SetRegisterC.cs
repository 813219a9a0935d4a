/*
 * Controller for the register-setting screen: it reads and writes register rows for the store
 * selected in setStoreV.lvStore through SetRegisterM and EcrInfo, fills the SetRegisterV controls,
 * and refreshes MainFormV's connection treeview after every change. Stores and registers are
 * identified by position: a selected list view index is used as an index into the id arrays from
 * EcrInfo.GetAllStoreId and EcrInfo.GetAllRegId, so both list views must list items in the same
 * order as those arrays. Search runs EcrSearch on a BackgroundWorker and stores the result in
 * ecrinfo. The completion handler then compares MAC addresses with the stored rows and offers to
 * insert the new ones. Several public methods catch every exception and show its message and stack
 * trace as a warning.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.ComponentModel;

using System.Net;
using System.IO.Ports;

using System.Data;

using Main.Resources.Language;
using static Common.SQLiteDatabase;

using Main.MainForm;
using Main.Communication.Network;

namespace Main.Setting
{
    public class SetRegisterC
    {
        /// <summary>
        /// The register screen whose controls this controller reads and fills.
        /// </summary>
        private SetRegisterV View;

        /// <summary>
        /// Store list screen; its selected lvStore item decides which store every load, save,
        /// delete and search works on.
        /// </summary>
        private SetStoreV setStoreV;
        /// <summary>
        /// Main form whose selectedEcr holds the current register and whose Controller redraws the
        /// connection treeview.
        /// </summary>
        private MainFormV mainFormV;

        private EcrInfo createdEcr;

        /// <summary>
        /// Filled by SearchECR on the worker thread and read by searchWorker_RunWorkerCompleted
        /// after the worker finishes.
        /// </summary>
        private List<EcrInfoWithEndPoint> ecrinfo;

        public SetRegisterC(SetRegisterV _view, SetStoreV _setStoreV, MainFormV _mainFormV)
        {
            this.View = _view;
            this.setStoreV = _setStoreV;

            this.mainFormV = _mainFormV;
        }

        /// <summary>
        /// Looks only at the first row of the store table and returns true if that store has at
        /// least one register row; it returns false when there are no stores.
        /// </summary>
        public bool IsThereRegister()
        {
            bool returnValue = false;

            DataTable dt = SetStoreM.SelectTable();
            int count = dt.Rows.Count;

            if (count > 0)
            {                
                DataRow dr = dt.Rows[0];
                // Convert.ToInt16 throws OverflowException for an ID outside the Int16 range, and
                // this method does not catch it.
                DataTable tmp = SetRegisterM.SelectTable(Convert.ToInt16(dr["ID"].ToString()));
                if (tmp.Rows.Count > 0)
                {
                    returnValue = true;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// 기본 정보를 화면에 로드한다.
        /// </summary>
        public void LoadForm()
        {
            // 레지스터 리스트뷰에 로컬 이미지 리스트를 연결한다.
            View.lvReg.LargeImageList = View.RegimageList;

            // 레지스터 리스트뷰를 새로고침한다.
            UpdateRegisterListview();

            // 콤보박스의 첫번째 인덱스를 가져와서 오브젝트를 초기화 한다.
            string mdl = View.cmbModel.GetItemText(View.cmbModel.Items[0]);
            // The model must be set before UpdateComboBoxItems so that the keyboard, printer, port
            // and baud lists match it.
            View.cmbModel.Text = mdl;
            UpdateComboBoxItems(mdl);

            // Resets selections and visibility to the serial-connection defaults.
            SetInitValue();
        }

        /// <summary>
        /// 레지스터 리스트뷰를 새로고침한다.
        /// </summary>
        public void UpdateRegisterListview()
        {
            try
            {
                DataTable dt = new DataTable();
                // Throws when no store is selected; the catch below shows it. Example: the third
                // store in the list (index 2) resolves to storeIds[2].
                int selectedItemIndex = setStoreV.lvStore.SelectedItems[0].Index;
                int[] storeIds = EcrInfo.GetAllStoreId();
                int storeId = storeIds[selectedItemIndex];

                View.lvReg.Items.Clear();
                
                dt = SetRegisterM.SelectTable(storeId);
                
                foreach (DataRow dr in dt.Rows)
                {
                    // Every register gets the last image in RegimageList.
                    View.lvReg.Items.Add(dr["DESC"].ToString(), View.RegimageList.Images.Count - 1);
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }


        /// <summary>
        /// 시스템에 MS OS COM 포트를 로드한다.
        /// </summary>
        public string[] GetCommPort()
        {
            SerialPort port = new SerialPort();
            // GetPortNames is static and returns the port names on this machine; the array can be
            // empty.
            return SerialPort.GetPortNames();
        }


        /// <summary>
        /// 선택된 레지스터 정보를 삭제한다.
        /// </summary>
        public void DeleteData()
        {
            try
            {
                int selectedItemIndex;
                int[] storeIds;
                int storeId;
                int selectedStoreItemIndex;

                selectedItemIndex = setStoreV.lvStore.SelectedItems[0].Index;
                storeIds = EcrInfo.GetAllStoreId();
                storeId = storeIds[selectedItemIndex];
                // The register's position in lvReg is passed along with the store id to identify
                // the row to delete.
                selectedStoreItemIndex = View.lvReg.SelectedItems[0].Index;

                SetRegisterM.DeleteOneData(storeId, selectedStoreItemIndex);

                UpdateRegisterListview();

                // Gateway 설정이 삭제되었으므로 연결 트리뷰를 갱신한다
                mainFormV.Controller.UpdateConnTreeview();

                // The foreach casts every control in Panel1 to Button, so any other control type
                // there would throw InvalidCastException (caught below). After a delete, only
                // Create stays enabled and the form returns to new-entry state.
                foreach (Button btn in View.splitContainer1.Panel1.Controls)
                {
                    if (btn.Name == "btnCreate")
                    {
                        ClearRegisterData();
                        btn.Enabled = true;
                    }
                    else if (btn.Name == "btnSave")
                    {
                        btn.Enabled = false;
                    }
                    else if (btn.Name == "btnRemove")
                    {
                        btn.Enabled = false;
                    }
                    else if (btn.Name == "btnSelect")
                    {
                        btn.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }


        /// <summary>
        /// 화면의 레지스터 정보를 저장한다.
        /// </summary>
        public void SaveData(AddType addtype)
        {
            try
            {
                // This local shadows the field of the same name; the field is never assigned here.
                EcrInfo createdEcr = new EcrInfo();

                // 레지스터 이름을 입력하지 않았을때
                if (View.txtRegName.Text.Length == 0)
                {
                    MainFormV.ShowWarningMsg(DescList.MSG_INPUT_REGISTER_NAME);
                    View.txtRegName.Select();
                    return;
                }
                
                // 레지스터 신규 생성일 경우
                if (addtype == AddType.INSERT)
                {
                    // Duplicate names are checked only on insert, and the check is an exact,
                    // case-sensitive text match against the names shown in lvReg.
                    for (int i = 0; i < View.lvReg.Items.Count; i++)
                    {
                        if (View.txtRegName.Text == View.lvReg.Items[i].Text)
                        {
                            MainFormV.ShowWarningMsg(DescList.MSG_SAME_NAME_EXIST);
                            View.txtRegName.Select();
                            return;
                        }
                    }
                }

                // tcp COM 옵션을 체크했을 경우 IP유효성 체크.
                if (View.rdoEthernet.Checked)
                {
                    IPAddress ipAddr;
                    // TryParse accepts IPv4 and IPv6 text, including short forms such as "1". The
                    // address is checked only when Ethernet is chosen.
                    bool chkIP = IPAddress.TryParse(View.txtIPAddress.Text, out ipAddr);
                    if (chkIP == false)
                    {
                        MainFormV.ShowWarningMsg(DescList.MSG_INVALID_IP_ADDRESS_FORMAT);
                        return;
                    }
                }

                // The store is resolved by its position in lvStore, the same way as in
                // UpdateRegisterListview.
                int selectedStoreItemIndex = setStoreV.lvStore.SelectedItems[0].Index;
                int[] _storeIds = EcrInfo.GetAllStoreId();
                int _storeId = _storeIds[selectedStoreItemIndex];
                createdEcr.StoreId = _storeId;                
                

                // Update일 경우 선택된 것의 Register ID를 설정
                if (addtype == AddType.UPDATE)
                {
                    // An update needs a selected register to get its RegId; an insert leaves RegId
                    // at its default.
                    if (View.lvReg.SelectedItems.Count == 0)
                    {
                        MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REGISTER);
                        return;
                    }

                    int selectedItemIndex = View.lvReg.SelectedItems[0].Index;
                    int[] _registerIds = EcrInfo.GetAllRegId(_storeId);
                    // Example: the second register in lvReg (index 1) gets _registerIds[1] of the
                    // selected store.
                    int _registerId = _registerIds[selectedItemIndex];
                    createdEcr.RegId = _registerId;
                }

                createdEcr.RegDesc = View.txtRegName.Text;
                createdEcr.Model = View.cmbModel.Text;
                createdEcr.Keyboard = View.cmbKeyboard.Text;
                createdEcr.Printer = View.cmbPrinter.Text;
                // Any state other than Serial checked is saved as ETHERNET, and likewise any state
                // other than 2 PORT checked is saved as 3 PORT.
                createdEcr.CommType = View.rdoSerial.Checked ? "SERIAL" : "ETHERNET";
                createdEcr.CommPort = View.cmbPort.Text;
                createdEcr.BaudRate = View.cmbBuadrate.Text;
                createdEcr.IPAddr = View.txtIPAddress.Text;
                createdEcr.MacAddr = View.txtMac.Text;
                createdEcr.SerialPortCount = View.rdoPort2.Checked ? "2 PORT" : "3 PORT";

                // 저장할 데이터를 데이터베이스 저장
                if (addtype == AddType.INSERT)
                {
                    SetRegisterM.InsertData(createdEcr);
                }
                else
                {
                    SetRegisterM.UpdateData(createdEcr);

                    // Keeps the main form's current register in step when the edited register is
                    // the active one; a null selectedEcr throws here and the catch below reports
                    // it.
                    if (mainFormV.selectedEcr.StoreId == createdEcr.StoreId && mainFormV.selectedEcr.RegId == createdEcr.RegId)
                    {
                        mainFormV.selectedEcr = createdEcr;
                    }
                }

                UpdateRegisterListview();

                // Gateway 설정이 변경되었으므로 연결 트리뷰를 갱신한다
                mainFormV.Controller.UpdateConnTreeview();

                // Also switches View.addtype back to INSERT, so the next save creates a new
                // register.
                ClearRegisterData();
                
                // Only updates show a confirmation; inserts show the new item in the list instead.
                if (addtype == AddType.UPDATE)
                {
                    MainFormV.ShowMsgBox(DescList.MSG_SAVED);
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// 초기 값을 세팅
        /// </summary>
        public void SetInitValue()
        {
            // Repopulates the dependent combo boxes for the first model before the keyboard and
            // printer indexes are set below.
            string mdl = View.cmbModel.GetItemText(View.cmbModel.Items[0]);
            View.cmbModel.Text = mdl;
            UpdateComboBoxItems(mdl);

            View.rdoSerial.Enabled = true;

            View.cmbModel.Enabled = true;
            View.cmbKeyboard.Enabled = true;
            View.cmbPrinter.Enabled = true;
            View.lblPort.Visible = true;
            View.cmbPort.Visible = true;
            View.lblBaudrate.Visible = true;
            View.cmbBuadrate.Visible = true;
            View.lblIPAddress.Visible = false;
            View.txtIPAddress.Visible = false;
            View.lblMac.Visible = false;
            View.txtMac.Visible = false;

            // Index 0 always exists because UpdateComboBoxItems adds at least one keyboard item
            // and one printer item for every model.
            View.cmbKeyboard.SelectedIndex = 0;
            View.cmbPrinter.SelectedIndex = 0;
            View.rdoSerial.Checked = true;
            
            View.rdoPort2.Checked = true;

            string[] commports = GetCommPort();
            // The port and baud lists are filled only when the machine has serial ports, so
            // setting their indexes on an empty list would throw.
            if (commports.Length > 0)
            {
                View.cmbPort.SelectedIndex = 0;
                // Index 7 is the last of the eight baud rates in UpdateComboBoxItems, which is
                // "115200".
                View.cmbBuadrate.SelectedIndex = 7;
            }

            View.txtRegName.Select();
        }

        /// <summary>
        /// 선택된 레지스터 정보를 화면에 표시한다.
        /// </summary>
        public void UpdateRegisterDataControls(int _index)
        {
            try
            {
                int selectedItemIndex = setStoreV.lvStore.SelectedItems[0].Index;
                int[] storeIds = EcrInfo.GetAllStoreId();
                int storeId = storeIds[selectedItemIndex];

                // _index is the register's position in lvReg within the selected store.
                EcrInfo createdEcr = EcrInfo.GetSelectedRegInfo(storeId, _index);

                
                View.txtRegName.Text = createdEcr.RegDesc;

                View.cmbModel.Text = createdEcr.Model;
                // UpdateComboBoxItems resets keyboard, printer, port and baud to index 0, so the
                // stored values are written to those controls only after this call. Reversing the
                // order would overwrite them.
                UpdateComboBoxItems(createdEcr.Model);

                View.cmbKeyboard.Text = createdEcr.Keyboard;
                View.cmbPrinter.Text = createdEcr.Printer;
                // A CommType other than SERIAL or ETHERNET leaves both radio buttons unchecked by
                // these assignments.
                View.rdoSerial.Checked = createdEcr.CommType == "SERIAL";
                View.rdoEthernet.Checked = createdEcr.CommType == "ETHERNET";

                View.cmbPort.Text = createdEcr.CommPort;
                View.cmbBuadrate.Text = createdEcr.BaudRate;
                View.txtIPAddress.Text = createdEcr.IPAddr;
                View.txtMac.Text = createdEcr.MacAddr;
                View.rdoPort2.Checked = createdEcr.SerialPortCount == "2 PORT";
                View.rdoPort3.Checked = createdEcr.SerialPortCount == "3 PORT";

                if (createdEcr.CommType == "SERIAL")
                {
                    View.cmbModel.Enabled = true;
                    View.cmbKeyboard.Enabled = true;
                    View.cmbPrinter.Enabled = true;
                    View.lblPort.Visible = true;
                    View.cmbPort.Visible = true;
                    View.lblBaudrate.Visible = true;
                    View.cmbBuadrate.Visible = true;
                    View.lblIPAddress.Visible = false;
                    View.txtIPAddress.Visible = false;
                    View.lblMac.Visible = false;
                    View.txtMac.Visible = false;
                }
                else
                {
                    // Ethernet registers lock model, keyboard and printer and show the IP field
                    // instead of port and baud; the MAC field stays hidden in both branches.
                    View.cmbModel.Enabled = false;
                    View.cmbKeyboard.Enabled = false;
                    View.cmbPrinter.Enabled = false;
                    View.lblPort.Visible = false;
                    View.cmbPort.Visible = false;
                    View.lblBaudrate.Visible = false;
                    View.cmbBuadrate.Visible = false;
                    View.lblIPAddress.Visible = true;
                    View.txtIPAddress.Visible = true;
                    View.lblMac.Visible = false;
                    View.txtMac.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// 레지스터 입력 화면을 신규 생성 상태로 초기화 한다.
        /// </summary>
        public void ClearRegisterData()
        {
            View.txtRegName.Text = "";
            View.txtRegName.Select();
            View.txtIPAddress.Text = "";
            // The next SaveData call from the view then inserts instead of updating. The model,
            // keyboard and printer selections are left as they were.
            View.addtype = AddType.INSERT;
            View.rdoSerial.Checked = true;
            View.lblPort.Visible = true;
            View.cmbPort.Visible = true;
            View.lblBaudrate.Visible = true;
            View.cmbBuadrate.Visible = true;
            View.lblMac.Visible = false;
            View.txtMac.Visible = false;

            View.rdoPort2.Checked = true;
        }

        /// <summary>
        /// 선택된 항목의 레지스터 정보를 가져와 현재 레지스터로 설정한다.
        /// </summary>
        public void SelectRegister()
        {
            try
            {
                EcrInfo selectedSetting = new EcrInfo();
                int selectedStoreItemIndex = setStoreV.lvStore.SelectedItems[0].Index;
                int selectedRegItemIndex = View.lvReg.SelectedItems[0].Index;
                int[] itemStoreIds = EcrInfo.GetAllStoreId();
                // Example: store index 1 and register index 0 resolve to storeIds[1] and to the
                // first id from GetAllRegId for that store.
                selectedSetting.StoreId = itemStoreIds[selectedStoreItemIndex];
                int[] itemRegIds = EcrInfo.GetAllRegId(selectedSetting.StoreId);
                selectedSetting.RegId = itemRegIds[selectedRegItemIndex];
                mainFormV.selectedEcr = EcrInfo.GetAllEcrInfo(selectedSetting.StoreId, selectedSetting.RegId);
                // StoreId and RegId are written back onto the loaded object after GetAllEcrInfo so
                // that selectedEcr carries both ids; SaveData compares them later.
                mainFormV.selectedEcr.StoreId = selectedSetting.StoreId;
                mainFormV.selectedEcr.RegId = selectedSetting.RegId;

                mainFormV.Controller.UpdateConnTreeview();
                // The treeview is told the positions, not the ids, of the chosen store and
                // register.
                mainFormV.Controller.CheckCurrentRegister(selectedStoreItemIndex, selectedRegItemIndex);
                mainFormV.ShowChildForm(MainFormV.FormList.Home);

            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// 매장 설정 페이지로 이동한다
        /// </summary>
        public void GoBack()
        {
            // Only shows the store screen; this screen is not hidden or closed here.
            this.setStoreV.Show();
        }

        /// <summary>
        /// 콤보박스 아이템들을 업데이트 한다.
        /// </summary>
        public void UpdateComboBoxItems(string _model)
        {
            try
            {
                string[] items_default = { "DEFAULT" };
                string[] items_35key = { "35KEY" };
                string[] items_48_90key = { "48KEY", "90KEY" };

                string[] items_prn_2in_1st = { "2INCH,1ST" };
                string[] items_prn_23in_1st = { "2INCH,1ST", "3INCH,1ST" };
                string[] items_prn_2in_2st = { "2INCH,1ST", "2INCH,2ST" };

                string[] items_commport = { "9600", "1200", "2400", "4800", "19200", "38400", "57600", "115200" };

                View.cmbKeyboard.Items.Clear();
                View.cmbPrinter.Items.Clear();

                View.cmbPort.Items.Clear();
                View.cmbBuadrate.Items.Clear();

                // Maps the model to its keyboard and printer options. Any model not listed gets
                // the same options as NR-300 and NR-400.
                switch (_model)
                {
                    case "NR-500":
                        View.cmbKeyboard.Items.AddRange(items_48_90key);
                        View.cmbPrinter.Items.AddRange(items_prn_2in_2st);
                        break;
                    case "NR-300":
                    case "NR-400":
                        View.cmbKeyboard.Items.AddRange(items_35key);
                        View.cmbPrinter.Items.AddRange(items_prn_23in_1st);
                        break;
                    case "ER-230EJ":
                    case "ER-260EJ":
                        View.cmbKeyboard.Items.AddRange(items_default);
                        View.cmbPrinter.Items.AddRange(items_prn_2in_1st);
                        break;
                    default:
                        View.cmbKeyboard.Items.AddRange(items_35key);
                        View.cmbPrinter.Items.AddRange(items_prn_23in_1st);
                        break;
                }

                View.cmbKeyboard.SelectedIndex = 0;
                View.cmbPrinter.SelectedIndex = 0;

                // With no serial ports, the port and baud lists stay empty and their selections
                // are not set.
                string[] commports = GetCommPort();
                if (commports.Length > 0)
                {
                    View.cmbPort.Items.AddRange(GetCommPort());
                    View.cmbBuadrate.Items.AddRange(items_commport);

                    View.cmbPort.SelectedIndex = 0;
                    // Selects "115200", the eighth entry of items_commport.
                    View.cmbBuadrate.SelectedIndex = 7;
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        public void Search()
        {
            // A new worker is created on each call, and its handlers use the shared ecrinfo field.
            BackgroundWorker searchWorker = new BackgroundWorker();
            // 비동기로 처리할 기능이 있는 함수를 입력
            searchWorker.DoWork += new DoWorkEventHandler(searchWorker_DoWork);
            // 비동기 처리가 끝난 후 결과 화면을 업데이트해줄 함수를 입력
            searchWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(searchWorker_RunWorkerCompleted);

            // 작업 처리 중 로딩 이미지 팝업
            MainFormV.ShowPlzWait();
            // UI 처리가 끝나지 않은 상태로 검색 기능을 수행하는 작업이 비동기로 실행되기 때문에, UI를 막아놓습니다.
            View.mainFormV.Enabled = false;
            // The main form stays disabled until searchWorker_RunWorkerCompleted enables it again.
            searchWorker.RunWorkerAsync();
        }
        private void SearchECR()
        {
            EcrSearch ecrsearch = new EcrSearch();
            // Replaces any list left by an earlier search.
            ecrinfo = ecrsearch.SearchECR();
        }
        private void searchWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SearchECR();
        }
        /// <summary>
        /// Runs after the worker finishes, with the results left in ecrinfo by SearchECR.
        /// </summary>
        void searchWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // 완료되면 UI를 활성화합니다.
            View.mainFormV.Enabled = true;

            // 에러가 발생한 경우 사용자에게 알려줍니다.
            if (e.Error != null)
            {
                // 로딩 이미지 및 처리 중 표시 전부 제거
                MainFormV.ClosePlzWait(e.Error.Message, System.Windows.Forms.MessageBoxIcon.Error);
                // After an error, ecrinfo is not used and nothing is inserted.
                return;
            }

            // ecr이 찾아진 경우
            if (ecrinfo.Count > 0)
            {
                string msg = "";
                int ecrCount = 0;
                // This DataTable is replaced by SelectTable below.
                DataTable dt = new DataTable();

                int selectedItemIndex = setStoreV.lvStore.SelectedItems[0].Index;
                int[] storeIds = EcrInfo.GetAllStoreId();
                int storeId = storeIds[selectedItemIndex];

                List<Common.EcrData.Program.EthernetCommInfo> addList = new List<Common.EcrData.Program.EthernetCommInfo>();

                List<string> macaddrs = new List<string>();
                // Collects the MAC addresses already stored for this store so that found ECRs can
                // be checked against them.
                dt = SetRegisterM.SelectTable(storeId);
                foreach (DataRow dr in dt.Rows)
                {
                    macaddrs.Add(dr["MACADDR"].ToString());
                }

                for (int i = 0; i < ecrinfo.Count; i++)
				{
                    bool isExist = false;
                    for (int j = 0; j < macaddrs.Count; j++)
                    {
                        // An exact string match of the MAC address. Results with the same MAC as
                        // each other are all added, since only stored rows are checked.
                        if (ecrinfo[i].Info.MacAddr == macaddrs[j])
                        {
                            isExist = true;
                            break;
                        }
                    }

                    if (!isExist)
                    {
                        // Example: a search finds three ECRs and one MAC is already stored, so two
                        // are added and msg lists their two IPs followed by "2 new ECR found!".
                        addList.Add(ecrinfo[i].Info);
                        msg = msg + ecrinfo[i].Info.IPAddr + "\n";
                        ecrCount = ecrCount + 1;
                    }
				}

                msg = msg + "\n" + ecrCount + " new ECR found!\n";
                if (ecrCount > 0)
                {
                    // 로딩 이미지 및 처리 중 표시 전부 제거
                    MainFormV.ClosePlzWait();

                    // If the user answers No, nothing is inserted and the list and treeview are
                    // left unchanged.
                    if (MessageBox.Show(msg, DescList.SEARCH, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        for (int k = 0; k < addList.Count; k++)
                        {
                            // Each new ECR is converted and tied to the selected store before it
                            // is inserted.
                            EcrInfo createdEcr = EcrInfo.ConvertEthernetCommInfoToEcrInfo(addList[k], storeId);
                            SetRegisterM.InsertData(createdEcr);
                        }

                        UpdateRegisterListview();
                        mainFormV.Controller.UpdateConnTreeview();
                        return;
                    }
                }
                else
                {
                    // 로딩 이미지 및 처리 중 표시 전부 제거
                    MainFormV.ClosePlzWait(DescList.SEARCH, "Not found ECR!", MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                // 로딩 이미지 및 처리 중 표시 전부 제거
                MainFormV.ClosePlzWait(DescList.SEARCH, "Not found ECR!", MessageBoxIcon.Warning);
            }
        }
    }
}
