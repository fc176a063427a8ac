/*
 * Floating "+5" or "+1" label for a collected coin. After loadMode it moves up at 100 units/s and
 * toward the camera, holds full opacity for 0.5 s, fades over 20 steps and destroys itself.
 */
using System.Collections;
using UnityEngine;

public class CoinColection : MonoBehaviour
{
    private const float timeStep = 0.04f;

    private const float SPEED_MOVE = 100;

    private const float TIME_CYCLE = 0.5f;
    
    private const int LOOP_BLINK = 20;
    
    private const float DECREASE_ALPHA = 0.05f;
    
    private const string COIN_PLUS_5 = "coinPlus5";
    private const string COIN_PLUS_1 = "coinPlus1";

    public tk2dSprite coinColectionSprite;

    private Vector3 des;
    private float speedMove;

    public CoinColection()
    {
    }

    void Update()
    {
        // Before loadMode, des and speedMove are zero, so the label stays still. Afterwards it
        // moves by (0, 100, -10) per second in local space.
        transform.Translate(des * Time.deltaTime * speedMove);
    }

    public void loadMode(int mode)
    {
        // Only the big coin mode shows "+5"; every other mode shows "+1".
        des = new Vector3(Vector3.up.x, Vector3.up.y, -0.1f);
        speedMove = SPEED_MOVE;
        if (mode == GameConfig.bigCoin)
        {
            coinColectionSprite.SetSprite(COIN_PLUS_5);
        }
        else
        {
            coinColectionSprite.SetSprite(COIN_PLUS_1);
        }

        StartCoroutine(lifeCycle());
    }

    private IEnumerator lifeCycle()
    {
        float alpha = 1.0f;
        yield return new WaitForSeconds(TIME_CYCLE);
        // Twenty steps of 0.05, each 0.04 s apart, bring alpha from 1 to about 0 over roughly 0.8
        // s.
        for (int i = 0; i < LOOP_BLINK; ++i)
        {
            alpha -= DECREASE_ALPHA;
            yield return new WaitForSeconds(timeStep);
            coinColectionSprite.color = new Color(1, 1, 1, alpha);
        }

        Destroy(this.gameObject);
    }

    private void OnPauseGame()
    {
        Destroy(this.gameObject);
    }
}
