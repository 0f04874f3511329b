/*
 * Applies one material from matList to every sticker renderer.
 */
using UnityEngine;

public class Stickers : MonoBehaviour {
	public Material[] matList;
	public MeshRenderer[] stickersList;

	/// <summary>
	/// index has to be a valid position in matList.
	/// </summary>
	public void StickersTexturesChange(int index)
	{
		for (int i = 0; i < stickersList.Length; i++) {

			stickersList [i].GetComponent<MeshRenderer> ().material = matList[index];
		
		}
	}

}
