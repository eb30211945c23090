/*
 * Runs a scripted conversation-and-pitching scene as a chain of Unity coroutines: a title
 * sequence, then numbered turns in which the character speaks (State1), asks a question while a
 * ball is pitched (State2 with IsBall) and offers three answers (State3). State4, State5 and
 * State6 are not started by that State1–State3 chain; they carry on from a missed question or a
 * picked answer, and each ends by starting the next step or an ending by name. Turn selects which
 * lines, pitches and branches every step uses, renQ walks through the turn-7 question barrage, and
 * Koukando is a score that picks the ending. Each ending types its last lines, sets a flag in
 * PlayerPrefs and opens an end screen through GOWindow. All speech bubbles share the TalkClone,
 * OnText and length fields, so only one line can be typed at a time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Story_Akari : MonoBehaviour
{
		//ステートマシーンを使って全体を統括!!
		public static int State = 0;
		Color alpha = new Color (0f, 0f, 0f, 0.01f);

		//テキスト用
		private int Turn = 0;		//何回目のメッセージか
		private int WaitTime = 0;	//トークの待ち時間
		/// <summary>
		/// Step counter for the turn-7 question barrage. It starts at 0, and State3 or State4 add
		/// one before rerunning State2, which asks QText[7 + renQ] until renQ reaches 7.
		/// </summary>
		private int renQ = 0;
		/// <summary>
		/// Running score that starts at 0. A favoured answer adds 1 and plays SE[2]; a disliked
		/// answer or any State4 call outside turn 8 subtracts 1 and plays SE[3]. After turn 6, a
		/// score below 0 gives Badend3 and below -2 gives Badend4; after turn 7, a score below 2
		/// gives NormalEnd.
		/// </summary>
		private int Koukando = 0;

		private int HukiNum = 0;	//セリフ吹き出しの種類
		private Vector3 HukiPos;			//吹き出しの座標
		private int TalkNum;			//セリフ番号
		/// <summary>
		/// Lines are grouped ten per turn, because State1 shows TalkText[10*Turn + k]; turn 3 uses
		/// 30 and 31. Turn 7 runs past its block to 80, and turn 8 reads 90 to 95. Entries between
		/// those ranges are not read by State1.
		/// </summary>
		private string[] TalkText = {			//各シーンで使うセリフ
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",

			"…ここから見える\n　景色も、\n　ずいぶん\n　変わったよね。",
			"あの頃はよく\nキミとふたり、\nキャッチボールして\n遊んだっけ…",
			"こうして会うの、\n久しぶりだね。\n…今年は私たち、\n受験の年かあ。",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"\n 私？\nうふふ、私はね。",
			"じつは、\n獣医さんになるの\n夢だったんだ！ ",

			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			" …そうなんだ。\n迷うって、\n辛いよね…",
			"\n私も、すっごく\n悩んじゃったもん。",

			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"\n ……あれ？\nどうしたの？ ",
			"\nとつぜん目を…、\nそむけるなんて。",

			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"\nこれから\n決めるんだ？",
			"\nうふふ、なんか\nワクワクするね。",

			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"\n…………え？\nいま…なんて？",
			"引っ越す…\n\n私たちもう、\n会えないの？",

			"なにそれ！\nそんなこと、\nはじめてきくよ！",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"\n……。",
			"昔から…、そう。\n\nキミはいつも、\n突然だよね。",

			"\nなんだか…、\nひどいよ。",
			"\n\n…あのね。",
			"私…、\nキミに伝えたい事\nたくさん…\nあるんだ。",
			"私のコトバ…\nすべて…\n受け止めて\nくれるかな？",
			"そしたら、\n幼なじみに免じて\nキミのこと…\n許してあげるよ。",

			"\n…いいかな？\nじゃあ…",
			"\nえいっ！",
			"私のコトバ！\n全て…\n受け止めてっ！",
			"\nいくよっ！",
			"11",

			"12",
			"13",
			"14",
			"15",
			"16",

			"17",
			"18",
			"19",
			"…そうなんだ。\nキミにも夢が…\nあるんだね。",		
			"…。",

			"あのね。\n私…今から、\n一人ごとを\n言うよ。",
			"聞き流して、\nいいよ。",
			"でも…、もし、\nキミが\nいいのなら… ",
			"ねえ、\n私たちって、\nどんなときも…",
			"応援してるよ。\nキミのこと…\n好きだった。",

			"…バイバイ。",

		};

		//テキスト（サポート用）
		private string[] YumeText = {
			"じつは……\n獣医さんになるの\n夢だったんだ！",
			"じつは……\n看護婦さんになるの\n夢だったんだ！",		
			"じつは……\nケーキ屋さんに\nなるの、\n夢だったんだ！", 
			"じつは……\nひよこ鑑定士さんに\nなるの、\n夢だったんだ！", 
			"じつは……\nお菓子屋さんに\nなるの、\n夢だったんだ！",		
			"じつは……\nお相撲さんになるの\n夢だったんだ！", 
			"じつは……\nお花屋さんさんになるの\n夢だったんだ！", 
			"じつは……\nパン屋さんになるの\n夢だったんだ！",		
			"じつは……\n美容師さんになるの\n夢だったんだ！",
			"じつは……\n獣医さんになるの\n夢だったんだ！",		
		};

		/// <summary>
		/// Read as QText[Turn] for turns 1 to 6. Turn 7 reads 7 + renQ and offsets up to 16, and
		/// turn 8 reads 17.
		/// </summary>
		private string[] QText = {				//質問文章
			"",								//0
			"\nねえ、\n進路は決まった？",
			"\nキミは\nどうするの？",
			"\n私でよければ\n相談、のるよ？",
			"\nなにか…\nあったの？",
			"それじゃ\n聞かせてよ、\nキミの未来！",			//5

			"\nどうして今まで\n黙ってたの！？",
			"最近私の事、\n避けてたよね。",
			"すごく\n寂しかったん\nだよ？",
			"すごく…\n心配だったん\nだよ？",
			"キミのこと…\nずっと思って\nたんだよ！？",		//10

			"ずっと…\n昔からずっと\nキミのことが……",
			"大好き！",
			"なのに突然\n会えないって…\nそれって…、",
			"\n悲しすぎるよ！",			//14

			"……。",
			"ねえ、どこに\n行っちゃうの…？",			//16

			"\nずっと、\n側にいれるよね？",			//17
		};

		/// <summary>
		/// Read by State4 as MText[Turn], for turns 1 to 6 only.
		/// </summary>
		private string[] MText = {				//軌道修正文章
			"",								//0
			"\n…もー、\n話聞いてよー。",
			"\nねえ、\n話聞いてる？",
			"\n…ちょっと、\n無視しないでよー。",
			"\n…ねえ、\n気になるじゃん。",
			"\n無視しないでよー。",			//5

			"\n答えてよ！\nまた黙るの！？",		//6
		};

		/// <summary>
		/// Three choice labels per turn in blocks of ten. State3 shows entries 10*(Turn-1) to
		/// 10*(Turn-1)+2, so turn 4 gets 30, 31 and 32. The numbered strings fill the rest of each
		/// block, which State3 never reads.
		/// </summary>
		private string[] SentakuText = {
			"そういうあかりは\n決まってるの？",
			"まだ…迷ってるんだ",			
			"あかり！\n俺と結婚してくれッ！",
			"3",
			"4",

			"5",
			"6",
			"7",
			"8",
			"9",

			"（目をそむける）",
			"もう会えなく\nなるかもしれない",
			"これから決めるよ",
			"3",
			"4",

			"5",
			"6",
			"7",
			"8",
			"9",

			"ありがとう！\n結婚してくれッ！",
			"じゃあ\nこれから\n決めようかな",
			"もう会えなく\nなるかもしれない",

			"3",
			"4",
			"5",
			"6",
			"7",

			"8",
			"9",
			"実は、引っ越すんだ",
			"あかりともう\n会えないなんて嫌だ…！",
			"さっきあかりの\nパンツ、見えた",

			"3",
			"4",
			"5",
			"6",
			"7",

			"8",
			"9",
			"あかりともう\n会えないなんて嫌だ…！",
			"ところでさっき、\nパンツ見えてたよ",
			"引っ越すよ。\nじゃあね",

			"3",
			"4",					
			"5",
			"6",
			"7",

			"8",
			"9",
			"好きだから、\n言えなかった",
			"いいかな、って思って…",
			"急に決まって、戸惑ってた",

			"3",
			"4",					
			"5",
			"6",
			"7",

			"8",
			"9",
			"海の向こう…\nずっと遠くの国へ",
			"ごめん、言えない",
			"外国に行くけど…\nあかりのことが\n好きだ",

			"3",
			"4",					
			"5",
			"6",
			"7",

			"8",
			"9",
		};

		/// <summary>
		/// Entry 0 is not read. Badend1 reads 1, Badend2 reads 2, Badend3 reads 3 to 5, Badend4
		/// reads 6 and 7, and NormalEnd reads 8 to 10.
		/// </summary>
		private string[] EDText = {
			//こっからBadEND１
			"",
			"\nいきなりすぎ！",
			"どこみてんだ \nあほー!",

			"\nどうして…。",			
			"…わかった。\n私たちもう、\n会わない方が\nいいんだよね。",

			"\n…さよなら。",			
			//こっからBadEND2
			"あのさ…\nさっきから、\nバカにしてるの？",

			"もういいよ！\n顔もみたくない！",			
			//ここからBadEND3
			"…そうなんだ。\nキミにも夢が…\nあるんだね。",

			"応援してるよ。\nキミのこと…\n好きだった。",			
			
			"\n…バイバイ。",		//10
			};

		//EDのデモ再生画面用
		private string[] EDdemoText = {
			"…毎日、寒いな。",
			"あかり…、何してるんだろ。",
			"「郵便でーす！」",

			"…？　あかり！",
			"",

			"",
			"",
			"",
			"",
			"",

			"ひさしぶり！元気？\n私はいま、\n獣医さんめざして\nがんばっています。",
			"つらいこともあるけど、\nそんな日は空を見上げるんだ。\nこの空のむこうで、\nキミもがんばってるって思うと\nふしぎに力がわいてくるよ。",
			"それじゃ…",			
			"体には、気を付けてね。",
			"いつかまた…会える日を信じて。",

			"あかり",			
			"そうだ。",			
			"どんなに遠く離れても、",
			"同じ空の下に…",			
			"僕たちはいる。",			
		};

		/// <summary>
		/// Typed by GoodEnd. HappyEnd reads only entries 0 to 3 of EDdemoText.
		/// </summary>
		private string[] EDdemoText_Good = {
			"「次はどこへ行こうか？」",
			"『きみと一緒なら…どこへでも！』",
		};
		
		//Instantiate用
		public GameObject[] TalkPrefab;

		/// <summary>
		/// Holds only the newest bubble. Each IsTalkOn or IsTalkOnOff call overwrites it, so
		/// IsTalkOff always shrinks the bubble that was opened most recently.
		/// </summary>
		private GameObject TalkClone;

		/// <summary>
		/// Number of characters typed so far, shared by every typing loop in the class. Each loop
		/// expects it to be 0 on entry and resets it afterwards, so two loops running at once would
		/// corrupt each other's progress.
		/// </summary>
		private int length = 0;
		private Text TextStyle;
		Color newcolor;

		//キャラクター用
		public GameObject CharaPrefab;
		private GameObject CharaClone;
		CharaInout_Akari akari;

		//動き用
		bool Throwflag = false;	//カメラワーク終了のフラグ
		GameObject objUmb;

		public GameObject SentakuPrefab;	//「ここを押してね」用プレハブ

		//Canvas
		public Transform canvas;
		public Transform canvas2;

		//ブレーカー
		private int setSentaku;

		public GameObject GoPrefab;	//ゲームオーバー画面用
		public GameObject[] GoEndPrefab;	//各Endの画像

		//EDのデモ画面
		public GameObject[] EDGraPrefab;

		//なげこみ

		public AudioClip[] SE;			//SE
		/// <summary>
		/// Pitch class 1 to 4, set by IsBall. It picks the speed and target area and feeds both the
		/// label delay and the displayed km/h. Any other value leaves Speed and Pos as they were
		/// after the previous pitch.
		/// </summary>
		private int SP = 0;
		private float Speed = 0;
		private Vector3 Pos = new Vector3(0,0,0);
		/// <summary>
		/// Break type passed to BallCatch.SetHenka and used minus one as an index by BallInfo.
		/// </summary>
		private int HENKA;

		private GameObject BallClone;
		public GameObject Ball;
		public GameObject KariBall;
		public Transform HenkaTrans;

		private float talkspeed = 0.2f;
		public GameObject guiPrefab;
		/// <summary>
		/// Seconds between the preview ball (KariBall) and the real pitch in IsBall.
		/// </summary>
		private float ThrowInterval = 1.0f;

		// フェード
		GameObject FadeObj;
		FadeInOut FadeScript;

		//BGM
		public AudioClip[] bgm;		//BGM（０、メイン　１、エンディング　２以降、ゲーム用
		private AudioSource audioSource;
		private GameObject Camera;

		//コントローラーのぷるぷる
		private GameObject GloveShake;
		private GameObject glove;

		/// <summary>
		/// Line that is being typed right now. Each typing loop reads its Length and takes
		/// Substring prefixes of it.
		/// </summary>
		private string OnText;

		/// <summary>
		/// OPTalk uses indices 0 to 7, shown in groups of three, three and two.
		/// </summary>
		public GameObject[] OPText;	//サントラ表示用

		void Awake()
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so sound is on unless "ismute" holds
			// a non-zero value.
			if (PlayerPrefs.GetInt ("ismute") == 0) {
				AudioListener.volume = 1f;
			} else {
				AudioListener.volume = 0f;
			}


			// Needs a Text component on this same object, and moves its rect onto this transform.
			TextStyle = GetComponent<Text>();
			TextStyle.rectTransform.position = transform.position;
			// The character is created here so that akari exists before the coroutine chain begun
			// in Start calls its pose methods.
			CharaClone = Instantiate(CharaPrefab, CharaPrefab.transform.position, Quaternion.identity);
			akari = CharaClone.GetComponent<CharaInout_Akari> ();
			objUmb = GameObject.Find ("Umb");

			// フェードオブジェクト
			FadeObj = GameObject.Find("FadeBlack");
			// The scene must contain objects named FadeBlack and Umb. FadeObj is dereferenced at
			// once here, while objUmb is first used in turn 6 and in the endings.
			FadeScript = FadeObj.GetComponent<FadeInOut>();


		}

		// Use this for initialization
		void Start () {
			// Started by its string name, so this string must match the method name exactly. The
			// whole scene chain begins here.
			StartCoroutine("OPTalk");		
		}



		#region OP

		/// <summary>
		/// Fades in three title prefabs one after another, fades them all out and destroys them,
		/// and repeats this with prefabs 3 to 5 and then 6 and 7. Finally it slides the camera to y
		/// 0 over 5 s and calls Start1. The waits add up to 6.5 + 7.0 + 8.9 = 22.4 s.
		/// </summary>
		IEnumerator OPTalk(){
			GameObject OPClone = Instantiate (OPText [0], OPText [0].transform.position, Quaternion.identity);
			GameObject OPClone2 = Instantiate (OPText [1], OPText [1].transform.position, Quaternion.identity);
			GameObject OPClone3 = Instantiate (OPText [2], OPText [2].transform.position, Quaternion.identity);
			iTween.FadeTo (OPClone, iTween.Hash ("alpha", 1, "time", 1f));
			yield return new WaitForSeconds (2.0f);

			iTween.FadeTo (OPClone2, iTween.Hash ("alpha", 1, "time", 1f));
			yield return new WaitForSeconds (1.0f);
			iTween.FadeTo (OPClone3, iTween.Hash ("alpha", 1, "time", 1f));
			yield return new WaitForSeconds (2.0f);

			iTween.FadeTo (OPClone, iTween.Hash ("alpha", 0, "time", 1f));
			iTween.FadeTo (OPClone2, iTween.Hash ("alpha", 0, "time", 1f));
			iTween.FadeTo (OPClone3, iTween.Hash ("alpha", 0, "time", 1f));
			yield return new WaitForSeconds (1.5f);
			// Destroyed 1.5 s after the fade-out starts, so the 1 s fade has finished first.
			Destroy (OPClone);
			Destroy (OPClone2);
			Destroy (OPClone3);
			OPClone = Instantiate (OPText [3], OPText [3].transform.position, Quaternion.identity);
			OPClone2 = Instantiate (OPText [4], OPText [4].transform.position, Quaternion.identity);
			OPClone3 = Instantiate (OPText [5], OPText [5].transform.position, Quaternion.identity);

			iTween.FadeTo (OPClone, iTween.Hash ("alpha", 1, "time", 1f));
			yield return new WaitForSeconds (2.0f);
			iTween.FadeTo (OPClone2, iTween.Hash ("alpha", 1, "time", 1f));
			yield return new WaitForSeconds (1.5f);
			iTween.FadeTo (OPClone3, iTween.Hash ("alpha", 1, "time", 1f));
			yield return new WaitForSeconds (2.0f);

			iTween.FadeTo (OPClone, iTween.Hash ("alpha", 0, "time", 1f));
			iTween.FadeTo (OPClone2, iTween.Hash ("alpha", 0, "time", 1f));
			iTween.FadeTo (OPClone3, iTween.Hash ("alpha", 0, "time", 1f));
			yield return new WaitForSeconds (1.5f);
			Destroy (OPClone);
			Destroy (OPClone2);
			Destroy (OPClone3);
			OPClone = Instantiate (OPText [6], OPText [6].transform.position, Quaternion.identity);
			OPClone2 = Instantiate (OPText [7], OPText [7].transform.position, Quaternion.identity);

			iTween.FadeTo (OPClone, iTween.Hash ("alpha", 1, "time", 1f));
			yield return new WaitForSeconds (1.5f);
			iTween.FadeTo (OPClone2, iTween.Hash ("alpha", 1, "time", 1f));

			yield return new WaitForSeconds (2.0f);
			iTween.FadeTo (OPClone, iTween.Hash ("alpha", 0, "time", 1f));
			iTween.FadeTo (OPClone2, iTween.Hash ("alpha", 0, "time", 1f));
			yield return new WaitForSeconds (0.2f);

			// The camera is found by tag here, and GoodEnd reuses this field before looking it up
			// again. Because of that, GoodEnd relies on OPTalk having run first.
			Camera = GameObject.FindGameObjectWithTag ("2DCamera");
			iTween.MoveTo (Camera, iTween.Hash ("y", 0, "time", 5f, "easetype", iTween.EaseType.easeInOutSine));

			// The 5.2 s wait covers the 5 s camera move before gameplay begins.
			yield return new WaitForSeconds (5.2f);
			Destroy (OPClone);
			Destroy (OPClone2);
			Start1 ();
		}

		#endregion

		//OP終了。ゲームスタート
		private void Start1(){
			// Turn must be set before State1 starts, because State1 branches only on Turn.
			Turn = 1;
			StartCoroutine ("State1");
			// The glove child is found under the object tagged Glove and switched on when play
			// starts.
			GloveShake = GameObject.FindGameObjectWithTag ("Glove");
			glove = GloveShake.transform.Find ("glove_rgba4444").gameObject;
			glove.SetActive (true);

		}


		//ステートマシン：#1情報の表示


		private IEnumerator State1(){
			// Each branch types the turn's lines in order and waits for every bubble to close,
			// since IsTalkOnOff yields until ScaleDown is sent plus Afterwait. It plays poses on
			// akari between lines and then starts State2. Turn is not changed inside State1, so
			// exactly one branch runs for turns 1 to 8.
			if (Turn == 1) {
				// Bubble prefab 0 is placed at (200,100) and prefab 1 at (-100,50) on the canvas,
				// and the lines alternate between them. Turn 1 types TalkText[10], [11] and [12];
				// the 1 s Afterwait on the second line leaves a pause before the pose change.
				yield return StartCoroutine (
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						, TalkText [10 * (Turn)]
						, 60 ,0.1f, new Color (0.0f, 0.0f, 0.0f, 1.0f)
						, 0.0f, 0.0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText [10 * (Turn) + 1]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,1f)
				);
				akari.t1_sm_umb ();

				yield return new WaitForSeconds(1.0f);
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText [10 * (Turn) + 2]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);

				StartCoroutine("State2");

			}
			if (Turn == 2) {
				yield return new WaitForSeconds(1.0f);
				akari.op_sm_umb ();
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText [10 * (Turn)]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				// Turn 2 takes its second line from YumeText[0] instead of TalkText[21].
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,YumeText[0]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,1f)
				);
				StartCoroutine("State2");

			}
			if (Turn == 3){
				yield return new WaitForSeconds(1.0f);
				akari.op_sd_umb ();
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText [10 * (Turn)]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText[10 * (Turn) + 1]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,1f)
				);
				StartCoroutine("State2");

			}
			if (Turn == 4) {
				yield return new WaitForSeconds(1.0f);
				akari.op_sd_umb ();
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText [10 * (Turn)]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText[10 * (Turn) + 1]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,1f)
				);
				StartCoroutine("State2");

			}
			if(Turn == 5){
				yield return new WaitForSeconds(1.0f);
				akari.op_sm_umb ();
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText [10 * (Turn)]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText[10 * (Turn) + 1]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,1f)
				);
				StartCoroutine("State2");

			}
			if(Turn == 6){
				yield return new WaitForSeconds(1.0f);
				akari.sp0_0();
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText [10 * (Turn)]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText[10 * (Turn) + 1]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				// 0.08 s per character types this line faster than the usual 0.1 s.
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText[10 * (Turn) + 2]
						,60,0.08f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				StartCoroutine("State2");

			}
			if (Turn == 7) {
				yield return new WaitForSeconds(1.0f);//待つ
				akari.op_sd_nor ();
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText [10 * (Turn)]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				akari.t2_sd_nor ();
				yield return new WaitForSeconds(1.0f);//待つ
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText[10 * (Turn) + 1]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText[10 * (Turn) + 2]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return new WaitForSeconds(1.0f);//待つ
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText[10 * (Turn) + 3]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				akari.t1_sm_nor_half1 ();
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText[10 * (Turn) + 4]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText[10 * (Turn) + 5]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText[10 * (Turn) + 6]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				akari.t1_sm_nor_half2 ();
				yield return new WaitForSeconds(1.0f);//待つ
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText[10 * (Turn) + 7]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return new WaitForSeconds(0.2f);//待つ
				akari.sp1 ();
				yield return new WaitForSeconds(0.5f);
				// Font 90 at 0.05 s per character makes these lines larger and quicker. With Turn
				// 7 the offsets here reach TalkText[78] to [80].
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText[10 * (Turn) + 8]
						,90,0.05f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText[10 * (Turn) + 9]
						,60,0.07f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText[10 * (Turn) + 10]
						,90,0.05f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				StartCoroutine("State2");
			}
			if (Turn == 8) {
				yield return new WaitForSeconds(1.0f);//待つ
				// Turn 8 begins at offset 10, so it reads TalkText[90] through [95].
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText[10 * (Turn) + 10]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText[10 * (Turn) + 11]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText[10 * (Turn) + 12]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText[10 * (Turn) + 13]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return StartCoroutine(
					IsTalkOnOff (0, new Vector3 (200, 100, 0)
						,TalkText[10 * (Turn) + 14]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
				yield return new WaitForSeconds(1.0f);//待つ
				akari.t1_sm_off ();
				yield return new WaitForSeconds(1.0f);//待つ
				yield return StartCoroutine(
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,TalkText[10 * (Turn) + 15]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,1f)
				);
				StartCoroutine("State2");
			}
		}




		//ステートマシン：#2質問
		private IEnumerator State2(){
			// Each branch starts IsBall without waiting for it, so the pitch comes 1.7 s later
			// while the question is still being typed. The question is then typed in red with
			// IsTalkOn, which leaves the bubble on screen. State2 starts State3 only at the end of
			// the turn-7 barrage; everything else continues from State3 to State6.
			if (Turn == 1) {
				akari.sl_sm_umb ();
				StartCoroutine(IsBall(1,1));
				yield return StartCoroutine(
					IsTalkOn(0,new Vector3 (200, 100, 0)
						,QText[Turn]
						,60,0.1f,new Color (1.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
			}
			if (Turn == 2) {
				akari.sl_sm_umb ();
				// Integer Random.Range excludes its maximum. (2,6) gives break types 2 to 5, (2,4)
				// gives 2 or 3, and (4,6) gives 4 or 5.
				StartCoroutine(IsBall(1,Random.Range(2,6)));	//投球派遣
				yield return StartCoroutine(
					IsTalkOn(0,new Vector3 (200, 100, 0)
						,QText[Turn]
						,60,0.1f,new Color (1.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
			}
			if (Turn == 3) {
				akari.sl_sm_umb ();
				StartCoroutine(IsBall(2,Random.Range(2,4)));	//投球派遣
				yield return StartCoroutine(
					IsTalkOn(0,new Vector3 (200, 100, 0)
						,QText[Turn]
						,60,0.1f,new Color (1.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
			}
			if (Turn == 4) {
				akari.sl_sd_umb ();
				StartCoroutine(IsBall(2,Random.Range(4,6)));	//投球派遣
				yield return StartCoroutine(
					IsTalkOn(0,new Vector3 (200, 100, 0)
						,QText[Turn]
						,60,0.1f,new Color (1.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
			}
			if (Turn == 5) {
				akari.sl_sm_umb ();
				StartCoroutine(IsBall(2,1));	//投球派遣
				yield return StartCoroutine(
					IsTalkOn(0,new Vector3 (200, 100, 0)
						,QText[Turn]
						,60,0.1f,new Color (1.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
			}
			if (Turn == 6) {
				// The umbrella renderer is switched on here and switched off again only in GoodEnd
				// and HappyEnd.
				objUmb.GetComponent<Renderer> ().enabled = true;
				akari.sp0_1 ();
				StartCoroutine(IsBall(3,1));	//投球派遣
				yield return StartCoroutine(
					IsTalkOn(0,new Vector3 (200, 100, 0)
						,QText[Turn]
						,60,0.08f,new Color (1.0f, 0.0f, 0.0f, 1.0f)
						,0f,0f)
				);
			}
			if (Turn == 7) {
				// renQ 0 to 5 ask QText[7] to [12], alternating bubble sides, and each step has
				// its own fixed pitch. renQ 5 and 6 use a 70-point font.
				if (renQ == 0) {
					akari.sp2 ();
					StartCoroutine(IsBall(2,1));	//投球派遣
					yield return StartCoroutine(
						IsTalkOn(0,new Vector3 (200, 100, 0)
							,QText[Turn + renQ]
							,60,0.1f,new Color (1.0f, 0.0f, 0.0f, 1.0f)
							,0f,0f)
					);
				} else if (renQ == 1) {
					akari.sp2 ();
					StartCoroutine(IsBall(2,3));	//投球派遣
					yield return StartCoroutine (
						IsTalkOn (1, new Vector3 (-100, 50, 0)
							, QText [Turn + renQ]
							, 60, 0.1f, new Color (1.0f, 0.0f, 0.0f, 1.0f)
							, 0f, 0f)
					);
				} else if (renQ == 2) {
					akari.sp2 ();
					StartCoroutine(IsBall(2,2));	//投球派遣
					yield return StartCoroutine (
						IsTalkOn (0, new Vector3 (200, 100, 0)
							, QText [Turn + renQ]
							, 60, 0.1f, new Color (1.0f, 0.0f, 0.0f, 1.0f)
							, 0f, 0f)
					);
				} else if (renQ == 3) {
					akari.sp2 ();
					StartCoroutine(IsBall(2,5));	//投球派遣
					yield return StartCoroutine (
						IsTalkOn (1, new Vector3 (-100, 50, 0)
							, QText [Turn + renQ]
							, 60, 0.1f, new Color (1.0f, 0.0f, 0.0f, 1.0f)
							, 0f, 0f)
					);
				} else if (renQ == 4) {
					akari.sp2 ();
					StartCoroutine(IsBall(1,4));	//投球派遣
					yield return StartCoroutine (
						IsTalkOn (0, new Vector3 (200, 100, 0)
							, QText [Turn + renQ]
							, 60, 0.1f, new Color (1.0f, 0.0f, 0.0f, 1.0f)
							, 0f, 0f)
					);
				} else if (renQ == 5) {
					akari.sp2 ();
					StartCoroutine(IsBall(3,1));	//投球派遣
					yield return StartCoroutine (
						IsTalkOn (1, new Vector3 (-100, 50, 0)
							, QText [Turn + renQ]
							, 70, 0.1f, new Color (1.0f, 0.0f, 0.0f, 1.0f)
							, 0f, 0f)
					);
				} else if(renQ == 6){
					// renQ 6 first shows QText[13] in a black bubble that closes itself, then asks
					// QText[14] with pitch class 4, which always throws a straight ball.
					yield return StartCoroutine(
						IsTalkOnOff (0, new Vector3 (200, 100, 0)
							,QText[Turn + renQ ]
							,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
							,0f,0f)
					);
					akari.sp2 ();//答えさせる
					StartCoroutine(IsBall(4,1));	//投球派遣
					yield return StartCoroutine (
						IsTalkOn (1, new Vector3 (-100, 50, 0)
							, QText [Turn + renQ + 1]
							, 70, 0.1f, new Color (1.0f, 0.0f, 0.0f, 1.0f)
							, 0f, 0f)
					);
				}else if(renQ == 7){//タギ泣きそうな文章
					// renQ 7 ends the barrage. QText[15] closes by itself, QText[16] stays open in
					// black, and State3 is called directly to show the final turn-7 choices, with
					// no ball thrown.
					akari.sp3 ();	//目が不安定
					yield return StartCoroutine(
						IsTalkOnOff (0, new Vector3 (200, 100, 0)
							,QText[Turn + renQ + 1]
							,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
							,0f,0f)
					);
					akari.t2_sd_off ();
					yield return StartCoroutine (
						IsTalkOn (1, new Vector3 (-100, 50, 0)
							, QText [Turn + renQ + 2]
							, 60, 0.1f, new Color (0.0f, 0.0f, 0.0f, 1.0f)
							, 0f, 0f)
					);
					State3 ();	//セリフ対話ここで終わり～～
				}

			}
			if (Turn == 8) {
				akari.sp2 ();//答えさせる
				StartCoroutine(IsBall(1,1));	//投球派遣
				// Turn 8 asks QText[17]. From here State3 leads to GoodEnd and State4 leads to
				// HappyEnd.
				yield return StartCoroutine (
					IsTalkOn (0, new Vector3 (200, 100, 0)
						, QText [17]
						, 60, 0.1f, new Color (1.0f, 0.0f, 0.0f, 1.0f)
						, 0f, 0f)
				);
			}
		}

		private void State3(){//#3セレクション開始
			// Shows the three choice prompts for the turn from the SentakuText block at
			// 10*(Turn-1) and sets a watching pose. Nothing here waits, so the method returns at
			// once.
			if (Turn == 1) {
				Sentaku(SentakuText[0],SentakuText[1],SentakuText[2]);
				akari.cw_sm_umb ();

			} else if (Turn == 2) {
				Sentaku(SentakuText[10],SentakuText[11],SentakuText[12]);
				akari.cw_sm_umb ();
			} else if (Turn == 3) {
				Sentaku(SentakuText[20],SentakuText[21],SentakuText[22]);
				akari.cw_sm_umb ();
			}else if (Turn == 4) {
				Sentaku(SentakuText[30],SentakuText[31],SentakuText[32]);
				akari.cw_sm_umb ();
			}else if (Turn == 5) {
				Sentaku(SentakuText[40],SentakuText[41],SentakuText[42]);
				akari.cw_sm_umb ();
			}else if (Turn == 6) {
				Sentaku(SentakuText[50],SentakuText[51],SentakuText[52]);
				akari.cw_sd_nor ();
			}else if (Turn == 7) {
				//タギ決断の予告
				if(renQ == 7){
					Sentaku(SentakuText[60],SentakuText[61],SentakuText[62]);
				}else{
					// While renQ is below 7, no choices are offered. The open question is shrunk,
					// the barrage advances and the next question is asked, so turn 7 loops State2
					// and State3 until renQ reaches 7.
					StartCoroutine (IsTalkOff (0));
					renQ++;
					StartCoroutine("State2");
				} 
			} else if(Turn == 8){
				// Turn 8 goes straight to GoodEnd without showing any choices.
				StartCoroutine("GoodEnd");
				return;
			}

		}

		/// <summary>
		/// Void wrapper that starts the State4 coroutine by name.
		/// </summary>
		private void State4_1(){
			StartCoroutine("State4");
		}

		private IEnumerator State4(){

			// Every call outside turn 8 costs one point, and that includes each step of the turn-7
			// barrage that ends here.
			if(Turn != 8){
				Koukando--;
				GetComponent<AudioSource>().PlayOneShot(SE [3],0.5f);
				Debug.Log ("Koukando="+Koukando);
			}

			// Turns 1 to 5 shrink the question, show the complaint MText[Turn] and rerun State2,
			// which asks the same question again with a new pitch.
			if (Turn < 6) {
				yield return StartCoroutine (
					IsTalkOff (0)
				);
				akari.op_sd_umb ();
				yield return StartCoroutine (
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,MText[Turn]
						,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,1f)
				);
				StartCoroutine("State2");
			}
			if (Turn == 6) {
				yield return StartCoroutine (
					IsTalkOff (0)
				);
				akari.op_sd_nor ();
				yield return StartCoroutine (
					IsTalkOnOff (1, new Vector3 (-100, 50, 0)
						,MText[Turn]
						,60,0.08f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
						,0f,1f)
				);
				StartCoroutine("State2");
			}else if(Turn == 7){		//リバウンドタギ
				StartCoroutine (IsTalkOff (0));
				renQ++;
				StartCoroutine("State2");
			}else if(Turn == 8){			//btn押してHappyEnd
				StartCoroutine ("HappyEnd");
			}
		}

		/// <summary>
		/// Stores the picked choice for State6, shrinks the question bubble and throws a ball back
		/// with IsBallOku. Motion 3 with dd_umb_after goes with each choice that State6 turns into
		/// a bad end, motion 2 goes with turn 6 choice 2, and motion 1 goes with the rest. Turn 7
		/// is settled entirely here rather than in State6.
		/// </summary>
		private void State5(int set){	//#5振分け
			setSentaku = set;


			StartCoroutine (IsTalkOff (0));

			if (Turn == 1) {
				if (setSentaku == 1) {
					IsBallOku (1);
				} else if (setSentaku == 2) {
					IsBallOku (1);
				} else if (setSentaku == 3) {
					akari.dd_umb_after ();
					IsBallOku (3);
				}
			}
			if (Turn == 2) {
				if (setSentaku == 1) {
					IsBallOku (1);		//ボールを渡す振りする
				} else if (setSentaku == 2) {
					IsBallOku (1);
				} else if (setSentaku == 3) {
					IsBallOku (1);
				}
			}
			if (Turn == 3) {
				if (setSentaku == 1) {
					akari.dd_umb_after ();
					IsBallOku (3);
				} else if (setSentaku == 2) {
					IsBallOku (1);		//ボールを渡す振りする
				} else if (setSentaku == 3) {
					IsBallOku (1);
				}
			}
			if (Turn == 4) {
				if (setSentaku == 1) {
					IsBallOku (1);		//ボールを渡す振りする
				} else if (setSentaku == 2) {
					IsBallOku (1);
				} else if (setSentaku == 3) {
					akari.dd_umb_after ();
					IsBallOku (3);
				} 
			}
			if (Turn == 5) {
				if (setSentaku == 1) {
					IsBallOku (1);		//ボールを渡す振りする	
				} else if (setSentaku == 2) {
					akari.dd_umb_after ();
					IsBallOku (3);
				} else if (setSentaku == 3) {
					IsBallOku (1);
				}
			}
			if (Turn == 6) {
				if (setSentaku == 1) {
					IsBallOku (1);
				} else if (setSentaku == 2) {
					IsBallOku (2);
				} else if (setSentaku == 3) {
					IsBallOku (1);
				}
			}
			if(Turn == 7){
				// Turn becomes 8 before scoring, so if State1 is started below it plays the turn-8
				// lines.
				Turn++;
				if (setSentaku == 1) {
					Debug.Log("koukando ="+Koukando);
				} else if (setSentaku == 2) {
					Koukando--;
					GetComponent<AudioSource>().PlayOneShot(SE [3],0.5f);
					Debug.Log("koukando ="+Koukando);
				} else if (setSentaku == 3) {

					Koukando++;
					GetComponent<AudioSource>().PlayOneShot(SE [2],0.5f);
					Debug.Log("koukando ="+Koukando);
				}
				// Example: choice 2 in turn 4 (+1), choice 1 in turn 6 (+1) and choice 3 in turn 7
				// (+1) give 3 with no State4 misses, which reaches turn 8. One barrage miss leaves
				// 2, which still passes; two misses leave 1, which gives NormalEnd.
				if (Koukando < 2){
					StartCoroutine("NormalEnd");	
				} else {
					StartCoroutine("State1");
				}
			}
		}

		/// <summary>
		/// Branch table using the choice stored by State5. Turn 1: 1 goes to 2, 2 goes to 3, 3 goes
		/// to Badend1. Turn 2: 1 goes to 4, 2 to 6, 3 to 5. Turn 3: 1 goes to Badend1, 2 to 5, 3 to
		/// 6. Turn 4: 1 goes to 6, 2 to 6 with +1, 3 to Badend2. Turn 5: 1 goes to 6 with +1, 2 to
		/// Badend2, 3 to 6 with -1. Turn 6: every choice goes to 7, with +1, -1 or 0. The inner ifs
		/// are separate, but setSentaku never changes, so only one of them matches.
		/// </summary>
		private void State6(){			//次のターン
			if (Turn == 1) {
				if (setSentaku == 1) {
					akari.ca_sd_umb ();
					Turn = 2;
					StartCoroutine("State1");
				}
				if (setSentaku == 2) {
					akari.ca_sd_umb ();
					Turn = 3;
					StartCoroutine("State1");
				}
				if (setSentaku == 3) {
					akari.dd_umb ();
					// 100 and 101 lie outside 1 to 8, so no per-turn dialogue branch matches while
					// the ending plays.
					Turn = 100;
					StartCoroutine ("Badend1");
				}
			} else if (Turn == 2) {
				if (setSentaku == 1) {
					akari.ca_sd_umb ();
					Turn = 4;
					StartCoroutine("State1");
				}
				if (setSentaku == 2) {
					akari.ca_sd_umb ();
					Turn = 6;
					StartCoroutine("State1");
				}
				if (setSentaku == 3) {
					akari.ca_sd_umb ();
					Turn = 5;
					StartCoroutine("State1");
				}
			} else if (Turn == 3) {
				if (setSentaku == 1) {
					akari.dd_umb ();
					Turn = 100;
					StartCoroutine ("Badend1");
				}
				if (setSentaku == 2) {
					akari.ca_sd_umb ();
					Turn = 5;
					StartCoroutine("State1");
				}
				if (setSentaku == 3) {
					akari.ca_sd_umb ();
					Turn = 6;
					StartCoroutine("State1");
				}
			} else if (Turn == 4) {
				if (setSentaku == 1) {
					akari.ca_sd_umb ();
					Turn = 6;
					StartCoroutine("State1");
				}
				if (setSentaku == 2) {
					akari.ca_sd_umb ();
					Turn = 6;
					Koukando++;
					GetComponent<AudioSource>().PlayOneShot(SE [2],0.5f);
					Debug.Log ("Koukando="+Koukando);
					StartCoroutine("State1");
				}
				if (setSentaku == 3) {
					akari.dd_umb ();
					Turn = 101;
					StartCoroutine ("Badend2");
				}
			} else if (Turn == 5) {
				if (setSentaku == 1) {
					akari.ca_sd_umb ();
					Turn = 6;
					Koukando++;
					GetComponent<AudioSource>().PlayOneShot(SE [2],0.5f);
					Debug.Log ("Koukando="+Koukando);
					StartCoroutine("State1");
				}
				if (setSentaku == 2) {
					akari.dd_umb ();
					Turn = 101;
					StartCoroutine ("Badend2");
				}
				if (setSentaku == 3) {
					akari.ca_sd_umb ();
					Turn = 6;
					Koukando--;
					GetComponent<AudioSource>().PlayOneShot(SE [3],0.5f);
					Debug.Log ("Koukando="+Koukando);
					StartCoroutine("State1");
				}
			} else if (Turn == 6) {
				if (setSentaku == 1) {
					akari.ca_sd_nor ();
					Turn = 7;
					Koukando++;
					GetComponent<AudioSource>().PlayOneShot(SE [2],0.5f);
					Debug.Log ("Koukando="+Koukando);
				}
				if (setSentaku == 2) {
					akari.four_nor ();
					Turn = 7;
					Koukando--;
					GetComponent<AudioSource>().PlayOneShot(SE [3],0.5f);
					Debug.Log ("Koukando="+Koukando);
				}
				if (setSentaku == 3) {
					akari.ca_sd_nor ();
					Turn = 7;
				}
				// Checked after the turn-6 adjustment: -3 or lower gives Badend4, -1 or -2 gives
				// Badend3, and 0 or higher continues to turn 7.
				if(Koukando <-2){
					StartCoroutine ("Badend4");
				}else if(Koukando <0){
					StartCoroutine("Badend3");
				}else
					StartCoroutine ("State1");
			}
		}
			

		#region BadEnd

		/// <summary>
		/// Types one red line after an extra 0.5 s, records the ending in PlayerPrefs and opens end
		/// image 3.
		/// </summary>
		private IEnumerator Badend1(){
			yield return StartCoroutine(
				IsTalkOnOff (0, new Vector3 (200, 100, 0)
					,EDText[1]
					,70,0.05f,new Color (1.0f, 0.0f, 0.0f, 1.0f)
					,0.5f,0f)
			);
			PlayerPrefs.SetInt ("BadEnd1", 1);		//ゲームオーバー画面
			GOWindow (3);
			Debug.Log ("BADEND1 koukando ="+Koukando);

		}

		/// <summary>
		/// Same shape as Badend1 with EDText[2] at font 78, and it opens end image 4.
		/// </summary>
		private IEnumerator Badend2(){
			yield return StartCoroutine(
				IsTalkOnOff (0, new Vector3 (200, 100, 0)
					,EDText[2]
					,78,0.05f,new Color (1.0f, 0.0f, 0.0f, 1.0f)
					,0.5f,0f)
			);
			PlayerPrefs.SetInt ("BadEnd2", 1);		//ゲームオーバー画面
			Debug.Log ("PlayerPrefs.GetInt(BadEnd2)="+PlayerPrefs.GetInt ("BadEnd2"));
			GOWindow (4);
			Debug.Log ("BADEND2 koukando ="+Koukando);
		}

		/// <summary>
		/// Types EDText 3 to 5 in turn, then records the ending and opens end image 5.
		/// </summary>
		private IEnumerator Badend3(){
			yield return new WaitForSeconds (1.0f);
			akari.op_sd_nor();
			yield return StartCoroutine(
				IsTalkOnOff (0, new Vector3 (200, 100, 0)
					,EDText[3]
					,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
					,0f,0f)
			);
			yield return StartCoroutine(
				IsTalkOnOff (1, new Vector3 (-100, 50, 0)
					,EDText[4]
					,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
					,0f,0.2f)
			);
			yield return StartCoroutine(
				IsTalkOnOff (0, new Vector3 (200, 100, 0)
					,EDText[5]
					,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
					,0f,0f)
			);
			PlayerPrefs.SetInt ("BadEnd3", 1);		//ゲームオーバー画面
			Debug.Log ("PlayerPrefs.GetInt(BadEnd3)="+PlayerPrefs.GetInt ("BadEnd3"));
			GOWindow (5);
			Debug.Log ("BADEND3 koukando ="+Koukando);
		}

		/// <summary>
		/// Types EDText 6 and 7, then records the ending and opens end image 6.
		/// </summary>
		private IEnumerator Badend4(){
			yield return new WaitForSeconds (1.0f);
			akari.op_sd_nor();
			yield return StartCoroutine(
				IsTalkOnOff (0, new Vector3 (200, 100, 0)
					,EDText[6]
					,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
					,0f,0f)
			);
			yield return StartCoroutine(
				IsTalkOnOff (1, new Vector3 (-100, 50, 0)
					,EDText[7]
					,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
					,0f,0f)
			);
			PlayerPrefs.SetInt ("BadEnd4", 1);		//ゲームオーバー画面
			Debug.Log ("PlayerPrefs.GetInt(BadEnd4)="+PlayerPrefs.GetInt ("BadEnd4"));
			GOWindow (6);
			Debug.Log ("BADEND4 koukando ="+Koukando);

		}

		#endregion

		#region 普通のエンド

		/// <summary>
		/// Types EDText 8 to 10 with short pauses between them, then records the ending and opens
		/// end image 2.
		/// </summary>
		private IEnumerator NormalEnd(){

			yield return StartCoroutine(
				IsTalkOnOff (0, new Vector3 (200, 100, 0)
					,EDText[8]
					,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
					,0f,0f)
			);
			yield return StartCoroutine(
				IsTalkOnOff (1, new Vector3 (-100, 50, 0)
					,EDText[9]
					,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
					,0f,0.5f)
			);
			yield return new WaitForSeconds (0.5f);
			yield return StartCoroutine(
				IsTalkOnOff (0, new Vector3 (200, 100, 0)
					,EDText[10]
					,60,0.1f,new Color (0.0f, 0.0f, 0.0f, 1.0f)
					,0f,0f)
			);
			PlayerPrefs.SetInt ("NormalEnd", 1);//ゲームオーバー画面追加
			Debug.Log ("PlayerPrefs.GetInt(NormalEnd)="+PlayerPrefs.GetInt ("NormalEnd"));
			GOWindow (2);
			Debug.Log ("NormalEnd koukando ="+Koukando);
		}

		#endregion

		#region GoodEnd

		/// <summary>
		/// Fades the current music out over 5 s while the camera rises to y 10.6. After the screen
		/// fade it swaps in bgm[1], shows ending images 10 to 15, types the two EDdemoText_Good
		/// lines and opens end image 1. It uses the Camera field that OPTalk set.
		/// </summary>
		private IEnumerator GoodEnd(){
			iTween.AudioTo (gameObject, iTween.Hash ("volume", 0f, "time", 5, "oncomplete", "PlayAnotherOne"));
			iTween.MoveTo (Camera, iTween.Hash ("y", 10.6f, "time", 4f, "easetype", iTween.EaseType.easeInOutSine));
			yield return new WaitForSeconds (1.0f);

			FadeScript.BlackWhite (1);
			StartCoroutine (FadeScript.Fade (3f, 1f));


			yield return new WaitForSeconds (3.0f);	//待つ

			Destroy (glove);

			objUmb.GetComponent<Renderer> ().enabled = false;

			// Volume is set to 0 before Play, so the 5 s AudioTo below brings the new track up
			// from silence.
			GetComponent<AudioSource> ().clip = bgm [1];	//BGMを再生
			GetComponent<AudioSource> ().volume = 0;
			GetComponent<AudioSource> ().Play ();
			iTween.AudioTo (gameObject, iTween.Hash ("volume", 1f, "time", 5f, "oncomplete", "PlayAnotherOne"));//そしてBGMをVol0→1で再生

			GameObject EDGraClone0 = Instantiate (EDGraPrefab [10], new Vector3(0.5f,2.2f,-48), Quaternion.identity);
			iTween.FadeTo (EDGraClone0, iTween.Hash ("alpha", 1, "time", 1f));
			yield return new WaitForSeconds (3.0f);

			iTween.FadeTo (EDGraClone0, iTween.Hash ("alpha", 0, "time", 1f));

			Destroy (TalkClone);

			GameObject EDGraClone = Instantiate(EDGraPrefab [11], EDGraPrefab [11].transform.position, Quaternion.identity);

			StartCoroutine (FadeScript.Fade (1f, 0f));
			yield return new WaitForSeconds (2.0f);



			// Four text images, EDGraPrefab 12 to 15, each shown for 8 s, 32 s in all. Only the
			// first one is faded toward alpha 0.
			for (int i = 0; i <= 3; i++) {
				GameObject TxtClone = Instantiate (EDGraPrefab [12+i], EDGraPrefab [12+i].transform.position, Quaternion.identity);
				if (i == 0) {
					iTween.FadeTo (TxtClone, iTween.Hash ("alpha", 0, "time", 1));
				}
				yield return new WaitForSeconds (8.0f);
			}
			Destroy (TalkClone);

			OnText = EDdemoText_Good [0];	//「次はどこへ行こうか?」



			TalkClone = Instantiate(TalkPrefab[4], new Vector3(-250,580,-20), Quaternion.identity);
			TalkClone.transform.SetParent(canvas.transform, false);

			Text hukiText = TalkClone.GetComponentInChildren<Text>();
			hukiText.fontSize = 80;


			// Silent typewriter loop that adds one character every 0.15 s, so a line of N
			// characters takes 0.15·N seconds. length is reset after the loop for the next one.
			while (length < OnText.Length)
			{
				length += 1;
				hukiText.text = OnText.Substring (0, length);
				yield return new WaitForSeconds (0.15f);
			}
			length = 0;

			yield return new WaitForSeconds (1.5f);
			Destroy (TalkClone);

			OnText = EDdemoText_Good [1];	//「きみと一緒なら…どこへでも!」

			TalkClone = Instantiate(TalkPrefab[4], new Vector3(-450,580,-20), Quaternion.identity);
			TalkClone.transform.SetParent(canvas.transform, false);

			hukiText = TalkClone.GetComponentInChildren<Text>();
			hukiText.fontSize = 80;

			while (length < OnText.Length)
			{
				length += 1;
				hukiText.text = OnText.Substring (0, length);
				yield return new WaitForSeconds (0.15f);
			}
			length = 0;
			yield return new WaitForSeconds (2.0f);
			yield return new WaitForSeconds (2.0f);

			PlayerPrefs.SetInt ("GoodEnd", 1);	//ゲームオーバー画面
			GOWindow (1);	//GoWindow関数呼び出しでゲームオーバーシーン
			Debug.Log ("GoodEnd koukando ="+Koukando);

			yield return 0;
		}

		#endregion

		#region HappyEnd

		/// <summary>
		/// Opens the same way as GoodEnd but with bgm[0]. It then plays a monologue from EDdemoText
		/// 0 to 3, switches the music to bgm[1], shows ending images 0 to 9 and returns the camera
		/// to y 0 with the character pose reset. Last, it waits for a left mouse press before
		/// opening end image 0.
		/// </summary>
		private IEnumerator HappyEnd(){
			iTween.AudioTo (gameObject, iTween.Hash ("volume", 0f, "time", 5, "oncomplete", "PlayAnotherOne"));
			iTween.MoveTo (Camera, iTween.Hash ("y", 10.6f, "time", 4f, "easetype", iTween.EaseType.easeInOutSine));
			yield return new WaitForSeconds (1.0f);


			FadeScript.BlackWhite (1);
			StartCoroutine (FadeScript.Fade (3f, 1f));	//3秒まち


			yield return new WaitForSeconds (3.0f);	//待つ

			Destroy (glove);

			objUmb.GetComponent<Renderer> ().enabled = false;

			GetComponent<AudioSource> ().clip = bgm [0];	//BGMを再生
			GetComponent<AudioSource> ().volume = 0;
			GetComponent<AudioSource> ().Play ();
			iTween.AudioTo (gameObject, iTween.Hash ("volume", 1f, "time", 5f, "oncomplete", "PlayAnotherOne"));//そしてBGMをVol0→1で再生

			GameObject EDGraClone0 = Instantiate (EDGraPrefab [10], new Vector3(0.5f,2.2f,-48), Quaternion.identity);
			iTween.FadeTo (EDGraClone0, iTween.Hash ("alpha", 1, "time", 1f));
			yield return new WaitForSeconds (3.0f);

			iTween.FadeTo (EDGraClone0, iTween.Hash ("alpha", 0, "time", 1f));

			Destroy (TalkClone);

			GameObject EDGraClone = Instantiate(EDGraPrefab [0], EDGraPrefab [0].transform.position, Quaternion.identity);

			StartCoroutine (FadeScript.Fade (1f, 0f));
			yield return new WaitForSeconds (3.0f);

			//少年モノローグ
			OnText = EDdemoText [0];
			// The monologue uses bubble prefab 3 with black 100-point text, larger than the
			// 90-point lines that follow.
			TalkClone = Instantiate(TalkPrefab[3], TalkPrefab[3].transform.position, Quaternion.identity);
			TalkClone.transform.SetParent(canvas.transform, false);

			Text hukiText = TalkClone.GetComponentInChildren<Text>();
			hukiText.fontSize = 100;
			hukiText.color = new Color (0, 0, 0, 1);

			while (length < OnText.Length)
			{
				length += 1;
				hukiText.text = OnText.Substring (0, length);
				yield return new WaitForSeconds (0.15f);
			}
			length = 0;
			yield return new WaitForSeconds (1.0f);
			Destroy (TalkClone);

			OnText = EDdemoText [1];

			TalkClone = Instantiate(TalkPrefab[3], new Vector3(-260,550,-20), Quaternion.identity);
			TalkClone.transform.SetParent(canvas.transform, false);

			hukiText = TalkClone.GetComponentInChildren<Text>();
			hukiText.fontSize = 90;

			while (length < OnText.Length)
			{
				length += 1;
				hukiText.text = OnText.Substring (0, length);
				yield return new WaitForSeconds (0.15f);
			}
			length = 0;

			yield return new WaitForSeconds (2.0f);

			Destroy (TalkClone);

			GameObject EDGraClone2 = Instantiate(EDGraPrefab [1], EDGraPrefab [1].transform.position, Quaternion.identity);
			iTween.FadeTo (EDGraClone2, iTween.Hash ("alpha", 1, "time", 0.5f));


			OnText = EDdemoText [2];


			TalkClone = Instantiate(TalkPrefab[3], new Vector3(-200,550,-20), Quaternion.identity);
			TalkClone.transform.SetParent(canvas.transform, false);

			hukiText = TalkClone.GetComponentInChildren<Text>();
			hukiText.fontSize = 90;

			while (length < OnText.Length)
			{
				length += 1;
				hukiText.text = OnText.Substring (0, length);
				yield return new WaitForSeconds (0.15f);
			}
			length = 0;
			iTween.AudioTo (gameObject, iTween.Hash ("volume", 0f, "time", 5, "oncomplete", "PlayAnotherOne"));

			yield return new WaitForSeconds (1.0f);
			Destroy (TalkClone);

			GetComponent<AudioSource> ().Stop ();

			OnText = EDdemoText [3];

			TalkClone = Instantiate(TalkPrefab[3], new Vector3(-200,550,-20), Quaternion.identity);
			TalkClone.transform.SetParent(canvas.transform, false);

			hukiText = TalkClone.GetComponentInChildren<Text>();
			hukiText.fontSize = 90;

			while (length < OnText.Length)
			{
				length += 1;
				hukiText.text = OnText.Substring (0, length);
				yield return new WaitForSeconds (0.15f);
			}

			yield return new WaitForSeconds (1.0f);

			iTween.AudioTo (gameObject, iTween.Hash ("volume", 1f, "time", 1f, "oncomplete", "PlayAnotherOne"));
			GetComponent<AudioSource>().clip = bgm [1];
			GetComponent<AudioSource> ().Play ();

			StartCoroutine (FadeScript.Fade (1f, 1f));
			iTween.FadeTo (EDGraClone2, iTween.Hash ("alpha", 0, "time", 1f));
			yield return new WaitForSeconds (1.0f);
			Destroy (TalkClone);
			Destroy (EDGraClone);
			EDGraClone = Instantiate(EDGraPrefab [2], EDGraPrefab [2].transform.position, Quaternion.identity);
			iTween.FadeTo (EDGraClone, iTween.Hash ("alpha", 1, "time", 1));
			yield return new WaitForSeconds (0.5f);
			StartCoroutine (FadeScript.Fade (1f, 0f));

			yield return new WaitForSeconds (0.5f);

			// Three text images appear 9, 9 and 10 s apart and stay up together until the 2 s fade
			// started below.
			GameObject TxtClone = Instantiate(EDGraPrefab [3], EDGraPrefab [3].transform.position, Quaternion.identity);
			yield return new WaitForSeconds (9.0f);

			GameObject TxtClone2 = Instantiate(EDGraPrefab [4], EDGraPrefab [4].transform.position, Quaternion.identity);
			yield return new WaitForSeconds (9.0f);

			GameObject TxtClone3 = Instantiate(EDGraPrefab [5], EDGraPrefab [5].transform.position, Quaternion.identity);
			yield return new WaitForSeconds (10.0f);

			StartCoroutine (FadeScript.Fade (2f, 1f));
			yield return new WaitForSeconds (3.0f);

			Destroy (TxtClone);
			Destroy (TxtClone2);
			Destroy (TxtClone3);
			Destroy (EDGraClone);

			TxtClone = Instantiate (EDGraPrefab [6], new Vector3 (0, 1, -48), Quaternion.identity);
			iTween.FadeTo (TxtClone, iTween.Hash ("alpha", 1, "time", 1));
			TxtClone2 = Instantiate (EDGraPrefab [7], new Vector3 (0, -1, -48), Quaternion.identity);
			iTween.FadeTo (TxtClone2, iTween.Hash ("alpha", 1, "time", 1));

			yield return new WaitForSeconds (2.0f);
			StartCoroutine (FadeScript.Fade (1f, 0f));
			yield return new WaitForSeconds (1.0f);

			akari.t1_sm_umb_wait ();
			Camera = GameObject.FindGameObjectWithTag ("2DCamera");
			// Camera is found by tag again and moved back to y 0 over 5 s; the 3 s and 2.2 s waits
			// below cover that move.
			iTween.MoveTo (Camera, iTween.Hash ("y", 0, "time", 5f, "easetype", iTween.EaseType.easeInOutSine));

			iTween.FadeTo (TxtClone, iTween.Hash ("alpha", 0, "time", 3));
			iTween.FadeTo (TxtClone2, iTween.Hash ("alpha", 0, "time", 3));
			yield return new WaitForSeconds (3.0f);
			yield return new WaitForSeconds (2.2f);
			Destroy (TxtClone);
			Destroy (TxtClone2);

			akari.t1_sm_umb ();

			yield return new WaitForSeconds (2.0f);

			TxtClone = Instantiate (EDGraPrefab [8], new Vector3 (0, -3, -48), Quaternion.identity);
			iTween.FadeTo (TxtClone, iTween.Hash ("alpha", 1, "time", 1));
			TxtClone2 = Instantiate (EDGraPrefab [9], new Vector3 (0, -4, -48), Quaternion.identity);

			iTween.FadeTo (TxtClone2, iTween.Hash ("alpha", 1, "time", 1));

			//タイトルゲームオーバー
			while (!Input.GetMouseButton (0)) {
				// Yields one frame per check, so the loop ends on the first frame in which mouse
				// button 0 is held.
				yield return 0;
			}

			GOWindow (0);
			PlayerPrefs.SetInt ("HappyEnd", 1);	//ゲームオーバー画面
			Debug.Log ("HappyEnd koukando ="+Koukando);
			yield return 0;


		}



		#endregion

		//会話吹き出し表示
		private IEnumerator IsTalkOnOff (int hukiNo, Vector3 hukiPos, string talkLine, int newfontSize, float TalkSpeed, Color TalkColor, float BeforeWait, float Afterwait){
			// Shows one bubble and then removes it. After 0.5 s plus BeforeWait it spawns
			// TalkPrefab[hukiNo] under canvas, waits 0.5 s, then types one character per
			// TalkSpeed, playing SE[0] for every character except '\n' and ASCII space. Example:
			// "\nえいっ！" has 5 characters and makes 4 clicks in 0.5 s at 0.1; with the three 0.5 s
			// waits the call lasts 2.0 s plus Afterwait.
			yield return new WaitForSeconds(0.5f+BeforeWait);
			OnText = talkLine;	//次に呼んだ文章
			TalkClone = Instantiate(TalkPrefab[hukiNo], hukiPos, Quaternion.identity);
			// SetParent with false keeps hukiPos as a local position under the canvas rather than
			// a world position.
			TalkClone.transform.SetParent(canvas.transform, false);

			Text hukiText = TalkClone.GetComponentInChildren<Text>();

			yield return new WaitForSeconds(0.5f);
			hukiText.fontSize = newfontSize;

			hukiText.color = TalkColor;


			while (length < OnText.Length)
			{
				if (OnText [length] != '\n' && OnText[length] != ' ') {
					GetComponent<AudioSource> ().PlayOneShot (SE [0]);
				}

				length += 1;
				hukiText.text = OnText.Substring (0, length);
				yield return new WaitForSeconds (TalkSpeed);

			}
			yield return new WaitForSeconds(0.5f);//文章分の時間を読まれたんじゃ読む時間終わっちゃうので
			length = 0;//初期化せないへけんよ
			/*以下会話消失の動き*/
			TalkClone.SendMessage("ScaleDown");
			// SendMessage needs a ScaleDown receiver on the bubble object. Afterwait then holds
			// back the caller's next step.
			yield return new WaitForSeconds(Afterwait);
		}

		/// <summary>
		/// Types a line exactly like IsTalkOnOff but leaves the bubble on screen. The question
		/// stays visible until IsTalkOff, called from State3, State4 or State5, shrinks it through
		/// TalkClone.
		/// </summary>
		private IEnumerator IsTalkOn (int hukiNo, Vector3 hukiPos, string talkLine, int newfontSize, float TalkSpeed, Color TalkColor, float BeforeWait, float Afterwait){
			yield return new WaitForSeconds(0.5f+BeforeWait);

			OnText = talkLine;	//次に呼んだ文章
			TalkClone = Instantiate(TalkPrefab[hukiNo], hukiPos, Quaternion.identity);
			TalkClone.transform.SetParent(canvas.transform, false);

			Text hukiText = TalkClone.GetComponentInChildren<Text>();

			yield return new WaitForSeconds(0.5f);
			hukiText.fontSize = newfontSize;
			hukiText.color = TalkColor;

			while (length < OnText.Length)
			{
				if (OnText [length] != '\n' && OnText[length] != ' ') {
					GetComponent<AudioSource> ().PlayOneShot (SE [0]);
				}
				length += 1;
				hukiText.text = OnText.Substring (0, length);
				yield return new WaitForSeconds (TalkSpeed);

			}
			yield return new WaitForSeconds(0.5f);//文章分の時間を読まれたんじゃ読む時間終わっちゃうので
			length = 0;//初期化せないへけんよ

		}

		/// <summary>
		/// Shrinks whichever bubble TalkClone points to, then waits af seconds. Every caller passes
		/// 0.
		/// </summary>
		private IEnumerator IsTalkOff (float af){
			TalkClone.SendMessage("ScaleDown");
			yield return new WaitForSeconds(af);
		}

		//ボールを投げる
		private IEnumerator IsBall(int s, int h){
			// Waits 1.7 s, then picks a speed and a random target for the pitch class and fires a
			// preview KariBall. After ThrowInterval it plays the turn's throwing pose, fires the
			// real ball under HenkaTrans with its break type, and later shows the speed label.
			// Example: SP 2 gives speed 45 and a target with x in -0.61 to 0.61 and y in 0.8 to
			// 1.5.
			yield return new WaitForSeconds (1.7f);
			SP = s;
			HENKA = h;
			switch (SP) {
			case 1:
				Speed = 40;
				Pos = new Vector3 (Random.Range (-0.7f, 0.7f), Random.Range (1.9f, 2.8f), -20);
				break;
			case 2:
				Speed = 45;
				Pos = new Vector3 (Random.Range (-0.61f, 0.61f), Random.Range (0.8f, 1.5f), -20);
				break;
			case 3:
				Speed = 50;
				Pos = new Vector3 (Random.Range (-0.6f, 0.6f), Random.Range (0.1f, 0.8f), -20);
				break;
			case 4:
				Speed = 60;
				Pos = new Vector3 (Random.Range (-0.42f, 0.42f), Random.Range (-0.8f, -0.1f), -20);
				HENKA = 1;
				break;
			}

			// The preview ball and the real ball both start at (0,-1,0) and share the same Speed
			// and Pos.
			GameObject KariClone = Instantiate (KariBall, new Vector3 (0, -1, 0), Quaternion.identity);	//ボール
			BallShot kariShot = KariClone.GetComponent<BallShot> ();	//スクリプトを取得
			kariShot.IsShot (Speed, Pos);		

			yield return new WaitForSeconds (ThrowInterval);

			if(Turn <= 5){	//1~5の時
				akari.sl_sm_umb_action();
			}
			if (Turn == 6) {
				akari.sp0_1action ();
			}
			if (Turn == 7) {
				if (renQ < 3) { //0~2の時
					akari.sp2_action ();	//答えさせる
				} else {
					akari.sp2_action_full ();
				}
			}
			if (Turn == 8) {
				akari.sp2_action ();//答えさせる
			}

			BallClone = Instantiate(Ball, new Vector3(0,-1,0), Quaternion.identity);
			// Parented to HenkaTrans, unlike the preview ball and the ball thrown by IsBallOku.
			BallClone.transform.parent = HenkaTrans.transform;
			BallShot ballShot = BallClone.GetComponent<BallShot> ();	//スクリプトを取得
			ballShot.IsShot (Speed, Pos);
			BallCatch ballCatch = BallClone.GetComponent<BallCatch> ();
			ballCatch.SetHenka (HENKA);
			// Faster pitches show the speed label sooner: 1.8 s after the throw for SP 1, down to
			// 1.2 s for SP 4.
			yield return new WaitForSeconds (2 - (SP / 5f));
			//ここが喋るタイミング

			BallInfo ();	//球速表示
		}
		//球速とボールの変化表示
		private void BallInfo(){
			GameObject clone = Instantiate (guiPrefab, guiPrefab.transform.position, Quaternion.identity);
			clone.transform.SetParent (canvas2.transform, false);
			string[] henkaNames = new string[]{ "Straight", "Slider", "Shoot", "Curve", "Fork", "SlowBall" };
			Text infoText = clone.GetComponent<Text> ();
			// HENKA must be between 1 and 6, because it is used minus one as an index into henkaNames.
			// Callers pass 1 to 5; integer Random.Range(2,6) yields 2 to 5. SP 4 forces it to 1,
			// so it shows "Straight".
			string henka = henkaNames[HENKA-1];
			// Integer Random.Range gives 75 to 84, plus (2·SP-1)·10. SP 1 shows 85 to 94 km/h, SP
			// 2 shows 105 to 114, SP 3 shows 125 to 134 and SP 4 shows 145 to 154.
			int speed = Random.Range(75, 85)+(((SP+(SP-1))*10));
			infoText.text = henka + ":<" + speed+"km/h>";	
			// The label is removed after 2 s.
			Destroy (clone,2f);
		}

		//選択肢の表示
		private void Sentaku(string a,string b, string c){
			// Makes three copies of the prompt prefab at x -605, 0 and 605 with y -355, kept as
			// local positions under canvas2, and labels them a, b and c from left to right.
			GameObject clone = Instantiate (SentakuPrefab, new Vector3(-605,-355,-48), Quaternion.identity);
			GameObject clone2 = Instantiate (SentakuPrefab, new Vector3 (0, -355, -48), Quaternion.identity);
			GameObject clone3 = Instantiate (SentakuPrefab, new Vector3 (605, -355, -48), Quaternion.identity);
			clone.transform.SetParent (canvas2.transform, false);
			clone2.transform.SetParent (canvas2.transform, false);
			clone3.transform.SetParent (canvas2.transform, false);
			Text t1 = clone.GetComponentInChildren<Text> ();
			Text t2 = clone2.GetComponentInChildren<Text> ();
			Text t3 = clone3.GetComponentInChildren<Text> ();
			t1.text = a;
			t2.text = b;
			t3.text = c;
		}

		//選択後にボールを投げる
		private void IsBallOku(int SentakuMotion){
			// Return throw after an answer, always at speed 50 from (0,-1,-40). Motion 1 aims at
			// (0,2), 2 at (-0.5,4) and 3 at (0.2,2); any other value aims at the origin.
			BallClone = Instantiate (Ball, new Vector3 (0, -1, -40), Quaternion.identity);
			BallShot ballShot = BallClone.GetComponent<BallShot> ();
			float speed = 50f;
			Vector3 pos = new Vector3(0f,0f,0f); 
			switch (SentakuMotion) {
			case 1:
				pos = new Vector3 (0, 2, -20);
				break;
			case 2:
				pos = new Vector3 (-0.5f, 4, -20);
				break;
			case 3:
				pos = new Vector3 (0.2f, 2, -20);
				break;
			}
			ballShot.IsShot (speed, pos);
		}

		//ゲームオーバー画面への移行
		private void GOWindow(int n){
			// Spawns the end screen and places end image n inside it at local (0,2.3,-1). HappyEnd
			// passes 0, GoodEnd 1, NormalEnd 2, and Badend1 to Badend4 pass 3 to 6.
			GameObject clone = Instantiate (GoPrefab, GoPrefab.transform.position, Quaternion.identity);
			GameObject clone2 = Instantiate (GoEndPrefab[n], new Vector3 (0, 2.3f, -1), Quaternion.identity);
			clone2.transform.SetParent (clone.transform, false);
		}


}
