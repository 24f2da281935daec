/*
 * Spawns floating UI text. The spawn_text event picks a prefab from textObj by name, falling back
 * to the first, and instantiates it at the given position. It then moves the text under
 * TextFactoryContainer on that container's layer and sets its UILabel text.
 */
using UnityEngine;

public class TextFactory : MonoBehaviour {
	public GameObject[] textObj;

	private GameObject _container;

	private void Start () {
		_container = GameObject.Find("TextFactoryContainer");
		EventsManager.Register<string, Vector3, string>("spawn_text", delegate(string name, Vector3 pos, string text) {
			SpawnText(name, pos, text);
		});
	}
	
	// Update is called once per frame
	private void Update () {
	}

	private void SpawnText(string name, Vector3 position, string text) {
		GameObject prefab = textObj[0];
		foreach (GameObject m in textObj) {
			if (m.name == name) {
				prefab = m;
				break ;
			}
		}
		GameObject t;
		t = Instantiate(prefab, position, transform.rotation) as GameObject;
		
		// Resetting the container's scale and then the text's local scale after parenting keeps
		// the label at scale 1, since reparenting preserves the world scale.
		_container.transform.localScale = new Vector3(1f, 1f, 1f);
		
		t.layer = _container.layer;
		t.transform.parent = _container.transform;
		
		t.transform.localScale = new Vector3(1f, 1f, 1f);
		t.GetComponent<UILabel>().text = text;
	}
}
