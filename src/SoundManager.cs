/*
 * Plays music on two BGM channels and sound effects through one shared source. BGM calls act right
 * away on the chosen channel. sePlay only queues a volume under the effect's index, and Update
 * drains each queue one entry per frame. Requests for the same effect made in one frame therefore
 * play on consecutive frames instead of stacking.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip[] bgmtrack;
    public AudioClip[] setrack;
    public AudioSource[] bgmSource = new AudioSource[2];
    public bool[] bgmloopf;
    public AudioSource seSource;
    private List<float>[] seplaystack_vol = new List<float>[200];

    void Awake()
    {
        for (int i = 0; i < seplaystack_vol.Length; i++)
            seplaystack_vol[i] = new List<float>(16);
    }

    void Update()
    {
        for (int i = 0; i < seplaystack_vol.Length; i++)
        {
            if (seplaystack_vol[i].Count > 0)
            {
                // At most one play per effect per frame; the oldest queued volume is used first.
                seSource.PlayOneShot(setrack[i], seplaystack_vol[i][0]);
                seplaystack_vol[i].RemoveAt(0);
            }
        }
    }

    /*     BGM再生     */
    public void bgmPlay(int channel, Enum.BGM track, float vol)
    {
        // None stops the channel instead of looking up a clip.
        if (track == Enum.BGM.None) { bgmStop(channel); return; }
        bgmSource[channel].clip = bgmtrack[(int)track];
        bgmSource[channel].volume = vol;
        bgmSource[channel].loop = bgmloopf[(int)track];
        bgmSource[channel].Play();
    }

    /*     BGM音量変更     */
    public void bgmVolC(int channel, float vol)
    {
        bgmSource[channel].volume = vol;
    }

    /*     BGM停止     */
    public void bgmStop(int channel)
    {
        bgmSource[channel].Stop();
    }

    /*     BGM再生中かを確認     ※ミュート中もtrue*/
    public bool bgmCheck(int channel)
    {
        return bgmSource[channel].isPlaying;
    }

    /*     SE再生     */
    public void sePlay(Enum.SE track, float vol)
    {
        if (track == Enum.SE.None) return;
        // The effect's enum value indexes both the 200 queues and setrack, so it must be below 200
        // and have a clip.
        seplaystack_vol[(int)track].Add(vol);
    }

}
