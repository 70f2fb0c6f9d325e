using UnityEngine;

/// <summary>
/// Products are kept in PlayerPrefs under their IDs: a consumable's count, and a product counts as
/// bought while that is above 0. No store is reached from here.
/// </summary>
public class Purchaser
{
    public static string kProductIDNoAD = "noad";
    public static string kProductIDSlowdown = "slowdown";

    public static bool IsBought(string productId)
    {
        return PlayerPrefs.GetInt(productId, 0) > 0;
    }

    public static int GetConsumableCount(string productId)
    {
        return PlayerPrefs.GetInt(productId, 0);
    }

    public static void SetBoughtConsumable(string productId, int count)
    {
        PlayerPrefs.SetInt(productId, count);
    }
}
