/*
 * Sets Akari's pose by name. Awake keeps the Animator found on the same object, and each public
 * method hands its own name to Animator.Play. A caller picks a pose either by calling the method
 * or by sending its name as a message. Awake must have run before any pose method, since anim is
 * null until then.
 */
using UnityEngine;

// Akari's poses: each one plays the Animator state of the same name on her object.
public class CharaInout_Akari : MonoBehaviour
{
		/// <summary>
		/// Stays null when the object has no Animator, and every pose method then throws a
		/// NullReferenceException.
		/// </summary>
		private Animator anim;

		void Awake () {
			anim = GetComponent<Animator> ();
		}

		public void t1_sm_umb () {
			anim.Play ("t1_sm_umb");
		}

		public void op_sm_umb () {
			anim.Play ("op_sm_umb");
		}

		public void op_sd_umb () {
			anim.Play ("op_sd_umb");
		}

		public void sp0_0 () {
			anim.Play ("sp0_0");
		}

		public void op_sd_nor () {
			anim.Play ("op_sd_nor");
		}

		public void t2_sd_nor () {
			anim.Play ("t2_sd_nor");
		}

		public void t1_sm_nor_half1 () {
			anim.Play ("t1_sm_nor_half1");
		}

		public void t1_sm_nor_half2 () {
			anim.Play ("t1_sm_nor_half2");
		}

		public void sp1 () {
			anim.Play ("sp1");
		}

		public void t1_sm_off () {
			anim.Play ("t1_sm_off");
		}

		public void sl_sm_umb () {
			anim.Play ("sl_sm_umb");
		}

		public void sl_sd_umb () {
			anim.Play ("sl_sd_umb");
		}

		public void sp0_1 () {
			anim.Play ("sp0_1");
		}

		public void sp2 () {
			anim.Play ("sp2");
		}

		public void sp3 () {
			anim.Play ("sp3");
		}

		public void t2_sd_off () {
			anim.Play ("t2_sd_off");
		}

		public void cw_sm_umb () {
			anim.Play ("cw_sm_umb");
		}

		public void cw_sd_nor () {
			anim.Play ("cw_sd_nor");
		}

		public void dd_umb_after () {
			anim.Play ("dd_umb_after");
		}

		public void ca_sd_umb () {
			anim.Play ("ca_sd_umb");
		}

		public void dd_umb () {
			anim.Play ("dd_umb");
		}

		public void ca_sd_nor () {
			anim.Play ("ca_sd_nor");
		}

		public void four_nor () {
			anim.Play ("four_nor");
		}

		public void t1_sm_umb_wait () {
			anim.Play ("t1_sm_umb_wait");
		}

		public void sl_sm_umb_action () {
			anim.Play ("sl_sm_umb_action");
		}

		public void sp0_1action () {
			anim.Play ("sp0_1action");
		}

		public void sp2_action () {
			anim.Play ("sp2_action");
		}

		public void sp2_action_full () {
			anim.Play ("sp2_action_full");
		}
}
