/*
 * Reveals level points on a map and draws the path textures that lead to them. For an existing
 * point, VisiblePoint applies everything at once: it sets the point's rbp_script flags, moves the
 * matching path pieces to their final texture offset and shows its house. For a new point, it
 * stores the point and level so that OnGUI scrolls the path texture over several frames and
 * applies the final state when the scroll ends. ClosePoint sets a point to the same defaults OnGUI
 * gives at the end: battle on, no crown, gold or stars.
 */
using UnityEngine;

public class PathMapAnimation : MonoBehaviour
{
    /// <summary>
    /// Level n uses piece n-1, except that level 7 spans pieces 6 and 7 and level 8 uses piece 8.
    /// </summary>
    public GameObject[] go_path = new GameObject[12];
    public GameObject go_level_9;
    public float koef = 0.8f;

    /// <summary>
    /// Set by VisiblePoint for a new point and cleared by OnGUI when the scroll ends. A later new
    /// point replaces the stored level and restarts the offset at 0.
    /// </summary>
    bool flag_draw_line = false;
    float offset;

    int index_level;
    GameObject go_level_point;

    GameObject go_up_map_houses;
    UpMapHousesEnabled up_map_houses_script;

    void Start()
    {
        // extra_build_01 must exist when Start runs, because its component is read right away.
        go_up_map_houses = GameObject.Find("extra_build_01");
        up_map_houses_script = go_up_map_houses.GetComponent<UpMapHousesEnabled>();
    }

    //index = 1..12
    public bool VisiblePoint(GameObject game_obj, int index, bool new_point, bool flag_battle = false, bool flag_crown = false, bool flag_gold = false, int nStars = 0)
    {
        // Only indices above 12 are rejected.
        if (index > 12)
        {
            return false;
        }

        if (new_point)
        {
            // Levels 1 and 9 have no animated path, so a new point for them sets nothing up and
            // still returns true.
            if (index != 1 && index != 9)
            {
                offset = 0f;
                index_level = index;
                go_level_point = game_obj;
                flag_draw_line = true;
            }
        }
        else
        {
            rbp_script script = game_obj.GetComponent<rbp_script>();

            script.flag_enabled = true;
            script.flag_battle = flag_battle;
            script.flag_crown = flag_crown;
            script.flag_gold = flag_gold;
            script.nStars = nStars;
            // -0.5 on both axes is the fully drawn offset, the value the OnGUI scroll ends at.
            Vector2 v2_offset = new Vector2(-0.5f, -0.5f);

            if (index != 1 && index <= 12)
            {
                // Level 9 reuses pieces 6 and 7, the same ones level 7 draws.
                if (index == 7 || index == 9)
                {
                    go_path[6].transform.renderer.material.SetTextureOffset("_MainTex", v2_offset);
                    go_path[7].transform.renderer.material.SetTextureOffset("_MainTex", v2_offset);
                }
                else if (index == 8)
                {
                    go_path[8].transform.renderer.material.SetTextureOffset("_MainTex", v2_offset);
                }
                else
                {
                    go_path[index - 1].transform.renderer.material.SetTextureOffset("_MainTex", v2_offset);
                }
            }

            up_map_houses_script.VisibleHouse(index);
        }
        return true;
    }

    //index = 1..12
    public void ClosePoint(GameObject game_obj, int index)
    {
        rbp_script script = game_obj.GetComponent<rbp_script>();

        script.flag_enabled = true;
        script.flag_battle = true;
        script.flag_crown = false;
        script.flag_gold = false;
        script.nStars = 0;
    }

    void OnGUI()
    {
        if (flag_draw_line) // mode draw line
        {
            // With koef 0.8 the offset falls by 0.8 per second, so reaching -0.5 takes about 0.625
            // seconds. OnGUI can run several times a frame, so only the repaint event advances it.
            if (Event.current.type == EventType.Repaint) offset += (Time.deltaTime * koef * -1.0f);

        
		    Vector2 v2_offset;

            // The offset starts at 0 and falls; each value above -0.5 is applied as it is.
            if (offset > -0.5f)
            {
                v2_offset = new Vector2(offset, offset);
            }
            else
            {
                flag_draw_line = false;
                if (go_up_map_houses != null && up_map_houses_script != null)
                {
                    up_map_houses_script.SetHouseState(index_level);
                }

                // When the scroll ends, the point gets ClosePoint's defaults. Level 7 also unlocks
                // the go_level_9 point the same way.
                rbp_script script = go_level_point.GetComponent<rbp_script>();
                script.flag_enabled = true;
                script.flag_battle = true;
                script.flag_crown = false;
                script.flag_gold = false;
                script.nStars = 0;

                if (index_level == 7)
                {
                    script = go_level_9.GetComponent<rbp_script>();
                    script.flag_enabled = true;
                    script.flag_battle = true;
                    script.flag_crown = false;
                    script.flag_gold = false;
                    script.nStars = 0;
                }
                v2_offset = new Vector2(-0.5f, -0.5f);
            }

            // Only levels 2 to 8 and 10 to 12 get here, since VisiblePoint never animates levels 1
            // and 9.
            if (index_level < 7)
            {
                go_path[index_level - 1].transform.renderer.material.SetTextureOffset("_MainTex", v2_offset);
            }
            else if (index_level == 7)
            {
                go_path[index_level - 1].transform.renderer.material.SetTextureOffset("_MainTex", v2_offset);
                go_path[index_level].transform.renderer.material.SetTextureOffset("_MainTex", v2_offset);
            }
            else if (index_level == 8)
            {
                go_path[index_level].transform.renderer.material.SetTextureOffset("_MainTex", v2_offset);
            }
            else
            {
                go_path[index_level - 1].transform.renderer.material.SetTextureOffset("_MainTex", v2_offset);
            }
        }
    }
}
