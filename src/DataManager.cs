/*
 * Any read of Instance runs Init, which returns at once after the first build. That first call
 * parses the GameData text asset, turns each JSON section into child GameObjects whose components
 * become the managers, then lets the DataLoader fill them and the saved state overwrite them. The
 * JSON readers below tolerate missing keys: strings read as empty, bools as false, arrays as
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using Data.Utils;
using UnityEngine;

/// <summary>
/// Holds every data manager of the game on one object kept across scenes. Built on first use from
/// GameData (what the data prefab held), then filled from the sheets, then from the saved state.
/// </summary>
public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Unity's overloaded bool test on this field treats a destroyed object as missing, so Init
    /// would build a fresh manager after one.
    /// </summary>
    static DataManager instance;

    public static DataManager Instance
    {
        get
        {
            Init();
            return instance;
        }
    }

    public CarDataManager carDataManager;
    public ChapterDataManager chapterDataManager;
    public AchievementManager achievementManager;
    public PromoPackManager promoPackManager;
    public ShopDataManager shopDataManager;

    public int startGold;
    public int startVip;
    // XP needed to reach each level after the first.
    public int[] levelXp;

    Dictionary<string, string> fileVersions = new Dictionary<string, string>();

    public static void Init()
    {
        if (instance)
        {
            return;
        }
        GameObject go = new GameObject("DataManager");
        // Keeps this object and every manager under it across scene loads, so later scenes reuse
        // the same data.
        DontDestroyOnLoad(go);
        // The instance is set before Build and LoadEverything, so anything they reach through
        // Instance finds it here instead of reentering Init and building a second manager.
        instance = go.AddComponent<DataManager>();
        DataLoader loader = go.AddComponent<DataLoader>();
        TextAsset gameData = Resources.Load<TextAsset>("GameData");
        // The document is disposed after Build, which copies every needed value out, since its
        // elements become unusable once disposed.
        using (JsonDocument json = JsonDocument.Parse(gameData.text))
        {
            instance.Build(json.RootElement);
        }
        // Sheet data comes after the JSON skeleton exists and before saved progress, so saved
        // values are applied last.
        loader.LoadEverything();
        instance.LoadSaved();
    }

    public void SetFileVersion(string fileName, string version)
    {
        fileVersions[fileName] = version;
    }

    #region Building

    void Build(JsonElement root)
    {
        JsonElement player = root.GetProperty("player");
        startGold = player.GetProperty("gold").GetInt32();
        startVip = player.GetProperty("vip").GetInt32();
        // Each entry's raw text is parsed, so levelXp accepts numbers written either as JSON
        // numbers or as strings.
        levelXp = Array.ConvertAll(Strings(player, "levelXp"), s => s.ToInt());

        carDataManager = Child<CarDataManager>("CarDataManager", transform);
        List<CarData> cars = new List<CarData>();
        foreach (JsonElement c in root.GetProperty("cars").EnumerateArray())
        {
            CarData car = Child<CarData>("Car" + Str(c, "id"), carDataManager.transform);
            car.id = Str(c, "id");
            car.isOwned = Bool(c, "owned");
            car.unlockLevel = Int(c, "unlockLevel");
            car.unlockCost = new Price(Int(c, "unlockGold"), Int(c, "unlockVip"));
            // Every colour must be #RRGGBB text; a malformed entry makes ParseColor throw and
            // stops the whole build.
            car.menuColors = Array.ConvertAll(Strings(c, "colors"), ParseColor);
            car.decalColors = Array.ConvertAll(Strings(c, "decalColors"), ParseColor);
            // Each decal is a new Texture carrying only its name; no image is loaded here.
            car.decals = Array.ConvertAll(Strings(c, "decals"), n => new Texture { name = n });
            cars.Add(car);
        }
        carDataManager.datas = cars.ToArray();

        chapterDataManager = Child<ChapterDataManager>("ChapterDataManager", transform);
        JsonElement chapterJson = root.GetProperty("chapter");
        ChapterData chapter = Child<ChapterData>(Str(chapterJson, "name"), chapterDataManager.transform);
        chapterDataManager.chapters = new ChapterData[] { chapter };
        List<GameModeData> modes = new List<GameModeData>();
        foreach (JsonElement m in chapterJson.GetProperty("modes").EnumerateArray())
        {
            GameModeData mode = Child<GameModeData>(Str(m, "name"), chapter.transform);
            mode.displayName = Str(m, "displayName");
            List<MapData> maps = new List<MapData>();
            foreach (JsonElement p in m.GetProperty("maps").EnumerateArray())
            {
                MapData map = Child<MapData>("Map", mode.transform);
                map.parent = mode;
                map.displayName = Str(p, "displayName");
                map.sceneName = Str(p, "scene");
                map.pathVariant = Int(p, "pathVariant");
                map.isReverse = Bool(p, "reverse");
                map.showTutorial = Bool(p, "tutorial");
                map.cooldownSeconds = Int(p, "cooldown");
                map.costToSkipDelay = new Price(Int(p, "skipGold"), Int(p, "skipVip"));
                map.startSetPrefabName = Str(p, "startSet");
                map.movingObjectSetPrefabName = Str(p, "movingObjects");
                maps.Add(map);
            }
            mode.maps = maps.ToArray();
            modes.Add(mode);
        }
        chapter.gameModes = modes.ToArray();

        achievementManager = Child<AchievementManager>("AchievementManager", transform);
        List<Achievement> achievements = new List<Achievement>();
        foreach (JsonElement a in root.GetProperty("achievements").EnumerateArray())
        {
            Achievement achievement = Child<Achievement>(Str(a, "id"), achievementManager.transform);
            achievement.id = Str(a, "id").ToEnum<AchievementID>();
            achievement.title = Str(a, "title");
            achievement.description = Str(a, "description");
            achievements.Add(achievement);
        }
        achievementManager.achievements = achievements.ToArray();

        promoPackManager = Child<PromoPackManager>("PromoPackManager", transform);
        // promoPacks is a count, not a list: that many default PromoPackData objects are created.
        promoPackManager.packs = new PromoPackData[Int(root, "promoPacks")];
        for (int i = 0; i < promoPackManager.packs.Length; i++)
        {
            promoPackManager.packs[i] = new PromoPackData();
        }
    }

    void LoadSaved()
    {
        // Saved state is restored for each car, each mode of every chapter, then achievements;
        // promo packs are skipped.
        foreach (CarData car in carDataManager.datas)
        {
            car.Load();
        }
        foreach (ChapterData chapter in chapterDataManager.chapters)
        {
            foreach (GameModeData mode in chapter.gameModes)
            {
                mode.Load();
            }
        }
        achievementManager.Load();
    }

    static T Child<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Yields the raw text of any JSON value, so the number 3 reads as "3" and a string loses its
    /// quotes.
    /// </summary>
    static string Str(JsonElement e, string key)
    {
        JsonElement value;
        return e.TryGetProperty(key, out value) ? value.ToString() : string.Empty;
    }

    static int Int(JsonElement e, string key)
    {
        return Str(e, key).ToInt();
    }

    static bool Bool(JsonElement e, string key)
    {
        JsonElement value;
        // Only a literal JSON true counts; false, a missing key or the string "true" all read as
        // false.
        return e.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.True;
    }

    static string[] Strings(JsonElement e, string key)
    {
        List<string> list = new List<string>();
        JsonElement array;
        // A missing key gives an empty array; a key holding a non-array makes EnumerateArray
        // throw.
        if (e.TryGetProperty(key, out array))
        {
            foreach (JsonElement item in array.EnumerateArray())
            {
                list.Add(item.ToString());
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// "#RRGGBB".
    /// </summary>
    static Color ParseColor(string hex)
    {
        // TrimStart drops leading # signs before the hex parse; #FF8000 gives 0xFF8000, so red is
        // 255/255 = 1, green 128/255 ≈ 0.502 and blue 0, with alpha left at 1.
        int rgb = int.Parse(hex.TrimStart('#'), NumberStyles.HexNumber);
        return new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
    }

    #endregion
}
