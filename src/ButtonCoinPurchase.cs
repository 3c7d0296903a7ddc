/*
 * Holds a coin purchase count and a Text reference, both set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;


public class ButtonCoinPurchase : MonoBehaviour
{
    public int CoinPurchaseCount;
    public Text textContent;
}
