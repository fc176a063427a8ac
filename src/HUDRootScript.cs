/*
 * Holds the main screen background that BackgroundLifeCycleHandler turns on.
 */
using UnityEngine;

public class HUDRootScript : MonoBehaviour {
    public GameObject MainScreenBackground;
}
