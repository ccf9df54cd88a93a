/*
 * Makes an object fly up and right while shrinking slightly for 0.3 seconds, then destroys it.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour{
	float duration = 0.3f;
	// Update is called once per frame
	void Update () {
		if(duration>0){
			transform.position += new Vector3(Time.deltaTime*30,Time.deltaTime*20,0);
			transform.localScale *= (1-Time.deltaTime*0.1f);
			duration-=Time.deltaTime;
			if(duration<=0){
				Destroy(gameObject);
			}
		}
	}
}
