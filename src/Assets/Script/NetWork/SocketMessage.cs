using System.Text;

///<summary>
/// 发往服务器的消息包的基类
///</summary>
public class WriteMessage
{
    public virtual void Send(int nMainCmd, int nCmd, Write_Cache cache)
    {
    }
}

///<summary>
/// 服务器发来的消息包的基类
///</summary>
public class ReadMessage
{
    /// <summary>
    /// 消息的处理进度(已发送/已收到)
    /// </summary>
    public ProcessMessageType type;

    /// <summary>
    /// 消息是否已记录
    /// </summary>
    public MessageRecord record;
}

public static class SocketFunction
{
    ///<summary>
    /// 一帧的长度: 12字节包头, 每个byte 1, short 2, int 4, long 8, 每个字符串2字节长度加UTF-8字节
    ///</summary>
    public static int GetLenght(int nByte = 0, int nShort = 0, int nInt = 0, int nLong = 0, params object[] strs)
    {
        int nLenght = 12 + nByte + nShort * 2 + nInt * 4 + nLong * 8;
        foreach (string str in strs)
        {
            nLenght += 2 + Encoding.UTF8.GetByteCount(str ?? string.Empty);
        }
        return nLenght;
    }
}
