/*
 * One link to a register. sendRecvCmd sends a packet and returns the same object filled with the
 * reply; sendCmd sends without waiting for one. A link that gets no reply throws TimeoutException.
 */
namespace Common.protocolLow
{
    public interface ProtoLowSendRecv<T>
    {
        T sendRecvCmd(T _packet);

        void sendCmd(T _packet);

        void Dispose();
    }
}
