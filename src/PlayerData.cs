using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Reads T from its file under the persistent data path on first use, or makes a new one when
/// there is no file; Save writes it back.
/// </summary>
public class PlayerData<T> where T : IPlayerSavedData, new()
{
    private T savedData;

    public PlayerData()
    {
        if (File.Exists(FilePath))
        {
            using (var stream = File.OpenRead(FilePath))
            {
                savedData = (T)new BinaryFormatter().Deserialize(stream);
            }
        }
        else
        {
            savedData = new T();
            savedData.Initialize();
        }
    }

    public T SavedData
    {
        get { return savedData; }
    }

    public void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        using (var stream = File.Create(FilePath))
        {
            new BinaryFormatter().Serialize(stream, savedData);
        }
    }

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "save.dat"); }
    }
}
