// Stand-in for 2D Toolkit's text mesh (tk2dTextMesh). A new text shows only after Commit, so
// `text` reports the committed text: what the player sees. The tint applies at once. Nothing is
// drawn; the Renderer it carries only holds `enabled`.
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
	string mPendingText = "";
	string mShownText = "";

	public Color color = Color.white;

	public string text
	{
		get { return mShownText; }
		set { mPendingText = value; }
	}

	/// <summary>Shows the text set last.</summary>
	public void Commit()
	{
		mShownText = mPendingText;
	}
}
