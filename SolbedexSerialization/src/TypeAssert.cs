/*
 * Holds shared Type instances used in type comparisons, and tells the base types apart from the
 * rest. The base types are string plus the thirteen value types listed in s_BaseTypes. IsBaseType
 * finds them with Array.IndexOf, which matches only the exact type. A derived type, a nullable
 * type or char is therefore not a base type.
 */
using System;
using System.Collections;
using Solbedex.Serialization.Objects;

namespace Solbedex.Serialization
{
    /// <summary>
    /// 定义转换时使用的类型和类型判断。
    /// </summary>
    internal static class TypeAssert
    {
        /// <summary>
        /// Type.EmptyTypes is one shared zero-length array, so no new empty array is allocated.
        /// </summary>
        public static readonly Type[] EmptyTypeArray = Type.EmptyTypes;
        public static readonly Type TypeOfObject = typeof(object);
        public static readonly Type TypeOfJson = typeof(Json);
        public static readonly Type TypeOfVarray = typeof(Varray);
        /// <summary>
        /// These are the non-generic IList and IDictionary, which List&lt;T&gt; and
        /// Dictionary&lt;TKey,TValue&gt; also implement.
        /// </summary>
        public static readonly Type TypeOfIList = typeof(IList);
        public static readonly Type TypeOfIDictionary = typeof(IDictionary);
        public static readonly Type TypeOfAliasAttribute = typeof(AliasAttribute);
        public static readonly Type TypeOfBoolean = typeof(bool);
        public static readonly Type TypeOfSByte = typeof(sbyte);
        public static readonly Type TypeOfByte = typeof(byte);
        public static readonly Type TypeOfUInt16 = typeof(ushort);
        public static readonly Type TypeOfInt16 = typeof(short);
        public static readonly Type TypeOfUInt32 = typeof(uint);
        public static readonly Type TypeOfInt32 = typeof(int);
        public static readonly Type TypeOfUInt64 = typeof(ulong);
        public static readonly Type TypeOfInt64 = typeof(long);
        public static readonly Type TypeOfFloat = typeof(float);
        public static readonly Type TypeOfDouble = typeof(double);
        public static readonly Type TypeOfDecimal = typeof(decimal);
        public static readonly Type TypeOfDateTime = typeof(DateTime);

        //基础类型：字符串与 Transfer.GetBaseObject 能从文本转换的类型。
        private static readonly Type[] s_BaseTypes =
        {
            typeof(string), TypeOfBoolean, TypeOfSByte, TypeOfByte, TypeOfUInt16, TypeOfInt16,
            TypeOfUInt32, TypeOfInt32, TypeOfUInt64, TypeOfInt64, TypeOfFloat, TypeOfDouble,
            TypeOfDecimal, TypeOfDateTime
        };

        //是否为基础类型。
        public static bool IsBaseType(Type type) => Array.IndexOf(s_BaseTypes, type) >= 0;
    }
}
