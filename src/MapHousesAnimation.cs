/*
 * Switches map buildings between ruined and built looks by toggling renderers. Start scans the
 * children of each building and arrow object by name and caches the ruin, animation-layer and star
 * objects per slot. SetHouseState then shows or hides these for one building, so Start must have
 * run first. A building's look combines its base renderer, its ruin object, up to three animation
 * layers, up to nine stars and, for most buildings, a hint arrow.
 */
using System;
using UnityEngine;

public class MapHousesAnimation : MonoBehaviour
{
    /// <summary>
    /// Base objects for eight buildings; the slot is the building number minus 2.
    /// </summary>
    public GameObject[] go_houses = new GameObject[8];

    /// <summary>
    /// Filled in Start from each building's children. A slot stays null if no child name matches.
    /// </summary>
    private GameObject[] go_house_state_destr = new GameObject[8];

    private GameObject[] go_house_state_anim1 = new GameObject[8];

    private GameObject[] go_house_state_anim2 = new GameObject[8];

    private GameObject[] go_house_state_anim3 = new GameObject[8];

    /// <summary>
    /// Star objects per building in columns 1 to 9; column 0 is never filled.
    /// </summary>
    private GameObject[,] go_house_stars = new GameObject[8, 10];

    public GameObject[] go_anim_icon = new GameObject[7];

    private GameObject[] go_anim_icon_inside = new GameObject[7];

    private void Start()
    {
        // Names are matched by substring, so any child whose name contains star_003 fills column
        // 3. If several children match, the last one in child order wins.
        for (int i = 0; i < this.go_houses.Length; i++)
        {
            Transform tr_house = this.go_houses[i].transform;
            for (int j = 0; j < tr_house.childCount; j++)
            {
                Transform child = tr_house.GetChild(j);
                if (child.gameObject.name.IndexOf("destr") != -1)
                {
                    this.go_house_state_destr[i] = child.gameObject;
                }
                if (child.gameObject.name.IndexOf("anim_001") != -1)
                {
                    this.go_house_state_anim1[i] = child.gameObject;
                }
                if (child.gameObject.name.IndexOf("anim_002") != -1)
                {
                    this.go_house_state_anim2[i] = child.gameObject;
                }
                if (child.gameObject.name.IndexOf("anim_003") != -1)
                {
                    this.go_house_state_anim3[i] = child.gameObject;
                }
                if (child.gameObject.name.IndexOf("star_001") != -1)
                {
                    this.go_house_stars[i, 1] = child.gameObject;
                }
                if (child.gameObject.name.IndexOf("star_002") != -1)
                {
                    this.go_house_stars[i, 2] = child.gameObject;
                }
                if (child.gameObject.name.IndexOf("star_003") != -1)
                {
                    this.go_house_stars[i, 3] = child.gameObject;
                }
                if (child.gameObject.name.IndexOf("star_004") != -1)
                {
                    this.go_house_stars[i, 4] = child.gameObject;
                }
                if (child.gameObject.name.IndexOf("star_005") != -1)
                {
                    this.go_house_stars[i, 5] = child.gameObject;
                }
                if (child.gameObject.name.IndexOf("star_006") != -1)
                {
                    this.go_house_stars[i, 6] = child.gameObject;
                }
                if (child.gameObject.name.IndexOf("star_007") != -1)
                {
                    this.go_house_stars[i, 7] = child.gameObject;
                }
                if (child.gameObject.name.IndexOf("star_008") != -1)
                {
                    this.go_house_stars[i, 8] = child.gameObject;
                }
                if (child.gameObject.name.IndexOf("star_009") != -1)
                {
                    this.go_house_stars[i, 9] = child.gameObject;
                }
            }
        }
        for (int k = 0; k < this.go_anim_icon.Length; k++)
        {
            // Each arrow object contributes the child whose name contains arrow_anim, and only
            // that child's renderer is toggled later.
            Transform tr_icon = this.go_anim_icon[k].transform;
            for (int l = 0; l < tr_icon.childCount; l++)
            {
                Transform child_icon = tr_icon.GetChild(l);
                if (child_icon.gameObject.name.IndexOf("arrow_anim") != -1)
                {
                    this.go_anim_icon_inside[k] = child_icon.gameObject;
                }
            }
        }
    }

    /// <summary>
    /// Shows the building as ruined with its arrow on, the same as calling SetHouseState with only
    /// the building number.
    /// </summary>
    public bool ResetHouseState(int n_house_name)
    {
        return this.SetHouseState(n_house_name, false, false, 0);
    }

    /// <summary>
    /// Shows one building either ruined (flag_build false) or built. When built, animation layers
    /// are on only if flag_anim is set, and the first n_stars stars are lit. Returns true whenever
    /// it completes.
    /// </summary>
    public bool SetHouseState(int n_house_name, bool flag_build = false, bool flag_anim = false, int n_stars = 0)
    {
        // Building numbers start at 2 in the array, so building 2 is slot 0 and 9 is slot 7.
        // Building 1 gives -1 and fails on the first array read.
        int n_house_index = n_house_name - 2;
        if (!flag_build)
        {
            // The base and ruin objects are read without a null check, so both must exist for any
            // building passed.
            this.go_houses[n_house_index].renderer.enabled = false;
            this.go_house_state_destr[n_house_index].renderer.enabled = true;
            // Animation layers are null-checked, so a building may lack any of them.
            if (this.go_house_state_anim1[n_house_index] != null)
            {
                this.go_house_state_anim1[n_house_index].renderer.enabled = false;
            }
            if (this.go_house_state_anim2[n_house_index] != null)
            {
                this.go_house_state_anim2[n_house_index].renderer.enabled = false;
            }
            if (this.go_house_state_anim3[n_house_index] != null)
            {
                this.go_house_state_anim3[n_house_index].renderer.enabled = false;
            }
            // Slots 0 and 1 (buildings 2 and 3) skip the stars, so their star columns are never
            // read. For other buildings, all nine star objects must exist.
            if (n_house_index != 0 && n_house_index != 1)
            {
                for (int i = 1; i <= 9; i++)
                {
                    this.go_house_stars[n_house_index, i].renderer.enabled = false;
                }
            }
            // A ruined building shows its hint arrow and a built one hides it. Arrow slot 0 is
            // building 2; building 3 has no arrow, so arrow slots 1 to 6 map to buildings 4 to 9.
            if (n_house_name == 2)
            {
                this.go_anim_icon_inside[0].renderer.enabled = true;
            }
            else if (n_house_name == 4)
            {
                this.go_anim_icon_inside[1].renderer.enabled = true;
            }
            else if (n_house_name == 5)
            {
                this.go_anim_icon_inside[2].renderer.enabled = true;
            }
            else if (n_house_name == 6)
            {
                this.go_anim_icon_inside[3].renderer.enabled = true;
            }
            else if (n_house_name == 7)
            {
                this.go_anim_icon_inside[4].renderer.enabled = true;
            }
            else if (n_house_name == 8)
            {
                this.go_anim_icon_inside[5].renderer.enabled = true;
            }
            else if (n_house_name == 9)
            {
                this.go_anim_icon_inside[6].renderer.enabled = true;
            }
        }
        else
        {
            // Built: the base is shown, the ruin hidden, and the layers follow flag_anim.
            this.go_houses[n_house_index].renderer.enabled = true;
            this.go_house_state_destr[n_house_index].renderer.enabled = false;
            if (flag_anim)
            {
                if (this.go_house_state_anim1[n_house_index] != null)
                {
                    this.go_house_state_anim1[n_house_index].renderer.enabled = true;
                }
                if (this.go_house_state_anim2[n_house_index] != null)
                {
                    this.go_house_state_anim2[n_house_index].renderer.enabled = true;
                }
                if (this.go_house_state_anim3[n_house_index] != null)
                {
                    this.go_house_state_anim3[n_house_index].renderer.enabled = true;
                }
            }
            else
            {
                if (this.go_house_state_anim1[n_house_index] != null)
                {
                    this.go_house_state_anim1[n_house_index].renderer.enabled = false;
                }
                if (this.go_house_state_anim2[n_house_index] != null)
                {
                    this.go_house_state_anim2[n_house_index].renderer.enabled = false;
                }
                if (this.go_house_state_anim3[n_house_index] != null)
                {
                    this.go_house_state_anim3[n_house_index].renderer.enabled = false;
                }
            }
            if (n_house_index != 0 && n_house_index != 1)
            {
                // n_stars 0 hides all nine stars.
                if (n_stars == 0)
                {
                    for (int j = 1; j <= 9; j++)
                    {
                        this.go_house_stars[n_house_index, j].renderer.enabled = false;
                    }
                }
                else
                {
                    // The first n_stars stars are lit and the rest hidden. For n_stars 3, columns
                    // 1 to 3 are lit, then l = 3 to 8 hides columns 4 to 9. For n_stars 9, all are
                    // lit and the second loop is skipped. n_stars must stay within 0 to 9, since
                    // column 10 is outside the array.
                    for (int k = 1; k <= n_stars; k++)
                    {
                        this.go_house_stars[n_house_index, k].renderer.enabled = true;
                    }
                    if (n_stars < 9)
                    {
                        for (int l = n_stars; l < 9; l++)
                        {
                            this.go_house_stars[n_house_index, l + 1].renderer.enabled = false;
                        }
                    }
                }
            }
            // Uses the same building-to-arrow mapping as the ruined branch, here hiding the arrow.
            // Building 3 leaves every arrow untouched.
            if (n_house_name == 2)
            {
                this.go_anim_icon_inside[0].renderer.enabled = false;
            }
            else if (n_house_name == 4)
            {
                this.go_anim_icon_inside[1].renderer.enabled = false;
            }
            else if (n_house_name == 5)
            {
                this.go_anim_icon_inside[2].renderer.enabled = false;
            }
            else if (n_house_name == 6)
            {
                this.go_anim_icon_inside[3].renderer.enabled = false;
            }
            else if (n_house_name == 7)
            {
                this.go_anim_icon_inside[4].renderer.enabled = false;
            }
            else if (n_house_name == 8)
            {
                this.go_anim_icon_inside[5].renderer.enabled = false;
            }
            else if (n_house_name == 9)
            {
                this.go_anim_icon_inside[6].renderer.enabled = false;
            }
        }
        return true;
    }
}
