/*
 * Runs Story_Akari outside Unity as a console game. Scene builds every object, prefab and field
 * the game needs. Main then steps the engine one frame at a time, prints what newly appeared, and
 * asks for a choice whenever buttons stand under canvas2. Input reaches the game in two ways: Hold
 * answers Input.GetMouseButton by reading a console line at the moment the game asks, and Choose
 * invokes the chosen button's onClick. The static sets keep each picture and line from printing
 * twice, and Main clears them so that every call starts fresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The host's part, as Unity plays the game: the scene that Story_Akari runs in (pictures are blank placeholders,
// each named for what it shows), frames of game time run as fast as they go, and the player at the console.
// Printed: each speech line once it is fully typed, the pitch label, the choices, each picture as it appears,
// Debug.Log's lines and each sound heard. Read: c for the mouse button held, 1, 2 or 3 for a choice.
public static class Program
{
		/// <summary>
		/// Set by Scene. Show reads speech bubbles from canvas, and reads labels and choice buttons
		/// from canvas2.
		/// </summary>
		static Transform canvas, canvas2;
		/// <summary>
		/// Set once ReadLine gives null, and Main's loop then stops after the current frame.
		/// </summary>
		static bool ended;
		static string last;
		/// <summary>
		/// Pictures already printed. Each is printed the first time it is seen enabled with alpha
		/// above 0, and never again, even after fading out and back.
		/// </summary>
		static readonly HashSet<SpriteRenderer> seen = new HashSet<SpriteRenderer> ();
		static readonly HashSet<Text> said = new HashSet<Text> ();
		/// <summary>
		/// For each speech Text, the text last seen and the game time when that text was first
		/// seen. Any change to the text restarts its clock.
		/// </summary>
		static readonly Dictionary<Text, (string text, float since)> typing = new Dictionary<Text, (string, float)> ();

		public static void Main () {
			ended = false;
			last = null;
			seen.Clear ();
			said.Clear ();
			typing.Clear ();
			// The game asks for the mouse button from inside its own frame code, so Hold reads the
			// console in the middle of a frame.
			Input.mouseButton = Hold;
			AudioListener.speaker = clip => Print ("♪ " + clip.name);
			Scene ();
			while (!ended) {
				Engine.Frame ();
				Show ();
				List<Button> buttons = Buttons ();
				if (buttons.Count > 0) {
					Choose (buttons);
				}
				// Waiting for Engine.idle as well lets running coroutines finish and pending
				// destroys happen before the run stops.
				if (GameObject.Find ("EndScreen(Clone)") != null && Engine.idle) {
					break;
				}
			}
		}

		// Every object that Story_Akari looks up, and every public field set before its Awake.
		public static Story_Akari Scene () {
			// Engine.Clear drops every earlier object, coroutine and pending destroy and sets game
			// time back to 0.
			Engine.Clear ();
			GameObject obj = new GameObject ("Story");
			// While the object is inactive, AddComponent doesn't wake it. So Story_Akari's Awake
			// runs only at SetActive(true) below, once every field is set.
			obj.SetActive (false);
			obj.AddComponent<Text> ();
			obj.AddComponent<AudioSource> ();
			Story_Akari story = obj.AddComponent<Story_Akari> ();

			story.TalkPrefab = new GameObject[5];	//0,1: 吹き出し 3,4: モノローグ
			for (int i = 0; i < story.TalkPrefab.Length; i++) {
				story.TalkPrefab [i] = Engine.Prefab ("Huki" + i);
				story.TalkPrefab [i].AddComponent<Huki> ();
				Child (story.TalkPrefab [i], "Text").AddComponent<Text> ();
			}
			story.CharaPrefab = Picture ("Akari", true);
			story.CharaPrefab.AddComponent<Animator> ();
			story.CharaPrefab.AddComponent<CharaInout_Akari> ();
			story.SentakuPrefab = Engine.Prefab ("Sentaku");
			story.SentakuPrefab.AddComponent<Button> ();
			story.SentakuPrefab.AddComponent<SentakuButton> ();
			Child (story.SentakuPrefab, "Text").AddComponent<Text> ();
			story.canvas = canvas = new GameObject ("Canvas").transform;
			story.canvas2 = canvas2 = new GameObject ("Canvas2").transform;
			story.GoPrefab = Picture ("EndScreen", true);
			story.GoEndPrefab = Pictures ("HappyEnd", "GoodEnd", "NormalEnd", "BadEnd1", "BadEnd2", "BadEnd3", "BadEnd4");
			story.EDGraPrefab = Pictures (Numbered ("EDGra", 16));
			story.SE = new AudioClip[] { new AudioClip ("blip"), new AudioClip ("SE1"), new AudioClip ("up"), new AudioClip ("down") };
			story.bgm = new AudioClip[] { new AudioClip ("bgm_main"), new AudioClip ("bgm_ending") };
			story.Ball = Picture ("Ball", true);
			story.Ball.AddComponent<BallShot> ();
			story.Ball.AddComponent<BallCatch> ();
			story.KariBall = Engine.Prefab ("KariBall");
			story.KariBall.AddComponent<BallShot> ();
			story.HenkaTrans = new GameObject ("HenkaTrans").transform;
			story.guiPrefab = Engine.Prefab ("BallInfo");
			story.guiPrefab.AddComponent<Text> ();
			story.OPText = Pictures (Numbered ("OPText", 8));

			// Umb's disabled renderer and FadeBlack's zero alpha keep them out of Show's output
			// until the game enables them or fades them in.
			Picture ("Umb", false).GetComponent<Renderer> ().enabled = false;
			GameObject fade = Picture ("FadeBlack", false);
			fade.GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, 0f);
			fade.AddComponent<FadeInOut> ();
			GameObject camera = new GameObject ("Camera") { tag = "2DCamera" };
			camera.transform.position = new Vector3 (0f, 10.6f, 0f);
			GameObject glove = Picture ("glove_rgba4444", false);
			// The glove hangs inactive under a parent tagged Glove, so code reaches it by that tag
			// and then by the child's name.
			glove.transform.SetParent (new GameObject ("Glove") { tag = "Glove" }.transform, false);
			glove.SetActive (false);

			obj.SetActive (true);
			return story;
		}

		static GameObject Child (GameObject parent, string name) {
			GameObject child = new GameObject (name);
			child.transform.SetParent (parent.transform, false);
			return child;
		}

		static GameObject Picture (string name, bool prefab) {
			GameObject picture = prefab ? Engine.Prefab (name) : new GameObject (name);
			picture.AddComponent<SpriteRenderer> ();
			return picture;
		}

		static GameObject[] Pictures (params string[] names) {
			return Array.ConvertAll (names, name => Picture (name, true));
		}

		static string[] Numbered (string name, int count) {
			string[] names = new string[count];
			for (int i = 0; i < count; i++) {
				names [i] = name + i;
			}
			return names;
		}

		static void Show () {
			foreach (SpriteRenderer picture in UnityEngine.Object.FindObjectsOfType<SpriteRenderer> ()) {
				if (picture.enabled && picture.color.a > 0f && seen.Add (picture)) {
					// A copy such as Ball(Clone) prints as [Ball].
					Print ("[" + picture.gameObject.name.Replace ("(Clone)", "") + "]");
				}
			}
			// A speech line is fully typed once it has stood unchanged a moment: letters come at most 0.15 s apart.
			for (int i = 0; i < canvas.childCount; i++) {
				Text line = canvas.GetChild (i).gameObject.GetComponentInChildren<Text> ();
				if (!typing.TryGetValue (line, out var shown) || shown.text != line.text) {
					typing [line] = (line.text, Time.time);
				} else if (Time.time - shown.since >= 0.3f && line.text != "" && said.Add (line)) {
					Print (Line (line.text));
				}
			}
			for (int i = 0; i < canvas2.childCount; i++) {
				// Buttons keep their Text on a child, so only plain labels directly on canvas2
				// pass this check. Each label prints once, on first sight.
				Text label = canvas2.GetChild (i).GetComponent<Text> ();
				if (label != null && said.Add (label)) {
					Print (label.text);
				}
			}
		}

		static string Line (string text) {
			// Example: a line break followed by " 私？" gives "私？", and the lines "a" and " b" give
			// "a b".
			return string.Join (" ", text.Split ('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
		}

		// A run of the same sound is printed once.
		static void Print (string s) {
			// A sound equal to the last string is skipped, so a run of typed letters prints ♪ blip
			// once until something else prints. Other strings always print.
			if (s != last || !s.StartsWith ("♪")) {
				Console.WriteLine (s);
			}
			last = s;
		}

		static bool Hold (int button) {
			// Show runs first, so whatever the game did up to this moment is printed before the
			// prompt.
			Show ();
			Print ("> c to hold the button:");
			string line = Console.ReadLine ();
			ended |= line == null;
			// Only a line of c, spaces aside, holds the button. A blank line or anything else lets
			// it go.
			return line != null && line.Trim () == "c";
		}

		static List<Button> Buttons () {
			List<Button> buttons = new List<Button> ();
			for (int i = 0; i < canvas2.childCount; i++) {
				Button button = canvas2.GetChild (i).GetComponent<Button> ();
				if (button != null) {
					buttons.Add (button);
				}
			}
			return buttons;
		}

		static void Choose (List<Button> buttons) {
			for (int i = 0; i < buttons.Count; i++) {
				Print ((i + 1) + ") " + Line (buttons [i].gameObject.GetComponentInChildren<Text> ().text));
			}
			while (true) {
				Print ("> 1, 2 or 3:");
				string line = Console.ReadLine ();
				if (line == null) {
					ended = true;
					return;
				}
				// The accepted range follows the number of buttons, not the prompt's wording; any
				// other answer asks again.
				if (int.TryParse (line.Trim (), out int n) && n >= 1 && n <= buttons.Count) {
					// The listeners run at once. The buttons they destroy are removed at the end
					// of the next Frame, before Buttons looks again.
					buttons [n - 1].onClick.Invoke ();
					return;
				}
				Print ("1, 2 or 3?");
			}
		}
}
