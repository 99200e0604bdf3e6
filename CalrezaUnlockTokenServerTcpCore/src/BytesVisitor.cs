using System;
using System.Text;


namespace Calreza.UnlockTokenServer.TcpCore
{
    /// <summary>
    /// 字节数组访问器
    /// </summary>
    public class BytesVisitor
    {
        /// <summary>
        /// 获取字节数组访问器的最大字节数量
        /// </summary>
        public const int MaxSize = 65535;
        /// <summary>
        /// 初始化字节数组访问器
        /// </summary>
        /// <param name="size">访问器的大小</param>
        public BytesVisitor(int size)
        {
            // A size of zero is accepted and gives an empty buffer; only negative sizes throw.
            if (size < 0)
                throw new ArgumentOutOfRangeException("size", "目标字节数组中没有足够的空间");
            buffer = new byte[size];
            this.position = 0;
            this.length = size;
        }
        /// <summary>
        /// 字节数组访问器
        /// </summary>
        /// <remarks>等同于构造函数BytesVisitor(MaxSize)</remarks>
        public BytesVisitor() : this(MaxSize) { }
        /// <summary>
        /// 初始化字节数组访问器
        /// </summary>
        /// <param name="data">字节数组引用</param>
        public BytesVisitor(byte[] data)
        {
            if (data == null) throw new ArgumentNullException("data");
            // The caller's array is kept by reference, so later changes on either side are shared.
            this.buffer = data;
            this.position = 0;
            this.length = data.Length;
        }
        /// <summary>
        /// 初始化字节数组访问器
        /// </summary>
        /// <param name="data">字节数组引用</param>
        /// <param name="position">开始位置</param>
        /// <param name="length">长度</param>
        /// <example>
        /// 以下代码同时使用BytesVisitor访问同一个字节数组
        /// <code>
        /// byte[] data = new byte[1000];
        /// 
        /// BytesVisitor access1 = new BytesVisitor(data);
        /// access1.WriteInt32(0, 1000);  //从0的位置写入int
        /// access1.WriteInt32(4, 2000);  //从4的位置写入int
        /// 
        /// BytesVisitor access2 = new BytesVisitor(data, 100, 500);
        /// access2.WriteInt32(0, 3000); //相当于access1.WriteInt32(100+0, 3000)
        /// </code>
        /// </example>
        public BytesVisitor(byte[] data, int position, int length)
        {
            if (data == null) throw new ArgumentNullException("data");
            if (position < 0) throw new ArgumentOutOfRangeException("position");
            // The window must fit inside the array. With a 1000-byte array, position 100 and
            // length 500 end at 600 and pass, while position 600 and length 500 end at 1100 and
            // throw.
            if (length < 0 || data.Length < position + length) throw new ArgumentOutOfRangeException("length");
            this.buffer = data;
            this.position = position;
            this.length = length;
        }
        /// <summary>
        /// 封包对象转换为字节数组访问器
        /// </summary>
        /// <param name="package">数据包对象</param>
        public BytesVisitor(BytesPackage package)
        {
            if (package == null)throw new ArgumentNullException("package");
            // The encoded package becomes the buffer, and the window covers all of it.
            this.buffer = package.Encode();
            this.position = 0;
            this.length = buffer.Length;
        }

        private byte[] buffer;
        private int position;
        private int length;

        /// <summary>
        /// 获取访问器总大小
        /// </summary>
        public int Size
        {
            // Size is the whole buffer's length and can exceed Length when the visitor covers only
            // a window.
            get { return buffer.Length; }
        }
        /// <summary>
        /// 获取访问器有效长度(指示器下标相对于总长度表示的位置)
        /// </summary>
        public int Length
        {
            get { return length; }
        }
        /// <summary>
        /// 获取访问器位置(指示器下标相对于访问器起始位置偏移量)
        /// </summary>
        public int Position
        {
            get { return position; }
        }
        /// <summary>
        /// 获取指示器指定位置的字节
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public byte this[int index]
        {
            // The indexer uses the same window-relative offsets as the Get and Set methods.
            get { return buffer[GetActualPosition(index)]; }
            set { buffer[GetActualPosition(index)] = value; }
        }
        /// <summary>
        /// 获取访问器的字节数组(保存了整个封包的所有数据)
        /// </summary>
        public byte[] Data
        {
            // This is the whole underlying array, not the window, so raw offsets into it must add
            // Position.
            get { return buffer; }
        }

        private int GetActualPosition(int index)
        {
            // Offsets are relative to the window's start, so a visitor at Position 100 turns index
            // 4 into buffer index 104. The index is not checked against Length, so only the whole
            // buffer's bounds limit a read or write.
            return index + Position;
        }
        /// <summary>
        /// 向指定位置写入bool值
        /// </summary>
        /// <param name="index">写入位置</param>
        /// <param name="variable">bool变量</param>
        /// <returns>返回写入的字节数</returns>
        public int SetBoolean(int index, bool variable)
        {
            // Like the other setters, this returns the byte count so callers can advance their
            // next offset.
            return BytesExtensions.SetBoolean(buffer, GetActualPosition(index), variable);
        }
        /// <summary>
        /// 向指定位置写入byte值
        /// </summary>
        /// <param name="index">写入位置</param>
        /// <param name="variable">变量值</param>
        /// <returns>返回写入的字节数</returns>
        public int SetByte(int index, byte variable)
        {
            return BytesExtensions.SetByte(buffer, GetActualPosition(index), variable);
        }
        /// <summary>
        /// 向指定位置写入字节数组
        /// </summary>
        /// <param name="index">写入位置</param>
        /// <param name="variable">变量值</param>
        /// <returns>返回写入的字节数</returns>
        public int SetBytes(int index, byte[] variable)
        {
            return BytesExtensions.BlockCopy(buffer, GetActualPosition(index), variable);
        }
        /// <summary>
        /// 向指定位置写入字节数组
        /// </summary>
        /// <param name="index">写入位置</param>
        /// <param name="variable">变量值</param>
        /// <param name="offset">变量值填充位置</param>
        /// <param name="length">变量值长度</param>
        /// <returns>返回写入的字节数</returns>
        public int SetBytes(int index, byte[] variable, int offset, int length)
        {
            return BytesExtensions.BlockCopy(buffer, GetActualPosition(index), variable, offset, length);
        }
        /// <summary>
        /// 向指定位置写入整形变量
        /// </summary>
        /// <param name="index">写入位置</param>
        /// <param name="variable">变量值</param>
        /// <returns>返回写入的字节数</returns>
        public int SetInt16(int index, short variable)
        {
            return BytesExtensions.SetInt16(buffer, GetActualPosition(index), variable);
        }
        /// <summary>
        /// 向指定位置写入整形变量
        /// </summary>
        /// <param name="index">写入位置</param>
        /// <param name="variable">变量值</param>
        /// <returns>返回写入的字节数</returns>
        public int SetInt32(int index, int variable)
        {
            return BytesExtensions.SetInt32(buffer, GetActualPosition(index), variable);
        }
        /// <summary>
        /// 向指定位置写入整形变量
        /// </summary>
        /// <param name="index">写入位置</param>
        /// <param name="variable">变量值</param>
        /// <returns>返回写入的字节数</returns>
        public int SetInt64(int index, long variable)
        {
            return BytesExtensions.SetInt64(buffer, GetActualPosition(index), variable);
        }
        /// <summary>
        /// 从指定位置开始写入字符串，不写入字符串长度，字符串采用默认编码
        /// </summary>
        /// <param name="index">写入位置</param>
        /// <param name="variable">字符串变量</param>
        /// <remarks>
        /// <c>字符串未编码为字节时会引发异常</c>
        /// </remarks>
        /// <returns>返回写入的字节数</returns>
        public int SetString(int index, string variable)
        {
            return BytesExtensions.SetString(buffer, GetActualPosition(index), variable);
        }
        /// <summary>
        /// 从指定位置开始写入字符串，不写入字符串长度
        /// </summary>
        /// <param name="index">写入位置</param>
        /// <param name="variable">字符串变量</param>
        /// <param name="encoding">字符串编码</param>
        /// <remarks>
        /// <c>字符串未编码为字节时会引发异常</c>
        /// </remarks>
        /// <returns>返回写入的字节数</returns>
        public int SetString(int index, string variable, Encoding encoding)
        {
            return BytesExtensions.SetString(buffer, GetActualPosition(index), variable, encoding);
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns>返回访问器的字节数组Length长度数据</returns>
        public byte[] GetEffectiveData()
        {
            // Only the window's bytes are returned, from Position for Length bytes, not the whole
            // buffer.
            return BytesExtensions.CloneBytes(buffer, Position, Length);
        }
        /// <summary>
        /// 访问器转换bool值
        /// </summary>
        /// <param name="index">起始位置</param>
        /// <returns>返回bool值</returns>
        public bool GetBoolean(int index)
        {
            // BitConverter reads one byte here, and any nonzero value gives true.
            return BitConverter.ToBoolean(buffer, GetActualPosition(index));
        }
        /// <summary>
        /// 访问器获取一个字节
        /// </summary>
        /// <param name="index">起始位置</param>
        /// <returns>返回获取的字节</returns>
        public byte GetByte(int index)
        {
            return buffer[GetActualPosition(index)];
        }
        /// <summary>
        /// 访问器转换字节数组
        /// </summary>
        /// <param name="index">起始位置</param>
        /// <param name="length">长度</param>
        /// <returns>返回获取的字节数组</returns>
        public byte[] GetBytes(int index, int length)
        {
            return BytesExtensions.CloneBytes(buffer, GetActualPosition(index), length);
        }
        /// <summary>
        /// 访问器转换整形
        /// </summary>
        /// <param name="index">起始位置</param>
        /// <returns>返回当前字节数组转换类型对应的值</returns>
        public short GetInt16(int index)
        {
            return BytesExtensions.ToInt16(buffer, GetActualPosition(index));
        }
        /// <summary>
        /// 访问器转换整形
        /// </summary>
        /// <param name="index">起始位置</param>
        /// <returns>返回当前字节数组转换类型对应的值</returns>
        public int GetInt32(int index)
        {
            return BytesExtensions.ToInt32(buffer, GetActualPosition(index));
        }
        /// <summary>
        /// 访问器转换整形
        /// </summary>
        /// <param name="index">起始位置</param>
        /// <returns>返回当前字节数组转换类型对应的值</returns>
        public long GetInt64(int index)
        {
            return BytesExtensions.ToInt64(buffer, GetActualPosition(index));
        }
        /// <summary>
        /// 访问器转换字符串
        /// </summary>
        /// <param name="index">起始位置</param>
        /// <param name="length">字节数组长度</param>
        /// <returns>返回字符串</returns>
        public string GetString(int index, int length)
        {
            // Text read without an encoding uses StringExtensions.DefaultEncoding.
            return GetString(index, length, StringExtensions.DefaultEncoding);
        }
        /// <summary>
        /// 访问器转换字符串
        /// </summary>
        /// <param name="index">起始位置</param>
        /// <param name="length">字节数组长度</param>
        /// <param name="encoding">编码方式</param>
        /// <returns>返回字符串</returns>
        public string GetString(int index, int length, Encoding encoding)
        {
            if(encoding==null)throw new ArgumentNullException("encoding");
            return BytesExtensions.ToString(buffer, GetActualPosition(index), length, encoding);
        }
        /// <summary>
        /// 由当前对象克隆 指定的 访问器对象
        /// </summary>
        /// <param name="index">此访问器的起始位置</param>
        /// <param name="length">访问器的长度</param>
        /// <remarks>
        /// 克隆的对象不会多开辟内存，新对象引用当前字节数组
        /// </remarks>
        /// <returns></returns>
        public BytesVisitor GetVistor(int index, int length)
        {
            // The new visitor shares this buffer, so writes through either one are seen by both.
            // Its start is relative to this window, so index 20 on a visitor at 100 starts at 120.
            // The constructor checks the length against the whole buffer, not against this
            // window's Length.
            return new BytesVisitor(this.buffer, GetActualPosition(index), length);
        }
    }
}
