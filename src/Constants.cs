/*
 * Static wrappers around PlayerPrefs for settings and running totals. The sound and music flags
 * count as on when the stored value is 0, which is also the default, so a fresh install starts
 * with both on. Each Set total method adds its argument to the stored value (a negative argument
 * spends) and clamps the result at 0 before saving.
 */
using UnityEngine;

public static class Constants
{
  

    public static bool isSoundOn()
    {
        if (PlayerPrefs.GetInt("sound", 0) == 0)
            return true;
        else
            return false;
    }
    public static bool isMusicOn()
    {
        if (PlayerPrefs.GetInt("music", 0) == 0)
            return true;
        else
            return false;
    }
    public static void setMusic(int val)
    {
        PlayerPrefs.SetInt("music", val);
    }
    public static void setSound(int val)
    {
        PlayerPrefs.SetInt("sound", val);
    }
    public static int GetTotalMissile()
    {
        // Defaults to 3 missiles when nothing has been stored yet.
        return PlayerPrefs.GetInt("TotalMissile", 3);
    }
   public static void SetTotalMissile(int val)
    {
        // For example, a stored 2 with val -5 gives -3, which is clamped and saved as 0.
        int total = GetTotalMissile() + val;
        if (total <= 0)
            total = 0;

        PlayerPrefs.SetInt("TotalMissile",total);
    }


    public static int GetTotalCash()
    {
        return PlayerPrefs.GetInt("TotalCash", 0);
    }
    public static void SetTotalCash(int val)
    {
        int total = GetTotalCash() + val;
        if (total <= 0)
            total = 0;

        PlayerPrefs.SetInt("TotalCash",total);
    }

    public static int GetTotalScore()
    {
        return PlayerPrefs.GetInt("TotalCash", 0);
    }
    public static void SetTotalScore(int val)
    {
        int total = GetTotalScore() + val;
        if (total <= 0)
            total = 0;

        PlayerPrefs.SetInt("TotalCash", total);
    }


  
}
