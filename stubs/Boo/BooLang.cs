// Stand-in for the Boo/UnityScript runtime helpers (Boo.Lang.Hash, RuntimeServices, UnityScript.Lang.Array) that the game's scripts import.
using System;
using System.Collections;

namespace Boo.Lang
{
    [Serializable]
    public class Hash : Hashtable
    {
        public Hash() { }
        public Hash(IDictionary other) : base(other) { }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string a, object b) { return (a ?? "") + (b == null ? "" : b.ToString()); }
        public static string op_Addition(object a, string b) { return (a == null ? "" : a.ToString()) + (b ?? ""); }
        public static string op_Addition(string a, string b) { return (a ?? "") + (b ?? ""); }
    }
}

namespace UnityScript.Lang
{
    /// <summary>
    /// Only ArrayList's members are here; UnityScript's Array also has length, Push, Pop and Join,
    /// which this stub lacks.
    /// </summary>
    public class Array : ArrayList
    {
        public Array() { }
        public Array(int capacity) : base(capacity) { }
        public Array(ICollection items) : base(items) { }
    }

    public static class Extensions
    {
        public static int get_length(this System.Array a) { return a.Length; }
    }
}
