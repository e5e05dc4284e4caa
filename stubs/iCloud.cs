// Stand-in for the iOS Native iCloud plug-in: init() succeeds at once and the set… calls keep the values
// in memory and print them; no device or cloud is reached.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ISN_Singleton<T> where T : class, new()
{
    private static T instance;

    public static T Instance => instance ?? (instance = new T());
}

public class ISN_Result
{
    public ISN_Result(bool isSucceeded) => IsSucceeded = isSucceeded;

    public bool IsSucceeded { get; }
}

public class iCloudData
{
}

public class iCloudManager : ISN_Singleton<iCloudManager>
{
    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public static event Action<ISN_Result> OnCloundInitAction;
    public static event Action<iCloudData> OnCloudDataReceivedAction;

    /// <summary>A new run of the host starts with no listeners and no values.</summary>
    internal static void Reset()
    {
        OnCloundInitAction = null;
        Instance.values.Clear();
    }

    public void init() => OnCloundInitAction?.Invoke(new ISN_Result(true));

    public void setString(string key, string value) => Set(key, value, value);
    public void setFloat(string key, float value) => Set(key, value, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
    public void setData(string key, byte[] value) => Set(key, value, value.Length + " bytes");

    private void Set(string key, object value, string shown)
    {
        values[key] = value;
        Debug.Log("iCloud: " + key + " = " + shown);
    }
}
