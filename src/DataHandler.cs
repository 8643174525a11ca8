/*
 * Stores app data as JSON text in files under Application.persistentDataPath. These hold the saved
 * users, one favourites file per user, and a single channel cache with one user's channels at a
 * time. Reading a missing file gives null.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class DataHandler
{
    static T Read<T>(string file) where T : class
    {
        string path = Application.persistentDataPath + "/" + file;
        return File.Exists(path) ? JsonUtility.FromJson<T>(File.ReadAllText(path)) : null;
    }

    static void Write(string file, object data) => File.WriteAllText(Application.persistentDataPath + "/" + file, JsonUtility.ToJson(data));

    public static Dictionary<string, USERDATA> GetUsersdata()
    {
        Dictionary<string, USERDATA> users = new Dictionary<string, USERDATA>();
        // A missing users file gives an empty dictionary. Entries are keyed by user_info.username,
        // and a later duplicate replaces an earlier one.
        foreach (USERDATA user in (Read<JsonList<USERDATA>>("USERDATA.bin") ?? new JsonList<USERDATA>()).items)
        {
            users[user.user_info.username] = user;
        }
        return users;
    }

    public static void SaveUsersdata(Dictionary<string, USERDATA> users) => Write("USERDATA.bin", new JsonList<USERDATA> { items = new List<USERDATA>(users.Values) });

    public static FAVDATA GetFavData(string username) => Read<FAVDATA>("FAVDATA_" + username + ".bin");

    public static ServerAPIDATA GetChannelInfo(string username)
    {
        ServerAPIDATA channels = Read<ServerAPIDATA>("USERCHANNELDATA.bin");
        // Saving another user's channels overwrites the cache, so a different username reads as
        // null.
        return channels?.username == username ? channels : null;
    }

    public static void SaveChannelInfo(ServerAPIDATA channels) => Write("USERCHANNELDATA.bin", channels);
}
