/*
 * Moves forward at speed units a second; each collider it enters gets takedmg with the shooter,
 * and no error if it has no handler.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	// Celui qui a tiré
	public Basic_anim mono;
	public float speed = 10f;

	void Update(){
		transform.position += transform.forward * speed * Time.deltaTime;
	}

	public void OnTriggerEnter(Collider Other){
		Other.SendMessage("takedmg", mono, SendMessageOptions.DontRequireReceiver);
	}
}
