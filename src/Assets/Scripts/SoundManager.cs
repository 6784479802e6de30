/*
 * A singleton that plays background music on the first AudioSource of its object. The first
 * instance survives scene loads and later copies destroy themselves. ChangeBGMusic stops that
 * source, loads BGClip[music] with the given loop setting and plays it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public AudioSource[]	Sources;
	public	AudioClip[] BGClip;
	public static SoundManager instance;
	void Awake(){
		DontDestroyOnLoad (this.gameObject);
		if (!instance) {	
			instance = this;
		} else {
			Destroy (this.gameObject);
		}
		Sources = GetComponents<AudioSource> ();
		Sources [0].Play ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void ChangeBGMusic(int music,bool loop)
	{
		Sources [0].Stop ();
		Sources [0].clip = BGClip [music];
		Sources [0].loop = loop;
		Sources [0].Play ();
	}
}
