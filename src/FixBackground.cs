/*
 * Scales the background to the screen size. The ratio formula on the first line applies unless a
 * later case overrides it.
 */
using UnityEngine;

public class FixBackground : MonoBehaviour
{
    private const int witdh = 1280, height = 800;

    public FixBackground()
    {
    }

    // Use this for initialization
    void Start()
    {
        gameObject.transform.localScale = new Vector3(1.4f * Screen.width / witdh, 2.1f * Screen.height / height, 1.0f);

        // Example: 1920 × 1080 is larger on both axes, giving x 1.4 × 1.5 = 2.1 and y 2.1 × 1.35 =
        // 2.835. Widths between 1024 and 1280, or above 1280 with height at most 800, keep the
        // first formula.
        if (Screen.width > witdh && Screen.height > height)
        {
            gameObject.transform.localScale = new Vector3(1.4f * Screen.width / witdh, 2.1f * Screen.height / height, 1.0f);
        }
        else if (Screen.width == 1280)
        {
            gameObject.transform.localScale = new Vector3(1.3f, 2.3f, 1.0f);
        }
        else if (Screen.width == 1024)
        {
            gameObject.transform.localScale = new Vector3(1.1f, 1.7f, 1.0f);
        }
        else if (Screen.width < 1024)
        {
            gameObject.transform.localScale = new Vector3(1.5f, 3.5f, 1.0f);
        }
    }
}
