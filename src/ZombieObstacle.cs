/*
 * Base for placed obstacles that zombies interact with. InitZombieObstacle resets a pooled
 * instance and registers it in ToolManager's obstacle list, TakeDamage lowers HP with sprite
 * stages and a flash, and Die unregisters it, runs the DieEffect hook and returns it to the pool.
 * Subclasses set zombieObstacleType, which also picks that pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 僵尸障碍物
/// </summary>
public class ZombieObstacle : MonoBehaviour
{
    /// <summary>
    /// Without an override, this returns the enum's default value.
    /// </summary>
    public virtual ZombieObstacleType zombieObstacleType { get; }

    [Header("僵尸障碍物")]
    public bool isIron = false;

    public Sprite fullSprite;
    public Sprite halfSprite;
    public Sprite wornSprite;
    public int maxHP;
    public int currentHP;
    public int halfHP;
    public int wornHP;

    [HideInInspector]
    public SpriteRenderer sr;
    [HideInInspector]
    public Collider2D cd;

    [HideInInspector]
    public bool isFull = true;
    [HideInInspector]
    public bool isHalf = true;

    public Cell bornCell;

    protected bool isLight = false;
    protected Color defaultMaterialColor;

    private void Awake()
    {
        sr = GetComponentInChildren<SpriteRenderer>();
        cd = GetComponent<Collider2D>();
    }

    private void OnEnable()
    {
        // Runs after Awake has found sr and again on every reactivation from the pool, caching the
        // colour that flashes and resets return to.
        defaultMaterialColor = sr.material.color;
    }

    /// <summary>
    /// 初始化僵尸障碍物
    /// </summary>
    public virtual void InitZombieObstacle(Cell _bornCell)
    {
        sr.material.color = defaultMaterialColor;
        sr.sprite = fullSprite;

        sr.color = Color.white;

        // Lower row indices draw in front: y 0 gives 5000 and y 2 gives 3000.
        sr.sortingOrder = 5000 - (1000 * _bornCell.point.y);
        isLight = false;
        currentHP = maxHP;

        isFull = true;
        isHalf = true;

        bornCell = _bornCell;

        transform.position = bornCell.position;

        ToolManager.Instance.zombieObstacleList.Add(this);
    }


    /// <summary>
    /// 受击掉血
    /// </summary>
    public virtual void TakeDamage(int _damage)
    {
        if (!gameObject.activeSelf) return;

        currentHP -= _damage;


        StartCoroutine(ChangeBrightnessWhenHurt(sr, 0.25f));

        // Both stage checks run on every hit, so a large hit can jump straight to wornSprite, and
        // HP at 0 or below calls Die.
        if (isFull && currentHP <= halfHP)
        {
            isFull = false;
            sr.sprite = halfSprite;
        }

        if (isHalf && currentHP <= wornHP)
        {
            isHalf = false;
            sr.sprite = wornSprite;
        }

        if(currentHP <= 0)
        {
            Die();
        }
    }

    /// <summary>
    /// 受击变亮
    /// </summary>
    /// <param name="_sr"></param>
    /// <param name="_brightNum"></param>
    /// <returns></returns>
    protected IEnumerator ChangeBrightnessWhenHurt(SpriteRenderer _sr, float _brightNum)
    {
        // The flag stops overlapping hits from stacking brightness, and after 0.15 s the cached
        // colour comes back.
        if (!isLight)
        {
            _sr.material.color += Color.white * _brightNum;
            isLight = true;
        }

        yield return new WaitForSeconds(0.15f);

        if (isLight)
        {
            _sr.material.color = defaultMaterialColor;
            isLight = false;
        }
    }

    /// <summary>
    /// 死亡
    /// </summary>
    protected void Die()
    {
        if (ToolManager.Instance.zombieObstacleList.Contains(this))
        {
            ToolManager.Instance.zombieObstacleList.Remove(this);
        }

        // The effect runs before SelfDestroy, while the object is still active and in place.
        DieEffect();

        SelfDestroy();
    }

    /// <summary>
    /// 死亡特效
    /// </summary>
    protected virtual void DieEffect()
    {

    }


    /// <summary>
    /// 重置状态
    /// </summary>
    protected virtual void ResetState()
    {
        sr.material.color = defaultMaterialColor;
        isLight = false;
    }


    /// <summary>
    /// 销毁
    /// </summary>
    public void SelfDestroy()
    {
        // Stopping coroutines can interrupt a flash midway, which is why ResetState restores the
        // colour afterwards.
        CancelInvoke();
        StopAllCoroutines();
        ResetState();
        // The pool key comes from zombieObstacleType. Calling SelfDestroy directly skips list
        // removal and DieEffect.
        PoolManager.Instance.PushObj(ToolManager.Instance.GetZombieObstacleObjByType(zombieObstacleType), gameObject);
    }
}
