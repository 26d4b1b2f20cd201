/*
 * Keeps one persistent music player and three positional ambience sources, and switches their
 * clips and volumes through numbered game states. Awake makes the first instance the singleton,
 * keeps it across scene loads and adds a looping 2D music source. Start binds the three ambience
 * sources and starts all four playing silently, so later states only change volume, pan and range.
 * SetCurrentState is the entry point other code calls: it records n_current_state and uses
 * CurrentVolume, which mirrors the Global_Music_Volume preference. flag_music_start_game and
 * n_cam_aud_src_num carry choices from one state to the next, and StartBattleSound fades level
 * music in after a delay.
 */
using UnityEngine;
using System.Collections;

public class AudioBackground : MonoBehaviour
{
    /// <summary>
    /// Ambience sources placed in the world. Start gives them clips 1 to 3 of arrAudioClip, and
    /// array index 0..2 matches n_cam_aud_src_num 1..3.
    /// </summary>
    public AudioSource[] audio_src_map = new AudioSource[3];
    /// <summary>
    /// Index 0 is the music source's first clip, 1 to 3 are ambience, 5 and 6 are the win and
    /// defeat fanfares, and 7 is the replay intro.
    /// </summary>
    public AudioClip[] arrAudioClip = new AudioClip[12];
    /// <summary>
    /// Level music, indexed by GameControl.GetCurrentLevelVal() in states 5 and 11, so that value
    /// must fall within these 13 entries.
    /// </summary>
    public AudioClip[] arrLevelClip = new AudioClip[13]; 

    /// <summary>
    /// Flipped by SetMusicOnOff and recomputed from the stored volume by GetMusicOnOff.
    /// </summary>
    private bool flag_music_enable = true;
    private TouchControl touch_ctrl;

    Transform camera_transform;
    Transform audio_01_transform, audio_02_transform, audio_03_transform;
    private AudioSource SoundSource;
    private AudioSource audio_city;
    /// <summary>
    /// 1-based number of the ambience source nearest the camera, set by states 3 and 7. While it is
    /// -1 it matches no branch in states 4, 6 and 10, so those states leave the ambience untouched.
    /// </summary>
    private int n_cam_aud_src_num = -1;
   
    /// <summary>
    /// Last state applied. States 4, 6, 7 and 11 can store a different number than the one
    /// requested; for example, 7 records 3 and 11 records 5.
    /// </summary>
    public int n_current_state = 0;

    /// <summary>
    /// True until state 5, 7 or 11 starts a level. While it is true, states 3, 4 and 6 act on the
    /// music source instead of the ambience.
    /// </summary>
    private bool flag_music_start_game = true;

    /// <summary>
    /// Volume given to whichever sources are active; 0 means music is off. It is reloaded from
    /// Global_Music_Volume, which defaults to 0.
    /// </summary>
    public float CurrentVolume = 1.0f;

    private static AudioBackground instance = null;
 
    public static AudioBackground Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // A second copy destroys its whole game object and returns before it can add another
        // AudioSource.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);

        // Pan level 0 makes the music play as 2D whatever its position; it loops with no doppler
        // and starts silent.
        SoundSource = this.gameObject.AddComponent("AudioSource") as AudioSource;
        SoundSource.rolloffMode = AudioRolloffMode.Linear;
        SoundSource.loop = true;
        SoundSource.spread = 180.0f;
        SoundSource.dopplerLevel = (float)0;
        SoundSource.clip = arrAudioClip[0];
        SoundSource.volume = (float)0;
        SoundSource.panLevel = (float)0;
        SoundSource.playOnAwake = true;
    }
    // Use this for initialization
    void Start()
    {
        // Update repeats this lookup while touch_ctrl is still null.
        GameObject go = GameObject.Find("Main Camera");
        camera_transform = go.transform;
        touch_ctrl = go.GetComponent<TouchControl>();
        
        audio_01_transform = audio_src_map[0].transform;
        audio_02_transform = audio_src_map[1].transform;
        audio_03_transform = audio_src_map[2].transform;

        // Each ambience source is 3D with a 10-unit max distance and starts playing at volume 0.
        // Later states only change volume, pan and range, so the loops never restart.
        audio_src_map[0].clip = arrAudioClip[1];
        audio_src_map[0].panLevel = (float)1;
        audio_src_map[0].maxDistance = (float)10;
        audio_src_map[0].volume = (float)0;        
        audio_src_map[0].Play();

        audio_src_map[1].clip = arrAudioClip[2];
        audio_src_map[1].panLevel = (float)1;
        audio_src_map[1].maxDistance = (float)10;
        audio_src_map[1].volume = (float)0;
        audio_src_map[1].Play();

        audio_src_map[2].clip = arrAudioClip[3];
        audio_src_map[2].panLevel = (float)1;
        audio_src_map[2].maxDistance = (float)10;
        audio_src_map[2].volume = (float)0; 
        audio_src_map[2].Play();

        SoundSource.volume = (float)0;
        SoundSource.Play();

        // This is read after every source has started at volume 0, so nothing is audible until a
        // state applies the volume.
        CurrentVolume = PlayerPrefs.GetFloat("Global_Music_Volume", 0);
    }

    /// <summary>
    /// On or off comes only from the stored volume: exactly 0 is off and any other value is on.
    /// CurrentVolume is refreshed as a side effect.
    /// </summary>
    public bool GetMusicOnOff()
    {
        CurrentVolume = PlayerPrefs.GetFloat("Global_Music_Volume", 0);
        if(CurrentVolume == 0)
            flag_music_enable = false;
        else
            flag_music_enable = true;
         
        return flag_music_enable;
    }

    /// <summary>
    /// This flips the in-memory flag, not the stored volume, so GetMusicOnOff keeps the flag
    /// current. Turning music on always sets volume 1. Turning it off mutes the music and all three
    /// ambience sources at once and saves 0.
    /// </summary>
    public bool SetMusicOnOff()
    {
        flag_music_enable = (flag_music_enable) ? false : true;

        if (flag_music_enable)
        {
            CurrentVolume = 1.0f;

            PlayerPrefs.SetFloat("Global_Music_Volume", CurrentVolume);
            // States 5 and above are not reapplied, so in battle or on a result screen sound comes
            // back only when the next state is set.
            if (n_current_state == 0 || n_current_state == 1 || n_current_state == 2 || n_current_state == 3 || n_current_state == 4)
            {
                SetCurrentState(n_current_state);
            }
        }
        else
        {
            CurrentVolume = 0;

            SoundSource.volume = CurrentVolume;
            for (int i = 0; i < 3; i++)
                audio_src_map[i].volume = CurrentVolume;

            PlayerPrefs.SetFloat("Global_Music_Volume", CurrentVolume);
        }
         
        return flag_music_enable;
    }

    /// <summary>
    /// Applies the stored volume to the Audio_city_01 source of the loaded scene; nothing happens
    /// when that object is absent.
    /// </summary>
    public void SetVolumeAudioCity()
    {
        GameObject audio_city_go = GameObject.Find("Audio_city_01");
        if (audio_city_go != null)
        {
            audio_city = audio_city_go.GetComponent<AudioSource>();

            CurrentVolume = PlayerPrefs.GetFloat("Global_Music_Volume", 0);
            audio_city.volume = CurrentVolume;
        }
    }

    /// <summary>
    /// Each state sets volume, pan and range on the music and ambience sources, and some states
    /// swap the music clip and restart it.
    /// </summary>
    public void SetCurrentState(int n_state, int n_level = -1)
    {
        /*0 - globus_screen (NO-NO-NO)
		1 - globus_screen (mus)
		2 - start_level (mus)			
		3 - level_start (amb + mus new levels)
        4 - battle_start(mus restart)
		5 - battle (amMUTE + mus MUTE)		
		6 - battle_monster (mus)		
		7 - level_start (amb + mus new game)
        8 - win_screen (mus win fanfar)
        9 - defeat_screen (mus defeat fanfar)
        10 - replay_level(screen) (amb old levels)
        11 - replay_level(game) (amb + mus replay)*/

        float dist01, dist02, dist03;

        // Values outside 0..12 fall through, as does 12, which has no branch; none of them change
        // n_current_state.
        if (n_state >= 0 && n_state <= 12)
        {
            // State 0 silences everything without stopping playback, so raising a volume later
            // resumes the loops where they are.
            if (n_state == 0)
            {
                audio_src_map[0].volume = (float)0;
                audio_src_map[1].volume = (float)0;
                audio_src_map[2].volume = (float)0;

                SoundSource.volume = (float)0;
                n_current_state = 0;
            }
            // State 1 sets the volume to 1 and saves it, even if the player had turned music off.
            if (n_state == 1)
            {
                audio_src_map[0].volume = (float)0;
                audio_src_map[1].volume = (float)0;
                audio_src_map[2].volume = (float)0;

                CurrentVolume = 1.0f;
                PlayerPrefs.SetFloat("Global_Music_Volume", CurrentVolume);
                SoundSource.volume = CurrentVolume;
                n_current_state = 1;
            }
            else if (n_state == 2)
            {
                // All three ambience sources go back to 3D with range 10 at CurrentVolume, and the
                // music is muted. This undoes the 2D setting that states 3, 7 and 10 give the
                // nearest source.
                audio_src_map[0].maxDistance = (float)10.0;
                audio_src_map[1].maxDistance = (float)10.0;
                audio_src_map[2].maxDistance = (float)10.0;

                audio_src_map[0].panLevel = (float)1;
                audio_src_map[1].panLevel = (float)1;
                audio_src_map[2].panLevel = (float)1;

                audio_src_map[0].volume = CurrentVolume;
                audio_src_map[1].volume = CurrentVolume;
                audio_src_map[2].volume = CurrentVolume;

                SoundSource.loop = true;
                SoundSource.volume = (float)0;
                n_current_state = 2;
            }
            else if (n_state == 3)
            {
                // Ties go to the later source. For distances 5, 5 and 8, the test 5 < 5 is false
                // and 5 < 8 is true, which gives 2.
                dist01 = Vector3.Distance(camera_transform.position, audio_01_transform.position);
                dist02 = Vector3.Distance(camera_transform.position, audio_02_transform.position);
                dist03 = Vector3.Distance(camera_transform.position, audio_03_transform.position);

                if (dist01 < dist02)
                    n_cam_aud_src_num = (dist01 < dist03) ? 1 : 3;
                else
                    n_cam_aud_src_num = (dist02 < dist03) ? 2 : 3;

                // The nearest source becomes 2D with a 500 range so it is heard anywhere, at
                // CurrentVolume, and the other two are muted. On the first game start the ambience
                // is left as it is and the music plays at CurrentVolume.
                if (!flag_music_start_game)
                {
                    if (n_cam_aud_src_num == 1)
                    {
                        audio_src_map[0].panLevel = (float)0;
                        audio_src_map[0].maxDistance = (float)500;
                        audio_src_map[0].volume = CurrentVolume;
                        audio_src_map[1].volume = (float)0;
                        audio_src_map[2].volume = (float)0;
                    }
                    else if (n_cam_aud_src_num == 2)
                    {
                        audio_src_map[0].volume = (float)0;
                        audio_src_map[1].panLevel = (float)0;
                        audio_src_map[1].maxDistance = (float)500;
                        audio_src_map[1].volume = CurrentVolume;
                        audio_src_map[2].volume = (float)0;
                    }
                    else if (n_cam_aud_src_num == 3)
                    {
                        audio_src_map[0].volume = (float)0;
                        audio_src_map[1].volume = (float)0;
                        audio_src_map[2].panLevel = (float)0;
                        audio_src_map[2].maxDistance = (float)500;
                        audio_src_map[2].volume = CurrentVolume;
                    }
                }
                else
                {
                    SoundSource.volume = CurrentVolume;
                }
                n_current_state = 3;
            }
            else if (n_state == 4)
            {
                // On the first start only the recorded state changes, to 1. Otherwise the nearest
                // source returns to 3D with range 10, the other two rise to CurrentVolume, and 2
                // is recorded.
                if (flag_music_start_game == true)
                {
                    n_current_state = 1;
                }
                else
                {
                    if (n_cam_aud_src_num == 1)
                    {
                        audio_src_map[0].panLevel = (float)1;
                        audio_src_map[0].maxDistance = (float)10;
                        audio_src_map[1].volume = CurrentVolume;
                        audio_src_map[2].volume = CurrentVolume;
                    }
                    else if (n_cam_aud_src_num == 2)
                    {
                        audio_src_map[0].volume = CurrentVolume;
                        audio_src_map[1].panLevel = (float)1;
                        audio_src_map[1].maxDistance = (float)10;
                        audio_src_map[2].volume = CurrentVolume;
                    }
                    else if (n_cam_aud_src_num == 3)
                    {
                        audio_src_map[0].volume = CurrentVolume;
                        audio_src_map[1].volume = CurrentVolume;
                        audio_src_map[2].panLevel = (float)1;
                        audio_src_map[2].maxDistance = (float)10;
                    }
                    n_current_state = 2;
                }
            }
            else if (n_state == 5)
            {
                // The ambience is muted and the level's music restarts looping. Clearing
                // flag_music_start_game makes states 3, 4 and 6 use the ambience from now on.
                audio_src_map[0].volume = (float)0;
                audio_src_map[1].volume = (float)0;
                audio_src_map[2].volume = (float)0;

                SoundSource.clip = arrLevelClip[GameControl.GetCurrentLevelVal()];
                SoundSource.volume = CurrentVolume;
                SoundSource.loop = true;
                SoundSource.Play();

                flag_music_start_game = false;
                n_current_state = 5;
            }
            else if (n_state == 6)
            {
                // When SpawnManager reports wave 0, the sound of state 3 is raised again and 3 is
                // recorded. Any other wave raises the music and records 5.
                if (SpawnManager.GetCurrentWave() == 0)
                {
                    if (flag_music_start_game == true)
                    {
                        SoundSource.volume = CurrentVolume;
                    }
                    else
                    {
                        if (n_cam_aud_src_num == 1)
                        {
                            audio_src_map[0].volume = CurrentVolume;
                        }
                        else if (n_cam_aud_src_num == 2)
                        {
                            audio_src_map[1].volume = CurrentVolume;
                        }
                        else if (n_cam_aud_src_num == 3)
                        {
                            audio_src_map[2].volume = CurrentVolume;
                        }
                    }
                    n_current_state = 3;
                }
                else
                {
                    SoundSource.volume = CurrentVolume;
                    n_current_state = 5;
                }

            }
            else if (n_state == 7)
            {
                // Uses the same nearest-source choice as state 3, but applies it whatever the
                // flag. It then clears flag_music_start_game and records 3, leaving the music
                // volume untouched.
                SoundSource.loop = true;

                // sound for game level

                dist01 = Vector3.Distance(camera_transform.position, audio_01_transform.position);
                dist02 = Vector3.Distance(camera_transform.position, audio_02_transform.position);
                dist03 = Vector3.Distance(camera_transform.position, audio_03_transform.position);

                if (dist01 < dist02)
                    n_cam_aud_src_num = (dist01 < dist03) ? 1 : 3;
                else
                    n_cam_aud_src_num = (dist02 < dist03) ? 2 : 3;

                if (n_cam_aud_src_num == 1)
                {
                    audio_src_map[0].panLevel = (float)0;
                    audio_src_map[0].maxDistance = (float)500;
                    audio_src_map[0].volume = CurrentVolume;
                    audio_src_map[1].volume = (float)0;
                    audio_src_map[2].volume = (float)0;
                }
                else if (n_cam_aud_src_num == 2)
                {
                    audio_src_map[1].panLevel = (float)0;
                    audio_src_map[1].maxDistance = (float)500;
                    audio_src_map[0].volume = (float)0;
                    audio_src_map[1].volume = CurrentVolume;
                    audio_src_map[2].volume = (float)0;
                }
                else if (n_cam_aud_src_num == 3)
                {
                    audio_src_map[2].panLevel = (float)0;
                    audio_src_map[2].maxDistance = (float)500;
                    audio_src_map[0].volume = (float)0;
                    audio_src_map[1].volume = (float)0;
                    audio_src_map[2].volume = CurrentVolume;
                }

                flag_music_start_game = false;
                n_current_state = 3;
            }

            else if (n_state == 8)
            {
                // The win and defeat fanfares play once with loop off, replacing the current music
                // clip.
                SoundSource.clip = arrAudioClip[5];
                SoundSource.volume = CurrentVolume;
                SoundSource.loop = false;
                SoundSource.Play();
                n_current_state = 8;
            }
            else if (n_state == 9)
            {
                SoundSource.clip = arrAudioClip[6];
                SoundSource.volume = CurrentVolume;
                SoundSource.loop = false;
                SoundSource.Play();

                n_current_state = 9;
            }
            else if (n_state == 10)
            {
                // Mutes the music and makes the source picked by the last state 3 or 7 play as 2D,
                // keeping its own volume.
                SoundSource.volume = (float)0;

                if (n_cam_aud_src_num == 1)
                {
                    audio_src_map[0].panLevel = (float)0;
                    audio_src_map[0].maxDistance = (float)500;
                    audio_src_map[1].volume = (float)0;
                    audio_src_map[2].volume = (float)0;
                }
                else if (n_cam_aud_src_num == 2)
                {
                    audio_src_map[0].volume = (float)0;
                    audio_src_map[1].panLevel = (float)0;
                    audio_src_map[1].maxDistance = (float)500;
                    audio_src_map[2].volume = (float)0;
                }
                else if (n_cam_aud_src_num == 3)
                {
                    audio_src_map[0].volume = (float)0;
                    audio_src_map[1].volume = (float)0;
                    audio_src_map[2].panLevel = (float)0;
                    audio_src_map[2].maxDistance = (float)500;
                }

                n_current_state = 10;
            }
            else if (n_state == 11)
            {
                audio_src_map[0].volume = (float)0;
                audio_src_map[1].volume = (float)0;
                audio_src_map[2].volume = (float)0;

                // Plays clip 7 once. StartBattleSound then swaps in the level music after 2
                // seconds and fades it in, while the state is recorded as 5.
                SoundSource.clip = arrAudioClip[7];
                SoundSource.volume = CurrentVolume;
                SoundSource.loop = false;
                SoundSource.Play();

                StartCoroutine(StartBattleSound());

                flag_music_start_game = false;
                n_current_state = 5;
            }
        }
    }

    IEnumerator StartBattleSound()
    {
        // The fade factor is taken once, from the delta time of the starting frame, divided by 3
        // at time scale 3. A zero delta falls back to the per-slot stored default, which is 0.016.
        float f_update_time = (Time.timeScale == 3.0f) ? Time.deltaTime / 3.0f : Time.deltaTime;
        if (f_update_time == 0) //for starting slow down
            f_update_time = PlayerPrefs.GetFloat(GameControl.gameSlot+"_default_fps", 0.016f);

        yield return new WaitForSeconds((float)2.0);

        SoundSource.clip = arrLevelClip[GameControl.GetCurrentLevelVal()];
        SoundSource.volume = (float)0;
        SoundSource.loop = true;
        SoundSource.Play();

        while (true)
        {
            // Setting state 0 during the fade stops it and silences the music.
            if (n_current_state == 0)
            {
                SoundSource.volume = 0f;
                yield break;
            }

            // Each frame closes a fraction f_update_time of the remaining gap. With CurrentVolume
            // 1 and a factor of 0.016, the volume reaches 0.9 after about 143 frames. With
            // CurrentVolume 0, the test below ends the fade at once.
            SoundSource.volume = Mathf.Lerp(SoundSource.volume, CurrentVolume, f_update_time);
            if (SoundSource.volume >= CurrentVolume - 0.1f)
                yield break;
            yield return null;
        }
    }

    /// <summary>
    /// Passing true makes states 3, 4 and 6 treat the next level as the first start of the game.
    /// </summary>
    public void SetFlagMusicStartGame(bool flag)
    {
        flag_music_start_game = flag;
    }

    public int GetCurrentState()
    {
        return n_current_state;
    }

    /// <summary>
    /// Returns null for an index outside arrAudioClip instead of throwing.
    /// </summary>
    public AudioClip GetClip(int i)
    {
        if (i >= 0 && i < arrAudioClip.Length)
        {
            return arrAudioClip[i];
        }
        return null;
    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed component compares equal to null in Unity, so when a scene load replaces the
        // camera, this picks up the new one.
        if (touch_ctrl == null)
        {
            GameObject go = GameObject.Find("Main Camera");
            if (go != null)
            {
                camera_transform = go.transform;
                touch_ctrl = go.GetComponent<TouchControl>();
            }
        }
    }
}
