/*
 * On start, sets the attached label's font replacement to one of three fonts from
 * UniversalBarManager.INSTANCE, chosen by Size.
 */
using UnityEngine;
public class FontPatchingScript : MonoBehaviour
{
    public FSize Size;

    private void Start()
    {
		UIFont font = GetComponent<UILabel>().font;
        // There is no default case, so any other Size value leaves the font unchanged.
        switch (this.Size)
        {
			case FSize.S:
				font.replacement = UniversalBarManager.INSTANCE.MainStoneHinge.replacement;
				break;
			case FSize.S48:
				font.replacement = UniversalBarManager.INSTANCE.MainStoneHinge48.replacement;
				break;
			case FSize.S72:
				font.replacement = UniversalBarManager.INSTANCE.MainStoneHinge72.replacement;
				break;
        }
    }

    public enum FSize
    {
        S,
        S48,
        S72
    }
}
