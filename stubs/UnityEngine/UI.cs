// Stand-in for Unity's UI (UnityEngine.UI): a text's string and an image's fill and colour,
// with nothing drawn.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1;
		public Color color = new Color (1, 1, 1, 1);

		/// <summary>
		/// Kept between 0 and 1, as the engine does.
		/// </summary>
		public float fillAmount {
			get => fill;
			set => fill = Math.Clamp (value, 0f, 1f);
		}
	}
}
