/*
 * Keeps the list of plants on the field and answers queries over it: mapping a PlantType to its
 * prefab, finding the nearest plant in a row or to a point, and telling whether a shootable plant
 * stands at a lower or higher x than a position. AddPlant and RemovePlant change the list, and
 * each change reruns EventWhenPlantListChange. That event sets TwinCepheus shot counts from the
 * list size, grants or removes the leader strengthen on 平方射手 plants, recomputes rare card costs a
 * tenth of a second later and updates SpaceAvocado. ClearPlantList empties the same list without
 * firing the event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
// Plant Event
public class PlantManager : MonoBehaviour
{
    public static PlantManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Every query below scans this list in order, so when two plants tie the earlier entry wins.
    /// </summary>
    public List<Plant> plantList = new List<Plant>();

    /// <summary>
    /// Each case returns the matching prefab field of GameManager's plant config; any other type
    /// returns null.
    /// </summary>
    public GameObject GetPlantByType(PlantType _plantType)
    {
        switch (_plantType)
        {
            case PlantType.水瓶葵:
                return GameManager.Instance.PlantConf.sunflower;
            case PlantType.平方射手:
                return GameManager.Instance.PlantConf.peaShooter;
            case PlantType.双子樱桃:
                return GameManager.Instance.PlantConf.geminiCherry;
            case PlantType.巨蟹坚果:
                return GameManager.Instance.PlantConf.cancerNut;
            case PlantType.天龙地雷:
                return GameManager.Instance.PlantConf.dracoMine;
            case PlantType.小熊菇:
                return GameManager.Instance.PlantConf.ursaMinorShroom;
            case PlantType.大熊菇:
                return GameManager.Instance.PlantConf.ursaMajorShroom;
            case PlantType.处女菇:
                return GameManager.Instance.PlantConf.virgoShroom;
            case PlantType.魔法天蝎:
                return GameManager.Instance.PlantConf.magicScorpio;
            case PlantType.寒冰仙后:
                return GameManager.Instance.PlantConf.snowCassiopeia;
            case PlantType.狮子花:
                return GameManager.Instance.PlantConf.leoFlower;
            case PlantType.双发仙王:
                return GameManager.Instance.PlantConf.twinCepheus;
            case PlantType.天秤树桩:
                return GameManager.Instance.PlantConf.libraWood;
            case PlantType.白羊桃:
                return GameManager.Instance.PlantConf.ariesCarambola;
            case PlantType.金牛窝瓜:
                return GameManager.Instance.PlantConf.taurusSquash;
            case PlantType.摩羯仙人:
                return GameManager.Instance.PlantConf.capricornCactus;
            case PlantType.双鱼莲叶:
                return GameManager.Instance.PlantConf.piscesLilyPad;
            case PlantType.牧夫菇:
                return GameManager.Instance.PlantConf.bootesShroom;
            case PlantType.猎犬水草:
                return GameManager.Instance.PlantConf.canesVenaticiKelp;
            case PlantType.天炉辣椒:
                return GameManager.Instance.PlantConf.fornaxChili;
            case PlantType.小犬地刺:
                return GameManager.Instance.PlantConf.canisMinorSpikeweed;
            case PlantType.盾牌高坚:
                return GameManager.Instance.PlantConf.scutumTallNut;
            case PlantType.北冕咖啡:
                return GameManager.Instance.PlantConf.coronaBorealisCoffeeBean;
            case PlantType.双向巨蛇:
                return GameManager.Instance.PlantConf.splitSerpens;
            case PlantType.海豚菇:
                return GameManager.Instance.PlantConf.dolphinShroom;
            case PlantType.天坛路灯:
                return GameManager.Instance.PlantConf.heavenSeatTemplePlantern;
            case PlantType.随机盒子:
                return GameManager.Instance.PlantConf.randomBox;
            case PlantType.黄道盒子:
                return GameManager.Instance.PlantConf.zodiacBox;
            case PlantType.彩虹模仿者:
                return GameManager.Instance.PlantConf.rainbowImitator;
            case PlantType.空间鳄梨:
                return GameManager.Instance.PlantConf.spaceAvocado;
            case PlantType.神射手:
                return GameManager.Instance.PlantConf.marksman;
            case PlantType.月灵水瓶:
                return GameManager.Instance.PlantConf.moonAquarius;
            case PlantType.舰莲双鱼:
                return GameManager.Instance.PlantConf.warshipPisces;
            case PlantType.巨蟹坚果保龄球:
                return GameManager.Instance.PlantConf.cancerNutBowling;
            case PlantType.爆炸坚果保龄球:
                return GameManager.Instance.PlantConf.boomNutBowling;
            default:
                return null;
        }
    }

    // 获取当前行的最近的植物
    public Plant GetPlantByLineMinDistance(int _lineNum,Vector2 _position,float _frontDis,float _backDis)
    {
        // Keeps plants that CanBeEat, sit in row _lineNum and have x strictly between _position.x
        // - _frontDis and _position.x + _backDis, then picks the smallest x gap. Example: at x = 5
        // with front 1 and back 0.5 the window is 4 to 5.5, so plants at 4.2 and 5.3 give gaps 0.8
        // and 0.3, and the one at 5.3 is returned.
        Plant plant = null;
        // Starts far above any gap on the field, and the strict comparison keeps the earlier plant
        // when two gaps are equal.
        float minDis = 1000000;
        for(int i=0;i<plantList.Count;i++)
        {
            if(plantList[i].CanBeEat&&plantList[i].currentCell.point.y==_lineNum&&plantList[i].transform.position.x-_backDis<_position.x&&plantList[i].transform.position.x+_frontDis>_position.x&&
                Mathf.Abs(_position.x-plantList[i].transform.position.x)<minDis)
            {
                minDis = Mathf.Abs(_position.x - plantList[i].transform.position.x);
                plant = plantList[i];
            }
        }
        return plant;
    }

    public Plant GetCenterPlantByLineMinDistance(int _lineNum, Vector2 _position, float _frontDis, float _backDis)
    {
        Plant plant = null;
        float minDis = 1000000;
        for (int i = 0; i < plantList.Count; i++)
        {
            if (plantList[i].CanBeEat && plantList[i].currentCell.point.y == _lineNum && plantList[i].transform.position.x - _backDis < _position.x && plantList[i].transform.position.x + _frontDis > _position.x &&
                Mathf.Abs(_position.x - plantList[i].transform.position.x) < minDis)
            {
                minDis = Mathf.Abs(_position.x - plantList[i].transform.position.x);
                plant = plantList[i];
                // If the matched plant shares its cell with a different CurrentPlantOnCell, that
                // plant is returned instead, while minDis keeps the gap of the plant that matched;
                // a later, closer match replaces both.
                if (plant.currentCell.isHavePlantOnCell && plant.currentCell.CurrentPlantOnCell != plant)
                    plant = plant.currentCell.CurrentPlantOnCell;
            }
        }
        return plant;
    }

    public Plant GetPlantByMinDistance(Vector2 _position)
    {
        // No filters apply, and distance is measured from each transform in 2D; the result is null
        // when the list is empty.
        Plant plant = null;
        float minDis = 1000000;
        for (int i = 0; i < plantList.Count; i++)
        {
            if (Vector2.Distance(_position, plantList[i].transform.position) < minDis)
            {
                minDis = Vector2.Distance(_position, plantList[i].transform.position);
                plant = plantList[i];
            }
        }
        return plant;
    }
    public bool IsPlantFrontLine(int _lineNum,Vector2 _pos)
    {
        // True as soon as one shootable plant in the row has x at or below _pos.x; IsPlantBackLine
        // mirrors it with x at or above, so a plant exactly at _pos.x makes both true.
        bool isInPlant = false;
        for(int i=0;i<plantList.Count;i++)
        {
            if(plantList[i].currentCell.point.y==_lineNum&&plantList[i].transform.position.x<=_pos.x&&plantList[i].CanBeShoot)
            {
                isInPlant = true;
                break;
            }
        }
        return isInPlant;
    }
    public bool IsPlantBackLine(int _lineNum, Vector2 _pos)
    {
        bool isInPlant = false;
        for (int i = 0; i < plantList.Count; i++)
        {
            if (plantList[i].currentCell.point.y == _lineNum && plantList[i].transform.position.x >= _pos.x && plantList[i].CanBeShoot)
            {
                isInPlant = true;
                break;
            }
        }
        return isInPlant;
    }
    public Plant GetPlantByChoosePoint(Vector2 _position)
    {
        // Measures to each plant's ChoosePoint rather than its transform, and skips plants whose
        // CanBeChoose returns false.
        Plant plant = null;
        float minDis = 1000000;
        for (int i = 0; i < plantList.Count; i++)
        {
            if (Vector2.Distance(_position, plantList[i].ChoosePoint) < minDis&&plantList[i].CanBeChoose())
            {
                minDis = Vector2.Distance(_position, plantList[i].ChoosePoint);
                plant = plantList[i];
            }
        }
        return plant;
    }

    /// <summary>
    /// Counts list entries, so a plant added twice is counted twice.
    /// </summary>
    private int GetCurrentPlantNumBy(PlantType _plantType)
    {
        int currentNum = 0;
        for(int i=0;i<plantList.Count;i++)
        {
            if(plantList[i].plantType==_plantType)
            {
                currentNum++;
            }
        }
        return currentNum;
    }

    public bool IsHaveMarksman()
    {
        bool isHaveMarksman = false;
        for(int i=0;i<plantList.Count;i++)
        {
            if(plantList[i].plantType==PlantType.神射手)
            {
                isHaveMarksman = true;
                break;
            }
        }
        return isHaveMarksman;
    }

    public void AddPlant(Plant _plant)
    {
        // Has no duplicate check, and the change event runs on every add.
        plantList.Add(_plant);
        EventWhenPlantListChange();
    }
    public void RemovePlant(Plant _plant)
    {
        // The change event runs even when the plant was not in the list.
        if (plantList.Contains(_plant))
            plantList.Remove(_plant);
        EventWhenPlantListChange();
    }


    public void CreatePlant(PlantType _plantTypeToCreate,Cell _createCell)
    {
        // InitPlant sets the pooled object up in the cell; this method does not add it to
        // plantList itself.
        Plant plant = PoolManager.Instance.GetObj(GetPlantByType(_plantTypeToCreate)).GetComponent<Plant>();
        plant.InitPlant(_createCell);
    }

    public void Pause()
    {
        foreach(Plant plant in plantList)
        {
            plant.TranslationToPause();
        }
    }

    /// <summary>
    /// Skips EventWhenPlantListChange, so bonuses and card costs set earlier are left unchanged.
    /// </summary>
    public void ClearPlantList()
    {
        if (plantList.Count > 0)
        {
            plantList.Clear();
        }
    }

    public void EventWhenPlantListChange()
    {
        // Shot counts and the leader bonus update at once, rare card costs wait 0.1 seconds in a
        // coroutine, and SpaceAvocado updates last without waiting.
        UpdateTwinCepheusShoot();
        UpdatePeaShooterStrengthenByLeader();
        StartCoroutine(UpdateRareCardCost());

        EventWhenPlantFillCell();
    }
    private void UpdateTwinCepheusShoot()
    {
        // Uses the parity of the whole list, TwinCepheus plants included: with 4 plants each
        // TwinCepheus is set to three shots, with 5 to two.
        if (plantList.Count % 2 == 0)
        {
            for (int i = 0; i < plantList.Count; i++)
            {
                if (plantList[i].plantType == PlantType.双发仙王)
                {
                    plantList[i].GetComponent<TwinCepheus>().SetShootThree();
                }
            }
        }
        else
        {
            for (int i = 0; i < plantList.Count; i++)
            {
                if (plantList[i].plantType == PlantType.双发仙王)
                {
                    plantList[i].GetComponent<TwinCepheus>().SetShootTwo();
                }
            }
        }
    }
    private void UpdatePeaShooterStrengthenByLeader()
    {
        for (int i = 0; i < plantList.Count; i++)
        {
            if (plantList[i].plantType == PlantType.平方射手)
            {
                // IsHaveMarksman rescans the list for each 平方射手 and gives the same answer every
                // time within this loop.
                if (IsHaveMarksman())
                {
                    plantList[i].GetLeaderStrengthen();
                }
                else
                {
                    plantList[i].RemoveLeaderStrengthen();
                }
            }
        }
    }

    private IEnumerator UpdateRareCardCost()
    {
        // The list is read 0.1 seconds after the change, so costs reflect the list as it stands
        // then, not at the moment the event fired.
        yield return new WaitForSeconds(0.1f);
        if (CardUIManager.Instance.cardListUI != null)
        {
            // All purple card costs are reset first, then each 稀有植物 on the field reports its
            // type's count, so three plants of one type call UpdateRareCardCost three times with
            // 3.
            CardUIManager.Instance.cardListUI.ResetAllPurpleCardCost();
            for (int i = 0; i < plantList.Count; i++)
            {
                if (plantList[i].plantQualityType == PlantQualityType.稀有植物)
                {
                    CardUIManager.Instance.cardListUI.UpdateRareCardCost(plantList[i].plantType, GetCurrentPlantNumBy(plantList[i].plantType));
                }
            }
        }
    }

    public void EventWhenPlantFillCell()
    {
        UpdateSpaceAvocadoWaterOrLand();
    }
    /// <summary>
    /// Every SpaceAvocado reruns ChangeIsInWater on each list change, not only the one whose cell
    /// changed.
    /// </summary>
    private void UpdateSpaceAvocadoWaterOrLand()
    {
        for (int i = 0; i < plantList.Count; i++)
        {
            if (plantList[i].plantType == PlantType.空间鳄梨)
            {
                plantList[i].GetComponent<SpaceAvocado>().ChangeIsInWater();
            }
        }
    }
}
