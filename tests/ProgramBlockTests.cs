/*
 * Plays a clerk upload through CommC.pgmUp against a thread that acts as the register at the far
 * end of a loopback TCP connection. Connect pairs the PC's TcpIpClient with the register's raw
 * Socket. Register replays the exchange on that socket with Receive and Send, and it leaves the
 * upload command it saw in a one-element array that the test reads after Join.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common.EcrData;
using Common.EcrData.Program;
using Common.protocolLow;
using Main.Communication;
using Xunit;

namespace Tests
{
    /// <summary>
    /// An upload from a register that sends its units in several blocks, through CommC.pgmUp:
    /// each block is taken apart into whole units.
    /// </summary>
    public class ProgramBlockTests
    {
        /// <summary>
        /// Listening on port 0 lets the system pick a free port, which LocalEndpoint then reports.
        /// Stopping the listener after the one accept leaves the accepted socket open as the
        /// register's end.
        /// </summary>
        private static TcpIpClient Connect(out Socket register)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TcpClient pc = new TcpClient();
            pc.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            register = listener.AcceptSocket();
            listener.Stop();
            return new TcpIpClient(pc);
        }

        private static ProtoLowPacket Receive(Socket register)
        {
            ProtoLowPacket packet = new ProtoLowPacketOld(PacketType.CMD);
            byte[] one = new byte[1];
            // Feeds one byte at a time until fillProtoCol reports a whole packet. If the peer
            // closes, Receive returns 0 and the loop ends with a partial packet.
            while (register.Receive(one) == 1 && !packet.fillProtoCol(one[0]))
            {
            }
            return packet;
        }

        private static void Send(Socket register, PacketType type, int blockCount, byte[] data)
        {
            ProtoLowPacket packet = new ProtoLowPacketOld(type);
            packet.Cmd = EcrDataCmd.ECR_PGM_CLERK;
            packet.BlockCount = (ushort)blockCount;
            packet.data = data;
            register.Send(packet.ToArray());
        }

        /// <summary>
        /// Plays the register's side of an upload: ACKs the echo, notes the command and sends the
        /// blocks, each after the PC's ACK of the one before.
        /// </summary>
        private static Thread Register(Socket register, byte[][] blocks, EcrDataCmd[] command)
        {
            Thread ecr = new Thread(() =>
            {
                Receive(register);
                Send(register, PacketType.ACK, 0, null);
                command[0] = Receive(register).Cmd;
                for (int i = 0; i < blocks.Length; i++)
                {
                    if (i > 0)
                        Receive(register);
                    // BlockCount counts down: with two blocks, the first goes out with 2 and the
                    // last with 1.
                    Send(register, PacketType.Request, blocks.Length - i, blocks[i]);
                }
                // Takes the PC's answer to the last block; a closed connection also ends this
                // read.
                Receive(register);
            });
            ecr.Start();
            return ecr;
        }

        private static EcrData<Clerk> Clerks(int count)
        {
            EcrData<Clerk> clerks = new EcrData<Clerk>();
            for (int i = 1; i <= count; i++)
            {
                Clerk clerk = new Clerk();
                clerk.Description = "CLERK " + i;
                clerk.Code = (ulong)(1000 + i);
                clerk.SetStatus(Clerk.Status.ALLOW_VOID_MODE, i % 2);
                clerks.AddUnit(clerk);
            }
            return clerks;
        }

        [Fact]
        public void AnUploadInBlocksIsTakenApartAtUnitBoundaries()
        {
            Socket register;
            TcpIpClient client = Connect(out register);
            EcrData<Clerk> sent = Clerks(3);
            EcrDataCmd[] command = new EcrDataCmd[1];
            // ToArray(0, 2) and ToArray(2, 1) split the three clerks into a block of two units and
            // a block of one.
            Thread ecr = Register(register, new[] { sent.ToArray(0, 2), sent.ToArray(2, 1) }, command);

            EcrData<Clerk> read = new CommC(client).pgmUp(new EcrData<Clerk>());

            // Join comes before the asserts because command[0] is written on the register thread.
            ecr.Join();
            // The upload request carries ECR_PGM_CLERK with 0x00010000 added.
            Assert.Equal((EcrDataCmd)((int)EcrDataCmd.ECR_PGM_CLERK + 0x00010000), command[0]);
            Assert.Equal(3, read.UnitCount);
            Assert.Equal(sent.ToArray(0, 3), read.ToArray(0, 3));
            Assert.Equal("CLERK 3", read.DataUnit[2].Description);
            client.Close();
        }

        [Fact]
        public void ABlockThatEndsInsideAUnitIsRefused()
        {
            Socket register;
            TcpIpClient client = Connect(out register);
            byte[] two = Clerks(2).ToArray(0, 2);
            byte[] cut = new byte[two.Length - 1];
            Array.Copy(two, cut, cut.Length);
            Thread ecr = Register(register, new[] { cut }, new EcrDataCmd[1]);

            Assert.Throws<InvalidDataException>(() => new CommC(client).pgmUp(new EcrData<Clerk>()));

            // Closing the client first lets the register thread's last Receive see the connection
            // end, so Join returns even when no answer follows the refused block.
            client.Close();
            ecr.Join();
            register.Close();
        }
    }
}
