/*
 * Pooled textbook sprite that arcs from a start point, fades, and on finishing triggers a game
 * effect chosen by its type: healing plants, firing one star bullet per row, or putting plants to
 * sleep. InitTextbook sets the type and starts the timing; the DOTween completion callback runs
 * the effect and pushes the object back to the pool under the matching prefab.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class TextbookEft : MonoBehaviour
{
    private SpriteRenderer sr;
    private TextbookType textbookType = TextbookType.语文课本;
    /// <summary>
    /// Range of the parabolic jump passed to Utils.ParabolaMove, with jumpTime as its duration.
    /// </summary>
    private float maxJumpDis = 0.7f;
    private float minJumpDis = 0.3f;
    private float jumpTime = 1;


    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    public void InitTextbook(Vector2 _startPos, int _typeIndex)
    {
        transform.SetParent(SpecialEffectManager.Instance.transform);
        Utils.ParabolaMove(transform, _startPos, minJumpDis, maxJumpDis, jumpTime);
        sr.color = new Color(1, 1, 1, 1);
        // Index 0 maps to the Chinese book, 1 to maths, and any other value to English.
        if(_typeIndex == 0)
        {
            textbookType = TextbookType.语文课本;
        }
        else if (_typeIndex == 1)
        {
            textbookType = TextbookType.数学课本; 
        }
        else
        {
            textbookType = TextbookType.英语课本;
        }
        // The fade begins once the jump time has elapsed, then lasts twice that, so the effect
        // fires about 3 seconds after init.
        StartCoroutine(DelayDisappear(jumpTime));
    }

    private IEnumerator DelayDisappear(float _delayTime)
    {
        yield return new WaitForSeconds(_delayTime);
        sr.DOColor(new Color(1, 1, 1, 0), jumpTime * 2).OnComplete(SelfDestroy);
    }

    private void SelfDestroy()
    {
        StopAllCoroutines();
        GameObject pushObj = null;
        switch (textbookType)
        {
            case TextbookType.语文课本:
                pushObj = GameManager.Instance.GameConf.ChineseTextbookEft;
                HealAllPlant();
                break;
            case TextbookType.数学课本:
                pushObj = GameManager.Instance.GameConf.MathTextbookEft;
                CreateStarBullet();
                break;
            case TextbookType.英语课本:
                pushObj = GameManager.Instance.GameConf.EnglishTextbookEft;
                MakePlantSleep();
                break;
        }
        // The pool key depends on the type, so the effect and pooling both follow the type set in
        // InitTextbook.
        PoolManager.Instance.PushObj(pushObj, gameObject);
    }
    //治愈所有植物
    private void HealAllPlant()
    {
        for (int i = 0; i < PlantManager.Instance.plantList.Count; i++)
        {
            // Random.Range with ints excludes 100, so values 0 to 24 pass: a 25% chance per plant,
            // checked independently.
            bool _happenPerAtRate = Random.Range(0, 100) < 25;//是否发生概率
            if (_happenPerAtRate)
                PlantManager.Instance.plantList[i].HealingHP(100);
        }
    }
    //每行创造一颗随机类型的直线星星子弹
    private void CreateStarBullet()
    {
        for (int i = 0; i < CellManager.Instance.line; i++)
        {
            // Integer Random.Range excludes the upper bound, so any entry in the star bullet list
            // can be picked.
            int _typeIndex = Random.Range(0, GameManager.Instance.BulletConf.allStarBulletList.Count);
            StarBullet _starBullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.allStarBulletList[_typeIndex].gameObject).GetComponent<StarBullet>();
            // Each bullet starts at the column-0 cell of row i, with that cell's y lowered by 0.4
            // as the last argument.
            _starBullet.InitStarBullet(_starBullet.DefaultAttackValue, CellManager.Instance.GetCellByPoint(0, i).position, new Vector2(5, 0), true, i, CellManager.Instance.GetCellByPoint(0, i).position.y - 0.4f);
        }
    }
    //随机使植物睡眠
    private void MakePlantSleep()
    {
        // Integer range gives 1, 2 or 3 plants to put to sleep.
        int _canSleepPlantNum = Random.Range(1, 4);
        // When there are no more plants than the target, every awake plant sleeps; already
        // sleeping ones are skipped, so fewer may be affected.
        if (PlantManager.Instance.plantList.Count <= _canSleepPlantNum)
        {
            for (int i = 0; i < PlantManager.Instance.plantList.Count; i++)
            {
                if (!PlantManager.Instance.plantList[i].isSleep)
                {
                    PlantManager.Instance.plantList[i].TranslationToSleep();
                    // Each plant put to sleep also spawns a bigStarLight Sun that jumps out from
                    // its position.
                    Sun _sun = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.bigStarLight).GetComponent<Sun>();
                    _sun.InitSun();
                    _sun.JumpFrom(PlantManager.Instance.plantList[i].transform.position);
                }
            }
        }
        else
        {
            // Random picks with a cap of 1000 tries; e.g. target 2 with 5 plants stops after two
            // awake hits, or after 1000 tries if too few are awake.
            for (int i = 0; i < 1000; i++)
            {
                int _index = Random.Range(0, PlantManager.Instance.plantList.Count);
                if (!PlantManager.Instance.plantList[_index].isSleep)
                {
                    PlantManager.Instance.plantList[_index].TranslationToSleep();
                    Sun _sun = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.bigStarLight).GetComponent<Sun>();
                    _sun.InitSun();
                    _sun.JumpFrom(PlantManager.Instance.plantList[_index].transform.position);
                    _canSleepPlantNum--;
                    if (_canSleepPlantNum <= 0) break;
                }
            }
        }
    }
}
