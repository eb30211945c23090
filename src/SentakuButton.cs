using UnityEngine;
using UnityEngine.UI;

// A choice button (a SentakuPrefab clone under canvas2): clicked, it sends State5 with 1, 2 or 3 for the
// button at x -605, 0 or 605 and removes all three.
public class SentakuButton : MonoBehaviour
{
		void Awake () {
			GetComponent<Button> ().onClick.AddListener (OnClick);
		}

		private void OnClick () {
			Transform canvas2 = transform.parent;
			FindObjectOfType<Story_Akari> ().SendMessage ("State5", (int)(transform.localPosition.x / 605) + 2);
			for (int i = 0; i < canvas2.childCount; i++) {
				if (canvas2.GetChild (i).GetComponent<SentakuButton> () != null) {
					Destroy (canvas2.GetChild (i).gameObject);
				}
			}
		}
}
