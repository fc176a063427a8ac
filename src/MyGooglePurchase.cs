/*
 * Initialises the GoogleIAB billing plugin with the stored key when the component wakes; Instance
 * finds and caches a scene component.
 */
using UnityEngine;

public class MyGooglePurchase : MonoBehaviour {

    private const string Key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    private static MyGooglePurchase instance;
    public static MyGooglePurchase Instance {
        get {
            if (instance == null)
                instance = FindObjectOfType(typeof(MyGooglePurchase)) as MyGooglePurchase;
            return instance;
        }
    }

    void Awake()
    {
        GoogleIAB.init(Key);
    }

}
