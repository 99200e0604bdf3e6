/*
 * Holds a JSON array as a list of values. Add, Insert, RemoveAt, Clear, Remove and the index
 * setter lock Items. Count, IndexOf, Contains, CopyTo, the index getter and enumeration read Items
 * without the lock. ToString serializes through Serializer and ToObject converts through Transfer.
 * The Parse overloads either read an array with a Lexer from text or a stream, or convert an
 * existing IList through Transfer.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using Solbedex.Serialization.Writer;
using Solbedex.Serialization.Document.Contents;
using Solbedex.Serialization.Document.Syntax;

namespace Solbedex.Serialization.Objects
{
    /// <summary>
    /// Json 列表。
    /// </summary>
    public class Varray : IList<object>, ISerializable
    {
        //得到列表项。
        protected List<object> Items { get; private set; }

        /// <summary>
        /// 初始化 <seealso cref="Varray"/> 类的新实例。
        /// </summary>
        public Varray()
        {
            Items = new List<object>();
        }
        /// <summary>
        /// 初始化 <seealso cref="Varray"/> 类的新实例。
        /// </summary>
        /// <param name="volume">初始量。</param>
        public Varray(int volume)
        {
            // volume only presizes the list.
            Items = new List<object>(volume);
        }

        public void Add(object item)
        {
            lock (Items)
            {
                Items.Add(item);
            }
        }
        public int Count
        {
            get { return Items.Count; }
        }
        public bool IsReadOnly
        {
            // Always false, because every IList member can change the list.
            get { return false; }
        }
        public int IndexOf(object item)
        {
            // IndexOf, Contains and Remove compare items with Equals. Neither Json nor Varray
            // overrides Equals, so such an item matches only itself.
            return Items.IndexOf(item);
        }
        public void Insert(int index, object item)
        {
            lock (Items)
            {
                // An index equal to Count appends the item; a larger or negative index makes List
                // throw ArgumentOutOfRangeException.
                Items.Insert(index, item);
            }
        }
        public void RemoveAt(int index)
        {
            lock (Items)
            {
                Items.RemoveAt(index);
            }
        }
        public object this[int index]
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from List.
            get { return Items[index]; }
            set { lock (Items) { Items[index] = value; } }
        }
        public void Clear()
        {
            lock (Items)
            {
                Items.Clear();
            }
        }
        public bool Contains(object item)
        {
            return Items.Contains(item);
        }
        public void CopyTo(object[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }
        public bool Remove(object item)
        {
            lock (Items)
            {
                return Items.Remove(item);
            }
        }

        public IEnumerator<object> GetEnumerator()
        {
            // Changing the list during enumeration makes the List enumerator throw
            // InvalidOperationException.
            return Items.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        //获取文本字符串。
        public override string ToString()
        {
            // Returns the serialized JSON array text rather than the type name.
            return Serializer.Serialize(this);
        }

        /// <summary>
        /// 转换为指定类型的对象。
        /// </summary>
        /// <param name="type">类型。</param>
        /// <returns>指定类型的对象。</returns>
        public object ToObject(Type type)
        {
            return Transfer.ToObject(type, this);
        }

        /// <summary>
        /// 转换为指定类型的对象。
        /// </summary>
        /// <typeparam name="T">类型，该类型必须实现无参数的构造函数</typeparam>
        /// <returns>指定类型的对象。</returns>
        public T ToObject<T>() where T : IList, new()
        {
            // T must be an IList with a parameterless constructor, which is narrower than what the
            // Type overload accepts.
            return Transfer.ToObject<T>(this);
        }

        /// <summary>
        /// 将此列表的内容序列化到指定的流。
        /// </summary>
        /// <param name="stream">流。</param>
        public void Serialize(Stream stream)
        {
            Serializer.Serialize(this, stream);
        }

        /// <summary>
        /// 将此列表的内容序列化到指定的写入器。
        /// </summary>
        /// <param name="iwriter">写入器。</param>
        public void Serialize(IWriter iwriter)
        {
            Serializer.Serialize(this, iwriter);
        }




        /// <summary>
        /// 从 Json 数组字符串转换为 <see cref="Solbedex.Serialization.Objects.Varray"/> 实例。
        /// </summary>
        /// <param name="data">Json 字符串。</param>
        /// <returns>一个 <see cref="Solbedex.Serialization.Objects.Varray"/> 实例。</returns>
        public static Varray Parse(string data)
        {
            // Wraps the text in a TextContent and lets the Lexer read one array from it.
            return (new Lexer(new TextContent(data))).AnalyseArray();
        }
        /// <summary>
        /// 从值集合转换为 <see cref="Solbedex.Serialization.Objects.Varray"/> 实例。
        /// </summary>
        /// <param name="ilist">值集合。</param>
        /// <returns>一个 <see cref="Solbedex.Serialization.Objects.Varray"/> 实例。</returns>
        public static Varray Parse(IList ilist)
        {
            // Converts an existing IList through Transfer instead of parsing text.
            return Transfer.ToVarry(ilist);
        }
        /// <summary>
        /// 从 Json 数组字符串转换为 <see cref="Solbedex.Serialization.Objects.Varray"/> 实例。
        /// </summary>
        /// <param name="stream">保存 Json 字符串的流。</param>
        /// <returns>一个 <see cref="Solbedex.Serialization.Objects.Varray"/> 实例。</returns>
        public static Varray Parse(Stream stream)
        {
            // Follows the same path as the string overload, with the characters supplied by a
            // StreamContent.
            return (new Lexer(new StreamContent(stream))).AnalyseArray();
        }
    }
}
