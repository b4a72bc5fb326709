/*
 * Plays a clip on a new child object of this singleton. A one-shot source is destroyed by a
 * coroutine once it stops playing, whether it ended or was stopped, while a looping source is
 * returned for the caller to stop and destroy.
 */
using System.Collections;
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
	public AudioSource Play(AudioClip clip, float volume, float pitch, bool loop)
	{
		GameObject goSource = new GameObject("Audio " + clip.name);
		goSource.transform.parent = transform;
		goSource.transform.localPosition = Vector3.zero;

		AudioSource source = goSource.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.loop = loop;
		source.Play();

		if (!loop)
		{
			StartCoroutine(DestroyWhenFinished(source));
		}
		return source;
	}

	IEnumerator DestroyWhenFinished(AudioSource source)
	{
		// A null source means something else destroyed it first.
		while (source != null && source.isPlaying)
		{
			yield return null;
		}

		if (source != null)
		{
			Destroy(source.gameObject);
		}
	}
}
