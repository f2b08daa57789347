using UnityEngine;

/// <summary>
/// Display helpers (restaurant and booster names, heart time, grid size) and the tutorial flags
/// implied by a restored level.
/// </summary>
public static class GameUtils
{
    // Restaurants in level order (15 levels, then 25, then 30 each): Burger, Cake, Mexican, Donut,
    // Subway, Sushi, Pizza, Seafood, Cream; text ids as SupportEndless uses them.
    static readonly int[] restaurantFirstLevels = { 1, 16, 41, 71, 101, 131, 161, 191, 221 };
    static readonly string[] restaurantTextIds = { "ui_124", "ui_125", "ui_127", "ui_128", "ui_129", "ui_126", "ui_130", "ui_131", "ui_132" };
    static readonly string[] restaurantTextIdsJA = { "981", "982", "984", "985", "986", "983", "987", "988", "989" };

    // Tutorial keys and the level they belong to; a restored player past that level has seen them.
    static readonly string[] tutorialKeys = { "TutorialDay1", "TutorialTimeBar", "TutorialCombo", "TutorialRushHour", "TutorialBaconCheese",
        "TutorialLevel6", "TutorialLevel7", "TutorialTimer", "TutorialLevel8", "TutorialTomato", "TutorialLevel12", "TutorialLevel13",
        "TutorialLevel19", "TutorialDay1Res3", "TutorialDay1Res4", "TutorialSeafoodDay1", "TutorialPizzaDay1", "TutorialSubwayDay1" };
    static readonly int[] tutorialLevels = { 1, 2, 3, 4, 5, 6, 7, 7, 8, 9, 12, 13, 19, 41, 71, 101, 131, 161 };

    /// <summary>
    /// The localised name of the restaurant the level belongs to.
    /// </summary>
    public static string GetRestaurantNameMulti(int level)
    {
        int index = 0;
        for (int i = 0; i < restaurantFirstLevels.Length; i++)
        {
            if (level >= restaurantFirstLevels[i])
            {
                index = i;
            }
        }
        string[] ids = LocalizationText.GetLanguage() == "JA" ? restaurantTextIdsJA : restaurantTextIds;
        return LocalizationText.GetText(ids[index]);
    }

    public static string GetBoosterNameByType(KindBoost kindBoost)
    {
        return kindBoost.ToString();
    }

    /// <summary>
    /// Infinite-heart time in seconds as "2h", "1h 30m" or "45m".
    /// </summary>
    public static string FormatTextInfiniteHeart(int seconds)
    {
        int hours = seconds / 3600;
        int minutes = seconds % 3600 / 60;
        if (hours == 0)
        {
            return minutes + "m";
        }
        return minutes == 0 ? hours + "h" : hours + "h " + minutes + "m";
    }

    /// <summary>
    /// Columns for count items with at most maxPerRow a row, spread evenly over the rows needed
    /// (e.g. 8 items, 7 a row: 2 rows of 4).
    /// </summary>
    public static int CalculateGridConstantRow(int count, int maxPerRow)
    {
        if (count <= 0 || maxPerRow <= 0)
        {
            return 1;
        }
        int rows = (count + maxPerRow - 1) / maxPerRow;
        return (count + rows - 1) / rows;
    }

    /// <summary>
    /// Marks done the tutorials of the levels before levelComplete (the next level to play).
    /// </summary>
    public static void SetTutorialByLevel(int levelComplete)
    {
        for (int i = 0; i < tutorialKeys.Length; i++)
        {
            if (levelComplete > tutorialLevels[i])
            {
                PlayerPrefs.SetInt(tutorialKeys[i], 1);
            }
        }
    }
}
