/*
 * Checks the low-level packet layer on its own. A ProtoLowPacketOld is serialized with ToArray and
 * parsed back one byte at a time through fillProtoCol, including after stray bytes. Over a
 * loopback TCP pair from Connect, ProtoLowSendRecvTcpIp_Server exchanges packets with a thread
 * that plays the register. The remaining tests check TcpIpClient's DisconECR event and the TCP and
 * UDP timeouts.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common.EcrData;
using Common.protocolLow;
using Xunit;

namespace Tests
{
    public class ProtoLowTests
    {
        private static ProtoLowPacket Block()
        {
            ProtoLowPacket packet = new ProtoLowPacketOld(PacketType.Request);
            packet.Cmd = EcrDataCmd.ECR_PGM_PLU;
            packet.BlockCount = 3;
            // 0x0102 has different high and low bytes, so a swapped byte order would read back as
            // 513 instead of 258.
            packet.BlockIndex = 0x0102;
            packet.Max = 2;
            packet.data = new byte[] { 0x02, 0x03, 0x00, 0xFF, 0x02 };
            return packet;
        }

        /// <summary>
        /// Asserts that no byte comes after the one that completes the packet, then returns whether
        /// the last byte completed it. A true result therefore means the packet ended exactly at
        /// the end of the bytes.
        /// </summary>
        private static bool Feed(ProtoLowPacket packet, byte[] bytes)
        {
            bool done = false;
            foreach (byte b in bytes)
            {
                Assert.False(done);
                done = packet.fillProtoCol(b);
            }
            return done;
        }

        [Fact]
        public void APacketReadByteByByteHasTheFieldsItWasSentWith()
        {
            byte[] wire = Block().ToArray();
            // The packet starts as a CMD, so the parse must replace its type with the Request that
            // was sent.
            ProtoLowPacket read = new ProtoLowPacketOld(PacketType.CMD);

            Assert.True(Feed(read, wire));

            Assert.Equal(PacketType.Request, read.PacketType);
            Assert.Equal(EcrDataCmd.ECR_PGM_PLU, read.Cmd);
            Assert.Equal(3, read.BlockCount);
            Assert.Equal(0x0102, read.BlockIndex);
            Assert.Equal(2, read.Max);
            Assert.Equal(Block().data, read.data);
            // Serializing the parsed packet must give back the same bytes as the packet that was
            // sent.
            Assert.Equal(wire, read.ToArray());
        }

        [Fact]
        public void StaleBytesAndABrokenFrameBeforeAPacketAreSkipped()
        {
            byte[] wire = Block().ToArray();
            byte[] broken = (byte[])wire.Clone();
            broken[broken.Length - 1] = 0x00;
            // The stream holds two stray bytes, a zero byte left at index 2, the frame with its
            // last byte zeroed, and then the intact frame.
            byte[] stream = new byte[3 + broken.Length + wire.Length];
            stream[0] = 0x41;
            stream[1] = 0x03;
            Array.Copy(broken, 0, stream, 3, broken.Length);
            Array.Copy(wire, 0, stream, 3 + broken.Length, wire.Length);

            ProtoLowPacket read = new ProtoLowPacketOld(PacketType.CMD);

            // Feed only passes if the packet completes on the stream's last byte, so neither the
            // stray bytes nor the broken frame may finish it.
            Assert.True(Feed(read, stream));
            Assert.Equal(wire, read.ToArray());
        }

        /// <summary>A connected TcpIpClient and the register's end of the same connection.</summary>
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

        /// <summary>
        /// Reads and discards one packet, or stops when the connection closes.
        /// </summary>
        private static void ReadRequest(Socket register)
        {
            ProtoLowPacket request = new ProtoLowPacketOld(PacketType.CMD);
            byte[] one = new byte[1];
            while (register.Receive(one) == 1 && !request.fillProtoCol(one[0]))
            {
            }
        }

        [Fact]
        public void ATcpReplySplitAcrossReadsComesBackInTheSamePacket()
        {
            Socket register;
            TcpIpClient client = Connect(out register);
            byte[] reply = Block().ToArray();
            Thread ecr = new Thread(() =>
            {
                ReadRequest(register);
                // The reply goes out as 9 bytes, then a 300 ms pause, then the rest, so the PC's
                // first read can see only part of the packet.
                register.Send(reply, 0, 9, SocketFlags.None);
                Thread.Sleep(300);
                register.Send(reply, 9, reply.Length - 9, SocketFlags.None);
            });
            ecr.Start();

            ProtoLowPacket packet = new ProtoLowPacketOld(PacketType.Request);
            packet.Cmd = EcrDataCmd.ECHO;
            ProtoLowPacket answer = new ProtoLowSendRecvTcpIp_Server(client).sendRecvCmd(packet);

            ecr.Join();
            // sendRecvCmd parses the reply into the packet it sent and returns that same object.
            Assert.Same(packet, answer);
            Assert.Equal(reply, answer.ToArray());
            client.Close();
        }

        [Fact]
        public void DisposingOneLinkLeavesTheSharedConnectionToTheNext()
        {
            Socket register;
            TcpIpClient client = Connect(out register);
            Thread ecr = new Thread(() =>
            {
                ReadRequest(register);
                register.Send(new ProtoLowPacketOld(PacketType.ACK).ToArray());
            });
            ecr.Start();

            // Disposing one link must leave the TcpIpClient usable: a second link on it still
            // sends a request and reads the ACK.
            new ProtoLowSendRecvTcpIp_Server(client).Dispose();
            ProtoLowPacket answer = new ProtoLowSendRecvTcpIp_Server(client).sendRecvCmd(new ProtoLowPacketOld(PacketType.Request));

            ecr.Join();
            Assert.Equal(PacketType.ACK, answer.PacketType);
            client.Close();
        }

        [Fact]
        public void ARegisterThatClosesRaisesDisconEcrButALocalCloseDoesNot()
        {
            Socket register;
            TcpIpClient dropped = Connect(out register);
            ManualResetEvent raised = new ManualResetEvent(false);
            // The handler closes the client itself and then signals. Closing the register's end
            // must raise DisconECR within 5 seconds.
            dropped.DisconECR += c => { c.Close(); raised.Set(); };
            register.Close();
            Assert.True(raised.WaitOne(5000));

            Socket other;
            TcpIpClient closed = Connect(out other);
            bool closedRaised = false;
            closed.DisconECR += c => closedRaised = true;
            // Calls Close twice on the same client. Neither call may raise DisconECR, and the 500
            // ms sleep gives a late event time to show.
            closed.Close();
            closed.Close();
            Thread.Sleep(500);
            Assert.False(closedRaised);
            other.Close();
        }

        [Fact]
        public void ASilentRegisterGivesTimeoutExceptionOnTcp()
        {
            Socket register;
            TcpIpClient client = Connect(out register);

            // The register reads nothing and never answers, so the wait for a reply ends in
            // TimeoutException.
            Assert.Throws<TimeoutException>(() =>
                new ProtoLowSendRecvTcpIp_Server(client).sendRecvCmd(new ProtoLowPacketOld(PacketType.Request)));
            client.Close();
            register.Close();
        }

        [Fact]
        public void AQuietUdpSocketGivesTimeoutException()
        {
            Socket send = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            Socket recv = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            recv.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            ProtoLowSendRecvUdp udp = new ProtoLowSendRecvUdp(send, recv, (IPEndPoint)recv.LocalEndPoint);
            ProtoLowPacket packet = new ProtoLowPacketSecure(PacketType.EthernetInfo);
            packet.Cmd = EcrDataCmd.ECR_PGM_ETHERNET;

            // send is not bound, so the system binds it on this first send. recv is bound to a
            // loopback port and receives the packet itself.
            udp.sendCmd(packet);
            ProtoLowPacket own = udp.RecvCmd(new ProtoLowPacketSecure(PacketType.CMD));
            Assert.Equal(PacketType.EthernetInfo, own.PacketType);
            // After the receive, RemoteEp holds the port that send was given.
            Assert.Equal(((IPEndPoint)send.LocalEndPoint).Port, ((IPEndPoint)udp.RemoteEp).Port);

            // Nothing else was sent, so a second receive times out.
            Assert.Throws<TimeoutException>(() => udp.RecvCmd(own));
            send.Close();
            recv.Close();
        }
    }
}
