using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class PlayerPrefsSerializer
{
    /// <summary>
    /// One shared formatter serves every call, so setting handleNonSerializable changes all later
    /// Save, Load, Encode and Decode calls.
    /// </summary>
    public static BinaryFormatter bf = new BinaryFormatter();
    /// <summary>
    /// Handle the serialization of Non serializable objects using an artificial surrogate
    /// </summary>
    public static bool handleNonSerializable
    {
        set
        {
            if (!value)
            {
                bf.SurrogateSelector = null;
                return;
            }
            // A fresh selector is chained to the surrogate selector so types without Serializable
            // can still be written.
            bf.SurrogateSelector = new System.Runtime.Serialization.SurrogateSelector();
            bf.SurrogateSelector.ChainSelector(new CloningExtension.NonSerialiazableTypeSurrogateSelector());
        }
    }
    /// <summary>
    /// Save the serializable data, with the preference code key and the serializable object as prams
    /// </summary>
    /// <param name="prefKey"></param>
    /// <param name="serializableObject"></param>
    public static void Save(string prefKey, object serializableObject)
    {
        MemoryStream memStream = new MemoryStream();
        bf.Serialize(memStream, serializableObject);
        // The bytes are Base64-encoded because they are stored through PlayerPrefs.SetString.
        string pref = Convert.ToBase64String(memStream.ToArray());
        PlayerPrefs.SetString(prefKey, pref);
    }
    /// <summary>
    /// Load the serialized data using the key and retrun the result
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="prefKey"></param>
    /// <returns></returns>
    public static T Load<T>(string prefKey)
    { 
        // A missing key returns default(T): null for reference types, zero for numeric types.
        if (!PlayerPrefs.HasKey(prefKey))
        {
            return default(T);
        }
        string serialized = PlayerPrefs.GetString(prefKey);
        MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(serialized));
        // The cast throws InvalidCastException if the stored object is not a T.
        T data = (T)bf.Deserialize(memoryStream);
        return data;
    }

    public static string Encode(object serializableObject)
    {
        MemoryStream memStream = new MemoryStream();
        bf.Serialize(memStream, serializableObject);
        string pref = Convert.ToBase64String(memStream.ToArray());
        return pref;
    }

    public static T Decode<T>(string serialized)
    {
        // A string that is not valid Base64 throws FormatException before deserializing.
        MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(serialized));
        T data = (T)bf.Deserialize(memoryStream);
        return data;
    }
}
