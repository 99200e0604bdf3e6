/*
 * Holds a JSON object as a dictionary of values keyed by name. The public members lock Properties
 * around each read or write, overwrite on a duplicate name, and return null or a default for a
 * missing name. Text output goes through Serializer and conversion through Transfer; the Parse
 * overloads run a Lexer over text or a stream. Both dictionary interfaces are implemented
 * explicitly. Some of their members forward to the locking methods, while the rest act on
 * Properties directly.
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
    /// Json 对象。
    /// </summary>
    public class Json : IDictionary<string, object>, IDictionary, ISerializable
    {
        //得到属性。
        protected Dictionary<string, object> Properties { get; private set; }

        //获取的属性。
        public object this[string name]
        {
            // Reading a missing name returns null instead of throwing. Writing adds or overwrites,
            // so this indexer never throws KeyNotFoundException.
            get { return Query(name); }
            set { AddPorperty(name, value); }
        }

        /// <summary>
        /// 初始化 <seealso cref="Json"/> 类的新实例。
        /// </summary>
        public Json()
        {
            Properties = new Dictionary<string, object>();
        }
        /// <summary>
        /// 初始化 <seealso cref="Json"/> 类的新实例。
        /// </summary>
        /// <param name="volume">初始量。</param>
        public Json(int volume)
        {
            // volume only presizes the dictionary; it sets no upper limit.
            Properties = new Dictionary<string, object>(volume);
        }

        /// <summary>
        /// 查询指定的属性。
        /// </summary>
        /// <param name="name">属性的名称。</param>
        /// <returns>属性。若存在则返回对应的属性；若不存在则返回空。</returns>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> 为空。</exception>
        public object Query(string name)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));

            // The dictionary itself is the lock object, shared with the other locked members, so
            // the ContainsKey check and the read happen as one step.
            lock (Properties)
            {
                if (Properties.ContainsKey(name)) return Properties[name];
            }
            return null;
        }

        /// <summary>
        /// 获取指定的属性的有符号整数。
        /// </summary>
        /// <param name="name">属性的名称。</param>
        /// <returns>属性，若不存在则返回 0。</returns>
        public int GetInt32(string name)
        {
            // Goes through GetDouble and truncates toward zero. "3.9" gives 3, "-3.9" gives -3,
            // and a missing or non-numeric value gives 0.
            return (int)GetDouble(name);
        }
        /// <summary>
        /// 获取指定的属性的双精度浮点数。
        /// </summary>
        /// <param name="name">属性的名称。</param>
        /// <returns>属性，若不存在则返回 0。</returns>
        public double GetDouble(string name)
        {
            double value;
            // Parses the ToString text of the value, so both a stored number and a numeric string
            // work. When TryParse fails it leaves value at 0, and 0 is returned.
            Double.TryParse(GetString(name), out value);
            return value;
        }
        /// <summary>
        /// 获取指定的属性的字符串。
        /// </summary>
        /// <param name="name">属性的名称。</param>
        /// <returns>属性的字符串，若不存在则返回空字符。</returns>
        public string GetString(string name)
        {
            object obj = Query(name);
            // A missing name and a stored null both give String.Empty.
            return (obj == null) ? String.Empty : obj.ToString();
        }

        /// <summary>
        /// 添加属性。若属性已存在，则覆盖原来的。
        /// </summary>
        /// <param name="name">属性的名称。</param>
        /// <param name="value">属性的值。</param>
        /// <returns>新增为 <c><i>True</i></c>；覆盖为 <c><i>False</i></c>。</returns>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> 为空。</exception>
        public bool AddPorperty(string name, object value)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));

            lock (Properties)
            {
                // Returning false on an overwrite lets the caller tell a duplicate name from a new
                // one; the old value is replaced.
                if (Properties.ContainsKey(name))
                {
                    Properties[name] = value;
                    return false;
                }
                Properties.Add(name, value);
                return true;
            }
        }

        /// <summary>
        /// 确定属性是否已存在。
        /// </summary>
        /// <param name="name">属性的名称。</param>
        /// <returns>存在为 <c>True</c>；不存在为 <c>False</c>。</returns>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> 为空。</exception>
        public bool ExistsPorperty(string name)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));

            lock (Properties)
            {
                return Properties.ContainsKey(name);
            }
        }

        /// <summary>
        /// 移除属性。
        /// </summary>
        /// <param name="name">属性的名称。</param>
        /// <returns>存在则为 <c>True</c>；不存在则为 <c>False</c>。</returns>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> 为空。</exception>
        public bool RemovePorperty(string name)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));

            lock (Properties)
            {
                return Properties.Remove(name);
            }
        }

        /// <summary>
        /// 清空所有属性。
        /// </summary>
        public void ClearProperties()
        {
            lock (Properties)
            {
                Properties.Clear();
            }
        }

        //获取文本字符串。
        public override string ToString()
        {
            // Returns the serialized JSON text rather than the type name.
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
        /// <typeparam name="T">类型。</typeparam>
        /// <returns>指定类型的对象。</returns>
        public T ToObject<T>() where T : new()
        {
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
        /// 从 Json 字符串转换为 <see cref="Solbedex.Serialization.Objects.Json"/> 实例。
        /// </summary>
        /// <param name="obj">Json 字符串。</param>
        /// <returns>一个 <see cref="Solbedex.Serialization.Objects.Json"/> 实例。</returns>
        public static Json Parse(object obj)
        {
            // This overload converts through Transfer rather than the Lexer. A string argument
            // reaches Parse(string) only when its static type is string.
            return Transfer.ToJson(obj);
        }
        /// <summary>
        /// 从 Json 字符串转换为 <see cref="Solbedex.Serialization.Objects.Json"/> 实例。
        /// </summary>
        /// <param name="data">Json 字符串。</param>
        /// <returns>一个 <see cref="Solbedex.Serialization.Objects.Json"/> 实例。</returns>
        public static Json Parse(string data)
        {
            // Wraps the text in a TextContent and lets the Lexer read one object from it.
            return (new Lexer(new TextContent(data))).AnalyseJson();
        }
        /// <summary>
        /// 从 Json 字符串转换为 <see cref="Solbedex.Serialization.Objects.Json"/> 实例。
        /// </summary>
        /// <param name="stream">保存 Json 字符串的流。</param>
        /// <returns>一个 <see cref="Solbedex.Serialization.Objects.Json"/> 实例。</returns>
        public static Json Parse(Stream stream)
        {
            // Follows the same path as the string overload, with the characters supplied by a
            // StreamContent.
            return (new Lexer(new StreamContent(stream))).AnalyseJson();
        }

        #region IDictionary<string, object> 成员。

        void IDictionary<string, object>.Add(string key, object value)
        {
            // Unlike Dictionary.Add, this interface Add overwrites an existing key instead of
            // throwing, because it goes through AddPorperty.
            AddPorperty(key, value);
        }
        bool IDictionary<string, object>.ContainsKey(string key)
        {
            return ExistsPorperty(key);
        }
        ICollection<string> IDictionary<string, object>.Keys
        {
            // Keys and Values are live views of Properties taken without the lock, so they reflect
            // later changes.
            get { return Properties.Keys; }
        }
        bool IDictionary<string, object>.Remove(string key)
        {
            return RemovePorperty(key);
        }
        bool IDictionary<string, object>.TryGetValue(string key, out object value)
        {
            // Reads Properties without the lock. Unlike Query, a null key throws
            // ArgumentNullException from the dictionary itself.
            return Properties.TryGetValue(key, out value);
        }
        ICollection<object> IDictionary<string, object>.Values
        {
            get { return Properties.Values; }
        }
        object IDictionary<string, object>.this[string key]
        {
            // Forwards to the public indexer, so a missing key reads as null.
            get { return this[key]; }
            set { this[key] = value; }
        }


        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item)
        {
            // This Add goes straight to Properties, so a duplicate key throws ArgumentException,
            // unlike IDictionary<string, object>.Add.
            Properties.Add(item.Key, item.Value);
        }
        void ICollection<KeyValuePair<string, object>>.Clear()
        {
            Properties.Clear();
        }
        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item)
        {
            // Matches on both the key and the value, comparing the value with the default equality
            // comparer.
            return ((ICollection<KeyValuePair<string, object>>)Properties).Contains(item);
        }
        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, object>>)Properties).CopyTo(array, arrayIndex);
        }
        int ICollection<KeyValuePair<string, object>>.Count
        {
            get { return ((ICollection<KeyValuePair<string, object>>)Properties).Count; }
        }
        bool ICollection<KeyValuePair<string, object>>.IsReadOnly
        {
            // Always false for a Dictionary.
            get { return ((ICollection<KeyValuePair<string, object>>)Properties).IsReadOnly; }
        }
        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item)
        {
            // Removes the entry only when the stored pair has the same value. A matching key with
            // a different value stays in place and the method returns false.
            if (((ICollection<KeyValuePair<string, object>>)Properties).Contains(item))
            {
                return Properties.Remove(item.Key);
            }
            return false;
        }


        IEnumerator<KeyValuePair<string, object>> IEnumerable<KeyValuePair<string, object>>.GetEnumerator()
        {
            // Enumeration walks Properties directly. Changing the Json during enumeration makes
            // the enumerator throw, as with any Dictionary.
            return Properties.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return Properties.GetEnumerator();
        }

        #endregion

        #region IDictionary 成员。

        /// <summary>
        /// The non-generic members cast to IDictionary, so a key that is not a string, or a
        /// duplicate key, throws from the dictionary.
        /// </summary>
        void IDictionary.Add(object key, object value)
        {
            ((IDictionary)Properties).Add(key, value);
        }
        void IDictionary.Clear()
        {
            ((IDictionary)Properties).Clear();
        }
        bool IDictionary.Contains(object key)
        {
            return ((IDictionary)Properties).Contains(key);
        }
        bool IDictionary.IsFixedSize
        {
            get { return ((IDictionary)Properties).IsFixedSize; }
        }
        bool IDictionary.IsReadOnly
        {
            get { return ((IDictionary)Properties).IsReadOnly; }
        }
        ICollection IDictionary.Keys
        {
            get { return ((IDictionary)Properties).Keys; }
        }
        void IDictionary.Remove(object key)
        {
            ((IDictionary)Properties).Remove(key);
        }
        ICollection IDictionary.Values
        {
            get { return ((IDictionary)Properties).Values; }
        }
        object IDictionary.this[object key]
        {
            // The getter returns null for a missing key or a key that is not a string, which
            // matches Query.
            get { return ((IDictionary)Properties)[key]; }
            set { ((IDictionary)Properties)[key] = value; }
        }


        void ICollection.CopyTo(Array array, int index)
        {
            ((IDictionary)Properties).CopyTo(array, index);
        }
        int ICollection.Count
        {
            get { return ((IDictionary)Properties).Count; }
        }
        bool ICollection.IsSynchronized
        {
            get { return ((IDictionary)Properties).IsSynchronized; }
        }
        object ICollection.SyncRoot
        {
            get { return ((IDictionary)Properties).SyncRoot; }
        }


        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            // The enumerator struct of Dictionary implements IDictionaryEnumerator, so this cast
            // succeeds on the boxed enumerator.
            return (IDictionaryEnumerator)Properties.GetEnumerator();
        }

        #endregion
    }
}
