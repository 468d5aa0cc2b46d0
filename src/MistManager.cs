/*
 * Builds a grid of mist tiles under mistFather and keeps their lighting up to date. Start lays out
 * column × line tiles, alternating two prefabs in a checkerboard, each with a random alpha and a 0
 * or 180 degree turn. Every 0.5 s, Update clears every tile's isIlluminated flag. It then asks
 * each HeavenSeatTemplePlantern and LibraWood plant and each fire star bullet to illuminate, and
 * restores the opacity of tiles left unlit. BeBlowAway and ReturnMap tween the whole parent on X
 * and set isThickFog.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class MistManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static MistManager Instance { get; private set; }
    [Tooltip("行数")]
    public int line=6;
    [Tooltip("列数")]
    public int column = 10;
    [Tooltip("雾气父对象")]
    public GameObject mistFather;
    [Tooltip("水平间隔")]
    public float xInterval = 1.2f;
    [Tooltip("垂直间隔")]
    public float yInterval = 1.5f;
    [Tooltip("雾气1")]
    public Mist mist1;
    [Tooltip("雾气2")]
    public Mist mist2;

    public bool isThickFog = false;
    public List<Mist> mistList = new List<Mist>();

    /// <summary>
    /// DOMoveX targets are world X positions, not offsets.
    /// </summary>
    private float blowAwayDisX = 12f;
    private float blowAwayTime = 1f;
    private float returnMapDisX = 0.5f;
    private float returnMapTime = 2f;

    private float updateIlluminateTime = 0.5f;
    private float updateIlluminateTimer = 0.5f;

    private void Awake()
    {
        Instance = this;
    }
    private void Start()
    {
        CreateMistBase();
    }
    private void Update()
    {
        updateIlluminateTimer -= Time.deltaTime;
        if(updateIlluminateTimer <= 0f)
        {
            updateIlluminateTimer = updateIlluminateTime;
            for (int i = 0; i < mistList.Count; i++)
            {
                // Cleared first, so only tiles lit during this pass keep their current opacity.
                mistList[i].isIlluminated = false;
            }

            for (int i = 0; i < PlantManager.Instance.plantList.Count; i++)
            {
                if (PlantManager.Instance.plantList[i].GetComponent<HeavenSeatTemplePlantern>() != null)
                {
                    PlantManager.Instance.plantList[i].GetComponent<HeavenSeatTemplePlantern>().IlluminateMist();
                }
            }
            for (int i = 0; i < PlantManager.Instance.plantList.Count; i++)
            {
                if (PlantManager.Instance.plantList[i].GetComponent<LibraWood>() != null)
                {
                    PlantManager.Instance.plantList[i].GetComponent<LibraWood>().IlluminateMist();
                }
            }
            for (int i = 0; i < BulletManager.Instance.fireStarBulletList.Count; i++)
            {
                BulletManager.Instance.fireStarBulletList[i].IlluminateMist();
            }
            for (int i = 0; i < mistList.Count; i++)
            {
                if(!mistList[i].isIlluminated)
                {
                    //原始透明度
                    mistList[i].RestoreOpacity();
                }
            }
        }
    }
    private void CreateMistBase()
    {
        for (int i = 0; i < column; i++)
        {
            for (int j = 0; j < line; j++)
            {
                Mist instantiateMist = null;
                // A checkerboard: (0,0) uses mist1, (1,0) uses mist2, (1,1) uses mist1.
                if ((i + j) % 2 == 0) instantiateMist = mist1;
                else instantiateMist = mist2;
                // Column i and row j are offset from the parent. With the default intervals, i=2
                // and j=1 gives (2.4, 1.5).
                Mist mist = Instantiate(instantiateMist, mistFather.transform.position + new Vector3(xInterval * i, yInterval * j), Quaternion.identity, mistFather.transform);
                mist.name = "雾气" + j.ToString() + "-" + i.ToString();

                float mistAlpha = Random.Range(0.4f, 1.0f);
                mist.SetAlpha(mistAlpha);
                // Integer Random.Range excludes its maximum and returns -1 or 0. -1 gives 0
                // degrees and 0 gives 180.
                int rotationZ = Random.Range(-1, 1) < 0 ? 0 : 180;
                mist.transform.rotation = Quaternion.Euler(0f, 0f, rotationZ);
                mistList.Add(mist);
            }
        }
    }
    public void BeBlowAway()
    {
        // Killing first keeps a blow-away and a return tween from running at once.
        mistFather.transform.DOKill();
        mistFather.transform.DOMoveX(blowAwayDisX, blowAwayTime);
        isThickFog = false;
    }
    public void ReturnMap()
    {
        mistFather.transform.DOKill();
        mistFather.transform.DOMoveX(returnMapDisX, returnMapTime);
        isThickFog = true;
    }
}
