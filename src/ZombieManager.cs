/*
 * Runs a level's zombie waves as a small state machine that Update steps each frame. NotStart
 * waits until StartSpawn moves to SpawnCd, where a countdown, an empty field or low remaining
 * zombie health starts the next wave in SpawnUpdate. After the final wave the End state waits
 * until no zombie is left and then drops the level reward where the last zombie was seen.
 * zombieList holds active non-charmed zombies and keeps null slots that AddZombie reuses,
 * charmZombieList holds charmed ones, and the Get... queries scan them for targets. A slider with
 * flag markers follows waveTimer against wave.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Instance is assigned in Awake, so other scripts can reach the manager through
/// ZombieManager.Instance from Start onward.
/// </summary>
public class ZombieManager : MonoBehaviour
{
    /// <summary>
    /// Update dispatches on this value; only the TranslationTo... methods change it.
    /// </summary>
    private SpawnState spawnState = SpawnState.NotStart;
    /// <summary>
    /// The setter wraps any value above 480 back to 0: assigning 481 stores 0, while 480 is kept.
    /// The shown code only reads it, passing it to InitZombie.
    /// </summary>
    public int CurrentOrderNum 
    { 
        get 
        { 
            return currentOrderNum; 
        }
        set
        {
            currentOrderNum = value;
            if (currentOrderNum > 480)
            {
                currentOrderNum = 0;
            }
        }
    }

    /// <summary>
    /// Set in Awake to the latest instance, with no check for an existing one.
    /// </summary>
    public static ZombieManager Instance { get; private set; }
    [Header("当前关卡所含僵尸种类")]
    public List<Zombie> currentLevelZombieTypeList = new List<Zombie>();

    [Header("当前僵尸列表")]
    [HideInInspector]public List<Zombie> zombieList = new List<Zombie>();
    /// <summary>
    /// Entries are removed outright rather than nulled, which is why GetEnemyZombieByZombie reads
    /// them without a null check.
    /// </summary>
    [HideInInspector]public List<Zombie> charmZombieList = new List<Zombie>();
    /// <summary>
    /// Preview zombies from CreateZombieIdle; kept apart from zombieList so they never count as
    /// live enemies.
    /// </summary>
    private List<Zombie> zombieIdleList = new List<Zombie>();
    [Tooltip("大波编号")]
    public int[] bigWaveNum;
    [Tooltip("每波生成僵尸的权重")]
    public int[] zombiesWeightPerWave;

    /// <summary>
    /// Length of the countdown; rerolled to 25–30 seconds before each wave, since the integer
    /// Random.Range excludes its upper bound.
    /// </summary>
    public float maxIntervalTime = 45f;
    [SerializeField]
    private float maxIntervalTimer = 0;

    [Header("僵尸生成情况")]
    [Tooltip("总波次")]
    public int wave = 0;
    [Tooltip("计时波次")]
    public int waveTimer = 0;
    [HideInInspector]
    public int currentHPByAllZombies = 0;
    [HideInInspector]
    public int maxHPByAllZombies = 0;
    [HideInInspector]
    public float spawnHPPercent = 0.5f;
    [Header("僵尸UI")]
    [Tooltip("僵尸孵化器")]
    public Renderer zombieBoxRender;
    [Tooltip("僵尸进度条")]
    public Slider zombieSlider;
    /// <summary>
    /// Updated every End frame so FallReward knows where to place the reward.
    /// </summary>
    private Zombie lastZombie;
    private Vector3 lastZombiePos;
    /// <summary>
    /// Stays true until the first SpawnUpdate; while true, an empty field cannot start a wave.
    /// </summary>
    private bool isFirstSpawnZombie;
    /// <summary>
    /// Makes FallReward run at most once.
    /// </summary>
    private bool canFallReward = true;
    /// <summary>
    /// Set when waveTimer matches a bigWaveNum entry and cleared only after the delayed big wave
    /// has spawned; while set, the empty-field and health checks are skipped.
    /// </summary>
    private bool isSpawnBigWaveZombie;
    private int currentOrderNum = 0;
    /// <summary>
    /// Pause leaves this zombie running.
    /// </summary>
    [HideInInspector]public Zombie zombieInHouse;

    private void Awake()
    {
        // Resets the spawn flags so a reloaded scene begins at NotStart with the first-wave sound
        // pending.
        Instance = this;
        spawnState = SpawnState.NotStart;
        lastZombiePos = Vector3.zero;
        isFirstSpawnZombie = true;
        isSpawnBigWaveZombie = false;
    }
    private void Start()
    {
        // Load must come before ChangeZombieNumDepandOnDifficult, which reads difficultNum.
        // Extraction must come before CreateZombieIdle so the extra types also appear in the
        // preview.
        AdventureManager.Instance.Load();
        InitZombieSlider();
        if (LVManager.Instance.levelType == LevelType.斗转星移游戏)
        {
            ExtractZombieForTimePasses();
        }
        CreateZombieIdle();
        // Hidden until SpawnUpdate shows it on the first wave.
        zombieSlider.gameObject.SetActive(false);
        ChangeZombieNumDepandOnDifficult();
    }

    private void Update()
    {
        switch (spawnState)
        {
            case SpawnState.NotStart:
                break;
            case SpawnState.Spawning:
                SpawnUpdate();
                break;
            case SpawnState.SpawnCd:
                SpawnCdUpdate();
                break;
            case SpawnState.End:
                SpawnEndUpdate();
                break;
        }
        // Runs every frame whatever the state; it is empty.
        TestUpdate();
    }

    //测试 - Upadate
    private void TestUpdate()
    {
        
    }

    //开始生成
    public void StartSpawn()
    {
        // Goes to SpawnCd, not Spawning. With maxIntervalTimer at 0 and maxIntervalTime at 45, the
        // first SpawnCdUpdate takes the timer below 0, IsSpawnNextWave returns true and the first
        // wave spawns on that frame.
        TranslationToSpawnCdState();
    }

    //提取僵尸
    private void ExtractZombieForTimePasses()
    {
        // Picks up to three distinct random indexes from strongerLandZombieList, with at most 1000
        // draws. With fewer than three entries every index is taken and the loop uses up its
        // draws.
        int _num = 3;
        int _maxNum = GameManager.Instance.ZombieConf.strongerLandZombieList.Count;
        List<int> _numList = new List<int>();
        for (int i = 0; i < 1000; i++)
        {
            int _index = UnityEngine.Random.Range(0, _maxNum);
            if (!_numList.Contains(_index))
            {
                _numList.Add(_index);
                _num--;
                if (_num <= 0)
                {
                    break;
                }
            }
        }
        for (int i = 0; i < _numList.Count; i++)
        {
            currentLevelZombieTypeList.Add(GameManager.Instance.ZombieConf.strongerLandZombieList[_numList[i]]);
        }
    }

    //创建Zombie
    public void CreateZombieIdle()
    {
        // Takes one pooled instance per level type, places it at a random point inside the box
        // renderer's bounds and puts it in the idle state.
        for (int i = 0; i < currentLevelZombieTypeList.Count; i++)
        {
            Zombie zombie = PoolManager.Instance.GetObj(GetZombieObjByType(currentLevelZombieTypeList[i].zombieType)).GetComponent<Zombie>();
            zombie.transform.SetParent(transform);
            zombie.transform.position = new Vector2(GetPosXForCreateZombie(), GetPosYForCreateZombie());
            zombie.TranslationToIdleState();
            zombieIdleList.Add(zombie);
            if (LVManager.Instance.levelZombieType == LevelZombieType.缩小僵尸体型)
            {
                zombie.TransToSmallBody();
            }
        }
        // Sorting runs after every preview zombie is placed, since draw order depends on all their
        // heights.
        SortZombieIdleListSortingOrder(zombieIdleList);
    }

    /// <summary>
    /// Insertion sort by world y, highest first, then adds i*30 to each sprite renderer's
    /// sortingOrder so lower zombies draw over higher ones. For y values 2, 0, 1 the order becomes
    /// 2, 1, 0 and the offsets are 0, 30 and 60.
    /// </summary>
    private void SortZombieIdleListSortingOrder(List<Zombie> _zombieList)
    {
        for (int i = 0; i < _zombieList.Count; i++)
        {
            Zombie key = _zombieList[i];
            int j = i - 1;
            while (j >= 0 && _zombieList[j].transform.position.y < key.transform.position.y)
            {
                _zombieList[j + 1] = _zombieList[j];
                j--;
            }
            _zombieList[j + 1] = key;
        }
        for (int i = 0; i < _zombieList.Count; i++)
        {
            for (int j = 0; j < _zombieList[i].srArray.Length; j++)
            {
                _zombieList[i].srArray[j].sortingOrder += i * 30;
            }
        }
    }
    public void ClearZombieIdle() 
    {
        if (zombieIdleList.Count > 0)
        {
            for (int i = 0; i < zombieIdleList.Count; i++)
            {
                // The same GameObject is passed as both arguments to PushObj.
                PoolManager.Instance.PushObj(zombieIdleList[i].gameObject, zombieIdleList[i].gameObject);
            }
            zombieIdleList.Clear();
        }
    }

    #region 状态转换
    //进入生成状态
    private void TranslationToSpawnState()
    {
        // Restarting the timer here makes IsSpawnNextWave's six-second gate count from the start
        // of this wave.
        maxIntervalTimer = maxIntervalTime;
        spawnState = SpawnState.Spawning;
    }

    //进入生成冷却状态
    private void TranslationToSpawnCdState()
    {
        spawnState = SpawnState.SpawnCd;
    }

    //进入生成结束状态
    private void TranslationToSpawnEndState()
    {
        spawnState = SpawnState.End;
    }
    #endregion

    #region 状态Update
    //生成状态Update
    private void SpawnUpdate()
    {
        // Runs each frame in Spawning, but both branches leave the state within that frame. The
        // normal branch does so through SpawnZombiePerWave; the big-wave branch switches to
        // SpawnCd first because its spawn is delayed.
        if (!zombieSlider.gameObject.activeSelf)
        {
            zombieSlider.gameObject.SetActive(true);
        }
        if (waveTimer < wave)
        {
            if (isFirstSpawnZombie) 
            {
                isFirstSpawnZombie = false;
                AudioManager.Instance.PlayImComingSfx();
            }
            // The flag is only ever set here. A match stays set until DelaySpawnZombiePerBigWave
            // clears it.
            for (int i = 0; i < bigWaveNum.Length; i++)
            {
                if (waveTimer == bigWaveNum[i])
                {
                    isSpawnBigWaveZombie = true;
                }
            }

            if (isSpawnBigWaveZombie)
            {
                UIManager.Instance.bigWaveUI.ShowBigWave();
                TranslationToSpawnCdState();
                SpawnZombiePerBigWave();
            }
            else
            {
                SpawnZombiePerWave();
            }
        }
    }

    //生成冷却状态Update
    private void SpawnCdUpdate()
    {
        // The timer drops before the check, so a timer at 0 is already below 0 when
        // IsSpawnNextWave tests it.
        maxIntervalTimer -= Time.deltaTime;
        if (IsSpawnNextWave())
        {
            // Rerolled before TranslationToSpawnState copies the new length into maxIntervalTimer.
            maxIntervalTime = UnityEngine.Random.Range(25, 31);
            spawnHPPercent = UnityEngine.Random.Range(0.5f, 0.67f);
            TranslationToSpawnState();
        }
    }

    //生成状态结束Update
    private void SpawnEndUpdate()
    {
        // Tracks the position of the highest-index non-null zombie each frame. When the last one
        // is removed, lastZombiePos holds where it stood on the frame before.
        if (IsHaveZombie())
        {
            for (int i = 0; i < zombieList.Count; i++)
            {
                if (zombieList[i] != null)
                {
                    lastZombie = zombieList[i];
                    lastZombiePos = lastZombie.transform.position;
                }
            }
        }
        if (canFallReward && !IsHaveZombie())
        {
            canFallReward = false;
            FallReward();
        }
    }
    #endregion

    #region 创建僵尸

    //根据类型获取僵尸Obj
    public GameObject GetZombieObjByType(ZombieType _zombieType)
    {
        // Maps each type to its prefab in ZombieConf; a type without a case returns null.
        switch (_zombieType)
        {
            case ZombieType.普通僵尸:
                return GameManager.Instance.ZombieConf.basicZombie;
            case ZombieType.路障僵尸:
                return GameManager.Instance.ZombieConf.coneheadZombie;
            case ZombieType.铁桶僵尸:
                return GameManager.Instance.ZombieConf.bucketheadZombie;
            case ZombieType.旗帜僵尸:
                return GameManager.Instance.ZombieConf.flagZombie;
            case ZombieType.铁栅门僵尸:
                return GameManager.Instance.ZombieConf.screenDoorZombie;
            case ZombieType.撑杆跳僵尸:
                return GameManager.Instance.ZombieConf.poleVaultingZombie;
            case ZombieType.寻星者僵尸:
                return GameManager.Instance.ZombieConf.starSeekerZombie;
            case ZombieType.橄榄球僵尸:
                return GameManager.Instance.ZombieConf.footballZombie;
            case ZombieType.舞王僵尸:
                return GameManager.Instance.ZombieConf.dancingZombie;
            case ZombieType.舞伴僵尸:
                return GameManager.Instance.ZombieConf.backUpDancerZombie;
            case ZombieType.鸭子救生圈僵尸:
                return GameManager.Instance.ZombieConf.duckyTubeZombie;
            case ZombieType.鸭子救生圈路障僵尸:
                return GameManager.Instance.ZombieConf.duckyTubeConeheadZombie;
            case ZombieType.鸭子救生圈铁桶僵尸:
                return GameManager.Instance.ZombieConf.duckyTubeBucketheadZombie;
            case ZombieType.潜水僵尸:
                return GameManager.Instance.ZombieConf.snorkelZombie;
            case ZombieType.湮滅车僵尸:
                return GameManager.Instance.ZombieConf.perishCarZombie;
            case ZombieType.湮滅僵尸:
                return GameManager.Instance.ZombieConf.perishZombie;
            case ZombieType.小学生僵尸:
                return GameManager.Instance.ZombieConf.juniorZombie;
            case ZombieType.蓝橄球僵尸:
                return GameManager.Instance.ZombieConf.blueFootballZombie;
            case ZombieType.海豚骑士僵尸:
                return GameManager.Instance.ZombieConf.dolphinRiderZombie;
            case ZombieType.海豚僵尸:
                return GameManager.Instance.ZombieConf.dolphinZombie;
            default: 
                return null;
        }
    }

    //创建僵尸
    private float GetPosXForCreateZombie()
    {
        // Uniform over the renderer's bounds width, centred on its transform x rather than on the
        // bounds centre.
        Vector3 size = zombieBoxRender.bounds.size;
        float _spawnPosX = UnityEngine.Random.Range(zombieBoxRender.transform.position.x - size.x / 2, zombieBoxRender.transform.position.x + size.x / 2);
        return _spawnPosX;
    }

    private float GetPosYForCreateZombie()
    {
        Vector3 size = zombieBoxRender.bounds.size;
        float _spawnPosY = UnityEngine.Random.Range(zombieBoxRender.transform.position.y - size.y / 2, zombieBoxRender.transform.position.y + size.y / 2);
        return _spawnPosY;
    }

    /// <summary>
    /// On levels with water, _lineNum is ignored. A water zombie gets a random line from
    /// waterLineList and any other zombie one from landLineList.
    /// </summary>
    private void CreateAZombie(ZombieType _zombieType, int _lineNum)
    {
        Zombie newZombie = PoolManager.Instance.GetObj(GetZombieObjByType(_zombieType)).GetComponent<Zombie>();
        if (!CellManager.Instance.isContainWater)
            newZombie.InitZombie(_lineNum, CurrentOrderNum, new Vector3(GetPosXForCreateZombie(), 0));
        else
        {
            if (newZombie.IsWaterZombie)
            {
                int _lineNum2 = CellManager.Instance.waterLineList[UnityEngine.Random.Range(0, CellManager.Instance.waterLineList.Count)];
                newZombie.InitZombie(_lineNum2, CurrentOrderNum, new Vector3(GetPosXForCreateZombie(), 0));
            }
            else
            {
                int _lineNum2 = CellManager.Instance.landLineList[UnityEngine.Random.Range(0, CellManager.Instance.landLineList.Count)];
                newZombie.InitZombie(_lineNum2, CurrentOrderNum, new Vector3(GetPosXForCreateZombie(), 0));
            }
        }
    }

    private void SpawnZombiePerWave()
    {
        // Spends the wave budget on random types. A type is spawned when its weight fits what is
        // left and skipped otherwise. With a budget of 5 and weights 1 and 4, drawing 4 leaves 1,
        // a second 4 is skipped and a 1 brings the budget to 0, which ends the loop. The 100000
        // cap stops the loop when no weight fits the remainder.
        int _zombiePerWave = zombiesWeightPerWave[waveTimer];
        for (int i = 0; i < 100000; i++)
        {
            if (_zombiePerWave > 0)
            {
                int _index = UnityEngine.Random.Range(0, currentLevelZombieTypeList.Count);
                if (currentLevelZombieTypeList[_index].spawnWeight <= _zombiePerWave)
                {
                    CreateAZombie(currentLevelZombieTypeList[_index].zombieType, UnityEngine.Random.Range(0, CellManager.Instance.line));
                    _zombiePerWave -= currentLevelZombieTypeList[_index].spawnWeight;
                }
            }
            else
            {
                break;
            }
        }
        AudioManager.Instance.PlayZombieSoundSfx();
        // Set before the last-wave check so that TranslationToSpawnEndState can override it on the
        // final wave.
        TranslationToSpawnCdState();
        // waveTimer is still the index of the wave just spawned here; it is incremented
        // afterwards.
        if (waveTimer == wave - 1)
        {
            UIManager.Instance.bigWaveUI.ShowLastWave();
            TranslationToSpawnEndState();
            SpawnWaterZombieLastWave();
        }
        waveTimer++;
        // Starts after the increment so the slider climbs to the new waveTimer.
        StartCoroutine(UpdateZombieSlider());
    }

    //大波生成
    private void SpawnZombiePerBigWave()
    {
        StartCoroutine(DelaySpawnZombiePerBigWave());
    }
    /// <summary>
    /// The 2.5-second wait lets the big-wave banner show first. The flag zombie is added on top of
    /// the normal budget. Clearing the flag afterwards stops the next check from reusing it,
    /// because waveTimer has already moved on.
    /// </summary>
    IEnumerator DelaySpawnZombiePerBigWave()
    {
        yield return new WaitForSeconds(2.5f);
        SpawnZombiePerWave();
        CreateAZombie(ZombieType.旗帜僵尸, UnityEngine.Random.Range(0, CellManager.Instance.line));
        isSpawnBigWaveZombie = false;
    }

    /// <summary>
    /// Checks in order: no wave within six seconds of the countdown starting, then an expired
    /// timer, then an empty field, then low total health. Example: zombies at 100/270 and 170/270
    /// give 270/540 = 0.5, which starts a wave when spawnHPPercent is 0.55.
    /// </summary>
    private bool IsSpawnNextWave()    
    {
        if (maxIntervalTime - maxIntervalTimer < 6f)
        {
            return false;
        }
        if (maxIntervalTimer <= 0)
        {
            // Restarting here stops an expired timer from firing on every following frame.
            maxIntervalTimer = maxIntervalTime;
            return true;
        }
        else if (!isFirstSpawnZombie && !IsHaveZombie() && !isSpawnBigWaveZombie)
        {
            Debug.Log("数量生成");
            return true;
        }
        else
        {
            if (zombieList.Count > 0 && !isSpawnBigWaveZombie)
            {
                currentHPByAllZombies = 0;
                maxHPByAllZombies = 0;
                for (int i = 0; i < zombieList.Count; i++)
                {
                    if (zombieList[i] != null && !zombieList[i].isDying)
                    {
                        currentHPByAllZombies += zombieList[i].currentHP;
                        maxHPByAllZombies += zombieList[i].maxHP;
                    }
                }
                // When every listed zombie is dying, both sums are 0; 0f/0 is NaN and the
                // comparison is false, so no wave starts from this branch.
                if ((float)currentHPByAllZombies / maxHPByAllZombies <= spawnHPPercent)
                {
                    return true;
                }
            }
            return false;
        }
    }

    //难度更改僵尸数量
    private void ChangeZombieNumDepandOnDifficult()
    {
        // Only difficultNum 2 scales the budgets, by 1.5 truncated: 5 becomes 7 and 3 becomes 4.
        // The array is changed in place, so a second call would scale it again.
        float _percent = 1;
        if (AdventureManager.Instance.difficultNum == 2)
        {
            _percent = 1.5f;
        }
        for (int i = 0; i < zombiesWeightPerWave.Length; i++)
        {
            zombiesWeightPerWave[i] = (int)(zombiesWeightPerWave[i] * _percent);
        }
    }

    //有些僵尸上场延迟
    public void CreateThreeWaterZombie(int _lineNum)
    {
        // After one second, spawns three duck-tube zombies on _lineNum, three seconds apart, at x
        // 7 and this object's y.
        StartCoroutine(DelayCreateThreeWaterZombie(_lineNum));
    }

    IEnumerator DelayCreateThreeWaterZombie(int _lineNum)
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(DelayCreateAWaterZombie(_lineNum, 3));
    }

    IEnumerator DelayCreateAWaterZombie(int _createLine, int _createNum)
    {
        for (int i = 0; i < _createNum; i++)
        {
            // Range(0, 3) yields 0, 1 or 2, choosing among the three duck-tube variants evenly.
            int index = UnityEngine.Random.Range(0, 3);
            GameObject zombiePrefab;
            if (index == 0)
                zombiePrefab = GameManager.Instance.ZombieConf.duckyTubeZombie;
            else if (index == 1)
                zombiePrefab = GameManager.Instance.ZombieConf.duckyTubeConeheadZombie;
            else
                zombiePrefab = GameManager.Instance.ZombieConf.duckyTubeBucketheadZombie;
            Zombie newZombie = PoolManager.Instance.GetObj(zombiePrefab).GetComponent<Zombie>();
            newZombie.InitZombie(_createLine, Instance.CurrentOrderNum, new Vector3(7, transform.position.y));
            yield return new WaitForSeconds(3f);
        }
    }

    //海难生成僵尸
    private void SpawnWaterZombieLastWave()
    {
        // Puts one random duck-tube zombie at cell column 5 of each water line and starts its
        // MoveFromDownToUp movement. Only runs on levels with water.
        if (CellManager.Instance.isContainWater)
        {
            for (int i = 0; i < CellManager.Instance.waterLineList.Count; i++)
            {
                GameObject zombiePrefab = null;
                int _r = UnityEngine.Random.Range(0, 3);
                if (_r == 0)
                    zombiePrefab = GameManager.Instance.ZombieConf.duckyTubeZombie;
                else if (_r == 1)
                    zombiePrefab = GameManager.Instance.ZombieConf.duckyTubeConeheadZombie;
                else
                    zombiePrefab = GameManager.Instance.ZombieConf.duckyTubeBucketheadZombie;
                Zombie newZombie = PoolManager.Instance.GetObj(zombiePrefab).GetComponent<Zombie>();
                newZombie.InitZombie(CellManager.Instance.waterLineList[i], CurrentOrderNum, CellManager.Instance.GetCellByPoint(5, CellManager.Instance.waterLineList[i]).position);
                newZombie.MoveFromDownToUp(-new Vector3(0, 2.1f), 0.4f, 1, newZombie.transform.position + new Vector3(-0.5f, -2.27f));
            }
        }
    }
    #endregion

    #region 判断僵尸

    //获取攻击范围内最前近的僵尸
    public Zombie GetZombieByAttackRange(int _lineNum, Vector2 _position, float _frontDis , float _backDis)
    {
        // Returns the zombie nearest to _position.x on the line, strictly inside the window from x
        // minus _backDis to x plus _frontDis. Jumping zombies and zombies ready to jump are
        // excluded. With x 2, front 3 and back 0.5 the window is 1.5 to 5. lastDis starts high so
        // the first match always wins; with strict <, ties keep the earlier index. The queries
        // below use the same pattern.
        Zombie resultZombie = null;
        float lastDis = 1000000f;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i]!=null && !zombieList[i].isDying && !zombieList[i].isJumping && zombieList[i].CanBeDetect() && zombieList[i].currentCell.point.y == _lineNum && !IsZombieReadyToJump(zombieList[i]) && zombieList[i].DetectPos.x < _position.x + _frontDis && zombieList[i].DetectPos.x > _position.x - _backDis &&  Mathf.Abs(_position.x - zombieList[i].DetectPos.x) < lastDis) 
            {
                lastDis = Mathf.Abs(_position.x - zombieList[i].DetectPos.x);
                resultZombie = zombieList[i];
            }
        }
        return resultZombie;
    }

    //获取最前近的僵尸
    public Zombie GetFrontNearestShootZombie(int _lineNum, Vector2 _position)
    {
        // Only zombies at or ahead of _position.x count, with no distance limit.
        Zombie resultZombie = null;
        float lastDis = 1000000f;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null && !zombieList[i].isDying && zombieList[i].CanBeDetect() && zombieList[i].currentCell.point.y == _lineNum &&  zombieList[i].DetectPos.x >=  _position.x && Mathf.Abs(_position.x - zombieList[i].DetectPos.x) < lastDis)
            {
                lastDis = Mathf.Abs(_position.x - zombieList[i].DetectPos.x);
                resultZombie = zombieList[i];
            }
        }
        return resultZombie;
    }

    //获取最近的僵尸
    public Zombie GetLineNearestShootZombie(int _lineNum, Vector2 _position)
    {
        // Nearest on the line in either direction, with no distance limit.
        Zombie resultZombie = null;
        float lastDis = 1000000f;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null && !zombieList[i].isDying && zombieList[i].CanBeDetect() && zombieList[i].currentCell.point.y == _lineNum && Mathf.Abs(_position.x - zombieList[i].DetectPos.x) < lastDis)
            {
                lastDis = Mathf.Abs(_position.x - zombieList[i].DetectPos.x);
                resultZombie = zombieList[i];
            }
        }
        return resultZombie;
    }

    //获取攻击范围内最前近的僵尸和潜水的僵尸
    public Zombie GetZombieAndUnderGroundByAttackRange(int _lineNum, Vector2 _position, float _frontDis, float _backDis)
    {
        // Like GetZombieByAttackRange but uses CanBeDetectUndetGround and does not exclude jumping
        // zombies.
        Zombie resultZombie = null;
        float lastDis = 1000000f;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null && !zombieList[i].isDying && zombieList[i].CanBeDetectUndetGround() && zombieList[i].currentCell.point.y == _lineNum && zombieList[i].DetectPos.x < _position.x + _frontDis && zombieList[i].DetectPos.x > _position.x - _backDis && Mathf.Abs(_position.x - zombieList[i].DetectPos.x) < lastDis)
            {
                lastDis = Mathf.Abs(_position.x - zombieList[i].DetectPos.x);
                resultZombie = zombieList[i];
            }
        }
        return resultZombie;
    }

    // 获取一个水底下的僵尸
    public Zombie GetZombieAndUndertWater(int _lineNum, Vector2 _position, float _detectDis)
    {
        // Within _detectDis on either side. A 撑杆跳僵尸 qualifies only once isHavePole is false; if
        // its PoleVaultingZombie component is missing, ?. gives null, which is not equal to false,
        // so it is excluded.
        Zombie resultZombie = null;
        float lastDis = 1000000f;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null && !zombieList[i].isDying && zombieList[i].CanBeDetectUnderWater() && zombieList[i].currentCell.point.y == _lineNum &&  Mathf.Abs(_position.x - zombieList[i].DetectPos.x) < _detectDis && Mathf.Abs(_position.x - zombieList[i].DetectPos.x) < lastDis && (zombieList[i].zombieType == ZombieType.撑杆跳僵尸 ? zombieList[i].GetComponent<PoleVaultingZombie>()?.isHavePole == false : true))
            {
                lastDis = Mathf.Abs(_position.x - zombieList[i].DetectPos.x);
                resultZombie = zombieList[i];
            }
        }
        return resultZombie;
    }

    //获取最前近的僵尸和水中的僵尸
    public Zombie GetFrontZombieAndUnderWater(int _lineNum, Vector2 _position)
    {
        // Ahead of or level with _position.x, using the underwater detection rule.
        Zombie resultZombie = null;
        float lastDis = 1000000f;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null && !zombieList[i].isDying && zombieList[i].CanBeDetectUnderWater() && zombieList[i].currentCell.point.y == _lineNum && zombieList[i].DetectPos.x >= _position.x && Mathf.Abs(_position.x - zombieList[i].DetectPos.x) < lastDis)
            {
                lastDis = Mathf.Abs(_position.x - zombieList[i].DetectPos.x);
                resultZombie = zombieList[i];
            }
        }
        return resultZombie;
    }

    //获取攻击范围内的目标为敌人
    public Zombie GetEnemyZombieByZombie(int _lineNum, Vector2 _position, float _attackDis)
    {
        // Searches charmZombieList for the nearest charmed zombie strictly behind _position.x and
        // less than _attackDis away.
        Zombie resultZombie = null;
        float lastDis = 1000000f;
        for (int i = 0; i < charmZombieList.Count; i++)
        {
            if (!charmZombieList[i].isDying && charmZombieList[i].CanBeDetectUnderWater() && charmZombieList[i].currentCell.point.y == _lineNum && charmZombieList[i].DetectPos.x < _position.x && _position.x - charmZombieList[i].DetectPos.x < _attackDis && Mathf.Abs(_position.x - charmZombieList[i].DetectPos.x) < lastDis)
            {
                lastDis = Mathf.Abs(_position.x - charmZombieList[i].DetectPos.x);
                resultZombie = charmZombieList[i];
            }
        }
        return resultZombie;
    }

    //获取攻击范围内被魅惑的僵尸的目标
    public Zombie GetEnemyZombieByCharmZombie(int _lineNum, Vector2 _position, float _attacktDis)
    {
        // The reverse of the query above: scans zombieList for the nearest zombie strictly ahead
        // of a charmed zombie, within _attacktDis.
        Zombie resultZombie = null;
        float lastDis = 1000000f;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null && !zombieList[i].isDying && zombieList[i].CanBeDetectUnderWater() && zombieList[i].currentCell.point.y == _lineNum && zombieList[i].DetectPos.x > _position.x && zombieList[i].DetectPos.x - _position.x < _attacktDis && Mathf.Abs(_position.x - zombieList[i].DetectPos.x) < lastDis)
            {
                lastDis = Mathf.Abs(_position.x - zombieList[i].DetectPos.x);
                resultZombie = zombieList[i];
            }
        }
        return resultZombie;
    }

    //获取离炸弹最近的僵尸
    public Zombie GetNearestZombieByPosMinDistance(Vector2 _pos)
    {
        // Uses Euclidean distance between transform positions, not DetectPos, and ignores lines.
        Zombie resultZombie = null;
        float lastDis = 1000000f;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null && !zombieList[i].isDying && zombieList[i].CanBeDetect() && Vector2.Distance(_pos, zombieList[i].transform.position) < lastDis) 
            {
                lastDis = Vector2.Distance(_pos, zombieList[i].transform.position);
                resultZombie = zombieList[i];
            }
        }
        return resultZombie;
    }

    //获取离指定僵尸最近的僵尸
    public Zombie GetNearestZombieByZombiePosMinDistance(Zombie _originalZombie)
    {
        // The more-than-0.1 test excludes the origin zombie itself and any zombie stacked within
        // 0.1 of it. A null origin returns null.
        Zombie resultZombie = null;
        float lastDis = 1000000f;
        if (_originalZombie != null)
        {
            for (int i = 0; i < zombieList.Count; i++)
            {
                if (zombieList[i] != null && !zombieList[i].isDying && Vector2.Distance(_originalZombie.transform.position, zombieList[i].transform.position) > 0.1f && Vector2.Distance(_originalZombie.transform.position, zombieList[i].transform.position) < lastDis)
                {
                    lastDis = Vector2.Distance(_originalZombie.transform.position, zombieList[i].transform.position);
                    resultZombie = zombieList[i];
                }
            }
        }
        return resultZombie;
    }

    //获取水底最左的僵尸
    public Zombie GetMostLeftWaterZombie()
    {
        // Returns the non-dying in-water zombie with the smallest x.
        Zombie resultZombie = null;
        float lastMinX = 100000;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null && !zombieList[i].isDying && zombieList[i].isInWater)
            {
                if (zombieList[i].transform.position.x < lastMinX)
                {
                    resultZombie = zombieList[i];
                    lastMinX = zombieList[i].transform.position.x;
                }
            }
        }
        return resultZombie;
    }

    //获取拥有护盾的僵尸
    public Zombie GetLineHaveShieldZombie(int _lineNum, Vector2 _position, float _frontDis)
    {
        // Nearest zombie with shield armor strictly ahead of _position.x and less than _frontDis
        // away.
        Zombie resultZombie = null;
        float lastDis = 1000000f;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null && zombieList[i].isHaveShieldArmor && zombieList[i].currentCell.point.y == _lineNum && zombieList[i].DetectPos.x < _position.x + _frontDis && zombieList[i].DetectPos.x > _position.x && Mathf.Abs(_position.x - zombieList[i].DetectPos.x) < lastDis)
            {
                lastDis = Mathf.Abs(_position.x - zombieList[i].DetectPos.x);
                resultZombie = zombieList[i];
            }
        }
        return resultZombie;
    }

    //判断是否是准备跳跃的僵尸
    private bool IsZombieReadyToJump(Zombie _targetZombie)
    {
        // Both component checks run, so either one can set the result. A pole vaulter counts while
        // it still has its pole; a dolphin rider counts while it has its dolphin and is in water.
        bool isReadyToJump = false;
        if (_targetZombie.GetComponent<PoleVaultingZombie>() != null)
        {
            if (_targetZombie.GetComponent<PoleVaultingZombie>().isHavePole)
            {
                isReadyToJump = true;
            }
        }
        if (_targetZombie.GetComponent<DolphinRiderZombie>() != null)
        {
            if (_targetZombie.GetComponent<DolphinRiderZombie>().isHaveDolphin&& _targetZombie.GetComponent<DolphinRiderZombie>().isInWater)
            {
                isReadyToJump = true;
            }
        }
        return isReadyToJump;
    }
    #endregion

    #region 进度条生成遮挡物
    //初始化生成进度条和大波遮挡物
    private void InitZombieSlider()
    {
        // Places one flag per big wave at bigWaveNum / (wave - 1) along the bar. With wave 20 and
        // a big wave at 9, the flag goes at 9/19, about 0.474.
        for (int i = 0; i < bigWaveNum.Length; i++)
        {
            zombieSlider.maxValue = wave;
            CreateFlagUI((float)bigWaveNum[i] / (wave - 1));
        }
    }
    //生成条幅
    public void CreateFlagUI(float _lvPercent)
    {
        GameObject _obj = UnityEngine.Object.Instantiate(GameManager.Instance.GameConf.flag);
        _obj.transform.SetParent(zombieSlider.transform);
        _obj.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
        // Maps percent 0 to x 270 and percent 1 to x -270; 0.474 gives about 14. The y value is
        // always 28.
        _obj.GetComponent<RectTransform>().anchoredPosition = new Vector3(_lvPercent * -540 + 270, 28);
    }

    //进度条缓慢增长
    IEnumerator UpdateZombieSlider()
    {
        // Adds 0.05 every 0.05 seconds until reaching waveTimer, so one wave's step takes 20
        // ticks, about one second.
        while (zombieSlider.value < waveTimer)
        {
            yield return new WaitForSeconds(0.05f);
            zombieSlider.value += 0.05f;
        }
    }
    #endregion

    #region 生成关卡奖励
    /// <summary>
    /// Pads both progress lists with false up to levelNum + 1 entries so indexing by levelNum stays
    /// in range; levelNum 4 with Count 3 adds two entries. Adventure mode gives the level's reward
    /// until that level is unlocked and the cup after. Challenge mode does the same, looking up its
    /// reward with levelNum + 100. Mini games always give the cup.
    /// </summary>
    private void FallReward()
    {
        Reward reward = null;
        if (AdventureManager.Instance.isAdventureUnlockList.Count < LVManager.Instance.levelNum + 1)
        {
            int _differenceNum = (LVManager.Instance.levelNum + 1) - AdventureManager.Instance.isAdventureUnlockList.Count;
            for (int i = 0; i < _differenceNum; i++)
            {
                AdventureManager.Instance.isAdventureUnlockList.Add(false);
            }
        }
        if (AdventureManager.Instance.isChallengFinishList.Count < LVManager.Instance.levelNum + 1)
        {
            int _differenceNum = (LVManager.Instance.levelNum + 1) - AdventureManager.Instance.isChallengFinishList.Count;
            for (int i = 0; i < _differenceNum; i++)
            {
                AdventureManager.Instance.isChallengFinishList.Add(false);
            }
        }
        if (LVManager.Instance.LevelModeType == LevelModeType.冒险模式)
        {
            if (!AdventureManager.Instance.isAdventureUnlockList[LVManager.Instance.levelNum])
            {
                reward = PoolManager.Instance.GetObj(RewardManager.Instance.GetRewardByLvNum(LVManager.Instance.levelNum).gameObject).GetComponent<Reward>();
            }
            else
            {
                reward = PoolManager.Instance.GetObj(RewardManager.Instance.GetCupReward().gameObject).GetComponent<Reward>();
            }
        }
        else if (LVManager.Instance.LevelModeType == LevelModeType.挑战模式)
        {
            if (!AdventureManager.Instance.isChallengFinishList[LVManager.Instance.levelNum])
            {
                reward = PoolManager.Instance.GetObj(RewardManager.Instance.GetRewardByLvNum(LVManager.Instance.levelNum + 100).gameObject).GetComponent<Reward>();
            }
            else
            {
                reward = PoolManager.Instance.GetObj(RewardManager.Instance.GetCupReward().gameObject).GetComponent<Reward>();
            }
        }
        else if (LVManager.Instance.LevelModeType == LevelModeType.迷你游戏)
        {
            reward = PoolManager.Instance.GetObj(RewardManager.Instance.GetCupReward().gameObject).GetComponent<Reward>();
        }
        reward.InitReward(lastZombiePos);
    }
    #endregion

    //暂停
    public void Pause()
    {
        // Entering End stops further spawning, and every listed zombie except zombieInHouse is
        // paused.
        TranslationToSpawnEndState();
        foreach (Zombie zombie in zombieList)
        {
            if (zombie != null && zombie != zombieInHouse)
                zombie.TranslationToPause();
        }
    }

    //添加Zombie
    public void AddZombie(Zombie _zombie)
    {
        // A non-charmed zombie fills the first null slot, or is appended if there is none; [A,
        // null, C] plus D becomes [A, D, C]. Charmed zombies are always appended to
        // charmZombieList.
        if (!_zombie.isBeCharm)
        {
            int _index = -1;
            for (int i = 0; i < zombieList.Count; i++)
            {
                if (zombieList[i] == null)
                {
                    _index = i;
                    break;
                }
            }
            if (_index == -1)
                zombieList.Add(_zombie);
            else
                zombieList[_index] = _zombie;
        }
        else
            charmZombieList.Add(_zombie);
    }

    //移除Zombie
    public void RemoveZombie(Zombie _zombie)
    {
        // Which list is searched depends on isBeCharm at the time of the call. A zombieList slot
        // becomes null so indexes stay stable; a charmed entry is removed.
        if (!_zombie.isBeCharm && zombieList.Contains(_zombie))
        {
            int _index = zombieList.IndexOf(_zombie);
            zombieList[_index] = null;
        }
        if (_zombie.isBeCharm && charmZombieList.Contains(_zombie))
        {
            charmZombieList.Remove(_zombie);
        }
    }

    //判断是否有僵尸
    public bool IsHaveZombie()
    {
        // True while any slot is non-null, so dying zombies count until they are removed.
        bool isHaveZombie = false;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null)
            {
                isHaveZombie = true;
                break;
            }
        }
        return isHaveZombie;
    }

    //判断是否有可被检测到的僵尸
    public bool IsHaveCanBeDetectZombie()
    {
        // Like IsHaveZombie, but only zombies that pass CanBeDetect count.
        bool isHaveCanBeDetect = false;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null && zombieList[i].CanBeDetect())
            {
                isHaveCanBeDetect = true;
                break;
            }
        }
        return isHaveCanBeDetect;
    }

    //判断当前僵尸的数量 - 测试
    public int CurrentZombieNum()
    {
        // Counts non-null slots only, not the list's Count.
        int _num = 0;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null)
                _num++;
        }
        return _num;
    }

    //清除僵尸列表
    public void ClearAllZombieList()
    {
        // Empties both lists without returning the active zombies to the pool; only the idle
        // preview zombies are pushed back.
        if (zombieList.Count > 0)
        {
            zombieList.Clear();
        }
        if (charmZombieList.Count > 0)
        {
            charmZombieList.Clear();
        }
        ClearZombieIdle();
    }
    //杀死所有僵尸
    public void KillAllZombie()
    {
        // RemoveZombie nulls slots instead of shrinking the list, so calls to it made during Die
        // do not shift the indexes of this loop.
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i] != null)
            {
                zombieList[i].Die();
            }
        }
    }
}
