/*
 * Keeps one persistent music player per game, gathers the tracks from Musics into an array, and
 * plays them by track or by array index. Play and Stop use that array, so starting one track stops
 * every other track that is playing. FadeIn and FadeOut run a coroutine that ramps a track's
 * source volume toward a per-track level read from SoundEventManager. The music preference turns
 * playback off: Play refuses to start anything, and Start stops all tracks when it reports false.
 */
using System.Collections;
using UnityEngine;
using Media;

public class Music : MonoBehaviour
{
    public const float fade_time = 0.3f;

    static Music instance = null;

    public static Music I { get { return instance; } }

    public bool configureMusics;
    public Media.Music[] musics;

    Media.Music music_menu;
    Media.Music music_ingame;
    Media.Music music_ingame2;
    Media.Music music_ingame3;
    Media.Music music_ingame4;
    Media.Music music_ingame5;
    Media.Music music_ingame6;
    Media.Music music_defeat;
    Media.Music music_victory;
    Media.Music latest_music;

    public int index = -1;

    void Awake()
    {

        // A later duplicate removes itself and its GameObject, so instance keeps pointing at the
        // first player.
        if (instance != null && instance != this)
        {
            Destroy(this);
            Destroy(gameObject);
            return;
        }
        instance = this;
        GameObject.DontDestroyOnLoad(this);
        AudioPlayerEx.MusicEnabled = true;
        AudioPlayerEx.Initialize(gameObject);

        music_menu = Musics.music_menu;
        music_ingame = Musics.music_ingame;
        music_ingame2 = Musics.music_ingame2;
        music_ingame3 = Musics.music_ingame3;
        music_ingame4 = Musics.music_ingame4;
        music_ingame5 = Musics.music_ingame5;
        music_ingame6 = Musics.music_ingame6;
        music_defeat = Musics.music_defeat;
        music_victory = Musics.music_victory;

        // Add music here.
        musics = new Media.Music[] { music_menu, music_ingame, music_ingame2, music_ingame3, music_ingame4, music_ingame5, music_ingame6, music_defeat, music_victory };
    }

    void Start()
    {
        Pref.I.Music.Do((b) =>
        {
            if (!b)
                Stop();
        });
    }

    public void Stop(Media.Music but = null)
    {
        foreach (var m in musics)
        {
            // Reference comparison keeps the track passed in running while its siblings stop; null
            // entries are skipped.
            if (!ReferenceEquals(m, but))
            {
                if (m != null && m.isPlaying)
                {
                    m.StopMusic();
                }
            }
        }
    }

    public void Play(Media.Music m)
    {
        // If no entry matches, i stays 0 and the first entry (the menu track) plays; a null m
        // matches the first null entry instead.
        var i = 0;
        for (int k = 0; k < musics.Length; ++k)
        {
            if (ReferenceEquals(musics[k], m))
            {
                i = k;
                break;
            }
        }

        Play(i);
    }

    public void Play(int i)
    {
        if (!Pref.I.Music.Value)
            return;

        if (!musics.Contains(i))
            return;

        var m = musics[i];
        if (m == null)
            return;
        // Asking again for the track already playing does nothing, so it does not restart.
        if (index == i && m.isPlaying)
            return;

        index = i;

        // Stop skips m itself, so only the other tracks are cut before m starts.
        Stop(m);
        m.PlayMusic();
        latest_music = m;
    }

    public void ResumeMusic()
    {
        // latest_music is set only by Play, so before any Play this passes null and takes the
        // fallback above.
        Play(latest_music);
    }

    public void FadeIn(Media.Music m)
    {
        if (m == null)
            return;
        if (m.isPlaying)
            return;
        StartCoroutine(DoFade(m, true, (t) => { return t; }));
    }

    public void FadeOut(Media.Music m)
    {
        if (!m.isPlaying)
            return;
        StartCoroutine(DoFade(m, false, (t) => { return 1.0f - t; }));
    }

    IEnumerator DoFade(Media.Music m, bool fadeIn, System.Func<float, float> map)
    {
        // For a fade-in, start is taken again after the wait, so the ramp begins at 0.
        float start = Time.time;
        if (fadeIn)
        {
            yield return new WaitForSeconds(fade_time);
            start = Time.time;
        }
        float musicVolume = 1;
        // A clip name with no case here keeps the target level at 1.
        switch (m.clip.name)
        {
            case "Music_ingame1":
                musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_ingame1).globalMulVolume;
                break;

            case "Music_ingame2":
                musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_ingame2).globalMulVolume;
                break;
            case "Music_ingame3":
                musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_ingame3).globalMulVolume;
                break;
            case "Music_ingame4":
                musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_ingame4).globalMulVolume;
                break;
            case "Music_ingame5":
                musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_ingame5).globalMulVolume;
                break;

            case "Music_ingame6":
                musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_ingame6).globalMulVolume;
                break;


            case "music_menu":
                musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_menu).globalMulVolume;
                break;


            case "music_defeat":
                musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_defeat).globalMulVolume;
                break;

            case "music_victory":
                musicVolume = SoundEventManager.I.findcfg(SoundsList.I.m_victory).globalMulVolume;
                break;
        }

        if (fadeIn)
            m.Play();
        for (; ; )
        {
            float t = Time.time - start;
            t /= fade_time;
            // t climbs from 0 in units of fade_time and stops at musicVolume; with musicVolume 0.5
            // and fade_time 0.3, a fade-in reaches 0.5 after 0.15 s.
            bool done = t > musicVolume;
            if (t < 0)
                t = 0;
            if (done)
                t = musicVolume;
            // Fade-out maps through 1 - t, so the volume falls from 1 to 1 - musicVolume (0 when
            // musicVolume is 1).
            m.source.volume = map(t);
            if (done)
                break;
            yield return null;
        }
        // Only a fade-out ends by stopping the track.
        if (!fadeIn)
            m.Stop();
    }
}
