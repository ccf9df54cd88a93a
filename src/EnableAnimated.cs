using UnityEngine;

public class EnableAnimated : MonoBehaviour {

	public bool turnOn = false;

		// Use this for initialization
	void Start () {
		// Needs a child named "coin" with an Animated component; turnOn sets enabled.
		transform.FindChild("coin").GetComponent<Animated>().enabled = turnOn;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
