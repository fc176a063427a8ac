/*
 * Ten seconds after starting, removes its own object and turns on the HUD root's main screen
 * background.
 */
using UnityEngine;
using System.Collections;

public class BackgroundLifeCycleHandler : MonoBehaviour {

    void Start()
    {
        StartCoroutine(CreateLifeCycle());
    }

    IEnumerator CreateLifeCycle()
    {
        yield return new WaitForSeconds(10f);
        // Destroy takes effect at the end of the frame, so the lines below still run.
        Destroy(gameObject);

        GameObject hudRootObj = GameObject.FindGameObjectWithTag("HUDRoot");
		hudRootObj.GetComponent<HUDRootScript>().MainScreenBackground.SetActive(true);
    }
}
