// Stand-in for the host library's generic data model (namespace Amr): typed values made of named
// fields and lists. It is not the host's code; it holds what the designers and the stand-in
// converter and dialogs use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Amr
{
    /// <summary>
    /// A value of a named type.
    /// </summary>
    public abstract class Data
    {
        protected Data(string typeName)
        {
            TypeName = typeName;
        }

        public string TypeName { get; }

        public Struct asStruct()
        {
            return (Struct)this;
        }

        internal static string Format(object value)
        {
            switch (value)
            {
                case null: return "null";
                case Array array: return array.GetType().GetElementType().Name + "[" + array.Length + "]";
                case IFormattable number: return number.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }
    }

    /// <summary>
    /// A value with named fields: numbers, bools, strings, arrays of those, and nested data.
    /// </summary>
    public class Struct : Data
    {
        readonly List<KeyValuePair<string, object>> fields = new List<KeyValuePair<string, object>>();

        public Struct(string typeName) : base(typeName)
        {
        }

        /// <summary>
        /// The field's value, or null for a field the value does not hold.
        /// </summary>
        public object this[string name]
        {
            get { return fields.FirstOrDefault(f => f.Key == name).Value; }
            set
            {
                fields.RemoveAll(f => f.Key == name);
                fields.Add(new KeyValuePair<string, object>(name, value));
            }
        }

        public override string ToString()
        {
            return TypeName + " { " + string.Join(", ", fields.Select(f => f.Key + " = " + Format(f.Value))) + " }";
        }
    }

    /// <summary>
    /// An ordered list of values of one element type; its own type name is the element's plus "Array".
    /// </summary>
    public class List : Data
    {
        public List(string elementTypeName) : base(elementTypeName + "Array")
        {
            ElementTypeName = elementTypeName;
        }

        public string ElementTypeName { get; }

        public List<Data> Items { get; } = new List<Data>();

        public void Add(Data item)
        {
            Items.Add(item);
        }

        public override string ToString()
        {
            return TypeName + " [" + string.Join(", ", Items.Select(Format)) + "]";
        }
    }

    public static class Type
    {
        public static class Env
        {
            /// <summary>
            /// A new empty value of the named type; a name ending in "Array" gives an empty list.
            /// </summary>
            public static Data NewData(string typeName)
            {
                const string array = "Array";
                if (typeName.EndsWith(array))
                    return new List(typeName.Substring(0, typeName.Length - array.Length));
                return new Struct(typeName);
            }
        }
    }
}
