/*
 * Destroys its object once its position falls inside an axis-aligned box given by the corner limit
 * and the size limitSize. Start first turns any negative size into a positive one, so that limit
 * is the minimum corner on every axis.
 */
using UnityEngine;

public class DestroyAt : MonoBehaviour {
	public Vector3 limit;
	public Vector3 limitSize;

	// Use this for initialization
	void Start () {
	// For example, limit.x 2 with size -3 becomes limit.x -1 with size 3, which covers -1 to 2.
	if (limitSize.x < 0) {
			limit.x += limitSize.x;
			limitSize.x = -limitSize.x;
		}
		if (limitSize.y < 0) {
			limit.y += limitSize.y;
			limitSize.y = -limitSize.y;
		}
		if (limitSize.z < 0) {
			limit.z += limitSize.z;
			limitSize.z = -limitSize.z;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Both bounds are inclusive, so a position exactly on a face of the box counts as inside.
		if (transform.position.x >= limit.x && transform.position.x <= (limit.x + limitSize.x)) {
			if ( transform.position.y >= limit.y && transform.position.y <= (limit.y + limitSize.y)) {
				if (transform.position.z >= limit.z && transform.position.z <= (limit.z + limitSize.z)) {
					Destroy(gameObject);
				}
			}
		}
	}
}
