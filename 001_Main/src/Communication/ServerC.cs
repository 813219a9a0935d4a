/*
 * Keeps the main form's list of connected registers up to date by listening to the AcceptServer
 * singleton's connect and disconnect events. On a connect, it copies the register details into
 * this object's properties. If ServerM finds that MAC as a stored register, it updates the stored
 * data, loads its EcrInfo and swaps it into mainFormV.connectEcr. On a disconnect, it removes that
 * MAC from the list. Both paths lock the list and then queue a connection-tree redraw on the
 * window's thread.
 */
using System;
using Common.Define;

namespace Main.Communication
{
    internal class ServerC
    {
        public int Id { get; set; }
        public int StoreId { get; set; }
        public string Desc { get; set; }
        public string Model { get; set; }
        public string Keyboard { get; set; }
        public string Printer { get; set; }
        public string Version { get; set; }
        public string CheckSum { get; set; }
        public string CommType { get; set; }
        public string CommPort { get; set; }
        public string BaudRate { get; set; }
        public string MacAddr { get; set; }
        public string ProtoVer { get; set; }

        private Main.MainForm.MainFormV mainFormV;

        /// <summary>
        /// The handlers are added to a shared singleton, so each new ServerC adds one more pair of
        /// subscriptions.
        /// </summary>
        public ServerC(Main.MainForm.MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;

            AcceptServer server = AcceptServer.getObject();
            server.ConnectedEcr += new AcceptServer.ConnectedEcrHandler(notify);
            server.DisConnectedEcr += new AcceptServer.DisConnectedEcrHandler(DisconnNotify);
        }

        public void notify(EcrInfoWithMAC _ecr)
        {
            // A register stored under this MAC gets its TB_ECR row refreshed and is listed as connected.
            CopyEcrInfo(_ecr);
            if (ServerM.SearchRegister(MacAddr))
            {
                ServerM.UpdateData(_ecr);
                // StoreId and RegId are read from ServerM after SearchRegister succeeded and are
                // copied onto the loaded EcrInfo.
                Main.MainForm.EcrInfo ecr = Main.MainForm.EcrInfo.GetAllEcrInfo(ServerM.StoreId, ServerM.RegId);
                ecr.StoreId = ServerM.StoreId;
                ecr.RegId = ServerM.RegId;
                lock (mainFormV.connectEcr)
                {
                    // Removing before adding means a register that reconnects is listed once, not
                    // once per connection.
                    mainFormV.connectEcr.RemoveAll(item => item.MacAddr == MacAddr);
                    mainFormV.connectEcr.Add(ecr);
                }
                UpdateConnTree();
            }
        }

        public void DisconnNotify(EcrInfoWithMAC _ecr)
        {
            lock (mainFormV.connectEcr)
                mainFormV.connectEcr.RemoveAll(item => item.MacAddr == _ecr.Info.MacAddr);
            UpdateConnTree();
        }

        // The events come on socket and worker threads, the tree belongs to the window's thread.
        private void UpdateConnTree()
        {
            if (mainFormV.IsHandleCreated)
                mainFormV.BeginInvoke(new System.Windows.Forms.MethodInvoker(mainFormV.Controller.UpdateConnTreeview));
        }

        private void CopyEcrInfo(EcrInfoWithMAC _ecr)
        {
            Model = _ecr.Info.Model;
            Keyboard = _ecr.Info.KeyBoard;
            Printer = _ecr.Info.Printer;
            Version = _ecr.Info.Version;
            CheckSum = _ecr.Info.CheckSum;

            // The connection fields are fixed values, ETHERNET with an empty port and baud rate,
            // not taken from the event.
            CommType = "ETHERNET";
            CommPort = "";
            BaudRate = "";
            MacAddr = _ecr.Info.MacAddr;
            ProtoVer = _ecr.Info.ProtocolVersion;
        }
    }
}
