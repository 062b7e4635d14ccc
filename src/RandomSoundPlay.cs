using UnityEngine;

public class RandomSoundPlay : MonoBehaviour {
	
	// Use this for initialization
	private AudioSource audio;
	void Start () {
		audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
        // Int Range excludes 1000: a 1-in-1000 chance per idle frame, so it depends on frame rate.
        if((!audio.isPlaying) && Random.Range(0,1000) == 0){
            audio.pan = Random.Range(-1f, 1f);
            audio.volume = Random.Range(0f, 0.2f);
            audio.Play();
        }
	}
}
