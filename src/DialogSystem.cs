/*
 * Shows a dialog by typing lines from a TextAsset one character per textSpeed seconds. Each click,
 * once a line is finished, types the next line. A line equal to "动画触发" fires the animator trigger
 * and is skipped. After the last line, a click closes the dialog, reveals the hidden objects,
 * resets index and calls LVManager.GameStart.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class DialogSystem : MonoBehaviour
{
    [Header("动画相关")]
    public Animator anim;

    [Header("UI组件")]
    public TextMeshProUGUI textLabel;

    [Header("文本文件")]
    public TextAsset textFile;
    private List<string> textList = new List<string>();
    public int index;
    public float textSpeed;
    bool textFinished;

    [Header("隐藏物体")]
    public List<GameObject> waitToShowObjList;

    private void Awake()
    {
        GetTextFromFile(textFile);
    }

    private void OnEnable()
    {
        
        // Typing of the current line starts as soon as the object is enabled.
        textFinished = true;
        StartCoroutine(SetTextUI());
    }
    private void Start()
    {
        for (int i = 0; i < waitToShowObjList.Count; i++) 
        {
            waitToShowObjList[i].SetActive(false);
        }
    }

    private void Update()
    {
        //设定下一次对话的方式：点击鼠标左键
        if(Input.GetMouseButtonDown(0)&&index==textList.Count)
        {
            OnCloseDialog();
            return;
        }
        if(Input.GetMouseButtonDown(0) && textFinished)
            {
            StartCoroutine(SetTextUI());
            AudioManager.Instance.PlayLightClickSfx();
        }
    }
    void GetTextFromFile(TextAsset _file)
    {
        textList.Clear();
        index = 0;
        // Splitting on '\n' leaves any '\r' at the end of each line, so the marker comparison
        // includes "\r".
        var _textList = _file.text.Split('\n');
        foreach (var line in _textList) 
        {
            textList.Add(line);
        }
    }
    IEnumerator SetTextUI() 
    {
        textFinished = false;
        textLabel.text = "";
        if (textList[index] == "动画触发\r")
        {
            anim.SetTrigger("AnimTrig");
            index++;
        }
        for (int i = 0; i < textList[index].Length; i++)
        {
            textLabel.text += textList[index][i];
            yield return new WaitForSeconds(textSpeed);
        }
        textFinished = true;
        // index advances only after the whole line is typed.
        index++;
    }

    //挂载OnCloseDialog方法在按钮点击事件：关闭当前的DialogSystem
    public void OnCloseDialog() 
    {
        gameObject.SetActive(false);
        for (int i = 0; i < waitToShowObjList.Count; i++)
        {
            waitToShowObjList[i].SetActive(true);
        }
        index = 0;
        LVManager.Instance.GameStart();
        AudioManager.Instance.PlayLightClickSfx();
    }


}
