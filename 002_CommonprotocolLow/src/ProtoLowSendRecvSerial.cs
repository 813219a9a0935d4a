/*
 * Sends command packets over a serial port and builds each reply byte by byte from a queue that
 * the port's receive event fills. The constructor sets 8N1 framing and opens the port. sendRecvCmd
 * writes the packet, then parsingRecvData drains the shared queue into that same packet object
 * until it reports completion. The event handler and the parser share recvQueue under lockThis,
 * because the event is raised on a port thread while the parser polls from the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.protocolLow
{
    public class ProtoLowSendRecvSerial : ProtoLowSendRecv<ProtoLowPacket>
    {
        private System.IO.Ports.SerialPort serialPort;
        /// <summary>
        /// Idle limit in milliseconds for waiting on the next reply byte; parsingRecvData counts it
        /// down in 10 ms steps.
        /// </summary>
        private int TimeOutCount;

        private Queue<byte> recvQueue = new Queue<byte>();
        private object lockThis = new object();

        public ProtoLowSendRecvSerial()
        {
        }

        public ProtoLowSendRecvSerial(string portName, string baudRate)
        {
            this.serialPort = new System.IO.Ports.SerialPort();

            this.serialPort.PortName = portName;
            this.serialPort.BaudRate = Convert.ToInt32(baudRate);

            this.serialPort.DataBits = 8;
            this.serialPort.StopBits = System.IO.Ports.StopBits.One;
            this.serialPort.Parity = System.IO.Ports.Parity.None;
            this.serialPort.ReadBufferSize = 65536;

            this.serialPort.DataReceived
                += new System.IO.Ports.SerialDataReceivedEventHandler(serialPort_DataReceived);
            
            this.TimeOutCount = 15000;

            // Makes up to five open attempts and pauses one second after each failure; the fifth
            // failure (cnt 4) rethrows the last exception.
            for (int cnt = 0; cnt < 5; cnt++)
            {
                try
                {
                    this.serialPort.Open();
                }
                catch (Exception err)
                {
                    System.Threading.Thread.Sleep(1000);
                    if (cnt > 3)
                    {
                        throw err;
                    }
                    continue;
                }
                break;
            }
        }

        ~ProtoLowSendRecvSerial()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            // Only an open port is cleaned up. Any exception while discarding or detaching is
            // ignored, and the finally block still closes and disposes the port.
            if (this.serialPort != null && this.serialPort.IsOpen == true)
            {
                try
                {
                    this.serialPort.DiscardOutBuffer(); 
                    this.serialPort.DiscardInBuffer();
                    this.serialPort.ReceivedBytesThreshold = 5000;
                    this.serialPort.DataReceived 
                        -= new System.IO.Ports.SerialDataReceivedEventHandler(serialPort_DataReceived);
                }
                catch (Exception)
                {
                }
                finally
                {
                    this.serialPort.Close();
                    this.serialPort.Dispose();  
                }
            }
        }

        public ProtoLowPacket sendRecvCmd(ProtoLowPacket _packet)
        {
            this.sendCmd(_packet);
            return this.parsingRecvData(_packet);
        }

        public void sendCmd(ProtoLowPacket _packet)
        {
            lock (this.lockThis)
                this.recvQueue.Clear();
            this.serialPort.Write(_packet.ToArray(), 0, _packet.ToArray().Length);
        }

        /// <summary>
        /// The caller's packet is cleared and reused as the reply. Each dequeued byte goes to
        /// fillProtoCol, which returns true once a packet is complete.
        /// </summary>
        protected ProtoLowPacket parsingRecvData(ProtoLowPacket parsePacket)
        {
            int waitTimeOutRemain = this.TimeOutCount;
            
            parsePacket.Clear();
            parsePacket.PacketType = PacketType.CMD;
            byte recvData;
            do {
                while ( recvQueue.Count == 0 )
                {
                    System.Threading.Thread.Sleep(10);
                    

                    waitTimeOutRemain -= 10;
                    if (waitTimeOutRemain <= 0)
                    {
                        throw new TimeoutException("ProtocolLowOld Receive Time Out");
                    }
                }
                // Resetting after every byte makes the limit an idle gap, not a total: a slow but
                // steady reply never times out, while 1500 empty 10 ms polls in a row throw.
                waitTimeOutRemain = this.TimeOutCount;
                lock (this.lockThis)
                    recvData = recvQueue.Dequeue();

            } while (parsePacket.fillProtoCol(recvData) == false);

            return parsePacket;
        }

        protected void serialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            byte[] recvBytes = new byte[2048];
            // Read returns only what is available, up to 2048 bytes, so one event may enqueue part
            // of a packet or several packets.
            int recvByteCount = this.serialPort.Read(recvBytes, 0, 2048);

            lock (this.lockThis)
                for (int cnt = 0; cnt < recvByteCount; cnt++)
                {
                    this.recvQueue.Enqueue(recvBytes[cnt]); // 읽은 데이터를 전부 Queue에 저장 한다.
                }
        }

    }
}
