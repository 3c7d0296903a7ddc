/*
 * On player contact, adds coinIncrement to both the total and the current-run coin counts, plays
 * the coin sound and deactivates the coin so it stops receiving contacts.
 */
using UnityEngine;

public class CoinCpnt : CubeCpnt
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            GameRoot.instance.testData.coinNum += GameRoot.instance.testData.coinIncrement;
            GameRoot.instance.testData.curCoinNum += GameRoot.instance.testData.coinIncrement;
            AudioMgr.PlaySFX(AudioCategory.coinSFX);
            gameObject.SetActive(false);
        }
    }
}
