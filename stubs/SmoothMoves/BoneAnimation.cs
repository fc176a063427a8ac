// Stand-in for SmoothMoves' bone animation (SmoothMoves.BoneAnimation), which animates the
// chameleons, the presenter and the piranha: the clip playing, the clips queued after it, and
// the texture swaps that change a chameleon's skin. Clips have no length here, so a queued clip
// waits until the next Play. Nothing is drawn; it carries a Renderer (Hero hides the head).
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	[RequireComponent(typeof(Renderer))]
	public class BoneAnimation : MonoBehaviour
	{
		/// <summary>The clip last played, or null before any.</summary>
		public string playing;
		/// <summary>Clips to play after the current one, in order.</summary>
		public List<string> queued = new List<string>();
		/// <summary>Textures swapped in: "atlas/texture" of the original -> "atlas/texture" shown instead.</summary>
		public Dictionary<string, string> swappedTextures = new Dictionary<string, string>();

		/// <summary>Plays the clip now, dropping any queued clips.</summary>
		public void Play(string clipName)
		{
			playing = clipName;
			queued.Clear();
		}

		public void PlayQueued(string clipName)
		{
			queued.Add(clipName);
		}

		/// <summary>Shows newTexture of newAtlas wherever originalTexture of originalAtlas was used.</summary>
		public void SwapTexture(string originalAtlas, string originalTexture, string newAtlas, string newTexture)
		{
			swappedTextures[originalAtlas + "/" + originalTexture] = newAtlas + "/" + newTexture;
		}

		/// <summary>Undoes every swap: the original textures show again.</summary>
		public void RestoreTextures()
		{
			swappedTextures.Clear();
		}
	}
}
