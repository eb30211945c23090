using UnityEngine;
using System.Collections;

// The full-screen FadeBlack picture, faded in and out over the screen.
public class FadeInOut : MonoBehaviour
{
		private SpriteRenderer sprite;

		void Awake () {
			sprite = GetComponent<SpriteRenderer> ();
		}

		// 0 makes it black, 1 white; its alpha stays.
		public void BlackWhite (int n) {
			float a = sprite.color.a;
			sprite.color = (n == 0) ? new Color (0f, 0f, 0f, a) : new Color (1f, 1f, 1f, a);
		}

		// Takes the alpha from where it is to alpha over time seconds.
		public IEnumerator Fade (float time, float alpha) {
			float from = sprite.color.a;
			for (float t = 0f; t < time; ) {
				yield return null;
				t += Time.deltaTime;
				sprite.color.a = Mathf.Lerp (from, alpha, t / time);
			}
		}
}
