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

        public ServerC(Main.MainForm.MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;

            AcceptServer server = AcceptServer.getObject();
            server.ConnectedEcr += new AcceptServer.ConnectedEcrHandler(notify);
            server.DisConnectedEcr += new AcceptServer.DisConnectedEcrHandler(DisconnNotify);
        }

        public void notify(EcrInfoWithMAC _ecr)
        {

        }

        public void DisconnNotify(EcrInfoWithMAC _ecr)
        {

        }

        private void CopyEcrInfo(EcrInfoWithMAC _ecr)
        {
            Model = _ecr.Info.Model;
            Keyboard = _ecr.Info.KeyBoard;
            Printer = _ecr.Info.Printer;
            Version = _ecr.Info.Version;
            CheckSum = _ecr.Info.CheckSum;

            CommType = "ETHERNET";
            CommPort = "";
            BaudRate = "";
            MacAddr = _ecr.Info.MacAddr;
            ProtoVer = _ecr.Info.ProtocolVersion;
        }
    }
}
