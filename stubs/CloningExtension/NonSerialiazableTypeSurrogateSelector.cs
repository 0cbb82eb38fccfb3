// Replacement for the CloningExtension library's surrogate selector (outside code, not served):
// lets BinaryFormatter save and load an object whose class is not [Serializable], field by field.
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace CloningExtension
{
	public class NonSerialiazableTypeSurrogateSelector : ISurrogateSelector, ISerializationSurrogate
	{
		ISurrogateSelector next;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public void ChainSelector(ISurrogateSelector selector) { next = selector; }
		public ISurrogateSelector GetNextSelector() { return next; }

		public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
		{
			selector = null;
			if (type.IsSerializable || type.IsPrimitive || type.IsArray || type == typeof(string)) return next?.GetSurrogate(type, context, out selector);
			selector = this;
			return this;
		}

		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
			for (Type t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
					info.AddValue(t.Name + "." + f.Name, f.GetValue(obj), f.FieldType);
		}

		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			for (Type t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
					f.SetValue(obj, info.GetValue(t.Name + "." + f.Name, f.FieldType));
			return obj;
		}
	}
}
