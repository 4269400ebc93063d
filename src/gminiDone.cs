/*
 * Closes a mini-game. workDone plays the close animation, particles and sound through static
 * copies of the last started instance's references. AnimEnd advances the listener's cake state and
 * destroys the stored object.
 */
using UnityEngine;
public class gminiDone : MonoBehaviour {
	public GameObject particles;
	// Use this for initialization
	static AudioSource adSource;
	static GameObject _particles;
	static ListnerCakeCook listenerScript;
	static GameObject gobj;
	static Animator anim;
	void Start () {
		_particles = particles;
		adSource=GetComponent<AudioSource>();
		gobj = this.gameObject ;
		listenerScript=transform.parent.GetComponent<ListnerCakeCook>();
		anim = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {

	}

	public static void workDone(){
		anim.SetTrigger("close");
		_particles.SetActive (true);
		if (AppController.isMusic) {
			adSource.Play ();
		}
	}

	void AnimEnd(){
		// The state wraps modulo 5, so state 4 moves to 0.
		listenerScript.setState((ListnerCakeCook.cakeState)(((int)listenerScript.ckState+1)%5),true);
		AppController.isMiniGame=false;
		Destroy (gobj);
	}
}
