/*
 * Groups five named sound clips for GameController's audioDefine field.
 */
using UnityEngine;

[System.Serializable]
public class AudioClipDefine {
	public AudioClip switcher;
	public AudioClip transistor;
	public AudioClip transistorDeadeend;
	public AudioClip splash_4;
	public AudioClip blot;
}
