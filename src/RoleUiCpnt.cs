/*
 * One role card in the picker. Start works out the container position at which this card is
 * centred, and a window one card wide around that position. Each frame that the container lies
 * inside this window, the card eases the container toward the centre, plays idle, and writes its
 * role into the shared view, showing the name for an owned role or the price button for a locked
 * one. Outside the window it clears its animations. It relies on the layout already set by
 * RoleSelectScrollViewCpnt.Start.
 */
using UnityEngine;
using UnityEngine.UI;
public class RoleUiCpnt : MonoBehaviour {
	Vector2 center;
	float minX;
	float maxX;
    RectTransform parent;

    [SerializeField]
    SkeletonAnimation roleAnim;
    [SerializeField]
    SkeletonAnimation roleAnimShadow;
    [SerializeField]
    float activeMoveSpeed = 1f;
    [HideInInspector]
    public RoleData role;
    [HideInInspector]
    public RoleSelectScrollViewCpnt view;

    Text txtBtnPurchase;
    public Text txtRoleName;
	// Use this for initialization
	void Start () 
	{
        parent = transform.parent.GetComponent<RectTransform>();
        // This uses the same formula as the view's offsets, -x - width/2; a card at x 0 in a
        // 360-wide container gives a center of -180, and if the card is 80 wide, a window from
        // -220 to -140.
        center = new Vector2(-GetComponent<RectTransform>().anchoredPosition.x - parent.sizeDelta.x / 2, 0);
        minX = center.x - GetComponent<RectTransform>().sizeDelta.x / 2;
        maxX = center.x + GetComponent<RectTransform>().sizeDelta.x / 2;

        // enabled 1 shows the full animation and 0 shows the shadow version; any other value
        // leaves both as they are in the prefab.
        if (role.enabled == 1)
        {
            roleAnim.gameObject.SetActive(true);
            roleAnimShadow.gameObject.SetActive(false);
        }
        else if (role.enabled == 0)
        {
            roleAnim.gameObject.SetActive(false);
            roleAnimShadow.gameObject.SetActive(true);
        }
        // The shared name and purchase button stay hidden until some card is centred and shows one
        // of them.
        txtBtnPurchase = view.btnRolePurchase.GetComponentInChildren<Text>(true);

        txtRoleName.gameObject.SetActive(false);
        view.txtRoleName.gameObject.SetActive(false);
        view.btnRolePurchase.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () 
	{
		if(parent.anchoredPosition.x >= minX && parent.anchoredPosition.x <= maxX)
		{
            if(roleAnim.AnimationName != "idle")
            {
                roleAnim.Reset();
                roleAnim.AnimationName = "idle";
            }
            if(roleAnimShadow.AnimationName != "idle")
            {
                roleAnimShadow.Reset();
                roleAnimShadow.AnimationName = "idle";
            }
            // MoveTowards moves at most activeMoveSpeed units per frame, so the snap speed depends
            // on the frame rate.
            parent.anchoredPosition = Vector2.MoveTowards(parent.anchoredPosition, center, activeMoveSpeed);
            if (view.role != role)
            {
                view.role = role;
            }
            if (role.enabled == 1)
            {
                roleAnim.gameObject.SetActive(true);
                roleAnimShadow.gameObject.SetActive(false);
                view.txtRoleName.gameObject.SetActive(true);
                view.btnRolePurchase.gameObject.SetActive(false);
                if (view.txtRoleName.text != txtRoleName.text)
                {
                    view.txtRoleName.text = txtRoleName.text;
                }
                // SelectRole is called again on every frame while an owned role stays centred.
                UILogic.SelectRole(role);
            }
            else if (role.enabled == 0)
            {
                roleAnim.gameObject.SetActive(false);
                roleAnimShadow.gameObject.SetActive(true);
                view.txtRoleName.gameObject.SetActive(false);
                view.btnRolePurchase.gameObject.SetActive(true);
                if (txtBtnPurchase.text != role.price.ToString())
                {
                    txtBtnPurchase.text = role.price.ToString();
                }
            }
        }
		else
		{
            // Resetting and setting the name to null stops playback on cards outside the window;
            // the checks avoid resetting on every frame.
            if(roleAnim.AnimationName != null)
            {
                roleAnim.Reset();
                roleAnim.AnimationName = null;
            }
            if(roleAnimShadow.AnimationName != null)
            {
                roleAnimShadow.Reset();
                roleAnimShadow.AnimationName = null;
            }
        }
	}
}
