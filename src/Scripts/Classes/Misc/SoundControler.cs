/*
 * Plays named sounds through a lazily created singleton kept across scene loads. Init loads every
 * AudioClip under Resources/Audio into its own AudioSource on this object, keyed by clip name;
 * before that the dictionary is empty and PlaySound does nothing. The stopAllCoroutines flag is
 * set by StopAllSounds, cleared when a chained sequence starts, and polled by those sequences so
 * they can end early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundControler : MonoBehaviour {

    private static SoundControler _instance;

    Dictionary<string, AudioSource> clips = new Dictionary<string, AudioSource>();
    public bool stopAllCoroutines;
    public static SoundControler Instance{

        get{
            if (_instance == null)
            {
                _instance = new GameObject().AddComponent<SoundControler>();
                _instance.name = "SoundControler";
                _instance.DontDestroy();
            }
            return _instance;
        }
    }

    private SoundControler()
    {
    }

    void DontDestroy(Transform t = null)
    {
        if (t != null)
            DontDestroyOnLoad(t.gameObject);
        else
            DontDestroyOnLoad(transform.gameObject);
        
    }


    public int GetClipsCount()
    {
        return clips.Count;
    }
    
    public void Init(MainLoader l) {

        //Load Audio Clips, instance the audio source game objects
        LoadAudioOnce();

        Debug.Log("[AudioController{singleton, persistent, not 'overwrite' safe}] Initialised");
    }

    private void LoadAudioOnce() {

        AudioClip[] loadedClips = Resources.LoadAll<AudioClip>("Audio");


        // Each call adds a new AudioSource per clip. A repeated clip name replaces the dictionary
        // entry but leaves the earlier source on the object.
        foreach (AudioClip current in loadedClips) {
            AudioSource newGOAS = this.gameObject.AddComponent<AudioSource>();
            newGOAS.playOnAwake = false;
            newGOAS.clip = current;
            clips[current.name] = newGOAS;
        }
    }
    public void PlaySound(string soundName, bool withLoop = false)
    {
        // Unknown names are ignored without a log, unlike StopSound.
        if (clips.ContainsKey(soundName))
        {
            clips[soundName].loop = withLoop;
            clips[soundName].Play();
        }
    }

    public void StopSound(string soundName)
    {
        if (clips.ContainsKey(soundName))
        {
            Debug.Log("stopping "+soundName);
            clips[soundName].loop = false;
            clips[soundName].Stop();
        }
        else
        {
            Debug.LogError("No sound found: "+soundName);
        }
    }

    public void StopAllSounds()
    {
        stopAllCoroutines = true;
        foreach (var v in clips.Values)
        {
            v.loop = false;
            v.Stop();

        }
    }

    public void PlayTwoWithOverlay(string soundName1, string soundName2)
    {
        stopAllCoroutines = false;
        if (clips.ContainsKey(soundName1)&&clips.ContainsKey(soundName2))
        {
            StartCoroutine(DoOverlay(soundName1, soundName2));
        }
    }

    /// <summary>
    /// Waits the first clip's length in real time, unaffected by Time.timeScale, then loops the
    /// second. For a 2.5 s first clip, the loop starts about 2.5 s later unless StopAllSounds ran
    /// in between.
    /// </summary>
    private IEnumerator DoOverlay(string soundName1, string soundName2)
    {
        PlaySound(soundName1);
        float timeOut = Time.realtimeSinceStartup + clips[soundName1].clip.length;
        bool breakAll = false;
        while (Time.realtimeSinceStartup < timeOut)
        {
            if (stopAllCoroutines)
            {
                breakAll = true;
                break;
            }
            yield return null;
        }
        if(!stopAllCoroutines&&!breakAll)
            PlaySound(soundName2, true);
    }

    /// <summary>
    /// Must be run with StartCoroutine, and both names must be loaded or the dictionary indexer
    /// throws. It plays the clips in turn, each for its own length: with A of 3 s and B of 5 s, A
    /// starts at 0, B at about 3 and A again at about 8. The stop flag is checked only between
    /// clips, and the volumes set here stay on those sources.
    /// </summary>
    public IEnumerator PlayerTwoSoundsLooped(string soundName1, string soundName2,float volume1=1,float volume2=1)
    {
        clips[soundName1].loop = false;
        clips[soundName2].loop = false;
        clips[soundName1].volume = volume1;
        clips[soundName2].volume = volume2;
        
        stopAllCoroutines = false;
        bool br = false;
        Debug.LogWarning("start to playing sounds looped");
        while (br == false)
        {
            if (stopAllCoroutines)
            {
                br = true;
                break;
            }
            Debug.LogWarning("playing sounds looped");
            yield return StartCoroutine(PlayerTwoSounds(soundName1, soundName2));

            string swap = soundName2;
            soundName2 = soundName1;
            soundName1 = swap;
            yield return null;
        }
    }

    private IEnumerator PlayerTwoSounds(string soundName1, string soundName2)
    {
        PlaySound(soundName1);
        // This wait uses scaled game time, unlike DoOverlay's real-time wait.
        yield return new WaitForSeconds(clips[soundName1].clip.length);
        Debug.LogWarning("playing second music(" + soundName2 + ")");
        yield return null;
    }
}
