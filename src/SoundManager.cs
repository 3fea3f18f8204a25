/*
 * Plays background music and sound effects from clips loaded out of Resources at start-up. Effects
 * are keyed by EffectSound and share one source for one-shots, delayed one-shots and a looping
 * effect, while music uses its own source. The saved switches read by ApplySetting gate playback,
 * and until it runs both stay false, so nothing plays.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : Singleton<SoundManager>
{
    [SerializeField] private AudioSource bgmSource;
    [SerializeField] private AudioSource effSource;

    private Dictionary<EffectSound, AudioClip> effectDic;
    private Queue<EffectSound> delayEffQueue;

    private bool isSoundOn;
    private bool isBGMOn;

    public void InitSoundManager(bool isOnBGM = true)
    {
        delayEffQueue = new Queue<EffectSound>();
        effectDic = new Dictionary<EffectSound, AudioClip>();
        InitSources();

        // Passing false skips ApplySetting, which leaves sound and music off until it is called.
        if(isOnBGM)
        {
            ApplySetting();
        }
    }

    private void InitSources()
    {
        // Resources.Load returns null for a missing clip, and that null is what gets stored.
        bgmSource.clip = Resources.Load<AudioClip>("Sounds/BGM/BGM_background");

        effectDic.Add(EffectSound.Correct, GetSFX("SFX_correct_answer"));
        effectDic.Add(EffectSound.Incorrect, GetSFX("SFX_incorrect_answer"));
        effectDic.Add(EffectSound.GameWin, GetSFX("SFX_win_game"));
        effectDic.Add(EffectSound.GameLose, GetSFX("SFX_lose_game"));
        effectDic.Add(EffectSound.TimeWarning, GetSFX("SFX_time_warning"));
        effectDic.Add(EffectSound.ShowExamples, GetSFX("SFX_show_examples4"));
        effectDic.Add(EffectSound.StarCountUp, GetSFX("SFX_star_count_up"));
        effectDic.Add(EffectSound.GaugeFullStar, GetSFX("SFX_gauge_full_star"));
        effectDic.Add(EffectSound.StageCircle, GetSFX("SFX_stage_circle"));
        effectDic.Add(EffectSound.InSelectStage, GetSFX("SFX_in_select_stage"));
        effectDic.Add(EffectSound.TipCardFlip, GetSFX("SFX_tip_card_flip"));
        effectDic.Add(EffectSound.ButtonClick, GetSFX("SFX_button_click"));
        effectDic.Add(EffectSound.ShowQuizBoard, GetSFX("SFX_show_quiz_board2"));
        effectDic.Add(EffectSound.CollectStar, GetSFX("SFX_collect_star"));
    }

    private AudioClip GetSFX(string sfxName)
    {
        return Resources.Load<AudioClip>("Sounds/SFX/" + sfxName);
    }

    public void PlayEffect(EffectSound effSound, float delay = 0f)
    {
        if (isSoundOn)
        {
            // A delayed effect is queued and played in FIFO order, which holds only while no call
            // asks for a shorter delay than one still waiting, as SolvingArea's rising delays do.
            if(delay == 0f)
                effSource.PlayOneShot(effectDic[effSound]);
            else
            {
                delayEffQueue.Enqueue(effSound);
                // Invoke finds DelayPlayEffect by name, so renaming that method breaks delayed
                // effects without a compile error.
                Invoke("DelayPlayEffect", delay);
            }
        }
    }

    public void PlayEffectRepeat(EffectSound effSound)
    {
        // Looping ignores the sound switch and replaces effSource.clip until StopEffectRepeat ends
        // it.
        effSource.loop = true;
        effSource.clip = effectDic[effSound];
        effSource.Play();
    }

    public void StopEffectRepeat()
    {
        effSource.Stop();
        effSource.loop = false;
    }

    private void DelayPlayEffect()
    {
        var effSound = delayEffQueue.Dequeue();
        effSource.PlayOneShot(effectDic[effSound]);
    }

    public void PlayBGM()
    {
        // The isPlaying check keeps a second call from restarting the track.
        if (isBGMOn && bgmSource.isPlaying == false)
        {
            bgmSource.Play();
        }
    }

    public void PauseBGM()
    {
        if(isBGMOn && bgmSource.isPlaying == true)
        {
            bgmSource.Pause();
        }
    }

    public void SetSoundPower(float val)
    {
        // Values above 1 are read as percent, so 80 becomes 0.8, while 1 or less is used as is.
        // Only the music volume changes.
        if(val > 1f)
        {
            val = val / 100.0f;
        }
        bgmSource.volume = val;
    }

    public void ResumeBGM()
    {
        if(isBGMOn)
        {
            bgmSource.UnPause();
        }
    }

    /// <summary>
    /// This stops regardless of the switch, which ApplySetting relies on when music is turned off.
    /// </summary>
    public void StopBGM()
    {
        bgmSource.Stop();
    }

    public void ApplySetting()
    {
        // This re-reads both switches, so call it again after the settings change.
        isBGMOn = PlayerPrefsManager.Instance.GetBGMSetting();
        isSoundOn = PlayerPrefsManager.Instance.GetSoundSetting();

        if (isBGMOn)
        {
            PlayBGM();
        }
        else
        {
            StopBGM();
        }
    }
}
