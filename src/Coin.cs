/*
 * A dropped coin. loadMode must run after spawning: it gives the coin a random upward kick and
 * starts a lifetime that ends in blinking and removal. While the coin lives, touching an object
 * tagged "HitCoin" adds 5 or 1 to the coin stats and to EatCandy.mCoin. It then spawns a floating
 * "+n" popup and removes the coin.
 */
using System;
using System.Collections;
using UnityEngine;

public class Coin : MonoBehaviour
{
	private const string progressBarTag = "ProgressBar";
	
    public GameObject coinObj;
    public tk2dSprite coinSprite;
    public GameObject coinColectionObj;
    private int type;
    private Vector3 flyVelocity;

    // Update is called once per frame
    void Update()
    {
        // Collision turns on once the coin's world y drops below 260, and it stays on after that.
        if (gameObject.transform.position.y < 260)
        {
            gameObject.collider.enabled = true;
        }
    }

    public void loadMode(int mode)
    {
        type = mode;
        // VelocityChange sets the speed directly, ignoring mass: x is random in [-100, 100] and y
        // in [200, 250].
        flyVelocity = new Vector3(UnityEngine.Random.Range(-100f, 100f), UnityEngine.Random.Range(200f, 250f), 0);
        gameObject.rigidbody.AddForce(flyVelocity, ForceMode.VelocityChange);
        if (mode == GameConfig.bigCoin)
        {
            coinObj.transform.localScale = new Vector3(2.2f, 2.2f, 1.0f);
        }

        StartCoroutine(lifeCycle());
    }

    private IEnumerator lifeCycle()
    {
        // Total life is 1.8 s, plus a random 0 to 0.4 s that staggers coins spawned together, plus
        // four blinks of 0.3 s each. That comes to 3.0 to 3.4 s.
        yield return new WaitForSeconds(1.8f);

        float blinkTime = 0.15f;
        float delay = UnityEngine.Random.Range(0f, 0.4f);
        yield return new WaitForSeconds(delay);
        for (int i = 0; i < 4; ++i)
        {
            yield return new WaitForSeconds(blinkTime);
            coinSprite.renderer.enabled = false;
            yield return new WaitForSeconds(blinkTime);
            coinSprite.renderer.enabled = true;
        }

        Destroy(this.gameObject);
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "HitCoin")
        {
            AudioManager.Instance.PlayOneShotWithClip(AudioManager.Instance.coin_drop);
            // A mode that is neither big nor small adds nothing but still gets a popup.
            if (type == GameConfig.bigCoin)
            {
                StatisticModel.INSTANCE.AddAmount(5f, STCountType.COUNT_COINS);
                EatCandy.mCoin += 5;
            }
            else if (type == GameConfig.smallCoin)
            {
                StatisticModel.INSTANCE.AddAmount(1f, STCountType.COUNT_COINS);
                EatCandy.mCoin++;
            }

            genCoinColection(type);
            Destroy(this.gameObject);
        }
    }

    void genCoinColection(int mode)
    {
        // The popup is spawned at the coin's localPosition values.
        Vector3 pos = gameObject.transform.localPosition;
        GameObject popupObj = (GameObject) Instantiate(coinColectionObj, pos, Quaternion.identity);
        CoinColection popup = (CoinColection) popupObj.GetComponent("CoinColection");
        popup.loadMode(mode);
    }

    private void OnPauseGame()
    {
        Destroy(this.gameObject);
    }
}
