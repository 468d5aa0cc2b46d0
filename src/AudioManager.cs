/*
 * Plays all game audio from AudioSources assigned in the inspector, through a static Instance that
 * the first AudioManager to wake claims. Background music is the bgm array with one current index,
 * and Update replays that track whenever it has stopped, unless music is switched off or paused.
 * Sound effects go through two shared helpers: one skips a source that is already sounding and the
 * other restarts it. Both helpers do nothing until canPlaySfx turns true shortly after Awake, and
 * both vary the pitch slightly. Pause and unpause calls record what they paused, so the matching
 * unpause resumes only those sources.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance { get; private set; }

    /// <summary>
    /// Update reads bgm[bgmIndex] every frame, so the array must hold at least one non-null source
    /// once playBgm is true.
    /// </summary>
    [SerializeField] private AudioSource[] bgm;

    /// <summary>
    /// Set in the inspector, as bgm is; PlaySfxByNum and StopSfxByNum index it.
    /// </summary>
    [SerializeField] private AudioSource[] sfx;
    //UI
    [Header("UI音效")]
    [Tooltip("UI按键音效")]
    [SerializeField] private AudioSource UIClickSfx;
    [Tooltip("重击按键音效")]
    [SerializeField] private AudioSource heavyClickSfx;
    [Tooltip("轻击音效")]
    [SerializeField] private System.Collections.Generic.List<AudioSource> lightClickSfxList;
    [Tooltip("暂停音效")]
    [SerializeField] private AudioSource pauseSfx;
    [Tooltip("卷草皮音效")]
    [SerializeField] private AudioSource rollTurfSfx;
    [Tooltip("好准备开始")]
    [SerializeField] private AudioSource goodReadyStartSfx;
    [Tooltip("单击星光音效")]
    [SerializeField] private AudioSource clickStarLightSfx;
    [Tooltip("选卡音效")]
    [SerializeField] private AudioSource chooseCardSfx;
    [Tooltip("选卡失败音效")]
    [SerializeField] private AudioSource chooseCardFailSfx;
    [Tooltip("胜利音效")]
    [SerializeField] private AudioSource successSfx;
    [Tooltip("失败音效")]
    [SerializeField] private AudioSource failSfx;
    [Tooltip("No！")]
    [SerializeField] private AudioSource NoSfx;
    [Tooltip("小推车音效")]
    [SerializeField] private AudioSource cartSfx;
    [Tooltip("泳池清理车音效")]
    [SerializeField] private AudioSource waterClearCarSfx;
    [Tooltip("泳池清理车吸僵尸音效")]
    [SerializeField] private AudioSource waterClearZombieSfx;
    [Tooltip("铲子音效")]
    [SerializeField] private AudioSource shovelSfx;
    [Tooltip("游戏开始前选卡音效")]
    [SerializeField] private AudioSource chooseCardBeforeGameSfx;
    [Tooltip("钟表音效")]
    [SerializeField] private AudioSource clockSfx;
    [Tooltip("加速音效")]
    [SerializeField] private AudioSource timeQuickSfx;
    [Tooltip("减速音效")]
    [SerializeField] private AudioSource timeSlowSfx;
    [Tooltip("获得奖品音效")]
    [SerializeField] private AudioSource getRewardSfx;

    //植物
    [Header("植物音效")]
    [Tooltip("植物种植音效")]
    [SerializeField] private System.Collections.Generic.List<AudioSource> growPlantSfxList;
    [Tooltip("植物种植在水里音效")]
    [SerializeField] private AudioSource growPlantInWaterSfx;
    [Tooltip("射手类植物射击音效1")]
    [SerializeField] private AudioSource shootSfx1;
    [Tooltip("射手类植物射击音效2")]
    [SerializeField] private AudioSource shootSfx2;
    [Tooltip("小喷菇射击音效")]
    [SerializeField] private AudioSource smallShroomShootSfx;
    [Tooltip("大喷菇射击音效")]
    [SerializeField] private AudioSource fumeShroomShootSfx;
    [Tooltip("樱桃爆炸")]
    [SerializeField] private AudioSource cherryBoomSfx;
    [Tooltip("夹子音效")]
    [SerializeField] private AudioSource clipSfx;
    [Tooltip("地雷松土音效")]
    [SerializeField] private AudioSource mineDirtSfx;
    [Tooltip("地雷爆炸音效")]
    [SerializeField] private AudioSource mineBoomSfx;
    [Tooltip("魔法棒音效")]
    [SerializeField] private AudioSource manaSfx;
    [Tooltip("大嘴花咬音效")]
    [SerializeField] private AudioSource chomperBiteSfx;
    [Tooltip("窝瓜疑问音效1")]
    [SerializeField] private AudioSource squashDoubtSfx1;
    [Tooltip("窝瓜疑问音效2")]
    [SerializeField] private AudioSource squashDoubtSfx2;
    [Tooltip("窝瓜压扁音效")]
    [SerializeField] private AudioSource squashSquishSfx;
    [Tooltip("阳光成长音效")]
    [SerializeField] private AudioSource plantGrowUpSfx;//（阳光花,星光花，星星菇）
    [Tooltip("水草缠绕音效")]
    [SerializeField] private AudioSource kelpTangleSfx;
    [Tooltip("辣椒燃烧音效")]
    [SerializeField] private AudioSource chiliBurnSfx;
    [Tooltip("磁力音效")]
    [SerializeField] private AudioSource magnetismSfx;

    //使用技能
    [Tooltip("咖啡豆音效")]
    [SerializeField] private AudioSource coffeeBeanSfx;
    [Tooltip("苏醒音效")]
    [SerializeField] private AudioSource awakeSfx;
    [Tooltip("装填音效")]
    [SerializeField] private AudioSource fillingSfx;
    [Tooltip("路灯花音效")]
    [SerializeField] private AudioSource planternSfx;

    [Tooltip("坚果保龄球滚动音效")]
    [SerializeField] private AudioSource nutBowlingRollSfx;
    [Tooltip("坚果保龄球撞击音效")]
    [SerializeField] private AudioSource nutBowlingStrikeSfx;//坚果保龄球打到僵尸
    [Tooltip("坚果保龄球爆炸音效")]
    [SerializeField] private AudioSource nutBowlingBoomSfx;

    //僵尸
    [Header("僵尸音效")]
    [Tooltip("I'm coming")]
    [SerializeField] private AudioSource ImComingSfx;
    [Tooltip("被小推车碾碎")]
    [SerializeField] private AudioSource crushZombieSfx;
    [Tooltip("僵尸啃咬音效")]
    public System.Collections.Generic.List<AudioSource> zombieEatSfxList;
    [Tooltip("僵尸吞咽音效")]
    [SerializeField] private AudioSource zombieSwallowSfx;
    [Tooltip("僵尸断手断头音效")]
    [SerializeField] private AudioSource zombieLostPartSfx;
    [Tooltip("僵尸倒下音效1")]
    [SerializeField] private AudioSource zombieFallSfx1;
    [Tooltip("僵尸倒下音效2")]
    [SerializeField] private AudioSource zombieFallSfx2;
    [Tooltip("一大波僵尸即将来袭")]
    [SerializeField] private AudioSource bigWaveZombieSfx;
    [Tooltip("最后一波攻势")]
    [SerializeField] private AudioSource lastWaveZombieSfx;
    [Tooltip("转为魅惑状态")]
    [SerializeField] private AudioSource transToCharmSfx;
    [Tooltip("撑杆跳音效")]
    [SerializeField] private AudioSource poleJumpSfx;
    [Tooltip("报纸破碎音效")]
    [SerializeField] private AudioSource newspaperCrushSfx;
    [Tooltip("读报愤怒音效1")]
    [SerializeField] private AudioSource newsZombieAngrySfx1;
    [Tooltip("读报愤怒音效2")]
    [SerializeField] private AudioSource newsZombieAngrySfx2;
    [Tooltip("舞王迪厅音效")]
    [SerializeField] private AudioSource dancingZombieBgmSfx;
    [Tooltip("僵尸下水音效")]
    [SerializeField] private AudioSource zombieEnterWaterSfx;
    [Tooltip("小车爆炸音效")]
    [SerializeField] private AudioSource carBoomSfx;
    [Tooltip("开车音效")]
    [SerializeField] private AudioSource driveCarBoomSfx;
    [Tooltip("扎破车胎音效")]
    [SerializeField] private AudioSource punctureTireSfx;
    [Tooltip("海豚骑士僵尸登场音效")]
    [SerializeField] private AudioSource dolphinRideZombieAppearSfx;
    [Tooltip("海豚骑士僵尸跳跃音效")]
    [SerializeField] private AudioSource dolphinRideZombieJumpSfx;

    [Tooltip("僵尸叫音效")]
    [SerializeField] private System.Collections.Generic.List<AudioSource> zombieSoundSfxList;

    //子弹
    [Header("子弹音效")]
    [Tooltip("豌豆打击音效")]
    [SerializeField] private AudioSource[] peaStrikeSfxArray;
    [Tooltip("星星子弹打击音效1")]
    [SerializeField] private AudioSource starBulletStrikeSfx1;
    [Tooltip("星星子弹打击音效2")]
    [SerializeField] private AudioSource starBulletStrikeSfx2;
    [Tooltip("星星子弹点燃音效")]
    [SerializeField] private AudioSource starBulletIgniteSfx;
    [Tooltip("燃烧音效")]
    [SerializeField] private AudioSource combustionSfx;//打到着火点上
    [Tooltip("燃烧音效2")]
    [SerializeField] private AudioSource combustionSfx2;//打到着火点上
    [Tooltip("打塑料音效1")]
    [SerializeField] private AudioSource strikePlasticsSfx1;
    [Tooltip("打塑料音效2")]
    [SerializeField] private AudioSource strikePlasticsSfx2;
    [Tooltip("打铁音效1")]
    [SerializeField] private AudioSource strikeIronSfx1;
    [Tooltip("打铁音效2")]
    [SerializeField] private AudioSource strikeIronSfx2;
    [Tooltip("打背包音效")]
    [SerializeField] private AudioSource strikeBagSfx;
    [Tooltip("气团炸开音效")]
    [SerializeField] private AudioSource airMassBoomSfx;
    [Tooltip("背包碎开音效")]
    [SerializeField] private AudioSource starLightBagSplinteringSfx;
    [Tooltip("转为寒冷状态")]
    [SerializeField] private AudioSource coldSfx;
    [Tooltip("转为触电状态")]
    [SerializeField] private AudioSource electricShockSfx;

    //特效
    [Header("特效音效")]
    [Tooltip("湮滅音效")]
    [SerializeField] private AudioSource perishSfx;
    [Tooltip("刀剑音效")]
    [SerializeField] private AudioSource swordSfx;

    [Tooltip("水滴音效")]
    [SerializeField] private AudioSource waterDripSfx;
    [Tooltip("海浪音效")]
    [SerializeField] private AudioSource seaWaveSfx;

    /// <summary>
    /// Holds the track PauseBgm found playing; UnPauseBgm resumes only this one.
    /// </summary>
    private AudioSource currentBgm = null;
    /// <summary>
    /// Starts at 0, so the first bgm entry is the track Update starts after Start turns playBgm on.
    /// </summary>
    private int bgmIndex = 0;
    /// <summary>
    /// While false, Update calls StopAllBgm every frame, so nothing can keep music playing until
    /// PlayBgm sets it back to true.
    /// </summary>
    private bool playBgm;
    /// <summary>
    /// A paused AudioSource reports isPlaying as false, so without this flag Update would restart
    /// the paused track from the beginning on the next frame.
    /// </summary>
    bool isPauseBgm = false;
    /// <summary>
    /// Set by PauseSfx and cleared by UnPauseSfx; it keeps a second pause from adding the same
    /// sources to pauseSfxList twice.
    /// </summary>
    [HideInInspector] public bool isPauseSfx = false;
    /// <summary>
    /// False until AllowSfx runs from the delayed Invoke in Awake; both play helpers and
    /// PlaySfxByNum return early while it is false.
    /// </summary>
    private bool canPlaySfx;
    /// <summary>
    /// Filled by PauseSfx with the sources it actually paused, then emptied by UnPauseSfx after
    /// resuming them.
    /// </summary>
    System.Collections.Generic.List<AudioSource> pauseSfxList = new System.Collections.Generic.List<AudioSource>();

    [Header("音频测试")]
    public AudioSource testAudio;

    /// <summary>
    /// The first instance becomes Instance and later ones destroy their GameObject. Every instance
    /// still schedules AllowSfx by its string name 0.01 seconds later, so renaming that method
    /// silently leaves sound effects muted. Effects requested before the delay ends, e.g. from
    /// another object's Start in the first frame, are dropped rather than queued.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        //延迟启动
        Invoke("AllowSfx", 0.01f);

        isPauseBgm = false;
        isPauseSfx = false;
    }

    /// <summary>
    /// Music is enabled here rather than in Awake, so the first Update after Start starts
    /// bgm[bgmIndex].
    /// </summary>
    private void Start()
    {
        //播放背景音乐
        playBgm = true;
    }

    private void Update()
    {
        // Stopping on every frame also catches a track started elsewhere, such as by the test key
        // path or a direct Play.
        if (!playBgm)
        {
            StopAllBgm();
        }
        else
        {
            // This replays the current track each time it ends, so tracks loop without the
            // AudioSource loop setting. For example, when bgm[2] finishes, the next frame calls
            // PlayBgm(2). The isPauseBgm check keeps a paused track from being restarted.
            if (!bgm[bgmIndex].isPlaying && !isPauseBgm)
                PlayBgm(bgmIndex);
        }
        //测试用
        if (Input.GetKeyDown(KeyCode.Y))
        {
            // This is a plain Play with no canPlaySfx gate or pitch change, so it sounds even
            // during the startup delay.
            testAudio.Play();
            Debug.Log("测试音频");
        }
    }

    /// <summary>
    /// Stopping all tracks first keeps only one track audible. Setting playBgm also undoes the
    /// music stop from PlayFailSfx. The index is not range checked, so it must be below bgm.Length.
    /// </summary>
    public void PlayBgm(int _bgmIndex)
    {
        bgmIndex = _bgmIndex;
        StopAllBgm();
        playBgm = true;
        bgm[bgmIndex].Play();
    }

    /// <summary>
    /// Every element is dereferenced, so an empty slot in bgm throws here and in Update whenever
    /// music is off.
    /// </summary>
    public void StopAllBgm()
    {
        for (int i = 0; i < bgm.Length; i++)
        {
            bgm[i].Stop();
        }
    }

    /// <summary>
    /// Returns early during the startup delay and while the chosen source is still playing, so
    /// repeated calls within one clip play it once.
    /// </summary>
    public void PlaySfxByNum(int _sfxIndex)
    {
        if (!canPlaySfx) return;
        if (sfx[_sfxIndex].isPlaying)
        {
            return;
        }

        if (_sfxIndex < sfx.Length)
        {
            // The float overload of Random.Range includes both ends, so the pitch lands between
            // 0.95 and 1.05; e.g. 1.05 plays five percent higher and shorter.
            sfx[_sfxIndex].pitch = Random.Range(.95f, 1.05f);
            sfx[_sfxIndex].Play();
        }
    }
    /// <summary>
    /// Not gated by canPlaySfx, so it works even before effects are allowed.
    /// </summary>
    public void StopSfxByNum(int _index)
    {
        sfx[_index].Stop();
    }


    /// <summary>
    /// Each half is guarded by its own flag, so calling this twice before UnPauseAllAudio changes
    /// nothing the second time.
    /// </summary>
    public void PauseAllAudio()
    {
        PauseBgm();
        PauseSfx();
    }

    public void UnPauseAllAudio()
    {
        UnPauseBgm();
        UnPauseSfx();
    }

    /// <summary>
    /// Every playing track is paused, and currentBgm ends up as the last one found. If no track is
    /// playing, isPauseBgm stays false and Update can start bgm[bgmIndex] on the next frame.
    /// </summary>
    private void PauseBgm()
    {
        if (!isPauseBgm)
        {
            for (int i = 0; i < bgm.Length; i++)
            {
                if (bgm[i].isPlaying)
                {
                    bgm[i].Pause();
                    currentBgm = bgm[i];
                    isPauseBgm = true;
                }
            }
        }
    }

    /// <summary>
    /// Only currentBgm resumes. The flag is cleared only when a track was recorded, which PauseBgm
    /// guarantees whenever it set the flag.
    /// </summary>
    private void UnPauseBgm()
    {
        if (isPauseBgm)
        {
            if (currentBgm != null)
            {
                currentBgm.UnPause();
                isPauseBgm = false;
            }
        }
    }

    /// <summary>
    /// Only the dancing and bowling-roll sources are paused here; every other effect keeps sounding
    /// through a pause. The flag is set even when neither of them was playing.
    /// </summary>
    private void PauseSfx()
    {
        if (!isPauseSfx)
        {
            if (dancingZombieBgmSfx.isPlaying)
            {
                dancingZombieBgmSfx.Pause();
                pauseSfxList.Add(dancingZombieBgmSfx);
            }
            if (nutBowlingRollSfx.isPlaying)
            {
                nutBowlingRollSfx.Pause();
                pauseSfxList.Add(nutBowlingRollSfx);
            }
            isPauseSfx = true;
        }

    }
    /// <summary>
    /// The list is cleared after resuming, so the next pause starts from an empty record.
    /// </summary>
    private void UnPauseSfx()
    {
        if (isPauseSfx)
        {
            isPauseSfx = false;
            for (int i = 0; i < pauseSfxList.Count; i++)
            {
                pauseSfxList[i].UnPause();
            }
            pauseSfxList.Clear();
        }
    }

    /// <summary>
    /// 通用播放音效
    /// </summary>
    /// <param name="_sfx"></param>
    public void PlaySfxByAudioSource(AudioSource _sfx)
    {
        if (_sfx.isPlaying) return;

        PlaySfxByAudioSourcePerTime(_sfx);
    }

    /// <summary>
    /// AudioSource.Play restarts a source that is already playing, so callers use this when each
    /// event must be heard, such as every bowling strike. A null source is ignored.
    /// </summary>
    public void PlaySfxByAudioSourcePerTime(AudioSource _sfx)
    {
        if (!canPlaySfx) return;
        if (_sfx != null)
        {
            _sfx.pitch = Random.Range(.95f, 1.05f);
            _sfx.Play();
        }
    }


    /// <summary>
    /// 延迟启动后才可以播放音效
    /// </summary>
    private void AllowSfx()
    {
        // Nothing sets this back to false, so after the first delay effects stay allowed for the
        // object's lifetime.
        canPlaySfx = true;
    }
    #region UI音效

    /// <summary>
    /// UI按键音效
    /// </summary>
    public void PlayUIClickSfx() => PlaySfxByAudioSource(UIClickSfx);
    /// <summary>
    /// 重击按钮音效
    /// </summary>
    public void PlayHeavyClickSfx() => PlaySfxByAudioSource(heavyClickSfx);
    /// <summary>
    /// 轻击音效
    /// </summary>
    public void PlayLightClickSfx()
    {
        // The int overload excludes the upper bound, so a list of three gives 0, 1 or 2. The list
        // must be non-empty for the index to exist.
        int index = Random.Range(0, lightClickSfxList.Count);
        // This uses the restarting helper, so quick successive clicks each retrigger the chosen
        // clip.
        PlaySfxByAudioSourcePerTime(lightClickSfxList[index]);
    }
    /// <summary>
    /// Like the other one-line players, this goes through the skip-if-playing helper.
    /// </summary>
    public void PlayPauseSfx() => PlaySfxByAudioSource(pauseSfx);
    public void PlayRollTurfSfx() => PlaySfxByAudioSource(rollTurfSfx);
    /// <summary>
    /// 好准备开始
    /// </summary>
    public void PlayGoodReadyStartSfx() => PlaySfxByAudioSource(goodReadyStartSfx);
    /// <summary>
    /// 单击星光音效
    /// </summary>
    public void PlayClickStarLightSfx() => PlaySfxByAudioSource(clickStarLightSfx);
    /// <summary>
    /// A card pick already sounding is not restarted.
    /// </summary>
    public void PlayChooseCardSfx() => PlaySfxByAudioSource(chooseCardSfx);
    public void PlayChooseCardFailSfx() => PlaySfxByAudioSource(chooseCardFailSfx);
    /// <summary>
    /// 胜利音效
    /// </summary>
    public void PlaySuccessSfx() => PlaySfxByAudioSource(successSfx);
    /// <summary>
    /// 失败音效
    /// </summary>
    public void PlayFailSfx()
    {
        // Music stays off after this because Update stops all tracks every frame, until PlayBgm is
        // called again.
        playBgm = false;//停止播放背景音乐
        PlaySfxByAudioSource(failSfx);
    }

    /// <summary>
    /// 尖叫音,当僵尸进入房子时
    /// </summary>
    public System.Collections.IEnumerator PlayNoSfx()
    {
        // It must be run with StartCoroutine; calling it directly does nothing. The scream follows
        // the eat sound after 0.5 seconds of scaled time, so it waits while Time.timeScale is
        // zero.
        PlayZombieEatSfx();
        yield return new WaitForSeconds(.5f);
        PlaySfxByAudioSource(NoSfx);
    }
    /// <summary>
    /// 小推车音效
    /// </summary>
    public void PlayCartSfx() => PlaySfxByAudioSource(cartSfx);
    /// <summary>
    /// 泳池清理车音效
    /// </summary>
    public void PlayWaterClearCarSfx() => PlaySfxByAudioSource(waterClearCarSfx);
    /// <summary>
    /// 泳池清理车吸僵尸音效
    /// </summary>
    public void PlayWaterClearZombieSfx() => PlaySfxByAudioSourcePerTime(waterClearZombieSfx);
    /// <summary>
    /// 铲子音效
    /// </summary>
    public void PlayShovelSfx() => PlaySfxByAudioSource(shovelSfx);
    /// <summary>
    /// 点击开始后出卡片选卡界面播放音效
    /// </summary>
    public void PlayChooseCardBeforeGameSfx() => PlaySfxByAudioSourcePerTime(chooseCardBeforeGameSfx);
    /// <summary>
    /// 钟表音效，增加阳光
    /// </summary>
    public void PlayClockSfx() => PlaySfxByAudioSource(clockSfx);
    /// <summary>
    /// 加速音效
    /// </summary>
    public void PlayTimeQuickSfx() => PlaySfxByAudioSource(timeQuickSfx);
    /// <summary>
    /// 减速音效
    /// </summary>
    public void PlayTimeSlowSfx() => PlaySfxByAudioSource(timeSlowSfx);
    /// <summary>
    /// 获得奖品音效
    /// </summary>
    public void PlayGetRewardSfx() => PlaySfxByAudioSource(getRewardSfx);
    #endregion

    #region 植物

    /// <summary>
    /// 植物种植音效
    /// </summary>
    public void PlayGrowPlantSfx()
    {
        // Picks a random entry as in PlayLightClickSfx, but a picked entry that is still playing
        // is skipped rather than restarted.
        int index = Random.Range(0, growPlantSfxList.Count);
        PlaySfxByAudioSource(growPlantSfxList[index]);
    }
    /// <summary>
    /// 植物种植在水里音效
    /// </summary>
    public void PlayGrowPlantInWaterSfx() => PlaySfxByAudioSource(growPlantInWaterSfx);
    /// <summary>
    /// 射手类植物射击音效
    /// </summary>
    public void PlayShootSfx()
    {
        // Random.Range(0, 2) yields only 0 or 1, so the two cases pick each clip with equal
        // chance.
        int index = Random.Range(0, 2);
        switch (index)
        {
            case 0:
                PlaySfxByAudioSource(shootSfx1);
                break;
            case 1:
                PlaySfxByAudioSource(shootSfx2);
                break;
        }
    }

    /// <summary>
    /// 小喷菇射击音效
    /// </summary>
    public void PlaySmallShroomShootSfx() => PlaySfxByAudioSource(smallShroomShootSfx);
    /// <summary>
    /// 大喷菇射击音效
    /// </summary>
    public void PlayFumeShroomShootSfx() => PlaySfxByAudioSource(fumeShroomShootSfx);
    /// <summary>
    /// 樱桃爆炸音效
    /// </summary>
    public void PlayCherryBoomSfx() => PlaySfxByAudioSource(cherryBoomSfx);
    /// <summary>
    /// 夹子音效
    /// </summary>
    public void PlayClipSfx() => PlaySfxByAudioSource(clipSfx);
    /// <summary>
    /// 地雷松土音效
    /// </summary>
    public void PlayMineDirtSfx() => PlaySfxByAudioSource(mineDirtSfx);
    /// <summary>
    /// 地雷爆炸音效
    /// </summary>
    public void PlayMineBoomSfx() => PlaySfxByAudioSource(mineBoomSfx);
    /// <summary>
    /// 魔法棒音效
    /// </summary>
    public void PlayManaSfx() => PlaySfxByAudioSource(manaSfx);
    /// <summary>
    /// 大嘴花咬音效
    /// </summary>
    public void PlayChomperBiteSfx() => PlaySfxByAudioSource(chomperBiteSfx);
    /// <summary>
    /// 窝瓜疑问音效
    /// </summary>
    public void PlaySquashDoubtSfx()
    {
        // Same even 0 or 1 pick, but with the restarting helper so each doubt sound is heard.
        int random = Random.Range(0, 2);
        if (random == 0)
            PlaySfxByAudioSourcePerTime(squashDoubtSfx1);
        if (random == 1)
            PlaySfxByAudioSourcePerTime(squashDoubtSfx2);
    }
    /// <summary>
    /// 窝瓜压扁音效
    /// </summary>
    public void PlaySquashSquishSfx() => PlaySfxByAudioSourcePerTime(squashSquishSfx);
    /// <summary>
    /// 阳光成长音效（阳光花,星光花，星星菇）
    /// </summary>
    public void PlayPlantGrowUpSfx() => PlaySfxByAudioSource(plantGrowUpSfx);
    /// <summary>
    /// 水草缠绕音效
    /// </summary>
    public void PlayKelpTangleSfx() => PlaySfxByAudioSource(kelpTangleSfx);
    /// <summary>
    /// 辣椒燃烧音效
    /// </summary>
    public void PlayChiliBurnSfx() => PlaySfxByAudioSource(chiliBurnSfx);
    /// <summary>
    /// 磁力音效
    /// </summary>
    public void PlayMagnetismSfx() => PlaySfxByAudioSource(magnetismSfx);
    #endregion
    #region 植物使用技能

    /// <summary>
    /// 咖啡豆声音
    /// </summary>
    public void PlayCoffeeBeanSfx() => PlaySfxByAudioSource(coffeeBeanSfx);
    /// <summary>
    /// 苏醒声音
    /// </summary>
    public void PlayAwakeSfx() => PlaySfxByAudioSource(awakeSfx);
    /// <summary>
    /// 装填声音
    /// </summary>
    public void PlayFillingSfx() => PlaySfxByAudioSource(fillingSfx);
    /// <summary>
    /// 坚果保龄球滚动音效
    /// </summary>
    public void PlayNutBowlingRollSfx() => PlaySfxByAudioSource(nutBowlingRollSfx);
    /// <summary>
    /// 坚果保龄球撞击音效
    /// </summary>
    public void PlayNutBowlingStrikeSfx() => PlaySfxByAudioSourcePerTime(nutBowlingStrikeSfx);
    /// <summary>
    /// 坚果保龄球爆炸音效
    /// </summary>
    public void PlayNutBoomSfx() => PlaySfxByAudioSourcePerTime(nutBowlingBoomSfx);//坚果保龄球爆炸
    /// <summary>
    /// 路灯花发亮音效
    /// </summary>
    public void PlayPlanternSfx() => PlaySfxByAudioSource(planternSfx);
   
    #endregion

    #region
    /// <summary>
    /// 僵尸Im coming 音效
    /// </summary>
    public void PlayImComingSfx() => PlaySfxByAudioSource(ImComingSfx);
    /// <summary>
    /// 被小推车碾碎音效
    /// </summary>
    public void PlayCrushZombieSfx() => PlaySfxByAudioSource(crushZombieSfx);
    /// <summary>
    /// 僵尸啃咬音效
    /// </summary>
    public void PlayZombieEatSfx()
    {
        // The list must be non-empty. The picked clip is skipped if it is already playing, so
        // several zombies eating at once do not stack the same clip.
        int index = Random.Range(0, zombieEatSfxList.Count);
        PlaySfxByAudioSource(zombieEatSfxList[index]);
    }
    /// <summary>
    /// Goes through the skip-if-playing helper like the other single-clip players.
    /// </summary>
    public void PlayZombieSwallowSfx() => PlaySfxByAudioSource(zombieSwallowSfx);
    /// <summary>
    /// 僵尸断手断头音效
    /// </summary>
    public void PlayZombieLostPartSfx() => PlaySfxByAudioSource(zombieLostPartSfx);
    /// <summary>
    /// 僵尸倒下音效
    /// </summary>
    public void PlayZombieFallSfx()
    {
        // Same even two-way pick as PlayShootSfx.
        int index = Random.Range(0, 2);
        switch (index)
        {
            case 0:
                PlaySfxByAudioSource(zombieFallSfx1);
                break;
            case 1:
                PlaySfxByAudioSource(zombieFallSfx2);
                break;
        }
    }
    /// <summary>
    /// 僵尸一大波即将出现音效
    /// </summary>
    public void PlayBigWaveZombieSfx() => PlaySfxByAudioSource(bigWaveZombieSfx);
    /// <summary>
    /// 最后一波僵尸
    /// </summary>
    public void PlayLastWaveZombieSfx() => PlaySfxByAudioSource(lastWaveZombieSfx);
    /// <summary>
    /// 转为魅惑状态
    /// </summary>
    public void PlayTransToCharmSfx() => PlaySfxByAudioSource(transToCharmSfx);
    /// <summary>
    /// 撑杆跳音效
    /// </summary>
    public void PlayPoleJumpSfx() => PlaySfxByAudioSource(poleJumpSfx);
    /// <summary>
    /// 报纸破碎音效
    /// </summary>
    public void PlayNewspaperCrushSfx() => PlaySfxByAudioSource(newspaperCrushSfx);
    /// <summary>
    /// 随机播放报纸愤怒音效
    /// </summary>
    public void PlayNewsZombieAngrySfx()
    {
        // A value above zero picks the first clip, and zero or below picks the second, so the
        // split is about even.
        float random = Random.Range(-1f, 1f);
        if (random > 0)
            PlaySfxByAudioSource(newsZombieAngrySfx1);
        else
            PlaySfxByAudioSource(newsZombieAngrySfx2);
    }
    /// <summary>
    /// 舞王迪厅Bgm
    /// </summary>
    public void PlayDancingZombieBgmSfx() => PlaySfxByAudioSource(dancingZombieBgmSfx);

    /// <summary>
    /// 僵尸下水音效
    /// </summary>
    public void PlayZombieEnterWaterSfx() => PlaySfxByAudioSource(zombieEnterWaterSfx);
    /// <summary>
    /// 小车爆炸音效
    /// </summary>
    public void PlayCarBoomSfx() => PlaySfxByAudioSource(carBoomSfx);
    /// <summary>
    /// 开车音效
    /// </summary>
    public void PlayDriveCarSfx() => PlaySfxByAudioSource(driveCarBoomSfx);
    /// <summary>
    /// 扎破车胎音效
    /// </summary>
    public void PlayPuncturnTireSfx() => PlaySfxByAudioSource(punctureTireSfx);
    /// <summary>
    /// 海豚骑士僵尸登场音效
    /// </summary>
    public void PlayDolphinRideZombieAppearSfx() => PlaySfxByAudioSource(dolphinRideZombieAppearSfx);
    /// <summary>
    /// 海豚骑士僵尸跳跃音效
    /// </summary>
    public void PlayDolphinRideZombieJumpSfx() => PlaySfxByAudioSource(dolphinRideZombieJumpSfx);
    /// <summary>
    /// 僵尸叫音效
    /// </summary>
    public void PlayZombieSoundSfx()
    {
        // Random pick from the list, which must be non-empty.
        int index = Random.Range(0, zombieSoundSfxList.Count);
        PlaySfxByAudioSource(zombieSoundSfxList[index]);
    }

    #endregion

    #region 子弹
    /// <summary>
    /// 豌豆打击音效
    /// </summary>
    public void PlayPeaStrikeSfx()
    {
        // Uses the array Length as the exclusive bound, so every entry can be chosen.
        int index = Random.Range(0, peaStrikeSfxArray.Length);
        PlaySfxByAudioSource(peaStrikeSfxArray[index]);
    }
    /// <summary>
    /// 星星子弹打击音效
    /// </summary>
    public void PlayStrikeBaseSfx()
    {
        // Even two-way pick between the star bullet hit clips.
        int index = Random.Range(0, 2);
        switch (index)
        {
            case 0:
                PlaySfxByAudioSource(starBulletStrikeSfx1);
                break;
            case 1:
                PlaySfxByAudioSource(starBulletStrikeSfx2);
                break;
        }
    }
    /// <summary>
    /// 星星子弹击燃烧音效
    /// </summary>
    public void PlayStarBulletIgniteSfx() => PlaySfxByAudioSourcePerTime(starBulletIgniteSfx);
    /// <summary>
    /// 燃烧音效
    /// </summary>
    public void PlayCombustionSfx()
    {
        // Two separate ifs; since index is only 0 or 1, exactly one branch runs.
        int index = Random.Range(0, 2);
        if (index == 0)
            PlaySfxByAudioSource(combustionSfx);
        if (index == 1)
            PlaySfxByAudioSource(combustionSfx2);
    }
    /// <summary>
    /// 打塑料音效
    /// </summary>
    public void PlayStrikePlasticsSfx()
    {
        // Even two-way pick, skipped if the chosen clip is playing.
        int index = Random.Range(0, 2);
        switch (index)
        {
            case 0:
                PlaySfxByAudioSource(strikePlasticsSfx1);
                break;
            case 1:
                PlaySfxByAudioSource(strikePlasticsSfx2);
                break;
        }
    }
    /// <summary>
    /// 打铁音效
    /// </summary>
    public void PlayStrikeIronSfx()
    {
        // Same even pick as for plastics, between the two iron clips.
        int index = Random.Range(0, 2);
        switch (index)
        {
            case 0:
                PlaySfxByAudioSource(strikeIronSfx1);
                break;
            case 1:
                PlaySfxByAudioSource(strikeIronSfx2);
                break;
        }
    }
    /// <summary>
    /// 打背包音效
    /// </summary>
    public void PlayStrikeBagSfx() => PlaySfxByAudioSourcePerTime(strikeBagSfx);//背包
    /// <summary>
    /// 气团炸开音效
    /// </summary>
    public void PlayAirMassBoomSfx() => PlaySfxByAudioSource(airMassBoomSfx);
    /// <summary>
    /// 星光背包碎开音效
    /// </summary>
    public void PlayStarLightBagSplinteringSfx() => PlaySfxByAudioSourcePerTime(starLightBagSplinteringSfx);
    /// <summary>
    /// 转为寒冷状态
    /// </summary>
    public void PlayColdSfx() => PlaySfxByAudioSource(coldSfx);
    /// <summary>
    /// 转为触电状态
    /// </summary>
    public void PlayElectricShockSfx() => PlaySfxByAudioSource(electricShockSfx);
    #endregion

    #region 特效

    /// <summary>
    /// 湮滅音效
    /// </summary>
    public void PlayPerishSfx() => PlaySfxByAudioSource(perishSfx);
    /// <summary>
    /// 刀剑音效
    /// </summary>
    public void PlaySwordSfx() => PlaySfxByAudioSource(swordSfx);
    /// <summary>
    /// 水滴音效
    /// </summary>
    public void PlayWaterDripSfx() => PlaySfxByAudioSource(waterDripSfx);
    /// <summary>
    /// 海浪音效
    /// </summary>
    public void PlaySeaWaveSfx() => PlaySfxByAudioSource(seaWaveSfx);
    #endregion
}
