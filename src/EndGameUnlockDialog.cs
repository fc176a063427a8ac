/*
 * Fills the end-game unlock dialog. Each Show method hides what an earlier call showed, then shows
 * its own candy or place sprite and sets both labels from localization keys. Sprites are created
 * on first use and cached in the protected fields, which the chameleon subclass also checks when
 * it swaps in its bone animation.
 */
using UnityEngine;

public class EndGameUnlockDialog : MonoBehaviour
{
    protected UISprite mCandySprite;
    protected UISprite mPlaceSprite;

    public UILabel UnlockMessageLabel;
    public UILabel UnlockedLabel;

    private UISprite GetLoadedCandySprite()
    {
        // The cache field is passed by ref so the helper can fill it; the Show methods test these
        // fields for null to know whether a sprite exists yet.
        return Utility.LazyInstantiateAndGetComponent<UISprite>("EndGame/UnlockedCandy", gameObject, ref mCandySprite);
    }

    private UISprite GetLoadedPlaceSprite()
    {
        return Utility.LazyInstantiateAndGetComponent<UISprite>("EndGame/UnlockedPlace", gameObject, ref mPlaceSprite);
    }

    public virtual void ShowUnlockedCandy(string unlockedCandySpriteName)
    {
        // Only an existing place sprite is hidden; testing the field avoids creating one just to
        // hide it.
        if(mPlaceSprite != null)
        {
            mPlaceSprite.gameObject.SetActive(false);
        }
        // Shown again, as a place or chameleon dialog may have hidden it.
        GetLoadedCandySprite().gameObject.SetActive(true);
        GetLoadedCandySprite().spriteName = unlockedCandySpriteName;
        GetLoadedCandySprite().MakePixelPerfect();

        Utility.Localize(UnlockMessageLabel, "Unlock candy 1");
        Utility.Localize(UnlockedLabel, "Unlock candy 2");
    }

    public virtual void ShowUnlockedPlace(string unlockedPlaceSpriteName)
    {
        if (mCandySprite != null)
        {
            mCandySprite.gameObject.SetActive(false);
        }
        GetLoadedPlaceSprite().gameObject.SetActive(true);
        GetLoadedPlaceSprite().spriteName = unlockedPlaceSpriteName;
        GetLoadedPlaceSprite().MakePixelPerfect();
        // Set after MakePixelPerfect, which sizes the sprite itself, so this fixed scale is the
        // one that remains.
        GetLoadedPlaceSprite().transform.localScale = new Vector3(158.25f, 150.7067f, 1f);

        Utility.Localize(UnlockMessageLabel, "Unlock place 1");
        Utility.Localize(UnlockedLabel, "Unlock place 2");
    }

    /// <summary>
    /// The base dialog shows nothing for chameleons.
    /// </summary>
    public virtual void ShowUnlockedChameleon(string unlockedChameleonAnimationName) { }
}

public class EndGameUnlockDialogWithChameleons : EndGameUnlockDialog
{
    public SmoothMoves.BoneAnimation HeroBoneAnimation;

    public override void ShowUnlockedCandy(string unlockedCandySpriteName)
    {
        // The hero animation is hidden before candies and places so only one picture shows.
        HeroBoneAnimation.gameObject.SetActive(false);
        base.ShowUnlockedCandy(unlockedCandySpriteName);
    }

    public override void ShowUnlockedPlace(string unlockedPlaceSpriteName)
    {
        HeroBoneAnimation.gameObject.SetActive(false);
        base.ShowUnlockedPlace(unlockedPlaceSpriteName);
    }

    public override void ShowUnlockedChameleon(string unlockedChameleonAnimationName)
    {
        if(mCandySprite != null)
        {
            mCandySprite.gameObject.SetActive(false);
        }
        if(mPlaceSprite != null)
        {
            mPlaceSprite.gameObject.SetActive(false);
        }
        HeroBoneAnimation.gameObject.SetActive(true);
        HeroBoneAnimation.Play(unlockedChameleonAnimationName);

        Utility.Localize(UnlockMessageLabel, "Unlock chameleon 1");
        Utility.Localize(UnlockedLabel, "Unlock chameleon 2");
    }
}
