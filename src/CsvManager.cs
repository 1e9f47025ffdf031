/*
 * Keeps one lazily created shared instance that hands out a single cached object per type,
 * building it with the parameterless constructor on the first request and returning that same
 * object afterward.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsvManager {

    private Dictionary<string, object> csvCache;
    private CsvManager() {
        csvCache = new Dictionary<string, object>();
    }
    private static CsvManager instance = null;
    public static CsvManager Instance{
        get {
            if(instance == null){
                instance = new CsvManager();
            }
            return CsvManager.instance;
        }
    }

    public static T GetCsv<T>() where T:new () {
        return Instance._GetCsv<T> ();
    }

    public T _GetCsv<T>() where T:new () {
        // The cache key is the simple type name, without its namespace.
        string name = typeof(T).Name;

        if (csvCache.ContainsKey (name)) {
            return (T)csvCache [name];
        }

        T result = new T();
        csvCache.Add (name, result);
        return result;
        
    }
}
