/*
 * A panel with a back button that returns to the previous panel, and a scroll view whose content
 * goes back to its starting position each time the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;


public class InstructivePanel : Panel
{
    [SerializeField]
    private Button btnBack;
    [SerializeField]
    private ScrollRect scrollView;

    protected override void InitMenu()
    {
        base.InitMenu();

        // btnBack 事件绑定
        btnBack.onClick.AddListener(GoBack);
    }

    void OnEnable()
    {
        // 初始化ScrollView滚动条位置
        scrollView.content.anchoredPosition = Vector3.zero;
    }

    public void GoBack()
    {
        // lastPanel comes from the Panel base; it is shown before this panel hides.
        lastPanel.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
