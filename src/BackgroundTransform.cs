/*
 * Plays a short intro: the chameleon sprite eases 100 units left for one second, with its parent
 * kept just in front of the candies in z, and then the parent is destroyed. ChangeScreenBackground
 * is a separate entry point. It hides the HUD root's main background and shows this object's
 * background. Ten seconds later it destroys this object and shows the main background again.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public class BackgroundTransform : MonoBehaviour
{
    /// <summary>
    /// Used both as the Lerp rate and as the intro length in seconds.
    /// </summary>
    private const float speed = 1;

    public GameObject background;
    public tk2dSprite transformChemanleon;

    private Vector3 chameleondes;
    private Vector3 mCachedLocalPos;
    private bool mIsPreTransformStage = true;
    // Use this for initialization
    void Start()
    {

        // Target is fixed at start: the sprite's starting local x minus 100.
        chameleondes = new Vector3(transformChemanleon.transform.localPosition.x - 100,
            transformChemanleon.transform.localPosition.y, transformChemanleon.transform.localPosition.z);
        
        StartCoroutine(CreateLifeCycleOfPreTransform());
    }

    // Update is called once per frame
    void Update()
    {
        if (mIsPreTransformStage)
        {
            // Each frame moves Time.deltaTime × speed of the remaining gap, so the motion eases
            // out. At 60 fps it covers about 1/60 of what is left per frame.
            transformChemanleon.transform.localPosition = Vector3.Lerp(transformChemanleon.transform.localPosition,
                chameleondes, Time.deltaTime * speed);
            mCachedLocalPos = transformChemanleon.transform.parent.localPosition;
            // Keeps the parent one below the greatest candy z index each frame, so newly placed
            // candies cannot overtake it.
            mCachedLocalPos.z = GameObjectPool.INSTANCE.GetMaxCandyZIndex() - 1;
            transformChemanleon.transform.parent.localPosition = mCachedLocalPos;
        }
    }

    private IEnumerator CreateLifeCycleOfPreTransform()
    {
        // After one second the flag is cleared before the destroy, so Update stops touching the
        // sprite. The reference is then nulled.
        yield return new WaitForSeconds(speed);
        mIsPreTransformStage = false;
        Destroy(transformChemanleon.transform.parent.gameObject);
        transformChemanleon = null;
    }

    private IEnumerator CreateLifeCycleOfBackgroundTransform()
    {
        yield return new WaitForSeconds(10);
        Destroy(this.gameObject);
        // Needs an object tagged "HUDRoot" carrying HUDRootScript. Otherwise this lookup fails
        // after this object has already been destroyed.
        GameObject hudRootObj = GameObject.FindGameObjectWithTag("HUDRoot");
        hudRootObj.GetComponent<HUDRootScript>().MainScreenBackground.SetActive(true);
    }

    public void ChangeScreenBackground()
    {
        GameObject hudRootObj = GameObject.FindGameObjectWithTag("HUDRoot");
        hudRootObj.GetComponent<HUDRootScript>().MainScreenBackground.SetActive(false);
        background.gameObject.SetActive(true);
        StartCoroutine(CreateLifeCycleOfBackgroundTransform());
    }
}
