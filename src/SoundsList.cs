using UnityEngine;

public class SoundsList : MonoBehaviour {

    /************
     * Musics
     * */
    [Header ("Musics")]
    public RefAudioClip m_ingame1;
    public RefAudioClip m_ingame2;
    public RefAudioClip m_ingame3;
    public RefAudioClip m_ingame4;
    public RefAudioClip m_ingame5;
    public RefAudioClip m_ingame6;
    public RefAudioClip m_menu;
    public RefAudioClip m_defeat;
    public RefAudioClip m_victory;

    /************
     * Jingles
     * */
    [Header("Jingles")]
    public RefAudioClip j_daily;
    public RefAudioClip j_defeat;

    /**************
     * SFX menus
     * **************/
    [Header("SFX menu")]
    public RefAudioClip sfx_back;
    public RefAudioClip sfx_buy;
    public RefAudioClip sfx_click;
    public RefAudioClip sfx_cutSounds;
    public RefAudioClip sfx_haveFun;
    public RefAudioClip sfx_nextImage;
    public RefAudioClip sfx_nextPage;
    public RefAudioClip sfx_start;
    public RefAudioClip sfx_menu_wrong;

    /***************
     * SFX in game
     * *************/
    [Header("SFX in game")]
    public RefAudioClip sfx_achievement;
    public RefAudioClip sfx_coinsLoop;
    public RefAudioClip sfx_find1;
    public RefAudioClip sfx_find2;
    public RefAudioClip sfx_find3;
    public RefAudioClip sfx_find4;
    public RefAudioClip sfx_find5;
    public RefAudioClip sfx_find6;
    public RefAudioClip sfx_find7;
    public RefAudioClip sfx_find8;
    public RefAudioClip sfx_fingerLoop;
    public RefAudioClip sfx_fingerPush;
    public RefAudioClip sfx_fingearRealease;
    public RefAudioClip sfx_gong;
    public RefAudioClip sfx_hints;
    public RefAudioClip sfx_loosetime;
    public RefAudioClip sfx_pause;
    public RefAudioClip sfx_star1;
    public RefAudioClip sfx_star2;
    public RefAudioClip sfx_star3;
    public RefAudioClip sfx_tac;
    public RefAudioClip sfx_tic;
    public RefAudioClip[] sfx_wrong;      // random sounds for wrong clicks
    

    /**********************
     * Singleton instance
     * ***********************/
    private static SoundsList instance = null;
    /// <summary>
    /// Returns null until some instance's Awake has run, so code that reads it from another Awake
    /// can get null depending on execution order.
    /// </summary>
    public static SoundsList I
    {
       get { return instance; }
    }

    void Awake()
    {
        // keep the first instance only
        if (instance != null && instance != this)
        {
            return ;
        }

        instance = this;
    }

    void Start ()
    {
       
    }
	
    void Update()
    {

    }
}
