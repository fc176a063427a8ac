/*
 * Scene singleton holding two coin objects, one for the tournament and one for time attack.
 * Instance finds it with FindObjectOfType on first access and caches it; it keeps searching while
 * none exists.
 */
using UnityEngine;

public class plusCoins : MonoBehaviour
{
    public GameObject  plusCoins_Tourament;
    public GameObject  plusCoins_TimeAttack;

    private static plusCoins instance;

    public static plusCoins Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(plusCoins)) as plusCoins;
            }
            return instance;
        }
    }
}
