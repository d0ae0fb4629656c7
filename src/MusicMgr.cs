/*
 * Plays clips loaded by name from Resources/Sound on a pool of AudioSource components, all added
 * to one GameObject that survives scene loads. PlaySound reuses any source that is not playing, or
 * adds a new one, so the pool only grows to the largest number of sounds playing at once. The
 * returned source is the handle StopSound takes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音效管理, 声音资源放在 Resources/Sound/ 下
/// </summary>
public class MusicMgr : BaseManager<MusicMgr>
{
    private GameObject _soundObj;
    private List<AudioSource> _sources = new List<AudioSource>();

    public MusicMgr()
    {
        _soundObj = new GameObject("SoundObj");
        GameObject.DontDestroyOnLoad(_soundObj);
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="soundName">Resources/Sound/ 下的名字</param>
    /// <param name="loop">是否循环</param>
    public AudioSource PlaySound(string soundName, bool loop)
    {
        AudioSource source = GetFreeSource();
        source.clip = Resources.Load<AudioClip>("Sound/" + soundName);
        source.loop = loop;
        source.Play();
        return source;
    }

    /// <summary>
    /// 停止音效
    /// </summary>
    public void StopSound(AudioSource source)
    {
        source.Stop();
    }

    //找一个没在播放的AudioSource, 没有就新加一个
    private AudioSource GetFreeSource()
    {
        for (int i = 0; i < _sources.Count; i++)
        {
            // A finished source is reused even if a caller still holds it from an earlier
            // PlaySound, so StopSound on that old handle stops whatever plays on it now.
            if (!_sources[i].isPlaying)
            {
                return _sources[i];
            }
        }
        AudioSource source = _soundObj.AddComponent<AudioSource>();
        _sources.Add(source);
        return source;
    }
}
