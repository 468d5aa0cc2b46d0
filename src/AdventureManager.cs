/*
 * Holds the player's adventure progress (level unlocks, challenge results, card unlocks per tier,
 * tool unlocks, difficulty, user name and last chosen plant cards) on one shared instance, and
 * persists it through SaveSystem under a fixed file name. Awake claims the static Instance and
 * then loads. Save copies the fields into a nested SaveData and hands it to SaveSystem; Load reads
 * a SaveData back and copies it onto the fields. When the loaded data is null, the fields fall
 * back to defaults instead.
 */
using System.Collections.Generic;
using SaveSystemTutorial;
using UnityEngine;

public class AdventureManager : MonoBehaviour
{
    /// <summary>
    /// The same name is used to save, load and delete, so changing it leaves existing save files
    /// unread.
    /// </summary>
    const string saveFileName = "Adventure.data";
    const string saveLastPlantCardName = "lastPlantCard.data";

    [Tooltip("冒险模式关卡解锁情况")]
    public List<bool> isAdventureUnlockList = new List<bool>();
    [Tooltip("挑战模式关卡通关情况")]
    public List<bool> isChallengFinishList = new List<bool>();
    [Tooltip("白卡解锁情况")]
    public List<bool> isWhiteCardUnlockList = new List<bool>();
    [Tooltip("绿卡解锁情况")]
    public List<bool> isGreenCardUnlockList = new List<bool>();
    [Tooltip("紫卡解锁情况")]
    public List<bool> isPurpleCardUnlockList = new List<bool>();
    [HideInInspector]
    public string userName;
    [Tooltip("铲子解锁")]
    public bool isShovelUnlock;
    [Tooltip("手套解锁")]
    public bool isGloveUnlock;
    [Tooltip("道具3解锁")]
    public bool isProp3Unlock;
    [Tooltip("难度调节")]
    public int difficultNum;
    [Space, Tooltip("上次选卡植物类型")]
    public List<PlantType> lastPlantCardList = new List<PlantType>();

    /// <summary>
    /// The first instance to wake sets this; any later instance destroys its own game object.
    /// </summary>
    public static AdventureManager Instance { get; private set; }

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
        // Loading here fills the fields before any Start method reads them.
        Load();
    }

    public void Save()
    {
        SaveByJson();
    }

    public void Load()
    {
        LoadFromJson();
    }

    /// <summary>
    /// The lists are assigned by reference, so the snapshot shares the manager's list objects
    /// rather than copies.
    /// </summary>
    SaveData SavingData()
    {
        //写到存档文件中
        SaveData save = new SaveData();

        save.userNameData = userName;
        save.isAdventureUnlockListData = isAdventureUnlockList;
        save.isChallengFinishListData = isChallengFinishList;
        save.isWhiteCardUnlockListData = isWhiteCardUnlockList;
        save.isGreenCardUnlockListData = isGreenCardUnlockList;
        save.isPurplrCardUnlockListData = isPurpleCardUnlockList;
        save.isShovelUnlockData = isShovelUnlock;
        save.isGloveUnlockData = isGloveUnlock;
        save.isProp3UnlockData = isProp3Unlock;
        save.difficultNumData = difficultNum;
        save.lastPlantCardListData = lastPlantCardList;
        return save;
    }

    void LoadData(SaveData _saveData)
    {
        // A null save resets progress to defaults.
        if (_saveData == null)
        {
            userName = "用户名";
            // Loops start at index 1, so element 0 keeps its Inspector value; for example [true,
            // true, false] becomes [true, false, false], leaving the first entry unlocked.
            for (int index = 1; index < isAdventureUnlockList.Count; index++)
            {
                isAdventureUnlockList[index] = false;
            }
            for (int index = 1; index < isWhiteCardUnlockList.Count; index++)
            {
                isWhiteCardUnlockList[index] = false;
            }
            for (int index = 1; index < isGreenCardUnlockList.Count; index++)
            {
                isGreenCardUnlockList[index] = false;
            }
            for (int index = 1; index < isPurpleCardUnlockList.Count; index++)
            {
                isPurpleCardUnlockList[index] = false;
            }
            isShovelUnlock = false;
            isGloveUnlock = false;
            isProp3Unlock = false;
            // Difficulty defaults to 1, the lowest value LoadData accepts.
            difficultNum = 1;
        }
        else
        {
            // A save without a name falls back to the default name.
            if (_saveData.userNameData != null) userName = _saveData.userNameData;
            else userName = "用户名";
            isAdventureUnlockList = _saveData.isAdventureUnlockListData;
            isChallengFinishList = _saveData.isChallengFinishListData;
            isWhiteCardUnlockList = _saveData.isWhiteCardUnlockListData;
            isGreenCardUnlockList = _saveData.isGreenCardUnlockListData;
            isPurpleCardUnlockList = _saveData.isPurplrCardUnlockListData;
            isShovelUnlock = _saveData.isShovelUnlockData;
            isGloveUnlock = _saveData.isGloveUnlockData;
            isProp3Unlock = _saveData.isProp3UnlockData;
            // Values below 1 are raised to 1: a stored 0 becomes 1, while 3 stays 3.
            if (_saveData.difficultNumData < 1) difficultNum = 1;
            else difficultNum = _saveData.difficultNumData;
            // A null card list keeps the current list, so callers can rely on it being non-null
            // after a load.
            if (_saveData.lastPlantCardListData != null) lastPlantCardList = _saveData.lastPlantCardListData;
        }
    }

    public void SaveByJson()
    {
        SaveSystem.SaveByJson(saveFileName, SavingData());
    }

    public void LoadFromJson()
    {
        SaveData save = SaveSystem.LoadFromJson<SaveData>(saveFileName);
        LoadData(save);
    }

    public void ResetLv()
    {
        // Only the file is removed; the in-memory fields keep their values, and a later Save would
        // write them back.
        SaveSystem.DeleteSaveFile(saveFileName);
    }

    /// <summary>
    /// Mirrors the manager's persisted fields one to one, mapped in SavingData and LoadData.
    /// </summary>
    [System.Serializable]
    class SaveData
    {
        public string userNameData;
        //锁和解锁
        public List<bool> isAdventureUnlockListData = new List<bool>();
        public List<bool> isChallengFinishListData = new List<bool>();
        public List<bool> isWhiteCardUnlockListData = new List<bool>();
        public List<bool> isGreenCardUnlockListData = new List<bool>();
        public List<bool> isPurplrCardUnlockListData = new List<bool>();
        public bool isShovelUnlockData;
        public bool isGloveUnlockData;
        public bool isProp3UnlockData;

        public int difficultNumData;
        //上次选的卡片
        public List<PlantType> lastPlantCardListData;

    }
}
