using UnityEngine;

public class MusicPlayer : MonoBehaviour
{

	// The two game music clips
	public AudioSource intro;
	public AudioSource loop;

	// Use this for initialization
	void Start ()
	{
		// The loop starts exactly when the intro clip ends, on the audio clock, with no gap.
		loop.PlayScheduled (AudioSettings.dspTime + intro.clip.length);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
