/*
 * Draws a circular timer overlay in OnGUI. Start loads n_size numbered textures from Resources.
 * Each GUI pass maps the percent stored through SetPercent to one of those frames and draws it,
 * scaled around a pivot. Nothing is drawn outside roughly 0.5 to 99 percent.
 */
using UnityEngine;

public class CicleStartPointAnimation : MonoBehaviour
{
    private float percent;
    /// <summary>
    /// One-based number of the frame shown last. It starts at -1, so the first valid percent always
    /// counts as a change.
    /// </summary>
    private int index = -1;
    public int n_size = 25;
    private int frame_count;
    private Vector2 frame_size;
    public int uvAnimationTileX = 5;
    public int uvAnimationTileY = 5;
    public Transform timer_transform;
    private Texture2D[] textureTimer;
    public Rect timerRectTexture;
    public float indicatorScaleFactor;
    public Vector2 indicatorPivot;
    private bool timer_enabled;

    public float GetPercent()
    {
        return this.percent;
    }

    public void SetPercent(float f_percent)
    {
        this.percent = f_percent;
    }

    private void Start()
    {
        this.frame_size = new Vector2(1f / this.uvAnimationTileX, 1f / this.uvAnimationTileY);
        this.timer_transform = base.transform;
        this.timerRectTexture = new Rect(0f, 0f, 0f, 0f);
        this.indicatorScaleFactor = 0f;
        this.indicatorPivot = new Vector2(0f, 0f);
        this.textureTimer = new Texture2D[this.n_size];
        for (int i = 1; i <= this.n_size; i++)
        {
            // Numbers below 10 get an extra zero so names keep four digits: i = 7 gives
            // Timer/Timer_0007 and i = 12 gives Timer/Timer_0012. Frame i goes into slot i - 1.
            string str_path = (i >= 10) ? ("Timer/Timer_00" + i) : ("Timer/Timer_000" + i);
            this.textureTimer[i - 1] = (Texture2D)Resources.Load(str_path, typeof(Texture2D));
        }
    }

    private void OnGUI()
    {
        if (this.percent > 0.5 && this.percent < 98.0)
        {
            this.timer_enabled = true;
            // With n_size 25 each frame covers 4 percent, so percent 37 gives frame 9, drawn from
            // slot 8. Below 4 percent the frame is 0 and the timer is hidden.
            int n_percent_per_frame = 100 / this.n_size;
            int n_frame = (int)(this.percent / n_percent_per_frame);
            if (n_frame != this.index)
            {
                if (n_frame >= 1 && n_frame <= this.n_size)
                {
                    this.index = n_frame;
                }
                else
                {
                    this.timer_enabled = false;
                }
            }
        }
        else if (this.percent >= 98.0 && this.percent <= 99.0)
        {
            this.timer_enabled = true;
            this.index = 25;
        }
        else
        {
            this.timer_enabled = false;
        }
        if (this.timer_enabled)
        {
            // GUI.matrix is saved and restored so the scaling affects only this texture and not
            // later GUI drawing.
            Matrix4x4 matrix = GUI.matrix;
            GUIUtility.ScaleAroundPivot(new Vector2(this.indicatorScaleFactor, this.indicatorScaleFactor), this.indicatorPivot);
            GUI.DrawTexture(this.timerRectTexture, this.textureTimer[this.index - 1]);
            GUI.matrix = matrix;
        }
    }
}
