/*
 * Plays background music chosen through public request flags that other scripts raise. Each frame,
 * boolSwitcher first narrows the flags down to one, then boolDetector acts on it. noMusic stops
 * playback. Any other flag loads its clip from musicLibrary, starts it and clears itself, so a
 * track starts once per request and keeps playing until another request arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class MusicPlayerScript : MonoBehaviour
{

    public bool lizardMusic;
    public bool foxAppears;
    public bool foxHatches;
    public bool idleMusic;
    public bool noMusic;
    public bool babyMusic;
    public List<AudioClip> musicLibrary;


    AudioSource musicSource; 

    // Start is called before the first frame update
    void Start()
    {
        musicSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        boolSwitcher();
        boolDetector();
    }

    //make so only ONE bool is possible at once

    void boolSwitcher()
    {
        // The checks run in declaration order and each true flag clears every other one, so the
        // first true flag wins. For example, with noMusic and foxHatches both set, the foxHatches
        // block clears noMusic and the fox track plays.
        if(lizardMusic == true)
        {
            foxAppears = false;
            foxHatches = false;
            idleMusic = false;
            noMusic = false;
            babyMusic = false;
        }
        if (foxAppears == true)
        {
            lizardMusic = false;
            foxHatches = false;
            idleMusic = false;
            noMusic = false;
            babyMusic = false;
        }
        if (foxHatches == true)
        {
            lizardMusic = false;
            foxAppears = false;
            idleMusic = false;
            noMusic = false;
            babyMusic = false;
        }
        if (idleMusic == true)
        {
            lizardMusic = false;
            foxAppears = false;
            foxHatches = false;
            noMusic = false;
            babyMusic = false;
        }
        if (noMusic == true)
        {
            lizardMusic = false;
            foxAppears = false;
            foxHatches = false;
            idleMusic = false;
            babyMusic = false;
        }
        if (babyMusic == true)
        {
            lizardMusic = false;
            foxAppears = false;
            foxHatches = false;
            idleMusic = false;
            noMusic = false;
        }
    }


    void boolDetector()
    {
        // noMusic is never cleared here, so playback is stopped every frame until another flag's
        // block in boolSwitcher clears it.
        if (noMusic == true)
        {
            musicSource.Stop();
        }
        else if (lizardMusic == true)
        {
            // Indices 0 to 4 map to the five tracks in this chain, so musicLibrary needs at least
            // five clips.
            musicSource.clip = musicLibrary[0];
            musicSource.Play();
            lizardMusic = false;
        }
        else if (foxAppears == true)
        {
            musicSource.clip = musicLibrary[1];
            musicSource.Play();
            foxAppears = false;
        }
        else if (foxHatches == true)
        {
            musicSource.clip = musicLibrary[2];
            musicSource.Play();
            foxHatches = false;
        }
        else if (idleMusic == true)
        {
            musicSource.clip = musicLibrary[3];
            musicSource.Play();
            idleMusic = false;
        }
        else if (babyMusic == true)
        {
            musicSource.clip = musicLibrary[4];
            musicSource.Play();
            babyMusic = false;
        }
    }
}
