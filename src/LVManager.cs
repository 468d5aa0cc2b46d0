/*
 * Runs a level's start and end. Awake publishes the instance, clears the end flag and empties the
 * pool, and Start then schedules GameStart, which pans the main camera with DOTween. Normal levels
 * open the card list after the pan, while other levels pan back and show the prepare UI.
 * GameEndFail and GameEndSuccess share isGameEnd, so whichever runs first stops sun production and
 * the card list, and any later end call returns at once.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LVManager : MonoBehaviour
{
    public static LVManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        // Reset so that a value left set on this serialized field cannot start the level as
        // already ended.
        isGameEnd = false;
        PoolManager.Instance.Clear();
    }

    /// <summary>
    /// These four enum fields pick the start path and the level's variant; Start and GameStart read
    /// levelExpandType and levelType.
    /// </summary>
    public LevelType levelType = LevelType.正常游戏;
    public LevelModeType LevelModeType = LevelModeType.冒险模式;
    public LevelExpandType levelExpandType = LevelExpandType.纯游戏;
    public LevelZombieType levelZombieType = LevelZombieType.正常僵尸体型;

    [Tooltip("当前关卡数")]
    public int levelNum;
    [Tooltip("当前关卡背景音乐代号")]
    public int levelBgmNum;
    [Tooltip("解锁卡片序号")]
    public int unlockCardOrder;

    public bool isInGame = false;
    public bool isGameEnd = false;
    [Tooltip("当前关卡是否是白天")]
    public bool IsDay;

    private Vector3 currentPosition;

    [Tooltip("房门口")]
    public Transform entranceOfHouse;

    [Tooltip("难度提示")]
    public TextMeshProUGUI difficultTip;

    private void Start()
    {
        // Only 纯游戏 levels start themselves, one second after Start; for other expand types Start
        // does not call GameStart.
        if (levelExpandType == LevelExpandType.纯游戏)
            StartCoroutine(DelayGameStart(1f));
        AudioManager.Instance.PlayBgm(1);
        UpdateDifficultTip();
    }

    private IEnumerator DelayGameStart(float _seconds)
    {
        yield return new WaitForSeconds(_seconds);
        GameStart();
    }

    public void GameStart()
    {
        if (levelType == LevelType.正常游戏)
            NormalLevelGameStart();
        else
            CanNotChooseCardLevelGameStart();
    }
    private void NormalLevelGameStart()
    {
        currentPosition = Camera.main.transform.position;
        // Pans over 2 seconds along a straight path, sampled at resolution 10, to x = 2.7, and the
        // card UI opens only once the pan completes.
        Camera.main.transform.DOPath(new Vector3[] { currentPosition, new Vector3(2.7f, 0, -10f) }, 2, PathType.Linear, PathMode.Full3D, 10, null).OnComplete(CardUIManager.Instance.ShowCardListAndCardExcel);
    }
    private void CanNotChooseCardLevelGameStart()
    {
        currentPosition = Camera.main.transform.position;
        Camera.main.transform.DOPath(new Vector3[] { currentPosition, new Vector3(2.7f, 0, -10f) }, 2, PathType.Linear, PathMode.Full3D, 10, null);
        // The 3-second wait begins together with the 2-second pan, so the camera rests about 1
        // second before panning back to x = -1.5.
        StartCoroutine(DelayCameraBack(3f));
        if (CardUIManager.Instance.cardChooseExcelUI != null)
            CardUIManager.Instance.cardChooseExcelUI.gameObject.SetActive(false);
    }

    public void PlayBgmInGame()
    {
        AudioManager.Instance.PlayBgm(levelBgmNum);
    }

    public void CameraBack()
    {
        Camera.main.transform.DOPath(new Vector3[]
        {
            new Vector3(2.7f,0,-10f),
            new Vector3(-1.5f,0,-10f),
        }, 2, PathType.Linear, PathMode.Full3D, 10, null).OnComplete(UIManager.Instance.ShowPrepareUI);
    }
    /// <summary>
    /// Same path and completion callback as CameraBack, run after the delay.
    /// </summary>
    private IEnumerator DelayCameraBack(float _seconds)
    {
        yield return new WaitForSeconds(_seconds);
        Camera.main.transform.DOPath(new Vector3[]
        {
            new Vector3(2.7f,0,-10f),
            new Vector3(-1.5f,0,-10f),
        }, 2, PathType.Linear, PathMode.Full3D, 10, null).OnComplete(UIManager.Instance.ShowPrepareUI);
    }
    public void FailCamera()
    {
        // A slower 4-second pan to x = -2.7, starting from wherever the camera is.
        Camera.main.transform.DOPath(new Vector3[] { Camera.main.transform.position, new Vector3(-2.7f, 0, -10f) }, 4, PathType.Linear, PathMode.Full3D, 10, null);
    }

    public void GameEndFail()
    {
        // Only the first end call acts, whether it is a failure or a success.
        if (isGameEnd)
            return;
        isGameEnd = true;
        FailCamera();
        ZombieManager.Instance.Pause();
        PlantManager.Instance.Pause();
        AudioManager.Instance.PlayFailSfx();
        UIManager.Instance.menuButton.SetActive(false);
        SunManager.Instance.StopProduce();
        CardUIManager.Instance.DisableCardList();
    }
    public void GameEndSuccess()
    {
        if (isGameEnd)
            return;
        isGameEnd = true;
        SunManager.Instance.StopProduce();
        if (CardUIManager.Instance.cardListUI != null)
            CardUIManager.Instance.cardListUI.DisableCardList();
        // The preventClick object is switched on before its Image fades to full opacity over 1
        // second, after which the reward information is shown.
        UIManager.Instance.preventClick.SetActive(true);
        UIManager.Instance.preventClick.GetComponent<Image>().DOFade(1, 1f).OnComplete(RewardManager.Instance.ShowRewardInformation);

    }
    public void GameEndFailPlayAnim()
    {
        // PlayNoSfx is a coroutine started on this component, so it stops if this object is
        // deactivated.
        StartCoroutine(AudioManager.Instance.PlayNoSfx());
        UIManager.Instance.ShowFailUI();
    }


    private void UpdateDifficultTip()
    {
        // Shows the difficulty number read from AdventureManager once, at Start.
        difficultTip.text = "难度：" + AdventureManager.Instance.difficultNum;
    }

    public void ClearAllList()
    {
        // Empties the pool and the plant and zombie lists; clearing plantList this way skips
        // PlantManager's list-change events.
        PoolManager.Instance.Clear();
        PlantManager.Instance.ClearPlantList();
        ZombieManager.Instance.ClearAllZombieList();
    }
}
