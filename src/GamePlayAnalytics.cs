/*
 * Keeps one persistent true/false flag per analytics event name in PlayerPrefs, stored as 1 or 0
 * under the key "analytics_" followed by that name.
 */
using UnityEngine;
using Analytics;

public class GamePlayAnalytics : MonoBehaviour
{
    public static IAnalytics analytics;

    private static GamePlayAnalytics instance = null;
    public static GamePlayAnalytics Instance { get { return instance; } }
    
	void Awake()
    {
        
    }

    public void LogAnalytics(string str_event)
    {
    }

    public bool GetFlagEvent(string str_event)
    {
        // A key that was never written reads as 0, so an event that was never set reports false.
        return (PlayerPrefs.GetInt("analytics_" + str_event, 0) != 0);
    }

    public void SetFlagEvent(string str_event, bool flag)
    {
        int n_flag = (flag == true ? 1 : 0);
        PlayerPrefs.SetInt("analytics_" + str_event, n_flag);
    }
}
