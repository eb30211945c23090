using UnityEngine;

// Beside BallShot on the Ball: breaks a pitch by moving the ball's parent, HenkaTrans, and on arrival tells
// Story_Akari whether the player caught it. A ball thrown back to Akari has no pitch type.
public class BallCatch : MonoBehaviour
{
		private int Henka = 0;	//1~6: Straight, Slider, Shoot, Curve, Fork, SlowBall
		private Vector3[] HenkaDir = {	//HenkaTransの動き（毎秒）
			new Vector3 (0f, 0f, 0f),
			new Vector3 (0.6f, 0f, 0f),
			new Vector3 (-0.6f, 0f, 0f),
			new Vector3 (0.4f, -0.4f, 0f),
			new Vector3 (0f, -0.6f, 0f),
			new Vector3 (0f, -0.3f, 0f),
		};

		public void SetHenka (int h) {
			Henka = h;
		}

		void Update () {
			if (Henka != 0) {
				transform.parent.localPosition += HenkaDir [Henka - 1] * Time.deltaTime;
			}
		}

		void Arrive () {
			Story_Akari story = FindObjectOfType<Story_Akari> ();
			if (Henka == 0) {
				story.SendMessage ("State6");	//あかりが受け取る
				return;
			}
			transform.parent.localPosition = Vector3.zero;
			enabled = false;
			story.SendMessage (Input.GetMouseButton (0) ? "State3" : "State4_1");
		}
}
