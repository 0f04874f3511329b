/*
 * Plays menu, in-game and result music on one persistent AudioSource and layers effects over it as
 * one-shots, each gated by the sound or music setting in Constants.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public AudioClip menu_music_clip;
	public AudioClip ingame_music_clip;
	public AudioClip btn_sound_clip, level_complete, game_over;
	public AudioClip greenRing;
	public AudioClip carCrash;
	public AudioClip starsCollect;
	public AudioClip[] GreetingSoundsList;
	public AudioClip[] CrashSoundsList;
	public AudioClip[] TrafficSoundsList;

	/// <summary>
	/// The first instance survives scene loads and any later copy is destroyed.
	/// </summary>
	static bool objCreated=false;
	void Awake()
	{
		if (!objCreated) {
			DontDestroyOnLoad (gameObject);
			objCreated = true;

		} else {
			Destroy (gameObject);
		}

		// Runs in every Awake, copies included, so loading a scene undoes the pause and mute set
		// after a crash or a finish.
		AudioListener.pause = false;
		AudioListener.volume = 1;
	}

	public void GreetingSound()
	{

		if (Constants.isSoundOn()) {

			// Random.Range with ints excludes the upper bound, so the index is valid; each list
			// needs at least one clip.
			int randomNumber = Random.Range(0, GreetingSoundsList.Length);
			GetComponent<AudioSource> ().PlayOneShot (GreetingSoundsList [randomNumber],1f);

		}
	}

	public void CrashSound()
	{

		if (Constants.isSoundOn()) {
			int randomNumber = Random.Range(0, CrashSoundsList.Length);
			GetComponent<AudioSource> ().PlayOneShot (CrashSoundsList [randomNumber],1f);
		}
	}

	public void TrafficSound()
	{

		if (Constants.isSoundOn()) {
			int randomNumber = Random.Range(0, TrafficSoundsList.Length);
			GetComponent<AudioSource> ().PlayOneShot (TrafficSoundsList [randomNumber],1f);
		}
	}


	/// <summary>
	/// Music methods replace the clip and restart the source, so only one track plays at a time.
	/// </summary>
	public void MenuMusicPlay()
	{
		if (Constants.isMusicOn ()) {
			gameObject.GetComponent<AudioSource> ().clip = menu_music_clip;
			GetComponent<AudioSource> ().Play ();
			print ("menu music");
		}
	}

	public void IngameMusicPlay()
	{
		if (Constants.isMusicOn ()) {

			
			gameObject.GetComponent<AudioSource> ().clip = ingame_music_clip;
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void StopMusicCheck()
	{
		// Switches back to menu music when music is on, otherwise stops the source.
		if (Constants.isMusicOn ())
			MenuMusicPlay();
		else
			GetComponent<AudioSource> ().Stop ();
	}

	public void ButtonSoundPlay()
	{
		if (Constants.isSoundOn()) {
			GetComponent<AudioSource> ().PlayOneShot (btn_sound_clip,1f);

		}
	}

	public void StarsSoundPlay()
	{
		if (Constants.isSoundOn()) {
			GetComponent<AudioSource> ().PlayOneShot (starsCollect,1f);

		}
	}

	public void GreenRingSoundPlay()
	{
		if (Constants.isSoundOn()) {
			GetComponent<AudioSource> ().PlayOneShot (greenRing,1f);

		}
	}
	public void CarCrashSoundPlay()
	{
		if (Constants.isSoundOn()) {
			GetComponent<AudioSource> ().PlayOneShot (carCrash,1f);

		}
	}

	/// <summary>
	/// Level complete and game over use the music setting and replace the current track.
	/// </summary>
	public void LevelCompleteSound()
	{
		if (Constants.isMusicOn()) {
			gameObject.GetComponent<AudioSource> ().clip = level_complete;
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void GameOverSound()
	{
		if (Constants.isMusicOn()) {
			gameObject.GetComponent<AudioSource> ().clip = game_over;
			GetComponent<AudioSource> ().Play ();
		}
	}

}
