using UnityEngine;
using System.IO;

/** The game's player data and its save, a file under Application.persistentDataPath. */
public class App {
    private static UserData mUser;

    /// <summary>
    /// The save is loaded on first use. Without a save file both values start at 0. The file holds
    /// "coins,diamonds", e.g. "5000,20".
    /// </summary>
    public static UserData User {
        get {
            if (mUser == null) {
                mUser = new UserData();
                if (File.Exists(SavePath)) {
                    string[] values = File.ReadAllText(SavePath).Split(',');
                    mUser.SoftCurrency = long.Parse(values[0]);
                    mUser.HardCurrency = int.Parse(values[1]);
                }
            }
            return mUser;
        }
    }

    static string SavePath {
        get { return Path.Combine(Application.persistentDataPath, "save.txt"); }
    }

    public static void SaveGame() {
        // The folder may not exist before the first save.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, User.SoftCurrency + "," + User.HardCurrency);
        Debug.Log("+++ SaveGame: " + SavePath);
    }

    public class UserData {
        public long SoftCurrency;
        public int HardCurrency;
    }
}
