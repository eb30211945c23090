using UnityEngine;
using System.Collections;

// A speech bubble (a TalkPrefab clone).
public class Huki : MonoBehaviour
{
		// Sent when the bubble's line is done: it shrinks to nothing, then goes.
		void ScaleDown () {
			StartCoroutine (Shrink ());
		}

		private IEnumerator Shrink () {
			while (transform.localScale != Vector3.zero) {
				transform.localScale = Vector3.MoveTowards (transform.localScale, Vector3.zero, 5f * Time.deltaTime);
				yield return null;
			}
			Destroy (gameObject);
		}
}
