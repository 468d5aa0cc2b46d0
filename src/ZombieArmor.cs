/*
 * Armor worn by a zombie that tracks its own HP and swaps between full, half and little sprites as
 * HP falls past two thresholds. It also provides a short hit flash that subclasses can run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 僵尸护甲基类
/// </summary>
public class ZombieArmor : ZombieTool
{
    [Tooltip("防具图像")]
    public Sprite armorSprite;
    [Tooltip("半破损防具图像")]
    public Sprite halfArmorSprite;
    [Tooltip("破损防具图像")]
    public Sprite littleArmorSprite;

    public int maxArmorHP = 1100;
    public int currentArmorHP = 1100;
    public int halfArmorHP = 720;
    public int littleArmorHP = 360;

    public bool isArmorFull = true;
    public bool isArmorHalf = true;

    protected bool isInBright = false;
    protected Color defaultMaterialColor;

    protected virtual void Start()
    {
        // Cached once in Start so the flash can restore the colour, and Start runs after
        // ZombieTool.Awake has set sr.
        defaultMaterialColor = sr.material.color;
    }

    public virtual void InitArmor()
    {
        currentArmorHP = maxArmorHP;

        sr.sprite = armorSprite;

        isInBright = false;

        isArmorFull = true;
        isArmorHalf = true;

        sr.color = Color.white;
    }

    /// <summary>
    /// 根据实际的血量乘倍率
    /// </summary>
    /// <param name="_multiple"></param>
    public void SetSmallArmorHP(float _multiple)
    {
        // Scales only the current HP, truncating toward zero: 1100 at 0.5 gives 550. The 720 and
        // 360 thresholds are not scaled.
        currentArmorHP = (int)(currentArmorHP * _multiple);
    }

    public virtual void TakeDamage(int _damage)
    {
        if (!gameObject.activeSelf) return;

        currentArmorHP -= _damage;

        // Each flag makes its sprite swap happen once. Both checks run on every hit, so a single
        // hit from 1100 to 300 passes both and ends on littleArmorSprite. Nothing here acts at
        // zero HP.
        if (isArmorFull && currentArmorHP <= halfArmorHP)
        {
            isArmorFull = false;
            sr.sprite = halfArmorSprite;
        }

        if (isArmorHalf && currentArmorHP <= littleArmorHP)
        {
            isArmorHalf = false;
            sr.sprite = littleArmorSprite;
        }
    }

    protected IEnumerator ChangeBrightnessWhenHurt(float _brightNum)
    {
        // The flag keeps overlapping hits from adding brightness twice, and whichever coroutine
        // ends first restores the cached colour.
        if (!isInBright)
        {
            sr.material.color += Color.white * _brightNum;
            isInBright = true;
        }

        yield return new WaitForSeconds(0.15f);

        if (isInBright)
        {
            sr.material.color = defaultMaterialColor;
            isInBright = false;
        }
    }
}
