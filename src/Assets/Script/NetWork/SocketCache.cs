/*
 * Builds and parses frames in one byte layout: a 4-byte length, then the main code, the sub code
 * and the fields, all big-endian. Writing goes BeginWrite, field writes in protocol order, then
 * EndWrite with the same total. Reading goes BeginRead, field reads in the same order, then
 * EndRead. Each cache keeps one position that advances past every field.
 */
using System;
using System.Buffers.Binary;
using System.Text;

///<summary>
/// 发送缓存: 一帧 = 长度(int, 含12字节包头) + 主命令(int) + 子命令(int) + 字段.
/// 字节序: 网络字节序(big-endian); 字符串 = 2字节长度(short) + UTF-8字节.
///</summary>
public class Write_Cache
{
    public byte[] m_Buffer;
    private int m_Pos;

    public void BeginWrite(int nLenght, int nMainCmd, int nCmd)
    {
        // The buffer is sized exactly, normally by SocketFunction.GetLenght, and writing past its
        // end throws. For example, one int and the string "ab" need 12 + 4 + 2 + 2 = 20 bytes.
        m_Buffer = new byte[nLenght];
        // Position 4 skips the length slot, which EndWrite fills last.
        m_Pos = 4;
        WriteInt(nMainCmd);
        WriteInt(nCmd);
    }

    public void EndWrite(int nLenght)
    {
        BinaryPrimitives.WriteInt32BigEndian(m_Buffer, nLenght);
    }

    public void WriteByte(byte value)
    {
        m_Buffer[m_Pos++] = value;
    }

    public void WriteShort(short value)
    {
        BinaryPrimitives.WriteInt16BigEndian(m_Buffer.AsSpan(m_Pos), value);
        m_Pos += 2;
    }

    public void WriteInt(int value)
    {
        BinaryPrimitives.WriteInt32BigEndian(m_Buffer.AsSpan(m_Pos), value);
        m_Pos += 4;
    }

    public void WriteLong(long value)
    {
        BinaryPrimitives.WriteInt64BigEndian(m_Buffer.AsSpan(m_Pos), value);
        m_Pos += 8;
    }

    public void WriteString(string value)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
        // The 2-byte prefix counts UTF-8 bytes, not characters: "中" is written as 3 bytes.
        WriteShort((short)bytes.Length);
        bytes.CopyTo(m_Buffer, m_Pos);
        m_Pos += bytes.Length;
    }
}

///<summary>
/// 接收缓存: 一整帧(包头与字段), 与Write_Cache同一格式.
///</summary>
public class Read_Cache
{
    public byte[] m_Buffer;
    private int m_Pos;

    public void BeginRead(out int nMainCmd, out int nCmd)
    {
        // Skips the 4-byte length, which the receive thread has already used to cut out this
        // frame.
        m_Pos = 4;
        nMainCmd = ReadInt();
        nCmd = ReadInt();
    }

    public void EndRead()
    {
        m_Pos = 0;
    }

    public byte ReadByte()
    {
        return m_Buffer[m_Pos++];
    }

    public short ReadShort()
    {
        short value = BinaryPrimitives.ReadInt16BigEndian(m_Buffer.AsSpan(m_Pos));
        m_Pos += 2;
        return value;
    }

    public int ReadInt()
    {
        int value = BinaryPrimitives.ReadInt32BigEndian(m_Buffer.AsSpan(m_Pos));
        m_Pos += 4;
        return value;
    }

    public long ReadLong()
    {
        long value = BinaryPrimitives.ReadInt64BigEndian(m_Buffer.AsSpan(m_Pos));
        m_Pos += 8;
        return value;
    }

    public string ReadString()
    {
        // Reads the byte count written by WriteString, then decodes exactly that many bytes.
        int nLenght = ReadShort();
        string value = Encoding.UTF8.GetString(m_Buffer, m_Pos, nLenght);
        m_Pos += nLenght;
        return value;
    }
}
