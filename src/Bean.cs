/*
 * Serializes and parses message fields over a shared byte buffer with a moving cursor. write and
 * read store the buffer and start offset, then call the virtual writing or reading. Subclasses
 * override these to call the protected write and read helpers in field order. Each helper passes
 * _index by ref to ByteUtil, so the cursor moves past whatever it touched. The final cursor is
 * returned, so callers and nested beans continue at the right offset. The getNum overloads give
 * per-type byte sizes, and getBytesNum is the overridable total.
 */
using UnityEngine;
using System.Reflection;
using System.Text;

public class Bean
{
    /// <summary>
    /// buf 主要针对发送时创建, 接收是解析时创建
    /// </summary>
    protected byte[] _buf;
    /// <summary>
    /// Cursor shared by every helper; it is valid only during a write or read call, which resets
    /// it.
    /// </summary>
    private int _index;

    /// <summary>
    /// 默认构造函数
    /// </summary>
    public Bean()
    {
    }

    /// <summary>
    /// 写入 Bean
    /// </summary>
    public int write(byte[] buf, int index)
    {
        _buf = buf;
        _index = index;
        // The result is the cursor after the subclass has written its fields, not a byte count.
        return writing();
    }

    /// <summary>
    /// 解析 Bean
    /// </summary>
    public int read(byte[] buf, int index)
    {
        _buf = buf;
        _index = index;
        return reading();
    }

    protected virtual int writing()
    {
        // The base implementation touches nothing, so a bean without an override returns its start
        // offset unchanged.
        return index;
    }

    protected virtual int reading()
    {
        return index;
    }

    protected void writeInt(int value)
    {
        // Same encoding as writeInt32.
        writeInt32(value);
    }

    protected void writeInt32(int value)
    {        
		ByteUtil.Push (value, _buf, ref _index);		
    }

    protected void writeFloat(float value)
    {
        ByteUtil.Push(value, _buf, ref _index);
    }

    protected void writeUInt32(uint value)
    {
		ByteUtil.Push (value, _buf, ref _index);		
    }
    
    protected void writeInt64(long value)
    {
        ByteUtil.Push(value, _buf, ref _index);
    }
    
    protected void writeUInt64(ulong value)
    {
        ByteUtil.Push(value, _buf, ref _index);
    }
    
    protected void writeString(string value)
    {
		ByteUtil.Push (value, _buf, ref _index);		
    }
	
	/// <summary>
	/// 写入固定长度的字符串
	/// Nickname 《= 32
	/// </summary>
	protected void writeStringByLength(string value, int len)
	{
		ByteUtil.Push (value, _buf, ref _index, len);	
	}

    protected void writeByte(byte value)
    {
		ByteUtil.Push (value, _buf, ref _index);		
    }
	
	protected void writeBool(bool value)
    {
		ByteUtil.Push (value, _buf, ref _index);	
    }

    protected void writeBean(Bean value)
    {
        // The nested bean writes into this same buffer from the current cursor, and the end offset
        // it returns becomes this bean's cursor.
        _index = value.write(_buf, _index);
    }


    protected int readInt()
    {
        return ByteUtil.GetInt32(_buf, ref _index);
    }

    protected long readInt64()
    {
        return ByteUtil.GetInt64(_buf, ref _index);        
    }

    protected ulong readUInt64()
    {
        return ByteUtil.GetUInt64(_buf, ref _index);
    }

    protected string readString()
    {
        return ByteUtil.GetString(_buf, ref _index);
    }
	
	/// <summary>
	/// 获取固定长度的数据
	/// </summary>
	protected string readStringByLength(int len)
	{
		return ByteUtil.GetString(_buf, ref _index, len);
	}

    protected float readFloat()
    {
        return ByteUtil.GetFloat(_buf, ref _index);
    }


    protected double readDouble()
    {
        return ByteUtil.GetDouble(_buf, ref _index);
    }

    protected byte readByte()
    {
        return ByteUtil.GetByte(_buf, ref _index);
    }
	
	protected bool readBool()
    {
        return ByteUtil.GetBool(_buf, ref _index);
    }		

    protected Bean readBean(string className)
    {        
        Assembly asm = Assembly.GetExecutingAssembly();
        // className must be a full type name in the executing assembly. If no such type exists, or
        // it is not a Bean, bean is null and the next line throws NullReferenceException.
        Bean bean = asm.CreateInstance(className) as Bean;
        _index = bean.read(_buf, _index);

        return bean;
    }

    protected int index
    {
        get { return _index; }
        set { _index = value; }
    }

    // 获取字节个数
    public virtual int getBytesNum()
    {
        return 0;
    }


    protected int getNum( bool value ) {
		// sizeof(bool) is 1.
		return sizeof( bool );
	}
	
	protected int getNum( string value ) {
		int len = 4;
		// Four bytes plus the UTF-8 byte count; e.g. "abc" gives 4 + 3 = 7.
		len += Encoding.GetEncoding("UTF-8").GetBytes(value).Length;
		return len;
	}
	
	protected int getNum( int value ) {
		return sizeof( int );
	}

	protected int getNum( long value ) {
		return sizeof( long );
	}

	protected int getNum( uint value ) {
		return sizeof( uint );
	}

	protected int getNum( ulong value ) {
		return sizeof( ulong );
	}

	protected int getNum( float value ) {
		return sizeof( float );
	}

	protected int getNum( double value ) {
		return sizeof( double );
	}

	protected int getNum( Bean bean ) {
		// Whatever the nested bean's getBytesNum override returns; the base version gives 0.
		return bean.getBytesNum();
	}
	
	protected int getNum( byte value ) {
		return sizeof( byte );
	}
}
