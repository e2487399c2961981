/*
 * Plays the attached audio source only when something calls playAudio.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class IntroLevelMusic : MonoBehaviour
{
	public IntroLevelMusic()
	{
	}

	public virtual void playAudio()
	{
		audio.Play();
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
