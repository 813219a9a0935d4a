/*
 * One TCP connection to a register. A reader thread puts every received byte into a queue, from
 * which the ProtoLowSendRecvTcpIp_Server links over this connection take their replies, so several
 * links may share it one after another. When the register closes the connection, or it breaks,
 * DisconECR is raised on the reader thread. Close ends the connection; it may be called more than
 * once, also from a DisconECR handler, and a connection closed this way raises no DisconECR.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace Common.protocolLow
{
    public class TcpIpClient
    {
        public delegate void DisConnectEcrEventHandler(TcpIpClient c);
        public event DisConnectEcrEventHandler DisconECR;

        private TcpClient client;
        private NetworkStream stream;
        private Queue<byte> recvQueue = new Queue<byte>();
        private object lockThis = new object();
        private bool closed = false;

        public TcpIpClient(TcpClient _client)
        {
            this.client = _client;
            this.stream = _client.GetStream();

            Thread reader = new Thread(ReaderThread);
            reader.IsBackground = true;
            reader.Start();
        }

        public void Close()
        {
            lock (this.lockThis)
            {
                if (this.closed)
                    return;
                this.closed = true;
            }
            this.client.Close();
        }

        internal void Send(byte[] buff)
        {
            this.stream.Write(buff, 0, buff.Length);
        }

        /// <summary>
        /// The next received byte; TimeoutException when none comes within timeOut milliseconds.
        /// </summary>
        internal byte Receive(int timeOut)
        {
            lock (this.lockThis)
            {
                while (this.recvQueue.Count == 0)
                {
                    if (!Monitor.Wait(this.lockThis, timeOut))
                        throw new TimeoutException("ProtocolLow TCP Receive Time Out");
                }
                return this.recvQueue.Dequeue();
            }
        }

        private void ReaderThread()
        {
            byte[] recvBytes = new byte[2048];
            int recvByteCount;
            do
            {
                try
                {
                    recvByteCount = this.stream.Read(recvBytes, 0, recvBytes.Length);
                }
                catch (Exception)
                {
                    recvByteCount = 0;
                }

                lock (this.lockThis)
                {
                    for (int cnt = 0; cnt < recvByteCount; cnt++)
                        this.recvQueue.Enqueue(recvBytes[cnt]);
                    Monitor.PulseAll(this.lockThis);
                }
            } while (recvByteCount > 0);

            bool byPeer;
            lock (this.lockThis)
                byPeer = !this.closed;
            if (byPeer && DisconECR != null)
                DisconECR(this);
        }
    }
}
