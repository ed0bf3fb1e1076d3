/*
 * Keeps up to ten nickname–score pairs in memory and stores them with BinaryFormatter in
 * leaderboard.dat under persistentDataPath. In Awake the component registers itself as the static
 * instance, loads the file and writes it straight back. AddResult inserts, re-sorts and saves,
 * while GetTop10 and GetBest read the list. Loading goes through LeaderboardBinder, which accepts
 * only the leaderboard's own types.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

[System.Serializable]
public class Leaderboard
{
    public List<KeyValuePair<string, int>> top10 = new List<KeyValuePair<string, int>>(10);
}

sealed class LeaderboardBinder : SerializationBinder
{
    private static readonly System.Type[] allowedTypes = new System.Type[]
    {
        typeof(Leaderboard),
        typeof(List<KeyValuePair<string, int>>),
        typeof(KeyValuePair<string, int>),
        typeof(KeyValuePair<string, int>[]),
        typeof(string),
        typeof(int)
    };

    /// <summary>
    /// A name that resolves to null, or to a type not in allowedTypes, throws and aborts the whole
    /// deserialization.
    /// </summary>
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
        if (type == null || System.Array.IndexOf(allowedTypes, type) < 0)
        {
            throw new SerializationException("Unexpected type in leaderboard file: " + typeName);
        }
        return type;
    }
}

public class LeaderboardSerializer : MonoBehaviour
{
    private static LeaderboardSerializer instance;
    private List<KeyValuePair<string, int>> top10 = new List<KeyValuePair<string, int>>(10);
    private string fileName = "/leaderboard.dat";

    void Awake()
    {
        // Set before any BinaryFormatter runs, so Mono uses its reflection-based serializer.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        instance = this;
        Load();
        // Saving right after loading writes back what was read, or creates a file holding an empty
        // list on first run.
        Save();
    }


    void Update()
    {
    }

    public static LeaderboardSerializer GetInstance()
    {
        return instance;
    }

    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + fileName);
        Leaderboard leaderboard = new Leaderboard();
        leaderboard.top10 = top10;
        bf.Serialize(file, leaderboard);
        file.Close();
    }

    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + fileName))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new LeaderboardBinder();
            FileStream file = File.Open(Application.persistentDataPath + fileName, FileMode.Open);
            // A SerializationException from the binder is not caught here and propagates to the
            // caller, after the file is closed.
            Leaderboard leaderboard;
            try
            {
                leaderboard = bf.Deserialize(file) as Leaderboard;
            }
            finally
            {
                file.Close();
            }
            top10 = leaderboard.top10;
        }
    }

    public void AddResult(string nickname, int result)
    {
        top10.Add(new KeyValuePair<string, int>(nickname, result));
        // Sorting by ascending score and then reversing puts the highest first: 50, 30 plus a new
        // 40 becomes 30, 40, 50, then 50, 40, 30.
        top10.Sort((KeyValuePair<string, int> firstPair, KeyValuePair<string, int> nextPair) =>
        {
            return firstPair.Value.CompareTo(nextPair.Value);
        });
        top10.Reverse();
        // Each call adds one entry, so removing index 10 is enough to keep at most ten.
        if (top10.Count > 10)
        {
            top10.RemoveAt(10);
        }
        Save();
    }

    public List<KeyValuePair<string, int>> GetTop10()
    {
        return top10;
    }

    public int GetBest()
    {
        // Expects at least one stored result; on an empty list the indexer throws.
        return top10[0].Value;
    }
}
