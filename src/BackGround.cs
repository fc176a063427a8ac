/*
 * Shows the time-attack object or the level object depending on the game mode, and tilts this
 * background briefly whenever the public static isEartQuake flag is set. Because the flag is
 * static, any code can request a shake. Update then starts one shake coroutine per request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackGround : MonoBehaviour
{
    public GameObject TIME_OBJ;
    public GameObject LEVEL_OBJ;

    /// <summary>
    /// Static, so it outlives scene reloads. Awake clears it so a new scene does not start with a
    /// pending shake.
    /// </summary>
    public static bool isEartQuake;
    // Use this for initialization

    void Awake()
    {
        isEartQuake = false;
    }

    void Start()
    {
        if (GameManager.modeGame == GameManager.GAME_MODE_TIME_ATTACK)
        {
            Utility.SetActive(TIME_OBJ, true);
            Utility.SetActive(LEVEL_OBJ, false);
        }
        else
        {
            Utility.SetActive(TIME_OBJ, false);
            Utility.SetActive(LEVEL_OBJ, true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isEartQuake)
        {
            StartCoroutine(earthQuake());
        }
    }

    IEnumerator earthQuake()
    {
        // Clearing the flag before the first yield stops Update from starting another shake on the
        // next frame.
        isEartQuake = false;
        float begin = 0;

        // Rotates to 0, -0.4, -0.8, -1.2 and -1.6 degrees about z, about 0.01 s apart, then snaps
        // back to 0.
        for (int i = 0; i < 5; ++i)
        {
            transform.localRotation = Quaternion.Euler(0, 0, begin);
            begin -= 0.4f;
            yield return new WaitForSeconds(0.01f);
        }

        transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    GameObject InstantiateGameObject(string relativePrefabPath)
    {
        // Loads a prefab by its path under a Resources folder and places a copy at the origin with
        // no rotation.
        GameObject containerPrefab = Resources.Load(relativePrefabPath) as GameObject;
        return Instantiate(containerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
    }
}
