/*
 * Keeps each saved object as a JSON string in a dictionary that is loaded on first use, and writes
 * the whole dictionary as one JSON string under a single PlayerPrefs key. SetClass, GetClass and
 * Remove change only the dictionary in memory; nothing lasts until Save runs. Serialization turns
 * the dictionary into parallel key and value lists, because JsonUtility does not serialize
 * Dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// セーブデータ管理
/// キーごとのJSONをまとめてPlayerPrefsの1キーに保存する
/// </summary>
public static class SaveData
{
    /* PlayerPrefsの保存キー */
    private const string PREFS_KEY = "SaveData";

    /* キー -> JSON */
    private static Dictionary<string, string> _saveDict = null;

    /// <summary>
    /// オブジェクトをJSONにして保持する（保存はSave）
    /// </summary>
    public static void SetClass<T>(string key, T obj)
    {
        // Every public method loads first, so the first call of any of them reads PlayerPrefs.
        if (null == _saveDict) {
            Load();
        }
        // An existing key is overwritten.
        _saveDict[key] = JsonUtility.ToJson(obj);
    }

    /// <summary>
    /// 保持しているJSONからオブジェクトを作る。無い時はnull
    /// </summary>
    public static T GetClass<T>(string key)
    {
        if (null == _saveDict) {
            Load();
        }
        string json;
        if (!_saveDict.TryGetValue(key, out json)) {
            // An unknown key gives null for a class, or a zero-valued struct.
            return default(T);
        }
        return JsonUtility.FromJson<T>(json);
    }

    /// <summary>
    /// キーを削除（保存はSave）
    /// </summary>
    public static void Remove(string key)
    {
        if (null == _saveDict) {
            Load();
        }
        _saveDict.Remove(key);
    }

    /// <summary>
    /// 全データをPlayerPrefsへ書き込む
    /// </summary>
    public static void Save()
    {
        if (null == _saveDict) {
            Load();
        }
        Serialization<string, string> serial = new Serialization<string, string>(_saveDict);
        // Fills the lists from the dictionary so the JSON holds them as keys and values arrays.
        serial.OnBeforeSerialize();
        PlayerPrefs.SetString(PREFS_KEY, JsonUtility.ToJson(serial));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// PlayerPrefsから全データを読み込む（無い時は空）
    /// </summary>
    public static void Load()
    {
        // Replaced before the key check, so calling Load discards unsaved changes, and a missing
        // key leaves an empty dictionary.
        _saveDict = new Dictionary<string, string>();
        if (!PlayerPrefs.HasKey(PREFS_KEY)) {
            return;
        }
        Serialization<string, string> serial = JsonUtility.FromJson<Serialization<string, string>>(PlayerPrefs.GetString(PREFS_KEY));
        serial.OnAfterDeserialize();
        _saveDict = serial.ToDictionary();
    }

    /// <summary>
    /// Dictionaryを2つのリストにしてJSONで扱えるようにする
    /// </summary>
    [Serializable]
    public class Serialization<TKey, TValue> : ISerializationCallbackReceiver
    {
        [SerializeField]
        List<TKey> keys;
        [SerializeField]
        List<TValue> values;

        /// <summary>
        /// Private and not marked SerializeField, so JsonUtility writes only the two lists.
        /// </summary>
        Dictionary<TKey, TValue> target;

        // JSON読込用
        public Serialization()
        {
            target = new Dictionary<TKey, TValue>();
        }

        public Serialization(Dictionary<TKey, TValue> target)
        {
            this.target = target;
        }

        public Dictionary<TKey, TValue> ToDictionary()
        {
            return target;
        }

        // Dictionary -> リスト
        public void OnBeforeSerialize()
        {
            // For one Dictionary, Values enumerates in the same order as Keys, so index i pairs
            // each key with its value.
            keys = new List<TKey>(target.Keys);
            values = new List<TValue>(target.Values);
        }

        // リスト -> Dictionary
        public void OnAfterDeserialize()
        {
            target = new Dictionary<TKey, TValue>();
            // Extra entries in the longer list are dropped: keys a, b, c with values 1, 2 give
            // {a:1, b:2}. A repeated key keeps its last value.
            int count = Math.Min(keys.Count, values.Count);
            for (int i = 0; i < count; i++) {
                target[keys[i]] = values[i];
            }
        }
    }
}
