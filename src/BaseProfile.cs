/*
 * Stores typed settings in PlayerPrefs as JSON text through MiniJSON and reads them back with a
 * fallback default. Values whose parsed form is IConvertible go through To, which converts them to
 * the requested type.
 */
using UnityEngine;

using MiniJSON;

public class BaseProfile 
{
    public static void StoreValue<T>(T value, string key)
    {
        var content = Json.Serialize(value);
        PlayerPrefs.SetString(key, content);
        PlayerPrefs.Save();
    }

    public static T ResolveValue<T>(string key, T defaultValue)
    {
        // A missing key returns an empty string, so both an unset and an empty entry give
        // defaultValue.
        string data = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(data))
        {
            return defaultValue;
        }
        
        object obj = Json.Deserialize(data);



        // Parsed JSON numbers need not match T, so they are converted: a stored 0.5f can come back
        // as a double and become 0.5f again.
        if(obj is System.IConvertible)
        {
          return To<T>((System.IConvertible)obj);
        }

        return (T)obj;
    }

    public static float SoundVolume
    {
        // Stored and read as a double, defaulting to 1.0, then cast to float.
        get { return (float)ResolveValue("SoundVolume", 1.0); }
        set { StoreValue<double>(value, "SoundVolume"); }
    }
    
    public static float MusicVolume
    {
        get { return ResolveValue("MusicVolume", 1.0f); }
        set{ StoreValue(value, "MusicVolume"); }
    }
    
    public static int Grade
    {
        get { return ResolveValue("Grade", 0); }
        set{ StoreValue(value, "Grade"); }
    }

  public static T To <T> (System.IConvertible obj)
  {
    System.Type t = typeof(T);
    System.Type u = System.Nullable.GetUnderlyingType(t);
 
    // For a Nullable<T>, null gives default(T) and any other value is converted to the underlying
    // type.
    if (u != null) {
      if (obj == null)
        return default(T);
 
      return (T)System.Convert.ChangeType(obj, u);
    } else {
      return (T)System.Convert.ChangeType(obj, t);
    }
  }
}
