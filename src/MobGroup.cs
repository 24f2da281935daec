/*
 * Releases a group's child monsters over time. Start hides every child, and Update shows each
 * hidden child once the group's timer reaches that child's spawnDelay, so delays of 0, 2 and 5
 * show children at 0, 2 and 5 seconds.
 */
using UnityEngine;

public class MobGroup : MonoBehaviour {
    public int waveRestriction;
    public int wavePositionRestriction;

    float _timer = 0f;

	// Use this for initialization
	void Start () {
	    for (int i = 0; i < this.transform.childCount; i++) {
            GameObject child = this.transform.GetChild(i).gameObject;
            child.SetActive(false);
        }
	}

    /// <summary>
    /// Longest spawnDelay among children with a MonsterController, or 0 when there are none.
    /// </summary>
    public float GetSpawnDuration() {
        float duration = 0f;
        for (int i = 0; i < this.transform.childCount; i++) {
            GameObject child = this.transform.GetChild(i).gameObject;
            if (child.GetComponent<MonsterController>() != null && child.GetComponent<MonsterController>().spawnDelay > duration) {
                duration = child.GetComponent<MonsterController>().spawnDelay;
            }
        }

        return duration;
    }
	
	// Update is called once per frame
	void Update () {
        this._timer += Time.deltaTime;

        for (int i = 0; i < this.transform.childCount; i++) {
            GameObject child = this.transform.GetChild(i).gameObject;
            // The check runs every frame, so a child that becomes inactive after its delay is
            // shown again.
            if (child.activeSelf == false && this._timer >= child.GetComponent<MonsterController>().spawnDelay) {
                child.SetActive(true);
            }
        }

        // The group destroys itself once every delay has passed and no children remain.
        if (this._timer >= GetSpawnDuration()) {
            if (this.transform.childCount == 0) {
                GameObject.Destroy(gameObject);
            }
        }
    }
}
