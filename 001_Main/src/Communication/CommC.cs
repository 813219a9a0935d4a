/*
 * Wraps one link to a cash register behind a ProtoLowSendRecv target: a serial port, a TCP session
 * held by the accept server, a direct TCP connection opened after a password check, or UDP. When
 * built with a file path instead, the same transfer methods read or write a plain file. Every
 * exchange reuses one shared packet. sendEcho first confirms that the register answers with ACK.
 * pgmUp then pulls numbered blocks into an EcrData collection until the register reports the last
 * one, and pgmDown splits the collection into blocks sized by convCommand2Max and expects an ACK
 * for each. ImageLogoDown streams a logo file into flash as a start command, then chunks, then an
 * end command.
 */
using System;
using System.Net.Sockets;
using System.Net;

using Main.Resources.Language;
using Main.Initialization;
using Main.MainForm;

using Common.protocolLow;
using Common.EcrData;
using Common.EcrData.Program;
using System.IO;
using System.Threading;
using System.Globalization;


namespace Main.Communication
{
    /// <summary>
    /// Each constructor picks the transport and, except in file mode, the packet kind. Each also
    /// sets the calling thread's UI culture from the LANGUAGE value in the INI's FORM section.
    /// </summary>
    public class CommC : IDisposable
    {
        // protocolLow에 있는 가상의 클래스
        // 어떤 인터페이스를 이용해서 시스템에 연결하든 size_productsen는 같은 터페이스를 이용 할수 있다.
        private ProtoLowSendRecv<ProtoLowPacket> target;
        /// <summary>
        /// Set only by the file-mode constructor. When target is null and this is non-null, pgmUp
        /// reads the file and pgmDown writes it.
        /// </summary>
        private string _FilePath = null;

        /// <summary>
        /// Every request is built in this one object, and the reply returned by the target replaces
        /// it. Two exchanges on one CommC must therefore not overlap, and each method resets
        /// PacketType and Cmd before sending.
        /// </summary>
        private ProtoLowPacket SendRecivePacket;
        public int commCount;

        // cpu 각각 id
        public CommC(string portName, string baudRate)
        {
            // serial + protolow를 이용하고자 할때 serial 을 open 
            // 이때 Cls , PForm으로 수정 이 되면서 여기서 시리얼을 실시간으로 열어준다(?)
            target = new ProtoLowSendRecvSerial(portName, baudRate);
            // The serial link uses the Old packet format.
            SendRecivePacket = new ProtoLowPacketOld(PacketType.Request);  // cpu 를 이용하는 패킷은 2 고정
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(ThemeInfo.GetCultureCode(InitIni.GetIniValue("FORM", "LANGUAGE")));
        }

        // 7000 port mac 이용 8001
        public CommC(string mac)
        {   
            // Expects the accept server to already hold a session for this MAC; the Client of the
            // matching entry carries the traffic.
            AcceptServer acceptor = AcceptServer.getObject();
            target = new ProtoLowSendRecvTcpIp_Server(acceptor.GetEcrInfoWithMAC(mac).Client);
            SendRecivePacket = new ProtoLowPacketOld(PacketType.Request);  // 패킷 생성 처음엔 request , 서버 파라미터 제거됨, MAIN_PROCESS
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(ThemeInfo.GetCultureCode(InitIni.GetIniValue("FORM", "LANGUAGE")));
        }

        public CommC(TcpIpClient Client) 
        {   
            // Uses a TCP client that the caller already holds, as the password constructor does
            // for its one-off upload.
            target = new ProtoLowSendRecvTcpIp_Server(Client);
            SendRecivePacket = new ProtoLowPacketOld(PacketType.Request);  // 패킷 생성 처음엔 request , 서버 파라미터 제거됨, MAIN_PROCESS
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(ThemeInfo.GetCultureCode(InitIni.GetIniValue("FORM", "LANGUAGE")));
        }

        /// <summary>
        /// The int argument only tells this overload apart from the others. No packet is created,
        /// so this instance can only be used through the file branches of pgmUp and pgmDown.
        /// </summary>
        public CommC(string FiePath, int dummy)
        {
            target = null;
            _FilePath = FiePath;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(ThemeInfo.GetCultureCode(InitIni.GetIniValue("FORM", "LANGUAGE")));
        }

        public CommC(Socket Send, Socket Recv, IPEndPoint ep)
        {
            // UDP is the only transport here that sends normal traffic with the Secure packet
            // format.
            target = new ProtoLowSendRecvUdp(Send, Recv, ep);
            SendRecivePacket = new ProtoLowPacketSecure(PacketType.Request);  // 패킷 생성 처음엔 request , 서버 파라미터 제거됨, MAIN_PROCESS
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(ThemeInfo.GetCultureCode(InitIni.GetIniValue("FORM", "LANGUAGE")));
        }

        public CommC(string ip, string mac, byte[] password) 
        {
            AcceptServer acceptor = AcceptServer.getObject();
            // A new connection is opened only when the accept server has no session for this MAC;
            // otherwise the existing one is reused below.
            if (acceptor.GetEcrInfoWithMAC(mac) == null)
            {
                IPAddress ipAddr = IPAddress.Parse(ip);
                Socket s = null;
                // The register is reached on this fixed TCP port.
                int port = 23057;
                s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint ep = new IPEndPoint(ipAddr, port);
                s.Connect(ep);
                TcpIpClient client = new TcpIpClient(new TcpClient { Client = s });
                ProtoLowSendRecvTcpIp_Server connector = new ProtoLowSendRecvTcpIp_Server(client);

                // The password goes out in a Secure packet. A reply with any Cmd other than
                // EcrInterfaceSecurity ends construction with an exception, and the socket opened
                // above is closed first.
                ProtoLowPacket pass = new ProtoLowPacketSecure(PacketType.Request); 
                pass.Cmd = EcrDataCmd.EcrInterfaceChangePassword;
                pass.data = password;
                try
                {
                    pass = connector.sendRecvCmd(pass);
                }
                catch (TimeoutException)
                {
                    throw new Exception(DescList.TIME_OUT);
                }

                if (pass.Cmd != EcrDataCmd.EcrInterfaceSecurity)
                {
                    //오류 처리
                    s.Close();
                    throw new Exception("Wrong Password");
                }

                EcrData<EthernetCommInfo> Info = new EcrData<EthernetCommInfo>();
                EthernetCommInfo data;
                // A temporary CommC on the same client uploads the register's EthernetCommInfo,
                // and the first unit becomes the session record.
                CommC comm = new CommC(client);
                comm.pgmUp<EthernetCommInfo>(Info);
                data = Info.DataUnit[0];
                EcrInfoWithMAC info = new EcrInfoWithMAC(data, client);
                acceptor.PutEcrInfoWithMAC(info);
                ServerM.UpdateData(info);
                // mac is replaced with the address the register reported, so the lookup below
                // finds the entry that was just stored even if the caller's MAC differs.
                mac = info.Info.MacAddr;
            }
            target = new ProtoLowSendRecvTcpIp_Server(acceptor.GetEcrInfoWithMAC(mac).Client);
            SendRecivePacket = new ProtoLowPacketOld(PacketType.Request);  // 패킷 생성 처음엔 request , 서버 파라미터 제거됨, MAIN_PROCESS
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(ThemeInfo.GetCultureCode(InitIni.GetIniValue("FORM", "LANGUAGE")));
        }

        /// <summary>
        /// Socket Recv 자원들을 모두 할당 해제한다.
        /// </summary>
        ~CommC()
        {
            // Reached from the finalizer as well as from explicit calls, so Dispose may run twice.
            this.Dispose();
        }

        /// <summary>
        /// Socket Server 자원들을 모두 할당 해제한다.
        /// </summary>
        public void Dispose()
        {
            // In file mode target is null and nothing is released.
            if (target != null)
                target.Dispose();
        }

        // 넘겨받은 에코를 확인함으로써 해당 패킷이 cpu으로 부터 온 packet 임을 확인함

        public void sendEcho()
        {
            // Any reply other than ACK raises ECR_NOT_READY. A TimeoutException from the target is
            // rethrown as an Exception with the TIME_OUT message, and other exceptions pass
            // through unchanged.
            try
            {
                this.SendRecivePacket.PacketType = PacketType.Request;  // 헤더 타입 설정
                this.SendRecivePacket.Cmd = EcrDataCmd.ECHO;  // 헤더 명령어 설정 
                this.SendRecivePacket = target.sendRecvCmd(this.SendRecivePacket);  // 서버 큐에서 삽입되었던 패킷 송수신
                if (this.SendRecivePacket.PacketType != PacketType.ACK)  // error check 
                    throw new Exception(DescList.ECR_NOT_READY);
                // TIME OUT
            }
            catch (TimeoutException)
            {
                throw new Exception(DescList.TIME_OUT);
            }
        }

        public void sendEndSignal()
        {
            try
            {
                // 소켓반환
                // 헤더 detail은 protolow에 정의됨
                SendRecivePacket.PacketType = PacketType.Request;
                // Asks the register to end the session. Replies are handled the same way as in
                // sendEcho.
                SendRecivePacket.Cmd = Common.EcrData.EcrDataCmd.EcrDisconect;
                SendRecivePacket = target.sendRecvCmd(SendRecivePacket);
                if (SendRecivePacket.PacketType != PacketType.ACK)
                    throw new Exception(DescList.ECR_NOT_READY);
            }
            catch (TimeoutException)
            {
                throw new Exception(DescList.TIME_OUT);
            }
        }


        public EcrData<T> pgmUp<T>(EcrData<T> iTem) where T : EcrDataUnit, new()
        {
        
            // A live target takes priority over the file path.
            if (target != null)
            {
                var blockcount = 0;

                Thread.Sleep(100);
                sendEcho(); // 에코 확인
                Thread.Sleep(100);

                SendRecivePacket.PacketType = PacketType.Request; // 패킷 type 설저어
                // The command comes from a fresh T, so it depends on the unit type, not on iTem's
                // contents.
                SendRecivePacket.Cmd = new T().Getcmd();  // 패킷 cmd 설정
                // Commands in this range are sent with 0x00010000 added for an upload; others go
                // out unchanged.
                if ((int) SendRecivePacket.Cmd >= 0x00020000 && (int) SendRecivePacket.Cmd <= 0x00020011)  // cmd 범위 검사
                    SendRecivePacket.Cmd += 0x00010000; 
                SendRecivePacket = target.sendRecvCmd(SendRecivePacket); // 패킷 송수신
                
                // blockcount 카운트 cpu가 1이면 완료
                do
                {
                    Thread.Sleep(100);

                    // Each Request reply carries one block. Its payload is added to iTem, and its
                    // BlockCount says how many blocks remain including this one.
                    if (SendRecivePacket.PacketType == PacketType.Request)
                    {
                        iTem.AddUnit(SendRecivePacket.data);
                        blockcount = SendRecivePacket.BlockCount;
                        SendRecivePacket.PacketType = PacketType.ACK;
                        // A count of 1 marks the last block. The ACK is sent without waiting,
                        // because no further block will come back.
                        if (blockcount == 1)
                        {
                            target.sendCmd(SendRecivePacket);
                        } // blockcount가 1이면 ACK만 전달 수신 X
                        else
                        {
                            // Otherwise the ACK's reply is the next block. For example, counts 3,
                            // 2 and 1 give three loop passes and three AddUnit calls.
                            SendRecivePacket = target.sendRecvCmd(SendRecivePacket);
                        }  // 2 이상이면 송수신 진행
                    }
                    else 
                        throw new Exception("nack"); 
                } while (blockcount > 1);  // blockcount는 push 되면 -1 해서 결국 1이 되면 완료
            
            }            
            else if (_FilePath != null)
            {
                // The whole file becomes a single AddUnit call; any splitting into units is left
                // to EcrData.
                Stream temp = new FileStream(_FilePath, FileMode.Open, FileAccess.Read);

                byte[] buff = new byte[temp.Length];
                temp.Read(buff, 0, (int)temp.Length);

                iTem.AddUnit(buff);
                temp.Close();
            }



            return iTem;
        }
        // 큐 자료구조에 넣는부분
        public EcrData<T> pgmDown<T>(EcrData<T> iTem) where T : EcrDataUnit, new()
        {
            if (target != null)
            {
                // Both blockCount and blockIndex are placed in each packet header. The count runs
                // down to 1 while the index runs up from 0.
                var blockCount = 0;
                var blockIndex = 0;

                //Data Length 469바이트가 고정된 상태
                var unitLen = iTem.UnitLength;													//< Plain Data의 총 Length.
                var unitCnt = iTem.UnitCount;													//< Plain Data의 총 Unit 개수.

                //Command Header Length 302바이트
                var maxCnt = (int)convCommand2Max(new T().Getcmd());							//< Command Header에 포함되는 Unit 개수
                // cmd keeps the full per-packet unit count, because maxCnt is cut down for the
                // last block while offsets must still step by the full size.
                var cmd = maxCnt;																//< Max값을 가질 변수

                Thread.Sleep(100);
                sendEcho(); // 에코 확인
                Thread.Sleep(100);
                SendRecivePacket.PacketType = PacketType.Request;

                // Cmd로 돌리기
                if (unitCnt % maxCnt != 0) 
                    blockCount = (unitCnt / maxCnt) + 1;
                else
                    blockCount = unitCnt / maxCnt;					//< 전송해야하는 Packet의 Block Count.

                do
                {
                    Thread.Sleep(100);
                    // Cmd로 돌리기
                    if (blockCount == 1)
                    {
                        // On the last block only the remainder is sent. With 120 units and a
                        // maximum of 50, the blocks carry units 0–49, 50–99 and then 100–119,
                        // where Max is 20.
                        maxCnt = unitCnt % maxCnt;						//< BlockCount를 넘기기 전에 Unit이 넘어가는 경우
                        // If the units divide evenly (for example 100 with a maximum of 50), the
                        // remainder is 0, so the full size is restored.
                        if (maxCnt == 0) maxCnt = (int)convCommand2Max(new T().Getcmd());
                    }

                    // 패킷 설정
                    SendRecivePacket.PacketType = PacketType.Request;
                    SendRecivePacket.Cmd = new T().Getcmd();
                    // With no units blockCount starts at 0. The do-while still runs once and sends
                    // a single empty block with count 1, index 0 and Max 0.
                    if (unitCnt == 0)		//< PowerManager 에서 현재 남은 BlockCount가 0일때
                    {
                        blockCount = 1;
                        SendRecivePacket.data = null;
                        blockIndex = 0;
                        maxCnt = 0;
                    }
                    else
                        SendRecivePacket.data = iTem.ToArray(blockIndex * cmd, maxCnt);

                    SendRecivePacket.BlockCount = (ushort)blockCount;
                    SendRecivePacket.BlockIndex = (ushort)blockIndex;
                    SendRecivePacket.Max = (ushort)maxCnt;

                    // The values go into the packet before these updates, so the header shows the
                    // values before counting down.
                    blockCount--;
                    blockIndex++;
                    SendRecivePacket = target.sendRecvCmd(SendRecivePacket);
                    
                    // error
                    if (SendRecivePacket.PacketType != PacketType.ACK)
                    {
                        // A single non-ACK reply stops the transfer. Blocks already sent stay
                        // sent.
                        throw new Exception("nack");
                    }

                } while (blockCount > 0);
            }
            else if (_FilePath != null)
            {
                // FileMode.Create replaces any existing file with the serialized units.
                Stream temp = new FileStream(_FilePath, FileMode.Create);

                byte[] buff = iTem.ToArray(0, iTem.UnitCount);
                temp.Write(buff, 0, buff.Length);
                temp.Close();
            }

            return iTem;
        }

        /// <summary>
        /// 옵션정보 중에서 Text Logo다운로드 비트맵 영영 처리를 하기 위해서
        /// Text Logo의 Data를 읽어서 Flash Memory의 0x00F00000 번지를 수정 한다.
        /// 이 제어 명령은 이미지 모듈이 다운로드가 된 상태에서만 동작해야 한다.
        /// 실행전에 Echo를 먼저 보냄으로 이미지 모듈이 Client와 다른 경우가 체크되며...
        /// ECR 시스템의 Exception이 발생한다
        /// </summary>
        /// <param name="FilePath">PreLogo 파일명</param>
        public void PreImageLogoDown(string FilePath)
        {
            // The pre-logo goes to flash at 0x00F00000 using IMAGE_LOGO_PRE.
            ImageLogoDown(FilePath, 0);
        }

        /// <summary>
        /// 옵션정보 중에서 Text Logo다운로드 비트맵 영영 처리를 하기 위해서
        /// Text Logo의 Data를 읽어서 Flash Memory의 0x00F04000 번지를 수정 한다.
        /// 이 제어 명령은 이미지 모듈이 다운로드가 된 상태에서만 동작해야 한다.
        /// 실행전에 Echo를 먼저 보냄으로 이미지 모듈이 Client와 다른 경우가 체크되며...
        /// ECR 시스템의 Exception이 발생한다
        /// </summary>
        /// <param name="FilePath">PostLogo 파일명</param>
        public void PostImageLogoDown(string FilePath)
        {
            // The post-logo goes to flash at 0x00F04000 using IMAGE_LOGO_POST.
            ImageLogoDown(FilePath, 1);
        }


        /// <summary>
        /// Image LogoDown 명령.
        /// </summary>
        /// <param name="FilePath">LogoImageh 파일명</param>
        /// <param name="flag">0 : Pre Logo, 1 : Post Logo</param>
        private void ImageLogoDown(string FilePath, int flag)
        {
            int blockCount = 0;
            int rest = 0;
            uint flashAddr = 0;
            Stream logo = null;
            EcrDataCmd cmd = EcrDataCmd.IMAGE_LOGO_POST;

            sendEcho(); // 에코 확인
            Thread.Sleep(100);

            // vh & 파일 화일열기
            if (flag == 0)
            {
                cmd = EcrDataCmd.IMAGE_LOGO_PRE;
                flashAddr = 0x00F00000;
                logo = new FileStream(FilePath, FileMode.Open);
            }
            else
            {
                cmd = EcrDataCmd.IMAGE_LOGO_POST;
                flashAddr = 0x00F04000;
                logo = new FileStream(FilePath, FileMode.Open);
            }

            try
            {
            // 470바이트씩 나누어 전송하고 남은 바이트는 마지막에 전송한다.
            blockCount = (int)(logo.Length / 470);
            rest = (int)(logo.Length % 470);

            // The first packet carries the start command with 8 zero bytes.
            ProtoLowPacketOldFlashWrite data = new ProtoLowPacketOldFlashWrite(PacketType.Request);
            data.Cmd = cmd;
            data.data = new byte[8];

            data = (ProtoLowPacketOldFlashWrite)target.sendRecvCmd(data);

            // The data command is the enum value right after the start command, and the end
            // command is the one after that. The order of the IMAGE_LOGO enum values must
            // therefore be kept.
            cmd++;

            for (int i = 0; i < blockCount; i++)
            {
                // Each chunk is sent only if the previous reply was ACK. The first check covers
                // the reply to the start command.
                if (data.PacketType != PacketType.ACK)
                {
                    throw new Exception("nack");
                }
                data.PacketType = PacketType.Request;
                data.Cmd = cmd;
                data.data = new byte[8 + 470];
                // Bytes 0–3 hold the flash address, least significant byte first.
                data.data[3] = (byte)((flashAddr >> 24) & 0xFF);
                data.data[2] = (byte)((flashAddr >> 16) & 0xFF);
                data.data[1] = (byte)((flashAddr >> 8) & 0xFF);
                data.data[0] = (byte)(flashAddr & 0xFF);

                // Bytes 4–7 of a full chunk get fixed values. The remainder chunk below writes its
                // own length into these same bytes, least significant byte first.
                data.data[7] = (byte)(0);
                data.data[6] = (byte)(0);
                data.data[5] = (byte)(0x01);
                data.data[4] = (byte)(0xD6);

                // The file bytes follow the 8-byte header.
                logo.Read(data.data, 8, 470);
                flashAddr += 470;

                data = (ProtoLowPacketOldFlashWrite)target.sendRecvCmd(data);

                Thread.Sleep(10);
            }
            if (rest > 0)
            {
                if (data.PacketType != PacketType.ACK)
                {
                    throw new Exception("nack");
                }
                data.PacketType = PacketType.Request;
                data.Cmd = cmd;
                // The remainder packet is 8 + rest bytes, for example 68 bytes for a 60-byte
                // remainder.
                data.data = new byte[8 + rest];
                data.data[3] = (byte)((flashAddr >> 24) & 0xFF);
                data.data[2] = (byte)((flashAddr >> 16) & 0xFF);
                data.data[1] = (byte)((flashAddr >> 8) & 0xFF);
                data.data[0] = (byte)(flashAddr & 0xFF);

                data.data[7] = (byte)((rest >> 24) & 0xFF);
                data.data[6] = (byte)((rest >> 16) & 0xFF);
                data.data[5] = (byte)((rest >> 8) & 0xFF);
                data.data[4] = (byte)((rest) & 0xFF);
                logo.Read(data.data, 8, rest);

                data = (ProtoLowPacketOldFlashWrite)target.sendRecvCmd(data);
            }

            // This closes the flash write with an 8-byte packet carrying the end command.
            cmd++;
            data.PacketType = PacketType.Request;
            data.Cmd = cmd;
            data.data = new byte[8];

            data = (ProtoLowPacketOldFlashWrite)target.sendRecvCmd(data);
            }
            finally
            {
                logo.Close();
            }
        }

        /// <summary>
        /// Gives the number of units packed into one pgmDown block for each command. Commands not
        /// listed, and single-record ones, use 1, which means one unit per block.
        /// </summary>
        private uint convCommand2Max(EcrDataCmd cmd)  // 이게 패킷 넘겨줄 때 최고 값임 
        // 내부프로토콜
        {
            switch (cmd)
            {
                case EcrDataCmd.BillDenominationId:
                    return 20;
                case EcrDataCmd.BillDenominationInfo:
                    return 50;
                case EcrDataCmd.CoinDenominationId:
                    return 4;
                case EcrDataCmd.CoinDenominationInfo:
                    return 1;
                case EcrDataCmd.EmployeeInformation:
                    return 1;
                case EcrDataCmd.EmployeeView:
                    return 50;
                case EcrDataCmd.EmployeePasswordInformation:
                    return 50;
                case EcrDataCmd.EmployeeExitTime:
                    return 1;
                case EcrDataCmd.MenuView:
                    return 100;
                case EcrDataCmd.MenuItemView:
                    return 75;
                case EcrDataCmd.MenuItemInformation:
                    return 50;
                case EcrDataCmd.FunKey:
                    return 10;
                case EcrDataCmd.KEYBOARD_MAP:
                    return 50;
                case EcrDataCmd.OperationOption:
                    return 1;
                case EcrDataCmd.NetworkSetup:
                    // NetworkSetup allows the largest block, 300 units.
                    return 300;
                case EcrDataCmd.OptionInformation:
                    return 3;
                case EcrDataCmd.OperationMode:
                    return 1;
                default:
                    return 1;
            }

        }
    }
}
