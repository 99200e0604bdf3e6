/*
 * Converts between plain .NET objects and Json/Varray trees, in both directions, using the
 * per-type field caches. On the way out, ToSerializable, ToJson and ToVarry walk an object graph:
 * lists become Varray, dictionaries and other objects become Json, and values of types TypeAssert
 * counts as base are stored unchanged. On the way back, ToObject picks a builder by target type:
 * GetMazyObject fills the fields of a new instance by Json key, GetListObject fills arrays and
 * lists, and GetDictObject fills dictionaries. GetObject routes each nested value by its declared
 * type and rebuilds base values from their string form. Caches come from GlobalTypeCache and are
 * registered on first use.
 */
using Solbedex.Serialization.Reflections;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Solbedex.Serialization.Objects
{
    /// <summary>
    /// 为 <see cref="ISerializable"/> 对象建立一个双向转换的机制。
    /// </summary>
    public static class Transfer
    {
        /// <summary>
        /// 将对象转换为可序列化对象。
        /// </summary>
        /// <param name="obj">要执行此操作的一个对象的引用。</param>
        /// <returns>已转换的 <see cref="ISerializable"/> 对象。</returns>
        public static ISerializable ToSerializable(object obj)
        {
            if (null == obj)
                throw new ArgumentNullException(nameof(obj));
            // IList is tested first, so a type that implements both IList and IDictionary is
            // written as a Varray.
            if (TypeAssert.TypeOfIList.IsAssignableFrom(obj.GetType()))
                return GetVarray(obj as IList);
            return GetJson(obj);
        }

        /// <summary>
        /// 将一个对象转换为 <see cref="Json"/> 对象。
        /// </summary>
        /// <param name="obj">不是实现 <see cref="IList"/> 的对象。</param>
        /// <returns>一个 <see cref="Json"/> 对象引用。</returns>
        public static Json ToJson(object obj)
        {
            if (null == obj)
                throw new ArgumentNullException(nameof(obj));
            return GetJson(obj);
        }
        /// <summary>
        /// 将一个集合转换为 <see cref="Varray"/> 对象。
        /// </summary>
        /// <param name="ilist">一个集合实例的引用。</param>
        /// <returns>一个 <see cref="Varray"/> 对象。</returns>
        public static Varray ToVarry(IList ilist)
        {
            if (null == ilist)
                throw new ArgumentNullException(nameof(ilist));
            return GetVarray(ilist);
        }
        /// <summary>
        /// 将一个 <see cref="Json"/> 对象转换为一个特定类型的实例。
        /// </summary>
        /// <typeparam name="T">要使用的对象类型。</typeparam>
        /// <param name="json">一个 <see cref="Json"/> 对象实例的引用。</param>
        /// <returns>指定类型的实例。</returns>
        public static T ToObject<T>(Json json) where T : new() => (T)ToObject(typeof(T), json);
        /// <summary>
        /// 将一个 <see cref="Json"/> 对象转换为一个特定类型的实例。
        /// </summary>
        /// <param name="type">要构建的实例的类型。</param>
        /// <param name="json">一个 <see cref="Json"/> 对象实例的引用。</param>
        /// <returns>生成的实例或者 null。</returns>
        public static object ToObject(Type type, Json json)
        {
            if (null == type)
                throw new ArgumentNullException(nameof(type));
            if (null == json)
                throw new ArgumentNullException(nameof(json));
            // A Json target returns the same instance, not a copy.
            if (type == TypeAssert.TypeOfJson)
                return json;
            // Dictionary targets are filled key by key. Any other type is built as an object whose
            // fields are matched to the Json keys.
            if (TypeAssert.TypeOfIDictionary.IsAssignableFrom(type))
                return GetDictObject(type, json);
            return GetMazyObject(type, json);
        }
        /// <summary>
        /// 将一个 <see cref="Varray"/> 对象转换为一个特定类型的集合实例。
        /// </summary>
        /// <typeparam name="T">集合类型。</typeparam>
        /// <param name="varray">一个 <see cref="Varray"/> 对象实例的引用。</param>
        /// <returns>集合类型实例。</returns>
        public static T ToObject<T>(Varray varray) where T : IList, new() => (T)ToObject(typeof(T), varray);
        /// <summary>
        /// 将一个 <see cref="Varray"/> 对象转换为一个特定类型的集合实例。
        /// </summary>
        /// <param name="type">要构建的集合实例的类型。</param>
        /// <param name="varry">一个 <see cref="Varray"/> 对象实例的引用。</param>
        /// <returns>生成的集合实例或者 null。</returns>
        public static object ToObject(Type type, Varray varry)
        {
            if (null == type)
                throw new ArgumentNullException(nameof(type));
            if (null == varry)
                throw new ArgumentNullException(nameof(varry));
            // A Varray target returns the same instance.
            if (type == TypeAssert.TypeOfVarray)
                return varry;
            return GetListObject(type, varry);
        }

        #region Transfer (Json And Varray)

        /// <summary>
        /// 将非 <see cref="IList"/> 对象转换为 <see cref="Json"/> 对象。
        /// </summary>
        /// <param name="obj">一个对象的引用。</param>
        /// <returns><see cref="Json"/> 对象的引用。</returns>
        private static Json GetJson(object obj)
        {
            // 这个方法只处理非序列的对象。
            var objType = obj.GetType();
            // A Json input is returned as is, so ToJson on a Json gives back the same object.
            if (objType == TypeAssert.TypeOfJson)
                return obj as Json;
            // Dispatching on the runtime type sends a dictionary held in an object variable to the
            // entry-based overload.
            if (TypeAssert.TypeOfIDictionary.IsAssignableFrom(objType))
                return GetJson(obj as IDictionary);
            Json json = new Json();
            // Each cached field accessor gives one property, keyed as GetKey forms it. Fields
            // skipped when the cache was built, such as constants and fields of abstract type,
            // never appear.
            var tcache = GetTypeCache(objType);
            foreach (var access in tcache)
            {
                // Each field is dispatched by its value's runtime type, as dictionary entries and
                // list items are, so a field declared as object keeps a number, text or list.
                var value = access.DoGet(obj);
                // Null fields are kept as null-valued properties rather than left out, so
                // converting back through GetObject hands null to the field's setter.
                if (value == null)
                    AddJsonProperty(json, access, value);
                else if (TypeAssert.IsBaseType(value.GetType()))
                    AddJsonProperty(json, access, value);
                else if (TypeAssert.TypeOfIList.IsAssignableFrom(value.GetType()))
                    AddJsonProperty(json, access, GetVarray(value as IList));
                else if (TypeAssert.TypeOfIDictionary.IsAssignableFrom(value.GetType()))
                    AddJsonProperty(json, access, GetJson(value as IDictionary));
                else
                    AddJsonProperty(json, access, GetJson(value));
            }
            return json;
        }

        /// <summary>
        /// 将一个 <see cref="IDictionary"/> 对象转换为一个 <see cref="Json"/> 对象。
        /// </summary>
        /// <param name="idict"><see cref="IDictionary"/> 对象的引用。</param>
        /// <returns>一个 <see cref="Json"/> 对象的引用。</returns>
        private static Json GetJson(IDictionary idict)
        {
            var objType = idict.GetType();
            if (objType == TypeAssert.TypeOfJson)
                return (Json)idict;
            Json json = new Json();
            foreach (DictionaryEntry entry in idict)
            {
                // Json keys are strings, so keys of any type are turned into text by
                // Data.Converter._GetString.
                var key = Data.Converter._GetString(entry.Key);
                if (entry.Value == null)
                    json.AddPorperty(key, entry.Value);
                else
                {
                    // The tests run in the same order as for fields: base types first, then lists,
                    // then dictionaries, and any other object last, written field by field.
                    var valType = entry.Value.GetType();
                    if (TypeAssert.IsBaseType(valType))
                        json.AddPorperty(key, entry.Value);
                    else if (TypeAssert.TypeOfIList.IsAssignableFrom(valType))
                        json.AddPorperty(key, GetVarray(entry.Value as IList));
                    else if (TypeAssert.TypeOfIDictionary.IsAssignableFrom(valType))
                        json.AddPorperty(key, GetJson(entry.Value as IDictionary));
                    else
                        json.AddPorperty(key, GetJson(entry.Value));
                }
            }
            return json;
        }

        /// <summary>
        /// 将一个 <see cref="IList"/> 对象转换为一个 <see cref="Varray"/> 对象。
        /// </summary>
        /// <param name="ilist"><see cref="IList"/> 对象的引用。</param>
        /// <returns>一个 <see cref="Varray"/> 对象的引用。</returns>
        private static Varray GetVarray(IList ilist)
        {
            // A Varray is returned itself. Any other list is copied element by element into a new
            // Varray, with nested lists and objects converted recursively.
            var objType = ilist.GetType();
            if (objType == TypeAssert.TypeOfVarray)
                return (Varray)ilist;
            var varray = new Varray();
            foreach (var value in ilist)
            {
                if (null == value)
                    varray.Add(null);
                else
                {
                    var valType = value.GetType();
                    if (TypeAssert.IsBaseType(valType))
                        varray.Add(value);
                    else if (TypeAssert.TypeOfIList.IsAssignableFrom(valType))
                        varray.Add(GetVarray(value as IList));
                    else if (TypeAssert.TypeOfIDictionary.IsAssignableFrom(valType))
                        varray.Add(GetJson(value as IDictionary));
                    else
                        varray.Add(GetJson(value));
                }
            }
            return varray;
        }

        #endregion

        #region Methods

        /// <summary>
        /// 读取 <see cref="Json"/> 对象的值，并构建为一个给定类型的实例。
        /// </summary>
        /// <param name="type">要构建的实例的类型。</param>
        /// <param name="value">要使用的值，如果属性为 null 则它可为 null。</param>
        /// <exception cref="SerializationException">如果它的类型对象未提供构造器则引发异常。</exception>
        /// <returns>生成的对象的实例或者 null。</returns>
        private static object GetObject(Type type, object value)
        {
            // Null stays null whatever the target type.
            if (value == null)
                return null;
            // A field declared as object takes the parsed value unchanged: a Json, a Varray or the
            // token's string.
            if (type == TypeAssert.TypeOfObject)
                return value;
            // Base types are rebuilt from text, and the value is stringified first, so a stored
            // bool and a lexer string both reach the converter as text. For example, an int field
            // with value "42" goes to GetBaseObject(int, "42") and on to Data.Converter.GetInt32.
            if (TypeAssert.IsBaseType(type))
                return GetBaseObject(type, value.ToString());
            // IList is tested before IDictionary, the same order used when writing.
            if (TypeAssert.TypeOfIList.IsAssignableFrom(type))
                return GetListObject(type, value);
            if (TypeAssert.TypeOfIDictionary.IsAssignableFrom(type))
                return GetDictObject(type, value);
            return GetMazyObject(type, value);
        }
        /// <summary>
        /// 读取 <see cref="Json"/> 对象的值的字符表示形式，并构建为一个基础类型的实例。
        /// </summary>
        /// <param name="type">要构建的实例的类型。</param>
        /// <param name="value">要使用的字符值，如果属性为 null 则它可为 null 或者 System.String.Empty。</param>
        /// <exception cref="SerializationException">如果它的类型对象未提供构造器则引发异常。</exception>
        /// <returns>生成的对象的实例或者 null。</returns>
        private static object GetBaseObject(Type type, string value)
        {
            // This is a fixed chain of exact type comparisons. A type matching none of them falls
            // through and receives the text itself, which is what a string target needs.
            if (type == TypeAssert.TypeOfBoolean)
                return Data.Converter.GetBoolean(value);
            if (type == TypeAssert.TypeOfSByte)
                return Data.Converter.GetSByte(value);
            if (type == TypeAssert.TypeOfByte)
                return Data.Converter.GetByte(value);
            if (type == TypeAssert.TypeOfUInt16)
                return Data.Converter.GetUInt16(value);
            if (type == TypeAssert.TypeOfInt16)
                return Data.Converter.GetInt16(value);
            if (type == TypeAssert.TypeOfUInt32)
                return Data.Converter.GetUInt32(value);
            if (type == TypeAssert.TypeOfInt32)
                return Data.Converter.GetInt32(value);
            if (type == TypeAssert.TypeOfUInt64)
                return Data.Converter.GetUInt64(value);
            if (type == TypeAssert.TypeOfInt64)
                return Data.Converter.GetInt64(value);
            if (type == TypeAssert.TypeOfFloat)
                return Data.Converter.GetFloat(value);
            if (type == TypeAssert.TypeOfDouble)
                return Data.Converter.GetDouble(value);
            if (type == TypeAssert.TypeOfDecimal)
                return Data.Converter.GetDecimal(value);
            if (type == TypeAssert.TypeOfDateTime)
                return Data.Converter.GetDateTime(value);
            // string
            return value;
        }
        /// <summary>
        /// 读取 <see cref="Json"/> 对象的值，并构建为一个给定类型的实例。
        /// </summary>
        /// <param name="type">要构建的实例的类型。</param>
        /// <param name="value">要使用的 <see cref="Json"/> 对象值，如果属性为 null 则它可为 null。</param>
        /// <exception cref="SerializationException">如果它的类型对象未提供构造器则引发异常。</exception>
        /// <returns>生成的对象的实例或者 null。</returns>
        private static object GetMazyObject(Type type, object value)
        {
            // Only a Json can fill an object. A string or Varray arriving for an object-typed
            // field raises SerializationException naming both types.
            var json = value as Json;
            if (null == json)
                throw new SerializationException(value.GetType(), type);
            var tcache = GetTypeCache(type);
            try
            {
                // CreateInstance uses the public parameterless constructor found when the cache
                // was built.
                object target = tcache.CreateInstance();
                foreach (KeyValuePair<string, object> entry in json)
                {
                    // Every key must match a cached field by the key GetKey forms, or the whole
                    // conversion fails; unknown keys are not ignored. Fields with no matching key
                    // keep whatever the constructor gave them.
                    var access = tcache.GetFieldAccess(entry.Key);
                    if (null == access)
                        throw new SerializationException("无法找到属性 “{0}” 的类型相关信息。", new object[] { entry.Key });
                    // The field's declared type, not the value's type, drives the nested
                    // conversion.
                    access.DoSet(target, GetObject(access.Type, entry.Value));
                }
                return target;
            }
            catch (Exception e)
            {
                // Every failure, including nested SerializationExceptions, is wrapped again with
                // this type and Json. A failure deep in the graph therefore yields a chain of
                // inner exceptions, one per level.
                throw new SerializationException(type, json, e);
            }
        }
        /// <summary>
        /// 读取 <see cref="Varray"/> 对象的值，并构建为一个给定类型的集合实例。
        /// </summary>
        /// <param name="type">要构建的实例的类型。</param>
        /// <param name="value">要使用的 <see cref="Varray"/> 对象值，如果属性为 null 则它可为 null。</param>
        /// <exception cref="SerializationException">如果它的类型对象未提供构造器则引发异常。</exception>
        /// <returns>生成的对象的实例或者 null。</returns>
        private static object GetListObject(Type type, object value)
        {
            // Only a Varray can fill a list or an array.
            var varry = value as Varray;
            if (null == varry)
                throw new SerializationException(value.GetType(), type);
            try
            {
                IList list = null;
                Type elType = null;
                // The element type is the array's element type (int[] gives int), otherwise the
                // first generic argument (List<string> gives string), otherwise object for
                // non-generic lists such as ArrayList.
                if (type.HasElementType)
                    elType = type.GetElementType();
                else if (type.IsGenericType)
                    elType = type.GetGenericArguments()[0];
                else
                    elType = TypeAssert.TypeOfObject;
                // An array's IList.Add throws NotSupportedException, so arrays are created at
                // exactly varry.Count and filled by index below. Other lists start empty from
                // their parameterless constructor and are appended to.
                if (type.IsArray)
                    list = Array.CreateInstance(elType, varry.Count);
                else
                {
                    var tcache = GetTypeCache(type);
                    list = (IList)tcache.CreateInstance();
                }
                if (type.IsArray)
                {
                    for (int i = 0; i < varry.Count; i++)
                        list[i] = GetObject(elType, varry[i]);
                }
                else
                {
                    foreach (var aval in varry)
                        list.Add(GetObject(elType, aval));
                }
                return list;
            }
            catch (Exception e)
            {
                // The list type and source Varray are attached so the failing level can be
                // identified.
                throw new SerializationException(type, varry, e);
            }
        }
        /// <summary>
        /// 读取 <see cref="Json"/> 或集合对象的值，并构建为一个给定类型的集合实例。
        /// </summary>
        /// <param name="type">要构建的实例的类型。</param>
        /// <param name="value">要使用的值，如果属性为 null 则它可为 null。</param>
        /// <exception cref="SerializationException">如果它的类型对象未提供构造器则引发异常。</exception>
        /// <returns>生成的对象的实例或者 null。</returns>
        private static object GetDictObject(Type type, object value)
        {
            // Dictionaries are filled only from a Json, whose keys are all strings.
            var json = value as Json;
            if (null == json)
                throw new SerializationException(value.GetType(), type);
            try
            {
                var tcache = GetTypeCache(type);
                var dict = (IDictionary)tcache.CreateInstance();
                bool hasEntryType = type.HasElementType;
                Type entryType = null;
                Type keyType = null;
                Type valType = null;
                // The entry type is the element type when the type has one. For a generic
                // dictionary it is KeyValuePair of the generic arguments: Dictionary<int, string>
                // gives KeyValuePair<int, string>, so keyType is int and valType is string. The
                // assignment inside the else-if records whether that path was taken.
                if (hasEntryType)
                    entryType = type.GetElementType();
                else if (hasEntryType = type.IsGenericType)
                    entryType = typeof(KeyValuePair<,>).MakeGenericType(type.GetGenericArguments());
                if (hasEntryType)
                {
                    // Key and Value are read as properties of the entry type. The key must be a
                    // base type because it is rebuilt from the Json key's text.
                    keyType = entryType.GetProperty("Key").PropertyType;
                    valType = entryType.GetProperty("Value").PropertyType;
                    if (!TypeAssert.IsBaseType(keyType))
                        throw new SerializationException(typeof(string), keyType);
                }
                foreach (KeyValuePair<string, object> entry in json)
                {
                    if (hasEntryType)
                    {
                        // For example, key "7" with keyType int becomes GetBaseObject(int, "7"),
                        // and the value passes through GetObject with valType. For a Dictionary,
                        // Add throws when two Json keys convert to the same key value.
                        var key = GetBaseObject(keyType, entry.Key);
                        var val = GetObject(valType, entry.Value);
                        dict.Add(key, val);
                    }
                    else
                    {
                        // Without an entry type, as for a Hashtable, the string keys and raw
                        // parsed values are added without conversion.
                        dict.Add(entry.Key, entry.Value);
                    }
                }
                return dict;
            }
            catch (Exception e)
            {
                throw new SerializationException(type, json, e);
            }
        }
        /// <summary>
        /// 查询指定类型的类型缓存。
        /// </summary>
        /// <param name="type">类型对象的引用。</param>
        /// <returns>类型缓存对象或者 null.</returns>
        private static TypeMemberCache GetTypeCache(Type type)
        {
            // Looks up, registers on a miss, then looks up again. The second lookup's result is
            // returned, so what comes back is whatever RegisterType placed in the global cache.
            var val = GlobalTypeCache.Instance.GetTypeCache(type);
            if (null == val)
                GlobalTypeCache.Instance.RegisterType(type);
            return GlobalTypeCache.Instance.GetTypeCache(type);
        }
        /// <summary>
        /// 向 <see cref="Json"/> 对象添加一个属性。
        /// </summary>
        /// <param name="json"><see cref="Json"/> 对象的引用。</param>
        /// <param name="field">类型成员对象的引用。</param>
        /// <param name="value">属性的值。</param>
        private static void AddJsonProperty(Json json, IField field, object value)
        {
            // The key is the one TypeMemberCache looks the member up by.
            json.AddPorperty(TypeMemberCache.GetKey(field), value);
        }

        #endregion
    }
}
