/*
 * Base panel whose Start calls the overridable InitMenu; it registers every child Text, inactive
 * ones included, whose object name is a key of UIMgr.multiLangDict, then applies the saved
 * language.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel : MonoBehaviour
{
    [HideInInspector]
    public Panel lastPanel;


    private void Start()
    {
        InitMenu();
    }
    protected virtual void InitMenu()
    {
        Text[] texts = GetComponentsInChildren<Text>(true);

        for (int i = 0; i < texts.Length; i++)
        {
            if (UIMgr.multiLangDict.ContainsKey(texts[i].name))
            {
                UIMgr.multiLangTextDict.Add(texts[i], texts[i].name);
                UIMgr.textList.Add(texts[i]);
            }
        }
        UILogic.SwitchLanguage((SystemLanguage)GameRoot.instance.testData.language);
    }
}
