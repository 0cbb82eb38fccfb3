/*
 * Reveals text one character every letterPause seconds on an attached GUIText or TextMesh, with a
 * sound for each letter. Start takes the existing text as sentence, clears it and starts the
 * matching coroutine. For a TextMesh it also schedules Ding for when typing should finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class autotype : MonoBehaviour
{
	public float letterPause = 0.2f;

	public AudioClip sound;

	public string sentence;

	public virtual void Start()
	{
		if (guiText)
		{
			sentence = guiText.text;
			guiText.text = string.Empty;
			StartCoroutine_Auto(TypeTextGUI());
		}
		if ((TextMesh)transform.GetComponent(typeof(TextMesh)))
		{
			sentence = ((TextMesh)transform.GetComponent(typeof(TextMesh))).text;
			// Ding plays 0.2 s after the last letter, so 10 letters at 0.2 s give 2.2 s.
			float typingTime = (float)sentence.Length * letterPause;
			Invoke("Ding", typingTime + 0.2f);
			((TextMesh)transform.GetComponent(typeof(TextMesh))).text = string.Empty;
			StartCoroutine_Auto(TypeTextMesh());
		}
	}

	public virtual void Ding()
	{
		AudioSource.PlayClipAtPoint(sound, transform.position, 0.35f);
	}

	public virtual IEnumerator TypeTextMesh()
	{
		int index = 0;
		char[] letters = sentence.ToCharArray();
		int count = letters.Length;
		while (index < count)
		{
			((TextMesh)transform.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(((TextMesh)transform.GetComponent(typeof(TextMesh))).text, letters[index]);
			if (sound)
			{
				// Replays the attached AudioSource's own clip at a pitch between 0.75 and 1.25;
				// sound only decides whether it plays.
				audio.pitch = 1f + UnityEngine.Random.Range(-0.25f, 0.25f);
				audio.Play();
			}
			yield return new WaitForSeconds(letterPause);
			index++;
		}
	}

	public virtual IEnumerator TypeTextGUI()
	{
		int index = 0;
		char[] letters = sentence.ToCharArray();
		int count = letters.Length;
		while (index < count)
		{
			guiText.text = RuntimeServices.op_Addition(guiText.text, letters[index]);
			if (sound)
			{
				audio.PlayOneShot(sound);
			}
			yield return new WaitForSeconds(letterPause);
			index++;
		}
	}

	public virtual void Main()
	{
	}
}
