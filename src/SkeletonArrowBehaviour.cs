/*
 * Moves an arrow horizontally at speed units per second along the sign of direction. Once within
 * 0.1 units of the Hero object, it raises DamageHero with its power and destroys itself.
 */
using UnityEngine;

public class SkeletonArrowBehaviour : MonoBehaviour {

	private GameObject _hero;

	public int direction = -1;
	public float speed = 0.1f;
	public float power = 1f;

	void Start() {
		_hero = GameObject.Find("Hero");
		// Direction +1 turns the sprite 180 degrees around y; -1 leaves it unrotated.
		transform.eulerAngles = new Vector3(0, direction > 0 ? 180 : 0, 0);
	}

	void Update() {
		transform.position = new Vector3(transform.position.x + (speed * direction * Time.deltaTime), transform.position.y, transform.position.z);
		if (Vector3.Distance(transform.position, _hero.transform.position) <= 0.1f){
			EventsManager.Trigger("DamageHero", power, gameObject);
			Destroy(gameObject);
		}
	}

	public void Destroy() {
		Destroy(gameObject);
	}
}
