/*
 * Drives the main window's two trees and its register-level actions for the view it is given.
 * UpdateConnTreeview rebuilds a store-to-register tree from the store and register tables and
 * marks the view's selectedEcr with image indexes; the CheckCurrentRegister overloads mark a node
 * afterwards, by position or by text. CheckStatus and GetECRInformation each run a communication
 * job on a BackgroundWorker using the public ecr field, disable the view while it runs, and report
 * through the wait dialog. The commError flag carries the outcome from the worker thread to the
 * completion handler, which clears it. The favourites tree is rebuilt from MainFormM and opens
 * child forms on demand.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Main.Setting;
using Main.Resources.Language;
using Main.Program;
using Main.Communication;

/****************************************************************
 1. 함 수 명 : MainFormC
 2. 설       명 : MainForm Controller
 3. 주요기능 : 
  - 트리 선택 시 해당된 Form 화면 출력
  - 연결 상태 확인 및 ECR 정보 조회
  - 즐겨찾기 관리
 ****************************************************************/

namespace Main.MainForm
{
    /// <summary>
    /// MainFormC 클래스
    /// </summary>
    public class MainFormC
    {
        private MainFormV View;

        /// <summary>통신 에러</summary>
        public bool commError;

        /// <summary>선택된 ECR 정보</summary>
        public EcrInfo ecr = new EcrInfo();
        
        /// <summary>
        /// Filled by ECRInformationWorker_DoWork on the worker thread and read in its completion
        /// handler; it holds the last reply and is not cleared on failure.
        /// </summary>
        private Common.EcrData.Program.EthernetCommInfo ecrInfo;

        /// <summary>
        /// 생성자
        /// </summary>
        public MainFormC(MainFormV _view)
        {
            View = _view;
        }

        /// <summary>
        /// Connection 트리 정보 update
        /// </summary>
        public void UpdateConnTreeview()
        {
            DataTable tb_store = new DataTable();
            DataTable tb_register = new DataTable();
            int rowIndex = 0;

            View.TreeConn.Nodes.Clear(); // TreeView 노드를 모두 삭제한다.
            // BeginUpdate holds back repainting until EndUpdate at the end, so the whole rebuild
            // draws once.
            View.TreeConn.BeginUpdate();
            tb_store = SetStoreM.SelectTable();
            foreach (DataRow rows1 in tb_store.Rows)
            {
                TreeNode storeNode = View.TreeConn.Nodes.Add(rows1["DESC"].ToString());
                // _storeId is used for both this store's register query and the selection test on
                // its registers.
                int _storeId = Convert.ToUInt16(rows1["ID"].ToString());

                //color 표시, 맨 처음은 선택된 것 체크
                if (View.selectedEcr.StoreId == Convert.ToUInt16(rows1["ID"].ToString()))
                {
                    // Image index 3 marks the store that holds the selected register; unselected
                    // stores keep the tree's default image.
                    storeNode.ImageIndex = storeNode.SelectedImageIndex = 3;
                }

                tb_register = SetRegisterM.SelectTable(_storeId);
                foreach (DataRow rows2 in tb_register.Rows)
                {
                    // rowIndex always equals the position of storeNode, because the tree was
                    // cleared and one root is added per store row, so this adds the register under
                    // the store just created.
                    TreeNode registerNodes = View.TreeConn.Nodes[rowIndex].Nodes.Add(rows2["DESC"].ToString());
                    registerNodes.ImageIndex = registerNodes.SelectedImageIndex = 1;
                    // Image 1 is the normal register icon and 2 the selected one; both store and
                    // register IDs must match. Example: with selectedEcr StoreId 7 and RegId 2,
                    // only register ID 2 under store ID 7 gets image 2, while register ID 2 under
                    // store 5 stays at 1.
                    if (View.selectedEcr.StoreId == _storeId && View.selectedEcr.RegId == Convert.ToInt16(rows2["ID"]))
                    {
                        registerNodes.ImageIndex = registerNodes.SelectedImageIndex = 2;
                    }
                }

                rowIndex++;
            }

            View.TreeConn.ExpandAll();
            View.TreeConn.EndUpdate();
        }

        /// <summary>
        /// Checked 상태 색 u-pdate
        /// </summary>
        /// <param name="_storeindex">맨 처음 선택된 스토어 인덱스</param>
        /// <param name="_regindex">맨 처음 선택된 리지스터 인덱스</param>
        public void CheckCurrentRegister(int _storeindex, int _regindex)
        {
            // Sets the icons by position without clearing any earlier marks; both indexes must lie
            // within the current tree, or the collection indexer throws.
            TreeNode storeNode = View.TreeConn.Nodes[_storeindex];
            storeNode.ImageIndex = storeNode.SelectedImageIndex = 3;

            TreeNode registerNode = View.TreeConn.Nodes[_storeindex].Nodes[_regindex];
            registerNode.ImageIndex = registerNode.SelectedImageIndex = 2;
        }
        /// <summary>
        /// Check는 등록을 했느냐 안했느냐 체크
        /// </summary>
        /// <returns>성공 여부</returns>
        public bool IsThereRegister()
        {
            bool success = false;

            // True only when at least one store row exists and the parameterless register query
            // also returns at least one row.
            DataTable tb_store = SetStoreM.SelectTable();
            int countStore = tb_store.Rows.Count;

            //store에 하나도 등록된 것이 없느냐 있느냐
            if (countStore > 0)
            {
                //store에 register가 등록된 것이 하나도 없느냐 있느냐
                DataTable tb_register = SetRegisterM.SelectTable();

                if (tb_register.Rows.Count > 0)
                {
                    success = true;
                }
            }

            return success;
        }
        /// <summary>
        /// Store, Register가 한개씩인지 확인
        /// </summary>
        /// <returns>성공 여부</returns>
        public bool IsRegisterOnlyOne()
        {
            bool success = false;

            DataTable tb_store = SetStoreM.SelectTable();
            int countStore = tb_store.Rows.Count;

            //store에 하나밖에 없느면 하나보다 많은 것이 있느냐
            if (countStore == 1)
            {
                //첫번째 store에 register가 등록된 것이 하나인지 하나보다 많은지
                DataRow rows1 = tb_store.Rows[0];
                // Reached only when exactly one store exists; its registers are then read and
                // counted.
                DataTable tb_register = SetRegisterM.SelectTable(Convert.ToInt16(rows1["ID"].ToString()));

                // A lone store with no registers returns false here, before Rows[0] is read, which
                // would otherwise throw.
                if (tb_register.Rows.Count == 0)
                {
                    return success;
                }

                DataRow registerRow = tb_register.Rows[0];
                int countRegister = tb_register.Rows.Count;

                // Exactly one register also makes it the current selection: the view's selectedEcr
                // is replaced with the loaded info and its IDs are set explicitly, so later tree
                // marking and IsSelectedRegister see it.
                if (countRegister == 1)
                {
                    success = true;
                    int _storeId = Convert.ToInt16(rows1["ID"].ToString());
                    int _regId = Convert.ToInt16(registerRow["ID"].ToString());
                    View.selectedEcr = EcrInfo.GetAllEcrInfo(_storeId, _regId);
                    View.selectedEcr.StoreId = _storeId;
                    View.selectedEcr.RegId = _regId;
                }
            }

            return success;
        }

        /// <summary>
        /// 등록하지 않았는지 체크
        /// </summary>
        /// <returns>성공 여부</returns>
        public bool IsSelectedRegister()
        {
            // RegId 0 is treated as no register chosen; the user gets a warning and callers get
            // false.
            if (View.selectedEcr.RegId != 0)
            {
                return true;
            }

            MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REGISTER);
            return false;
        }
        /// <summary>
        /// 스토어 이름과 리지스터 이름으로 선택된 root 표시
        /// </summary>
        /// <param name="_storename">처음 선택된 스토어 이름</param>
        /// <param name="_regname">처음 선택된 리지스터 이름</param>
        public void CheckCurrentRegister(string _storename, string _regname)
        {
            // Marks by display text. The first store whose text equals _storename and contains a
            // register with text _regname gets that register's icon set to 2, and the search
            // stops. If that store lacks the register, later stores with the same text are still
            // searched. Store icons are left as they are.
            for (int i = 0; i < View.TreeConn.Nodes.Count; i++)
            {
                if (_storename == View.TreeConn.Nodes[i].Text)
                {
                    for (int j = 0; j < View.TreeConn.Nodes[i].Nodes.Count; j++)
                    {
                        if (_regname == View.TreeConn.Nodes[i].Nodes[j].Text)
                        {
                            TreeNode registerNode = View.TreeConn.Nodes[i].Nodes[j];
                            registerNode.ImageIndex = registerNode.SelectedImageIndex = 2;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 상태 확인
        /// </summary>
        public void CheckStatus()
        {
            // A new worker is created per call, so handlers are attached to a fresh object each
            // time. The ecr field must already describe the target register, since DoWork reads it
            // on the worker thread.
            BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += new DoWorkEventHandler(checkStatusWorker_DoWork);
            worker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(checkStatusWorker_RunWorkerCompleted);


            MainFormV.ShowPlzWait();

            // The view stays disabled until the completion handler runs on the UI thread, which
            // blocks a second request while the wait dialog is up.
            View.Enabled = false;
            worker.RunWorkerAsync();
        }
        /// <summary>
        /// Builds a serial connection from port and baud rate when CommType is SERIAL, otherwise a
        /// network one from IP, MAC and the AcceptServer password, then sends an echo. Any
        /// exception, including one from the constructor, only sets commError; e is not used to
        /// pass the result.
        /// </summary>
        private void checkStatusWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CommC comm = null;
            try
            {
                if (ecr.CommType == "SERIAL")
                {
                    comm = new CommC(ecr.CommPort, ecr.BaudRate);
                }
                else
                {
                    comm = new CommC(ecr.IPAddr, ecr.MacAddr, AcceptServer.password);
                }
                comm.sendEcho();
            }
            catch (Exception)
            {
                commError = true;
            }
            finally
            {
                // Only serial connections are disposed here. If construction failed, comm is null
                // and the resulting exception is swallowed by the empty catch.
                try
                {
                    if (ecr.CommType == "SERIAL")
                        comm.Dispose();
                }
                catch {}
            }
        }

        /// <summary>
        /// Runs after DoWork. It re-enables the view and closes the wait dialog with a success or
        /// error message, then resets commError so the next check starts clean.
        /// </summary>
        private void checkStatusWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.Enabled = true;
            if (!commError)
            {
                MainFormV.ClosePlzWait("Check Status", DescList.COMMUNICATION + " " + DescList.SUCCESS, MessageBoxIcon.Information);
            }
            else
            {
                MainFormV.ClosePlzWait("Check Status", DescList.COMMUNICATION + " " + DescList.ERROR, MessageBoxIcon.Error);
            }
            commError = false;
        }

        /// <summary>
        /// ECR Information
        /// </summary>
        public void GetECRInformation()
        {
            // Same start-up pattern as CheckStatus, but the worker uploads the register's Ethernet
            // communication record instead of sending an echo.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(ECRInformationWorker_DoWork);
            worker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(ECRInformationWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();

            View.Enabled = false;
            worker.RunWorkerAsync();

        }
        private void ECRInformationWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CommC comm = null;
            try
            {
                if (ecr.CommType == "SERIAL")
                {
                    comm = new CommC(ecr.CommPort, ecr.BaudRate);
                }
                else
                {
                    comm = new CommC(ecr.IPAddr, ecr.MacAddr, AcceptServer.password);
                }
                Common.EcrData.EcrData<Common.EcrData.Program.EthernetCommInfo> dataBuf = 
                    new Common.EcrData.EcrData<Common.EcrData.Program.EthernetCommInfo>();
                // pgmUp fills dataBuf from the register. Only the first unit is kept; an empty
                // reply throws here and is reported as a communication error.
                comm.pgmUp<Common.EcrData.Program.EthernetCommInfo>(dataBuf);
                ecrInfo = dataBuf.DataUnit[0];
            }
            catch (Exception)
            {
                commError = true;
            }
            finally
            {
                try
                {
                    if (ecr.CommType == "SERIAL")
                        comm.Dispose();
                }
                catch {}
            }
        }

        private void ECRInformationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.Enabled = true;
            if (!commError)
            {
                // CheckSum is split on '/' into three parts: the first is shown as the checksum
                // and the second and third as boot/app. Example: "A1/B2/C3" shows CHECKSUM : A1
                // and BOOT/APP : B2/C3. Fewer than three parts throws an index exception here on
                // the UI thread.
                string[] cks_split = ecrInfo.CheckSum.Split('/');                    
                string s = "MODEL : " + ecrInfo.Model + "\n\n"
                    + "VERSION : " + ecrInfo.Version + "\n\n"
                    + "CHECKSUM : " + cks_split[0] + "\n\n"
                    + "BOOT/APP : " + cks_split[1] + "/" + cks_split[2] + "\n\n"
                    + "IP ADDRESS : " + ecrInfo.IPAddr + "\n\n"
                    + "MAC ADDRESS : " + ecrInfo.MacAddr;
                MainFormV.ClosePlzWait("ECR INFORMATION", s, MessageBoxIcon.Information);
            }
            else
            {
                MainFormV.ClosePlzWait("ECR INFORMATION", DescList.COMMUNICATION + " " + DescList.ERROR, MessageBoxIcon.Error);
            }
            commError = false;
        }

        /// <summary>
        /// favorTree 정보 update
        /// </summary>
        public void UpdateFavorTreeview()
        {
            // The tree always gets a single FAVORITES root with one child per favourite row in
            // query order, so favourites sit at Level 1.
            View.TreeFavor.Nodes.Clear();
            View.TreeFavor.Nodes.Add(DescList.FAVORITES);

            DataTable tb_favor = MainFormM.SelectFavorTree();

            foreach (DataRow rows1 in tb_favor.Rows)
            {
                View.TreeFavor.Nodes[0].Nodes.Add(rows1["DESC"].ToString());
            }

            View.TreeFavor.ExpandAll();
        }
        /// <summary>
        /// Favorite를 더블클릭 했을 시 해당하는 폼을 보여줌
        /// </summary>
        /// <param name="e">Favorite를 클릭 한 트리노드에 대한 이벤트 인자</param>
        public void OpenFavorite(TreeNodeMouseClickEventArgs e)
        {
            // Level 0 is the FAVORITES root, which opens nothing.
            if (e.Node.Level > 0)
            {
                DataTable tb_favor = MainFormM.SelectFavorTree();
                Array childFormArr =
                    Enum.GetValues(typeof(MainFormV.FormList));

                // The loop body runs at most once, for the row whose position equals the clicked
                // node's index, so a node index past the row count opens nothing.
                for (int i = 0; i < tb_favor.Rows.Count; i++)
                {
                    if (e.Node.Index == i)
                    {
                        // SearchFavorite maps the node text to a position, which is used as an
                        // index into FormList's values in declaration order rather than as an enum
                        // value.
                        int idx = MainFormM.SearchFavorite(e.Node.Text);
                        MainFormV.FormList childForm = (MainFormV.FormList)childFormArr.GetValue(idx);
                        View.ShowChildForm(childForm);
                    }
                }
            }
        }

        /// <summary>
        /// favorite 폼 이름 update
        /// </summary>
        /// <param name="_before">변경하기 전 이름</param>
        /// <param name="_after">변경 후 이름</param>
        public void RenameFavorite(string _before, string _after)
        {
            // Only the stored name changes; the tree is not rebuilt here, unlike in
            // DeleteFavorite.
            MainFormM.UpdateFavorite(_before, _after);
        }

        /// <summary>
        /// favortree 삭제
        /// </summary>
        /// <param name="_str">삭제할 폼 이름</param>
        public void DeleteFavorite(string _str)
        {
            // Rebuilding after the delete keeps node indexes aligned with the favourite rows that
            // OpenFavorite reads.
            MainFormM.DeleteFavorite(_str);
            UpdateFavorTreeview();
        }
        
    }
}
