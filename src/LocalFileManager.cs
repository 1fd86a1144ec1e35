/*
 * Maps each JsonDataType value to a JSON file named after it in a LocalFile/Json folder under the
 * persistent data path. It reads the files with LitJson into a requested type, and writes objects
 * or raw strings through DataFile.
 */
using UnityEngine;
using LitJson;

public class LocalFileManager : SingleInstance<LocalFileManager>
{
    string localFilePath = Application.persistentDataPath + "/LocalFile/Json";

    public LocalFileManager()
    {
    }

    public T GetJsonData<T>(JsonDataType type)
    {
        string json = DataFile.GetInstance().ReadFile(localFilePath, type.ToString());
        if (string.IsNullOrEmpty(json))
        {
            // ReadFile creates an empty file when none exists, so a first read, or a read after
            // saving null, returns default(T).
            return default(T);
        }

        return JsonMapper.ToObject<T>(json);
    }

    public void SaveJsonData(string data, JsonDataType type)
    {
        DataFile.GetInstance().SaveFile(data, localFilePath, type.ToString());
    }

    public void SaveLocalData(LocalDataBase data, JsonDataType type)
    {
        string json = data == null ? string.Empty : JsonMapper.ToJson(data);
        SaveJsonData(json, type);
    }
}
