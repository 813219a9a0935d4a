/*
 * Register stand-in (stubs/EcrStandIn, not part of the program): one TCP connection to the
 * program, served the way the register does. Each packet from the program gets one reply, in
 * lockstep: the password, echo and disconnect, uploads in blocks whose BlockCount counts down to
 * 1 (the next block only after the program's ACK, nothing after the last one), downloads kept
 * block by block and stored when the last block has come, and the image logo flash write. The
 * protocol has no NAK: what the register refuses it answers with ENQ, which the program takes as
 * failure wherever it expects ACK or a block.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Common.EcrData;
using Common.protocolLow;

namespace EcrStandIn
{
    public class Session
    {
        private const PacketType Refused = PacketType.ENQ;
        /// <summary>Upload blocks carry as many whole units as fit in this many bytes (at least one).</summary>
        private const int UploadBlockBytes = 4096;

        private readonly Register ecr;
        private readonly TcpClient client;
        private readonly Stream stream;
        private readonly string name;
        private bool open = true;

        private EcrDataCmd downCmd;
        private MemoryStream downTable;
        private int downNextIndex;
        private EcrDataCmd logoStart;

        public Session(Register ecr, TcpClient client, string name)
        {
            this.ecr = ecr;
            this.client = client;
            this.stream = new BufferedStream(client.GetStream());
            this.name = name;
        }

        public void Run()
        {
            Program.Log(name + ": connected");
            try
            {
                ProtoLowPacket packet;
                while (open && (packet = Read()) != null)
                    Handle(packet);
            }
            catch (IOException)
            {
            }
            catch (Exception err)
            {
                Program.Log(name + ": " + err);
            }
            client.Close();
            Program.Log(name + ": closed");
        }

        private ProtoLowPacket Read()
        {
            ProtoLowPacket packet = new ProtoLowPacketOld(PacketType.CMD);
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (packet.fillProtoCol((byte)b))
                    return packet;
            }
            return null;
        }

        private void Send(ProtoLowPacket packet)
        {
            byte[] buff = packet.ToArray();
            stream.Write(buff, 0, buff.Length);
            stream.Flush();
        }

        private void Reply(ProtoLowPacket reply, EcrDataCmd cmd)
        {
            reply.Cmd = cmd;
            Send(reply);
        }

        private void Handle(ProtoLowPacket packet)
        {
            Program.Log(name + ": " + packet.PacketType + " " + packet.Cmd + " count " + packet.BlockCount
                + " index " + packet.BlockIndex + " max " + packet.Max + " len " + packet.data.Length);

            // An ACK outside an upload is the one after the last block: it gets no reply.
            if (packet.PacketType == PacketType.ACK)
                return;

            switch (packet.Cmd)
            {
                case EcrDataCmd.EcrInterfaceChangePassword:
                case EcrDataCmd.ConnectEcrCmd:
                    if (packet.data.SequenceEqual(ecr.Password))
                    {
                        Reply(new ProtoLowPacketSecure(PacketType.ACK),
                            packet.Cmd == EcrDataCmd.ConnectEcrCmd ? EcrDataCmd.ConnectEcrCmd : EcrDataCmd.EcrInterfaceSecurity);
                    }
                    else
                    {
                        Program.Log(name + ": wrong password");
                        Reply(new ProtoLowPacketSecure(Refused), packet.Cmd);
                        open = false;
                    }
                    return;
                case EcrDataCmd.ECHO:
                    Reply(new ProtoLowPacketOld(PacketType.ACK), packet.Cmd);
                    return;
                case EcrDataCmd.EcrDisconect:
                    Reply(new ProtoLowPacketOld(PacketType.ACK), packet.Cmd);
                    open = false;
                    return;
                case EcrDataCmd.IMAGE_LOGO_PRE:
                case EcrDataCmd.IMAGE_LOGO_POST:
                case EcrDataCmd.IMAGE_LOGO_PRE_DATA:
                case EcrDataCmd.IMAGE_LOGO_POST_DATA:
                case EcrDataCmd.IMAGE_LOGO_PRE_END:
                case EcrDataCmd.IMAGE_LOGO_POST_END:
                    FlashWrite(packet);
                    return;
            }

            // Upload commands of the program tables are the table's command + 0x00010000; any other
            // command is an upload when it comes with BlockCount 0 (the program reuses the reply to
            // its echo, which carries 0) and a download block otherwise.
            int cmd = (int)packet.Cmd;
            if (cmd >= 0x00030000 && cmd <= 0x00030011)
                Upload(packet.Cmd, (EcrDataCmd)(cmd - 0x00010000));
            else if (packet.BlockCount == 0)
                Upload(packet.Cmd, packet.Cmd);
            else
                Download(packet);
        }

        private void Upload(EcrDataCmd asked, EcrDataCmd table)
        {
            int unitSize = ecr.UnitSize(table);
            if (unitSize == 0)
            {
                Reply(new ProtoLowPacketOld(Refused), asked);
                return;
            }
            byte[] bytes = ecr.ReadTable(table);
            int units = bytes.Length / unitSize;
            int perBlock = Math.Max(1, UploadBlockBytes / unitSize);
            int blocks = Math.Max(1, (units + perBlock - 1) / perBlock);

            for (int i = 0; i < blocks; i++)
            {
                int first = i * perBlock;
                int count = Math.Min(perBlock, units - first);
                ProtoLowPacket block = new ProtoLowPacketOld(PacketType.Request);
                block.BlockCount = (ushort)(blocks - i);
                block.BlockIndex = (ushort)i;
                block.Max = (ushort)count;
                block.data = new byte[count * unitSize];
                Array.Copy(bytes, first * unitSize, block.data, 0, block.data.Length);
                Reply(block, asked);

                if (blocks - i > 1)
                {
                    ProtoLowPacket ack = Read();
                    if (ack == null)
                    {
                        open = false;
                        return;
                    }
                    if (ack.PacketType != PacketType.ACK)
                    {
                        // the program has given up on this upload: this is its next request
                        Handle(ack);
                        return;
                    }
                }
            }
            Program.Log(name + ": sent " + table + ", " + units + " units in " + blocks + " blocks");
        }

        private void Download(ProtoLowPacket block)
        {
            int unitSize = ecr.UnitSize(block.Cmd);
            bool next = block.BlockIndex == 0
                || (downTable != null && block.Cmd == downCmd && block.BlockIndex == downNextIndex);
            if (unitSize == 0 || !next || block.data.Length != block.Max * unitSize)
            {
                downTable = null;
                Reply(new ProtoLowPacketOld(Refused), block.Cmd);
                return;
            }

            if (block.BlockIndex == 0)
            {
                downCmd = block.Cmd;
                downTable = new MemoryStream();
            }
            downTable.Write(block.data, 0, block.data.Length);
            downNextIndex = block.BlockIndex + 1;
            if (block.BlockCount == 1)
            {
                ecr.WriteTable(downCmd, downTable.ToArray());
                Program.Log(name + ": stored " + downCmd + ", " + downTable.Length / unitSize + " units");
                downTable = null;
            }
            Reply(new ProtoLowPacketOld(PacketType.ACK), block.Cmd);
        }

        /// <summary>
        /// Start (8 zero bytes), data (flash address u32 + length u32 + the bytes) and end of a logo.
        /// </summary>
        private void FlashWrite(ProtoLowPacket packet)
        {
            switch (packet.Cmd)
            {
                case EcrDataCmd.IMAGE_LOGO_PRE:
                case EcrDataCmd.IMAGE_LOGO_POST:
                    logoStart = packet.Cmd;
                    ecr.StartLogo(logoStart);
                    break;
                case EcrDataCmd.IMAGE_LOGO_PRE_DATA:
                case EcrDataCmd.IMAGE_LOGO_POST_DATA:
                    if (packet.Cmd != logoStart + 1 || packet.data.Length < 8
                        || BitConverter.ToUInt32(packet.data, 4) != packet.data.Length - 8)
                    {
                        Reply(new ProtoLowPacketOldFlashWrite(Refused), packet.Cmd);
                        return;
                    }
                    ecr.WriteFlash(logoStart, BitConverter.ToUInt32(packet.data, 0), packet.data, 8, packet.data.Length - 8);
                    break;
                default:
                    ecr.SaveLogos();
                    break;
            }
            Reply(new ProtoLowPacketOldFlashWrite(PacketType.ACK), packet.Cmd);
        }
    }
}
