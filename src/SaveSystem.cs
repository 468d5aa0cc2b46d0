/*
 * Static helpers that keep JSON saves as files in Unity's persistent data folder. SaveByJson
 * serialises with JsonUtility and overwrites the file, LoadFromJson reads one back or returns
 * default when it is absent, and DeleteSaveFile removes it if present. All three resolve names
 * through GetPath, so one name always maps to one file.
 */
using System.IO;
using UnityEngine;

namespace SaveSystemTutorial
{
    /// <summary>
    /// 存档系统：以Json格式把存档写入持久化数据目录
    /// </summary>
    public static class SaveSystem
    {
        /// <summary>保存存档</summary>
        public static void SaveByJson(string saveFileName, object data)
        {
            // The save's public fields are the JSON keys.
            string json = JsonUtility.ToJson(data);
            // Creates the folder when it is absent and leaves an existing one as it is, so the
            // write below has a folder to go into.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(GetPath(saveFileName), json);
        }

        /// <summary>读取存档，没有存档文件时返回默认值</summary>
        public static T LoadFromJson<T>(string saveFileName)
        {
            string path = GetPath(saveFileName);
            // For a class type, default is null, so callers must handle a missing save.
            if (!File.Exists(path)) return default;
            return JsonUtility.FromJson<T>(File.ReadAllText(path));
        }

        /// <summary>删除存档</summary>
        public static void DeleteSaveFile(string saveFileName)
        {
            string path = GetPath(saveFileName);
            if (File.Exists(path)) File.Delete(path);
        }

        /// <summary>存档路径</summary>
        private static string GetPath(string saveFileName) => Path.Combine(Application.persistentDataPath, saveFileName);
    }
}
