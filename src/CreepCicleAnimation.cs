/*
 * Animates a creep sprite by choosing a texture and scrolling its UV offset every frame. The
 * parent's yaw, or the grandparent's for a shadow, picks one of twelve direction textures. The
 * creep's state on its UnitCreep picks among the normal, casting and dead sets. Elapsed time
 * multiplied by the frame rate selects a cell in a uvAnimationTileX by uvAnimationTileY sheet.
 * Update also restarts the cycle when a cast or death begins, can clear the creep's cast flag, and
 * freezes the death sequence on its last drawn cell.
 */
using System;
using UnityEngine;

public class CreepCicleAnimation : MonoBehaviour
{
    public UnitCreep unit_creep;

    /// <summary>
    /// Sheet grid size. The product of the two values is the number of cells in one cycle: 16 for
    /// the default 4 by 4 sheet.
    /// </summary>
    public float uvAnimationTileX = 4f;

    public float uvAnimationTileY = 4f;

    public float framesPerSecond = 10f;

    public float framesPerSecondDead = 10f;

    public float framesPerSecondTroll = 10f;

    /// <summary>
    /// Set once the creep reports dead. From the next frame on, it lets the death cycle freeze
    /// instead of looping.
    /// </summary>
    private bool flag_dead;

    /// <summary>
    /// Marks the shadow copy, whose creep is the grandparent of this object rather than the parent.
    /// </summary>
    public bool flag_shadow;

    /// <summary>
    /// When set, every state uses its 0 direction texture at cell 0, and the death freeze is
    /// skipped.
    /// </summary>
    public bool TestAnimation;

    private int index;

    private int sub_index;

    /// <summary>
    /// Cell drawn on the last completed frame, used to detect the wrap back to the start of the
    /// sheet.
    /// </summary>
    private int sub_index_prev;

    /// <summary>
    /// Seconds since the current cast cycle began; 0 means no cast cycle is running.
    /// </summary>
    private float magic_time;

    /// <summary>
    /// Seconds fed into the cell count. It is reset to 0 whenever a cycle must restart from cell 0.
    /// </summary>
    private float time;

    public bool flagTroll;

    /// <summary>
    /// Each state has twelve textures, chosen by index 0 to 11 in Update. The 0 texture covers yaw
    /// 345 to 15 degrees, and each following one covers the next 30 degrees.
    /// </summary>
    public Texture Texture_0;

    public Texture Texture_15;

    public Texture Texture_45;

    public Texture Texture_75;

    public Texture Texture_105;

    public Texture Texture_135;

    public Texture Texture_165;

    public Texture Texture_195;

    public Texture Texture_225;

    public Texture Texture_255;

    public Texture Texture_285;

    public Texture Texture_315;

    public Texture Texture_Dead_0;

    public Texture Texture_Dead_15;

    public Texture Texture_Dead_45;

    public Texture Texture_Dead_75;

    public Texture Texture_Dead_105;

    public Texture Texture_Dead_135;

    public Texture Texture_Dead_165;

    public Texture Texture_Dead_195;

    public Texture Texture_Dead_225;

    public Texture Texture_Dead_255;

    public Texture Texture_Dead_285;

    public Texture Texture_Dead_315;

    public Texture Texture_Magick_0;

    public Texture Texture_Magick_15;

    public Texture Texture_Magick_45;

    public Texture Texture_Magick_75;

    public Texture Texture_Magick_105;

    public Texture Texture_Magick_135;

    public Texture Texture_Magick_165;

    public Texture Texture_Magick_195;

    public Texture Texture_Magick_225;

    public Texture Texture_Magick_255;

    public Texture Texture_Magick_285;

    public Texture Texture_Magick_315;

    /// <summary>
    /// UV size of one cell, for example 0.25 by 0.25 on a 4 by 4 sheet.
    /// </summary>
    private Vector2 size;

    private Transform ThisT;

    private Transform ParrentT;

    private void Start()
    {
        this.size = new Vector2(1f / this.uvAnimationTileX, 1f / this.uvAnimationTileY);
        this.ThisT = base.transform;
        // The shadow sits one level deeper, so its creep is the grandparent. Start needs those
        // parents to exist.
        if (!this.flag_shadow)
        {
            this.ParrentT = base.transform.parent.gameObject.transform;
        }
        else
        {
            this.ParrentT = base.transform.parent.gameObject.transform.parent.gameObject.transform;
        }
        this.unit_creep = this.ParrentT.GetComponent<UnitCreep>();
    }

    private void Update()
    {
        // Rotation is forced every frame so the quad keeps one world orientation while the parent
        // turns. The turn shows through the texture choice instead.
        this.ThisT.rotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
        this.time += Time.deltaTime;
        // Cell = seconds × frames per second, wrapped to the sheet. At 10 fps, 1.23 s gives cell
        // 12, and 2.0 s gives 20 % 16 = 4.
        this.sub_index = (!this.flagTroll) ? (int)(this.time * this.framesPerSecond) : (int)(this.time * this.framesPerSecondTroll);
        this.sub_index = (int)(this.sub_index % (this.uvAnimationTileX * this.uvAnimationTileY));
        // While dead with HP at or below 0, a cell no later than the previous one means the cycle
        // wrapped or has not advanced. Update then returns before sub_index_prev changes. Once the
        // last cell has been drawn, every later cell compares as no later, so the sprite holds
        // that cell.
        if (this.flag_dead && this.unit_creep.HPAttribute.HP <= 0f && !this.TestAnimation)
        {
            if (this.sub_index <= this.sub_index_prev)
            {
                return;
            }
        }
        if (this.flag_dead && this.unit_creep.HPAttribute.HP <= 0f && !this.TestAnimation && this.sub_index <= this.sub_index_prev)
        {
            return;
        }
        if (this.unit_creep.fl_Cast_Animation)
        {
            // A new cast restarts the sheet from cell 0, so the casting sequence plays from its
            // first cell.
            if (this.magic_time == 0f)
            {
                this.sub_index = 0;
                this.time = 0f;
            }
            this.magic_time += Time.deltaTime;
            // One cycle lasts cells / fps seconds, for example 16 / 10 = 1.6 s. A troll loops its
            // cast cycle, restarting time while the cast flag stays set. Other creeps clear the
            // creep's cast flag after one cycle, which ends the casting textures.
            if (this.flagTroll)
            {
                if (this.magic_time > this.uvAnimationTileX * this.uvAnimationTileY / this.framesPerSecondTroll)
                {
                    this.sub_index = 0;
                    this.time = 0f;
                    this.magic_time = 0f;
                }
            }
            else if (this.magic_time > this.uvAnimationTileX * this.uvAnimationTileY / this.framesPerSecond)
            {
                this.unit_creep.fl_Cast_Animation = false;
                this.magic_time = 0f;
                this.sub_index = 0;
            }
        }
        // Yaw is taken in whole degrees, 0 to 359, and binned into 12 sectors of 30 degrees
        // centred on multiples of 30. For example, 100 falls in 75 to 105 and gives 3, and 350
        // gives 0.
        this.index = (int)this.ParrentT.rotation.eulerAngles.y;
        if ((this.index >= 345 && this.index <= 360) || (this.index >= 0 && this.index < 15))
        {
            this.index = 0;
        }
        else if (this.index >= 15 && this.index < 45)
        {
            this.index = 1;
        }
        else if (this.index >= 45 && this.index < 75)
        {
            this.index = 2;
        }
        else if (this.index >= 75 && this.index < 105)
        {
            this.index = 3;
        }
        else if (this.index >= 105 && this.index < 135)
        {
            this.index = 4;
        }
        else if (this.index >= 135 && this.index < 165)
        {
            this.index = 5;
        }
        else if (this.index >= 165 && this.index < 195)
        {
            this.index = 6;
        }
        else if (this.index >= 195 && this.index < 225)
        {
            this.index = 7;
        }
        else if (this.index >= 225 && this.index < 255)
        {
            this.index = 8;
        }
        else if (this.index >= 255 && this.index < 285)
        {
            this.index = 9;
        }
        else if (this.index >= 285 && this.index < 315)
        {
            this.index = 10;
        }
        else if (this.index >= 315 && this.index < 345)
        {
            this.index = 11;
        }
        if (this.unit_creep.GetDead())
        {
            this.flag_dead = true;
            // Only the first dead frame sees a rate different from the death rate, unless the two
            // rates are equal. So the rate switch and the restart from cell 0 happen once.
            if (this.framesPerSecond != this.framesPerSecondDead)
            {
                this.framesPerSecond = this.framesPerSecondDead;
                this.time = 0f;
                this.sub_index = 0;
            }
            if (this.TestAnimation)
            {
                base.renderer.material.mainTexture = this.Texture_Dead_0;
            }
            else
            {
                switch (this.index)
                {
                    case 0:
                        base.renderer.material.mainTexture = this.Texture_Dead_0;
                        break;
                    case 1:
                        base.renderer.material.mainTexture = this.Texture_Dead_15;
                        break;
                    case 2:
                        base.renderer.material.mainTexture = this.Texture_Dead_45;
                        break;
                    case 3:
                        base.renderer.material.mainTexture = this.Texture_Dead_75;
                        break;
                    case 4:
                        base.renderer.material.mainTexture = this.Texture_Dead_105;
                        break;
                    case 5:
                        base.renderer.material.mainTexture = this.Texture_Dead_135;
                        break;
                    case 6:
                        base.renderer.material.mainTexture = this.Texture_Dead_165;
                        break;
                    case 7:
                        base.renderer.material.mainTexture = this.Texture_Dead_195;
                        break;
                    case 8:
                        base.renderer.material.mainTexture = this.Texture_Dead_225;
                        break;
                    case 9:
                        base.renderer.material.mainTexture = this.Texture_Dead_255;
                        break;
                    case 10:
                        base.renderer.material.mainTexture = this.Texture_Dead_285;
                        break;
                    case 11:
                        base.renderer.material.mainTexture = this.Texture_Dead_315;
                        break;
                }
            }
            if (this.sub_index == this.uvAnimationTileX * this.uvAnimationTileY)
            {
                UnityEngine.Object.Destroy(this);
            }
        }
        else if ((!this.flag_shadow && this.unit_creep.fl_Cast_Animation) || (this.flag_shadow && this.unit_creep.HPAttribute.MagickShield != 0f))
        {
            // Reached for the main sprite while the cast flag is set, and for the shadow while
            // MagickShield is nonzero. Death takes precedence over both.
            if (this.TestAnimation)
            {
                base.renderer.material.mainTexture = this.Texture_Magick_0;
            }
            else
            {
                switch (this.index)
                {
                    case 0:
                        base.renderer.material.mainTexture = this.Texture_Magick_0;
                        break;
                    case 1:
                        base.renderer.material.mainTexture = this.Texture_Magick_15;
                        break;
                    case 2:
                        base.renderer.material.mainTexture = this.Texture_Magick_45;
                        break;
                    case 3:
                        base.renderer.material.mainTexture = this.Texture_Magick_75;
                        break;
                    case 4:
                        base.renderer.material.mainTexture = this.Texture_Magick_105;
                        break;
                    case 5:
                        base.renderer.material.mainTexture = this.Texture_Magick_135;
                        break;
                    case 6:
                        base.renderer.material.mainTexture = this.Texture_Magick_165;
                        break;
                    case 7:
                        base.renderer.material.mainTexture = this.Texture_Magick_195;
                        break;
                    case 8:
                        base.renderer.material.mainTexture = this.Texture_Magick_225;
                        break;
                    case 9:
                        base.renderer.material.mainTexture = this.Texture_Magick_255;
                        break;
                    case 10:
                        base.renderer.material.mainTexture = this.Texture_Magick_285;
                        break;
                    case 11:
                        base.renderer.material.mainTexture = this.Texture_Magick_315;
                        break;
                }
            }
        }
        else if (this.TestAnimation)
        {
            base.renderer.material.mainTexture = this.Texture_0;
        }
        else
        {
            // Normal set, used when neither the death nor the casting condition applies.
            switch (this.index)
            {
                case 0:
                    base.renderer.material.mainTexture = this.Texture_0;
                    break;
                case 1:
                    base.renderer.material.mainTexture = this.Texture_15;
                    break;
                case 2:
                    base.renderer.material.mainTexture = this.Texture_45;
                    break;
                case 3:
                    base.renderer.material.mainTexture = this.Texture_75;
                    break;
                case 4:
                    base.renderer.material.mainTexture = this.Texture_105;
                    break;
                case 5:
                    base.renderer.material.mainTexture = this.Texture_135;
                    break;
                case 6:
                    base.renderer.material.mainTexture = this.Texture_165;
                    break;
                case 7:
                    base.renderer.material.mainTexture = this.Texture_195;
                    break;
                case 8:
                    base.renderer.material.mainTexture = this.Texture_225;
                    break;
                case 9:
                    base.renderer.material.mainTexture = this.Texture_255;
                    break;
                case 10:
                    base.renderer.material.mainTexture = this.Texture_285;
                    break;
                case 11:
                    base.renderer.material.mainTexture = this.Texture_315;
                    break;
            }
        }
        if (this.TestAnimation)
        {
            this.index = 0;
            this.sub_index = 0;
        }
        // Converts the cell to a grid position. With 4 columns, cell 6 is column 2, row 1. Rows
        // count down from the top of the texture, so the offset is (2 × 0.25, 1 - 0.25 - 1 × 0.25)
        // = (0.5, 0.5).
        float x = (int)(this.sub_index % this.uvAnimationTileX);
        float y = (int)(this.sub_index / this.uvAnimationTileX);
        Vector2 v2_offset = new Vector2(x * this.size.x, 1f - this.size.y - y * this.size.y);
        base.renderer.material.SetTextureOffset("_MainTex", v2_offset);
        // The scale shows exactly one cell of the sheet.
        base.renderer.material.SetTextureScale("_MainTex", this.size);
        // Stored for the death freeze check on the next frame.
        this.sub_index_prev = this.sub_index;
    }
}
