/*
 * Ranged monster built on MonsterController. It moves its start x to ±spawnX on its own side and
 * fires arrows that fly toward the other side carrying this monster's power.
 */
using UnityEngine;

public class SkeletonArcherController : MonsterController {
	public GameObject arrowObject;
	public GameObject arrowSpawn;
	public float arrowSpeed = 0.1f;
	public float spawnX = 0.42f;

	void Start () {
		base.Start();

		if (transform.position.x < 0)
			transform.position = new Vector3(-spawnX, transform.position.y, transform.position.z);
		else
			transform.position = new Vector3(spawnX, transform.position.y, transform.position.z);
	}

	/// <summary>
	/// Because this hides the base method rather than overriding it, it applies only to calls made
	/// through a SkeletonArcherController reference. Calls through MonsterController still run the
	/// base damage logic.
	/// </summary>
	new public void TakeDamage(float power, bool knockback){

	}

	public void SpawnArrow(){
		GameObject arrow = Instantiate(arrowObject, arrowSpawn.transform.position, arrowSpawn.transform.rotation) as GameObject;

		// An archer on the left (negative x) shoots toward +x, and one on the right shoots toward
		// -x.
		if (transform.position.x < 0)
			arrow.GetComponent<SkeletonArrowBehaviour>().direction = 1;
		else
			arrow.GetComponent<SkeletonArrowBehaviour>().direction = -1;

		arrow.GetComponent<SkeletonArrowBehaviour>().power = _stats.power;
		arrow.GetComponent<SkeletonArrowBehaviour>().speed = arrowSpeed;
		// Arrow goes into the monsters' container so it outlives its group and goes with the monsters.
		arrow.transform.parent = GameObject.Find("Monsters_container").transform;
	}
}
