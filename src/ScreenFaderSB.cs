/*
 * Fades a full-screen image's alpha in or out; one call starts a fade and Update repeats it each
 * frame until the alpha reaches 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFaderSB : MonoBehaviour
{
	bool IsFadeIn;
	bool IsFadeOut;
	public Image FaderImage;
	float speed=1f;
	public static ScreenFaderSB SF_Instance;

	void Start()
	{
		// Set in Start, so callers before Start do not get this instance.
		SF_Instance = this;
	}

	// Update is called once per frame
	void Update()
	{
		if (IsFadeIn)
			FadeIn();	

		if (IsFadeOut)
			FadeOut();	

	}

	public void FadeIn()
	{
		IsFadeIn = true;
		IsFadeOut = false;
		// Each step adds 0.01 plus speed times deltaTime; at 60 fps that is about 0.027, so a full
		// fade takes about 38 frames, or 0.63 s.
		FaderImage.color = new Color(FaderImage.color.r, FaderImage.color.g, FaderImage.color.b, FaderImage.color.a + 0.01f+speed*Time.deltaTime);
		if (FaderImage.color.a >= 1f)
		{
			IsFadeIn = false;
		}

	}

	public void FadeOut()
	{
		// Starting one direction cancels the other, so the last call wins.
		IsFadeOut = true;
		IsFadeIn = false;
		FaderImage.color = new Color(FaderImage.color.r, FaderImage.color.g, FaderImage.color.b, FaderImage.color.a - 0.01f-speed*Time.deltaTime);
		if (FaderImage.color.a <= 0f)
		{
			IsFadeOut = false;
		}
	}

}
