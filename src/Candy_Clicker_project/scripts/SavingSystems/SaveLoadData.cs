/*
 * Writes and reads one GameData snapshot, built from the money, per-second, welcome, challenge and
 * prestige components, as a binary file under Application.persistentDataPath. LoadData returns
 * null and logs an error when no save exists, so callers must handle null.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// This class saves and loads the game data
/// </summary>
public static class SaveLoadData
{
    /// <summary>
    /// Save Data function =  :D
    /// </summary>
    public static void SaveData(Money money, MoneyPerSec mps, Welcome welcome, Chall_holder challs, PrestigeSystem ps)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/candies.save";
        // FileMode.Create truncates any earlier save, so each call replaces the whole snapshot.
        FileStream stream = new FileStream(path, FileMode.Create);
        Debug.Log(path);

        GameData data = new GameData(money, mps, welcome, challs, ps);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    /// <summary>
    /// Get gamedata 
    /// </summary>
    /// <returns></returns>
    public static GameData LoadData()
    {
        string path = Application.persistentDataPath + "/candies.save";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream stream = new FileStream(path, FileMode.Open);

            // The "as" cast yields null instead of throwing when the stored object is not a
            // GameData.
            GameData data = formatter.Deserialize(stream) as GameData;
            stream.Close();

            return data;

        }
        else
        {
            Debug.LogError("Save file not found in " + path);
            return null;
        }
    }
}
