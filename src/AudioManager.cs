/*
 * Plays clips loaded by name from Resources/Sounds through an AudioSource that the given object
 * must already have. Effects and music each check a saved on/off switch in StatManager, which is
 * on by default. An effect plays once over whatever is already playing, while music replaces the
 * source's clip and loops.
 */
using UnityEngine;

/// <summary>
/// 音频管理脚本
/// </summary>
public class AudioManager : MonoSingleton<AudioManager>
{
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="url"></param>
    public void PlayEffect(GameObject obj,string url)
    {
        //增加配置控制是否播放
        bool isPlaying = false;
        // The switch is stored by SetValueBool, so once the key exists only a saved 1 counts as
        // on.
        isPlaying = StatManager.Instance.GetValueBool("_isEffectOn", true);
        if (!isPlaying)
        {
            return;
        }
        AudioSource as1 = obj.GetComponent<AudioSource>();
        AudioClip ac1 = Resources.Load<AudioClip>("Sounds/" + url);
        as1.loop = false;
        as1.PlayOneShot(ac1);
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="url"></param>
    public void PlayMusic(GameObject obj, string url)
    {
        //增加配置控制是否播放
        bool isPlaying = false;
        isPlaying = StatManager.Instance.GetValueBool("_isMusicOn", true);
        if (!isPlaying)
        {
            return;
        }
        AudioSource as1 = obj.GetComponent<AudioSource>();
        AudioClip ac1 = Resources.Load<AudioClip>("Sounds/" + url);
        // Calling Play after swapping the clip restarts the source from the beginning.
        as1.loop = true;
        as1.clip = ac1;
        as1.Play();
    }

    /// <summary>
    /// 判断当前音频是否正在播放
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public bool IsMusicPlaying(GameObject obj)
    {
        AudioSource as1 = obj.GetComponent<AudioSource>();
        return as1.isPlaying;
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    public void StopMusic(GameObject obj)
    {
        AudioSource as1 = obj.GetComponent<AudioSource>();
        as1.Stop();
    }

}
