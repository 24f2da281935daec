/*
 * Shows a boss's name, its hit points and a bar scaled to the remaining fraction on
 * update_boss_health_bar, and hides the bar and name on hide_boss_health_bar; both start hidden.
 */
using UnityEngine;

public class BossHealthBarController : MonoBehaviour {
	GameObject _bar;
	GameObject _hp;
	GameObject _name;
	Vector3 _dsize;

	void Start () {
		_bar = gameObject.transform.Find("bar").gameObject;
		// The starting scale is the full-health size that later widths are computed from.
		_dsize = _bar.transform.localScale;
		_hp = _bar.transform.Find("hp").gameObject;
		_name = transform.Find ("name").gameObject;
		_bar.SetActive (false);
		_name.SetActive (false);
		EventsManager.Register<string, float, float> ("update_boss_health_bar", delegate(string name, float hp, float max_hp) {
			_bar.SetActive (true);
			_name.SetActive (true);
			_name.GetComponent<UILabel>().text = name;
			_hp.GetComponent<UILabel>().text = hp.ToString ();
			// The 0.05 floor keeps a sliver visible: 0 of 200 hp still shows 5% of the width,
			// while 50 of 200 shows 25%.
			float vscale = Mathf.Max(0.05f, hp / max_hp);
			_bar.transform.localScale = new Vector3(_dsize.x * vscale, _dsize.y, _dsize.z);
		});
		EventsManager.Register ("hide_boss_health_bar", delegate() {
			_bar.SetActive (false);
			_name.SetActive (false);
		});
	}
	
	void Update () {
	
	}
}
