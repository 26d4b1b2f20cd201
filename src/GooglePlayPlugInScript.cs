/*
 * Activates the Google Play Games platform, starts sign-in and fills a table mapping the game's
 * achievement numbers 0 to 39 to achievement ID strings. It can then open the achievements screen
 * or report a finished achievement by number. The init flag and the ID table are static, so every
 * instance shares them and one Init call serves all. Until Init has run, ShowAchievements and
 * SubmitAchievement do nothing. The flag is set right after sign-in is started, before its
 * callback runs, and the callback results are not read.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GooglePlayPlugInScript : MonoBehaviour
{
    private static bool IsInited = false;
    private static Action<bool> fn;
    private static Action<bool> fo;

    /// <summary>
    /// Holds 40 slots indexed by achievement number, so SubmitAchievement only accepts ids from 0
    /// to 39; any other id throws IndexOutOfRangeException once the progress check passes.
    /// </summary>
    private static string[] key_achivment = new string[40];

    public bool Init()
    {
        // Guards the whole setup, so a repeated call from any instance skips activation, sign-in
        // and table filling.
        if(IsInited == false)
        {
            PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) =>
            {
            });
            key_achivment[0] = "ACHIEVEMENT_ID_00";
            key_achivment[1] = "ACHIEVEMENT_ID_01";
            key_achivment[2] = "ACHIEVEMENT_ID_02";
            key_achivment[3] = "ACHIEVEMENT_ID_03";
            key_achivment[4] = "ACHIEVEMENT_ID_04";
            key_achivment[5] = "ACHIEVEMENT_ID_05";
            key_achivment[6] = "ACHIEVEMENT_ID_06";
            key_achivment[7] = "ACHIEVEMENT_ID_07";
            key_achivment[8] = "ACHIEVEMENT_ID_08";
            key_achivment[9] = "ACHIEVEMENT_ID_09";
            key_achivment[10] = "ACHIEVEMENT_ID_10";
            key_achivment[11] = "ACHIEVEMENT_ID_11";
            key_achivment[12] = "ACHIEVEMENT_ID_12";
            key_achivment[13] = "ACHIEVEMENT_ID_13";
            key_achivment[14] = "ACHIEVEMENT_ID_14";
            key_achivment[15] = "ACHIEVEMENT_ID_15";
            key_achivment[16] = "ACHIEVEMENT_ID_16";
            key_achivment[17] = "ACHIEVEMENT_ID_17";
            key_achivment[18] = "ACHIEVEMENT_ID_18";
            key_achivment[19] = "ACHIEVEMENT_ID_19";
            key_achivment[20] = "ACHIEVEMENT_ID_20";
            key_achivment[21] = "ACHIEVEMENT_ID_21";
            key_achivment[22] = "ACHIEVEMENT_ID_22";
            key_achivment[23] = "ACHIEVEMENT_ID_23";
            key_achivment[24] = "ACHIEVEMENT_ID_24";
            key_achivment[25] = "ACHIEVEMENT_ID_25";
            key_achivment[26] = "ACHIEVEMENT_ID_26";
            key_achivment[27] = "ACHIEVEMENT_ID_27";
            key_achivment[28] = "ACHIEVEMENT_ID_28";
            key_achivment[29] = "ACHIEVEMENT_ID_29";
            key_achivment[30] = "ACHIEVEMENT_ID_30";
            key_achivment[31] = "ACHIEVEMENT_ID_31";
            key_achivment[32] = "ACHIEVEMENT_ID_32";
            key_achivment[33] = "ACHIEVEMENT_ID_33";
            key_achivment[34] = "ACHIEVEMENT_ID_34";
            key_achivment[35] = "ACHIEVEMENT_ID_35";
            key_achivment[36] = "ACHIEVEMENT_ID_36";
            key_achivment[37] = "ACHIEVEMENT_ID_37";
            key_achivment[38] = "ACHIEVEMENT_ID_38";
            key_achivment[39] = "ACHIEVEMENT_ID_39";
            
        IsInited = true;
        }
        // Returns true on the first call and on every later call.
        return true;
    }

    public void ShowAchievements()
    {
        if (IsInited)
        {
            // Reached only after Init, because IsInited is false until then.
            Social.ShowAchievementsUI();
        }
    }

    public void SubmitAchievement(int id, float f_progress)
    {
        // f_progress - [0..100]
        if (IsInited && f_progress >= 100f)
        {
            // Progress below 100 is dropped, so only completed achievements are sent: 99.5 reports
            // nothing, while 100 reports key_achivment[id] at 100.
            Social.ReportProgress(key_achivment[id], f_progress, (bool success) =>
            {
            });
        }
    }
}
