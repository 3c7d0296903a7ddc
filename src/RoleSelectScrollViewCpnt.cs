/*
 * Horizontal role picker. Start loads one UI prefab per entry of GameRoot.roleList into the
 * container, sizes the container to fit them, and records for each child the container offset that
 * centres it. RepositionRoleUi uses those offsets to scroll to the active role on first start and
 * on every later enable. Each RoleUiCpnt writes its role into the shared role field while it is
 * centred, and the purchase button buys that role.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoleSelectScrollViewCpnt : MonoBehaviour
{
    [SerializeField]
    private Transform roleUiContainer = null;

    public Button btnRolePurchase;
    public Text txtRoleName;
    
    [HideInInspector]
    public RoleData role;
    
    [SerializeField]
    OverPanelCpnt overPanel;

    /// <summary>
    /// OnEnable runs before Start on the first activation, so this flag keeps it from repositioning
    /// before deltaList has been built.
    /// </summary>
    bool startedBool;

    [SerializeField]
    ParticleSystem purchaseRoleEffect;

    [SerializeField]
    int roleImageDistance = 100;
    List<float> deltaList = new List<float>();
    private void OnEnable()
    {
        if(startedBool)
        {
            RepositionRoleUi();
        }
    }
    void Start()
    {
        startedBool = true;
        for (int i = 0; i < GameRoot.instance.roleList.Count; i++)
        {
            // The prefab path is built from the role name; for example, a role named Fox loads
            // "RoleUI/FoxUi".
            RoleUiCpnt roleUi = ResLoad.LoadUI("RoleUI/" + GameRoot.instance.roleList[i].name + "Ui", string.Empty).GetComponent<RoleUiCpnt>();

            roleUi.transform.SetParent(roleUiContainer);
            roleUi.role = GameRoot.instance.roleList[i];
            roleUi.view = this;
            if (UIMgr.multiLangDict.ContainsKey(roleUi.txtRoleName.name))
            {
                UIMgr.multiLangTextDict.Add(roleUi.txtRoleName, roleUi.txtRoleName.name);
                UIMgr.textList.Add(roleUi.txtRoleName);
                // The name is filled from the dictionary right away, and it is also registered for
                // later language switches.
                roleUi.txtRoleName.text = UIMgr.multiLangDict[roleUi.txtRoleName.name];
            }
        }
        RectTransform container = roleUiContainer.GetComponent<RectTransform>();
        container.anchoredPosition = Vector2.zero;
        Vector2 size = container.sizeDelta;
        // The width is the gaps between the children, plus half of child 0, plus the full widths
        // of the inner children, plus half of child 0 again; three 80-wide children at distance
        // 100 give 200+40+80+40 = 360. An empty container makes GetChild(0) throw.
        size.x = (roleUiContainer.childCount - 1) * roleImageDistance;
        size.x += roleUiContainer.GetChild(0).GetComponent<RectTransform>().sizeDelta.x / 2;
        for (int i = 1; i < roleUiContainer.childCount - 1; i++)
        {
            size.x += roleUiContainer.GetChild(i).GetComponent<RectTransform>().sizeDelta.x;
        }
        size.x += roleUiContainer.GetChild(0).GetComponent<RectTransform>().sizeDelta.x / 2;
        container.sizeDelta = size;
        float fullDistance = size.x / 2;
        float childOffset = 0;
        for (int i = 0; i < roleUiContainer.childCount; i++)
        {
            RectTransform child = roleUiContainer.GetChild(i).GetComponent<RectTransform>();
            if (i == 0)
            {
                // With the 360 example, fullDistance is 180: child 0 sits at -180, child 1 at
                // 100+80-180 = 0, and child 2 at 200+160-180 = 180, because each step adds both
                // halves of the neighbouring widths.
                child.anchoredPosition = new Vector2(-fullDistance, 0);
            }
            else
            {
                childOffset += child.sizeDelta.x / 2;
                child.anchoredPosition = new Vector2(roleImageDistance * i + childOffset - fullDistance, 0);
            }
            // The stored offset is -x - fullDistance, which gives 0, -180 and -360 in the example;
            // this is the container position that puts that child in the centre.
            deltaList.Add(-child.anchoredPosition.x - fullDistance);
            childOffset += child.sizeDelta.x / 2;
        }
        btnRolePurchase.onClick.AddListener(BuyRole);

        RepositionRoleUi();
    }

    /// <summary>
    /// 进入角色跳点界面时，将滚动框移动到对应的角色
    /// </summary>
    private void RepositionRoleUi()
    {
        for (int i = 0; i < GameRoot.instance.roleList.Count; i++)
        {
            if (GameRoot.instance.roleList[i].active == 1)
            {
                // deltaList indices match roleList because the children were added in that order.
                // Only the first role with active 1 is used, and if no role is active the
                // container stays where it is.
                roleUiContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.right * deltaList[i];
                break;
            }
        }
    }
    void BuyRole()
    {
        // role is whichever role the centred card last wrote. Code 1 plays the sound and bursts
        // 100 particles; code 0 plays the over panel's coin-shortage animation.
        int resultCode = UILogic.PurchaseRole(role);
        if (resultCode == 1)
        {
            Debug.Log("角色购买成功");
            AudioMgr.PlaySFX(AudioCategory.rolePurchaseSFX);
            purchaseRoleEffect.Clear();
            ParticleSystem.EmitParams emitParams = new ParticleSystem.EmitParams();
            emitParams.ResetPosition();
            purchaseRoleEffect.Emit(emitParams, 100);
        }
        else if(resultCode == 0)
        {
            overPanel.animLackOfCoin.Play("coinsNotEnough", 0, 0f);
        }
    }
}
