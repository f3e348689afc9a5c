/*
 * Runs one TCP connection per ClientTcp. ConnectServer creates the socket and starts a background
 * thread that connects, reads the stream and cuts it into frames by the big-endian length at each
 * frame's start. It hands each frame to delegate_SocketData on that thread. Sends go out on the
 * caller's thread through AsyncSendMessage, serialized by a lock. SocketLinkState is set by the
 * receive thread and checked by senders; isClose marks a close the client asked for, so the
 * receive thread skips the close notification.
 */
using System;
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Threading;

public enum Enum_SocketLinkState
{
    Enum_SocketLinkState_None,
    Enum_SocketLinkState_Success,
    Enum_SocketLinkState_Fail,
}

public enum Enum_Socket_Type
{
    type_login,
    type_game,
}

///<summary>
/// 一条tcp连接: 连接, 收发帧(格式见Write_Cache), 收到的每一整帧在连接自己的线程上交给delegate_SocketData
///</summary>
public class TcpClientInterlayer
{
    public ClientTcp clientTcp;

    public TcpClientInterlayer(string ip, int port, Enum_Socket_Type type)
    {
        clientTcp = new ClientTcp(ip, port, type);
    }

    public class ClientTcp
    {
        public Enum_SocketLinkState SocketLinkState = Enum_SocketLinkState.Enum_SocketLinkState_None;
        public Read_Cache readCache = new Read_Cache();
        public Write_Cache writeCache = new Write_Cache();
        public event Action<Read_Cache> delegate_SocketData;
        public event Action<Enum_Socket_Type> delegate_SocketClose;

        private string ip;
        private int port;
        private Enum_Socket_Type type;
        private Socket socket;
        private volatile bool isClose;

        public ClientTcp(string ip, int port, Enum_Socket_Type type)
        {
            this.ip = ip;
            this.port = port;
            this.type = type;
        }

        ///<summary>
        /// 在自己的线程上连接并接收; 对方关闭或断线时SocketLinkState为Fail并通知delegate_SocketClose
        ///</summary>
        public void ConnectServer()
        {
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Run()
        {
            try
            {
                socket.Connect(ip, port);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                // A failed connect sets Fail and ends the thread without raising
                // delegate_SocketClose.
                SocketLinkState = Enum_SocketLinkState.Enum_SocketLinkState_Fail;
                return;
            }
            SocketLinkState = Enum_SocketLinkState.Enum_SocketLinkState_Success;

            byte[] data = new byte[4096];
            int count = 0;
            try
            {
                while (true)
                {
                    if (count == data.Length)
                    {
                        // Doubling makes room for frames larger than the buffer: a 6000-byte frame
                        // grows it from 4096 to 8192 bytes before its end arrives.
                        Array.Resize(ref data, data.Length * 2);
                    }
                    int n = socket.Receive(data, count, data.Length - count, SocketFlags.None);
                    // Zero bytes means the peer closed the stream; leaving the loop leads to the
                    // close handling below.
                    if (n == 0)
                    {
                        break;
                    }
                    count += n;
                    //按长度拆出每一整帧
                    int nLenght;
                    // The length counts the header too, so it is compared with all buffered bytes.
                    // For example, with 30 bytes buffered and a first frame of 20, those 20 are
                    // handed on and the other 10 move to the start; if those 10 announce 16, the
                    // loop waits for more data.
                    while (count >= 4 && count >= (nLenght = BinaryPrimitives.ReadInt32BigEndian(data)))
                    {
                        // The range copies the frame into a new array, so later shifts of data
                        // leave it unchanged. readCache itself is reused for every frame, so its
                        // buffer holds this frame only until the handler returns.
                        readCache.m_Buffer = data[..nLenght];
                        Array.Copy(data, nLenght, data, 0, count - nLenght);
                        count -= nLenght;
                        delegate_SocketData?.Invoke(readCache);
                    }
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
            }
            // A close requested by the client also ends Receive, but isClose keeps that from being
            // reported as a disconnect.
            if (!isClose)
            {
                SocketLinkState = Enum_SocketLinkState.Enum_SocketLinkState_Fail;
                socket.Close();
                delegate_SocketClose?.Invoke(type);
            }
        }

        public void AsyncSendMessage(byte[] buffer)
        {
            // Until the connect succeeds the state is not Success, which also keeps lock(socket)
            // away from a socket that ConnectServer has not yet created.
            if (SocketLinkState != Enum_SocketLinkState.Enum_SocketLinkState_Success || isClose)
            {
                return;
            }
            // The lock keeps frames sent from different threads from interleaving on the stream.
            lock (socket)
            {
                try
                {
                    socket.Send(buffer);
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    //断线由接收线程通知
                }
            }
        }

        ///<summary>
        /// 客户端自己关闭连接(不通知delegate_SocketClose)
        ///</summary>
        public void CloseConnectHandle()
        {
            // isClose is set before Close, so the receive thread sees it when its blocking Receive
            // fails.
            isClose = true;
            socket?.Close();
        }
    }
}
