/*
 * Typed wrapper over PlayerPrefs, used as a plain singleton for settings and stats. Ints, floats
 * and strings pass straight through, and bools are stored as int 1 or 0. A dictionary is flattened
 * into one string of key=value; pairs. Getters return their default when the key is absent, except
 * the dictionary reader, which then returns an empty dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数据统计：例如胜利次数/失败次数等
/// </summary>
public class StatManager : YYSingleton<StatManager>
{
    #region 增加统计使用方法

    /// <summary>
    /// 储存整数
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="_value"></param>
    public void SetValueInt(string _key,int _value)
    {
        PlayerPrefs.SetInt(_key, _value);
    }

    /// <summary>
    /// 读取整数
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="_default"></param>
    /// <returns></returns>
    public int GetValueInt(string _key,int _default)
    {
        // _default is returned only when the key has never been set.
        return PlayerPrefs.GetInt(_key, _default);
    }

    /// <summary>
    /// 保存浮点数
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="_value"></param>
    public void SetValueFloat(string _key,float _value)
    {
        PlayerPrefs.SetFloat(_key, _value);
    }

    /// <summary>
    /// 读取浮点数
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="_default"></param>
    /// <returns></returns>
    public float GetValueFloat(string _key,float _default)
    {
        return PlayerPrefs.GetFloat(_key, _default);
    }

    /// <summary>
    /// 设置字符串
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="_value"></param>
    public void SetValueString(string _key,string _value)
    {
        PlayerPrefs.SetString(_key, _value);
    }

    /// <summary>
    /// 读取字符串
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="_default"></param>
    /// <returns></returns>
    public string GetValueString(string _key,string _default)
    {
        return PlayerPrefs.GetString(_key, _default);
    }

    /// <summary>
    /// 设置布尔值
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="_value"></param>
    public void SetValueBool(string _key,bool _value)
    {
        // true becomes 1 and false becomes 0, the format GetValueBool expects.
        int _intValue = 0;
        if (_value) _intValue = 1;
        PlayerPrefs.SetInt(_key, _intValue);
    }

    /// <summary>
    /// 读取布尔值
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="_default"></param>
    /// <returns></returns>
    public bool GetValueBool(string _key,bool _default)
    {
        // The default goes through the same mapping, so an absent key returns it unchanged.
        int _intDefault = 0;
        if (_default) _intDefault = 1;
        bool _ret = false;
        int _retInt = PlayerPrefs.GetInt(_key, _intDefault);
        // Any stored int other than 1 reads as false, so a stored 2 gives false.
        if (_retInt == 1) _ret = true;
        return _ret;
    }

    /// <summary>
    /// 设置Dictionary类型
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="_dict"></param>
    public void SetValueDict(string _key,Dictionary<string, string> _dict)
    {
        // For example, {a:1, b:2} becomes a=1;b=2; in the dictionary's own order. Keys and values
        // must not contain = or ;, because those characters delimit the text.
        string _pattern =string.Empty;
        foreach (string _k in _dict.Keys)
        {
            string _v = _dict[_k];
            _pattern += _k + "=" + _v + ";";
        }
        PlayerPrefs.SetString(_key, _pattern);
    }

    /// <summary>
    /// 读取Dictionary对象
    /// </summary>
    /// <param name="_key"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetValueDict(string _key)
    {
        Dictionary<string, string> _ret = new Dictionary<string, string>();
        string _value = PlayerPrefs.GetString(_key);
        string [] data = _value.Split(';');
        foreach (string item in data)
        {
            // The trailing ; leaves an empty last piece, which is skipped here.
            if (item == null || item == string.Empty) continue;
            string[] row = item.Split('=');
            // row[1] is the text between the first and second =, and a key repeated in the stored
            // text makes Add throw.
            _ret.Add(row[0], row[1]);
        }
        return _ret;
    }

    #endregion
}
