using UnityEngine;

// Flies the ball to its target (a localPosition, so that a parent's motion adds to the path), then sends
// Arrive to the ball and destroys it.
public class BallShot : MonoBehaviour
{
		private float speed;
		private Vector3 target;
		private bool shot = false;

		public void IsShot (float s, Vector3 pos) {
			speed = s;
			target = pos;
			shot = true;
		}

		void Update () {
			if (!shot) {
				return;
			}
			transform.localPosition = Vector3.MoveTowards (transform.localPosition, target, speed * Time.deltaTime);
			if (transform.localPosition == target) {
				shot = false;
				SendMessage ("Arrive", SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);
			}
		}
}
