/*
 * xUnit tests that play whole runs through Program.Main, with console input fed from a string and
 * output captured with game-time stamps. They check the order and timing of printed lines, the
 * scene left behind, and the saved PlayerPrefs. Console, Engine, AudioListener and the prefs file
 * are all process-wide. So each test depends on xUnit running the tests of one class one after
 * another, and on Play resetting the prefs file first.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test plays the game as the console start does, fed from a string, with PlayerPrefs of its own.
public class GameTests
{
	/// <summary>
	/// Each c answers one catch prompt and each digit answers one choice, in the order the game
	/// asks.
	/// </summary>
	const string ToTurn7 = "c\n1\nc\n2\nc\n1\n";	// Turns 1, 2 and 6, score 1
	/// <summary>
	/// Seven catches, one for each of turn 7's questions.
	/// </summary>
	const string Turn7 = "c\nc\nc\nc\nc\nc\nc\n";
	const string ToTurn8 = "c\n1\nc\n1\nc\n2\nc\n1\n" + Turn7 + "1\n";	// Turns 1, 2, 4, 6 and 7, score 2

	// Every line printed begins with the game time it was printed at.
	class TimedWriter : StringWriter
	{
		/// <summary>
		/// Stamping Time.time shows when in game time each line was printed, which the timing test
		/// compares.
		/// </summary>
		public override void WriteLine(string value) => base.WriteLine(Time.time.ToString("0.000", CultureInfo.InvariantCulture) + " " + value);
	}

	static string Play(string input, string prefs = "")
	{
		// Written before every run, so no saved flag carries over from an earlier test.
		File.WriteAllText("PlayerPrefs.txt", prefs);
		TimedWriter output = new TimedWriter();
		// When the string runs out, ReadLine gives null and the run ends at the next prompt.
		Console.SetIn(new StringReader(input));
		Console.SetOut(output);
		Program.Main();
		return output.ToString();
	}

	static void InOrder(string output, params string[] parts)
	{
		int at = 0;
		foreach (string part in parts) {
			// Each search starts where the previous part was found, so the parts must appear in
			// the given order, though two may match at the same place.
			at = output.IndexOf(part, at);
			Assert.True(at >= 0, part + " is missing or out of order");
		}
	}

	[Fact]
	public void Saved_ismute_1_mutes_the_game_and_a_missing_key_leaves_sound_on()
	{
		Assert.DoesNotContain("♪", Play("", "ismute=1\n"));
		// AudioListener.volume is static, so it is read right after its own run, before the next
		// Play changes it.
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("♪ blip", Play(""));
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void Opening_shows_its_texts_pans_the_camera_down_shows_the_glove_and_starts_turn_1()
	{
		string output = Play("");
		InOrder(output, "[OPText0]", "[OPText7]", "[glove_rgba4444]", "…ここから見える 景色も、 ずいぶん 変わったよね。");
		Assert.Equal(0f, GameObject.FindGameObjectWithTag("2DCamera").transform.position.y);
		Assert.True(GameObject.FindGameObjectWithTag("Glove").transform.Find("glove_rgba4444").gameObject.activeSelf);
	}

	[Fact]
	public void Turn_1_lines_come_in_order_and_their_bubbles_close()
	{
		InOrder(Play(""), "…ここから見える", "あの頃はよく", "こうして会うの", "ねえ、 進路は決まった？");
		Assert.Equal(1, GameObject.Find("Canvas").transform.childCount);	// the question's bubble alone
	}

	// A letter is typed with a blip; a space or a line break is typed silently. Turn 2 opens with "\n 私？".
	[Fact]
	public void Typing_blips_for_letters_but_not_for_spaces_or_line_breaks()
	{
		File.WriteAllText("PlayerPrefs.txt", "");
		Program.Scene();
		// Drives the engine directly instead of through Main. The button always counts as held,
		// and the first choice button, if any, is clicked every frame.
		Input.mouseButton = button => true;
		Transform canvas = GameObject.Find("Canvas").transform, canvas2 = GameObject.Find("Canvas2").transform;
		int blips = 0;
		AudioListener.speaker = clip => blips += clip.name == "blip" ? 1 : 0;
		string blipped = "";
		// The 120 s cap ends the loop if the line never appears.
		while (!blipped.Contains("私はね") && Time.time < 120f) {
			blips = 0;
			Engine.Frame();
			if (blips > 0)
				blipped += canvas.GetChild(canvas.childCount - 1).gameObject.GetComponentInChildren<Text>().text[^1];
			canvas2.gameObject.GetComponentInChildren<Button>()?.onClick.Invoke();
		}
		Assert.Contains("私？うふふ、私はね", blipped);
		Assert.DoesNotContain(' ', blipped);
		Assert.DoesNotContain('\n', blipped);
	}

	[Fact]
	public void Turn_1_pitch_is_a_straight_of_85_to_94_km_h_labelled_1_8_s_after_the_throw()
	{
		// A blank line lets the first ball pass, and the input then ends at the next prompt.
		string output = Play("\n");
		Match ball = Regex.Match(output, @"^(\S+) \[Ball\]$", RegexOptions.Multiline);
		Match label = Regex.Match(output, @"^(\S+) Straight:<(\d+)km/h>$", RegexOptions.Multiline);
		Assert.True(label.Success);
		Assert.Equal("sl_sm_umb_action", GameObject.Find("Akari(Clone)").GetComponent<Animator>().state);
		Assert.InRange(int.Parse(label.Groups[2].Value), 85, 94);
		// The label must come between 1.79 and 1.81 s after the ball's first print.
		Assert.InRange(float.Parse(label.Groups[1].Value, CultureInfo.InvariantCulture) - float.Parse(ball.Groups[1].Value, CultureInfo.InvariantCulture), 1.79f, 1.81f);
	}

	[Fact]
	public void Catching_turn_1_ball_offers_its_three_choices()
	{
		InOrder(Play("c\n"), "1) そういうあかりは 決まってるの？", "2) まだ…迷ってるんだ", "3) あかり！ 俺と結婚してくれッ！");
	}

	[Fact]
	public void Letting_turn_1_ball_pass_costs_a_point_redirects_and_pitches_again()
	{
		string output = Play("\n");
		InOrder(output, "♪ down", "Koukando=-1", "…もー、 話聞いてよー。", "ねえ、 進路は決まった？");
		// One prompt for the ball that passed and one for the repeated pitch.
		Assert.Equal(2, Regex.Matches(output, "> c to hold").Count);
	}

	[Fact]
	public void Choice_1_in_turn_1_sends_the_ball_back_and_turn_2_follows()
	{
		InOrder(Play("c\n1\n"), "> 1, 2 or 3", "[Ball]", "私？ うふふ、私はね。", "キミは どうするの？");
	}

	[Fact]
	public void Turn_7_asks_seven_questions_in_a_row_then_offers_the_last_choices()
	{
		string output = Play(ToTurn7 + Turn7);
		InOrder(output, "いくよっ！",
			"最近私の事", "寂しかったん", "心配だったん", "ずっと思って", "昔からずっと", "大好き！", "悲しすぎるよ！",
			"1) 海の向こう… ずっと遠くの国へ", "2) ごめん、言えない", "3) 外国に行くけど…");
		// Three prompts come from ToTurn7 and seven from Turn7.
		Assert.Equal(10, Regex.Matches(output, "> c to hold").Count);
	}

	// Each score threshold is met at its edge: BadEnd3 at -2, BadEnd4 at -3, NormalEnd at 1, GoodEnd at 2.
	[Theory]
	[InlineData("c\n3\n", "BadEnd1")]
	[InlineData("c\n1\nc\n1\nc\n3\n", "BadEnd2")]
	[InlineData("c\n1\nc\n3\nc\n3\nc\n2\n", "BadEnd3")]
	[InlineData("\nc\n1\nc\n3\nc\n3\nc\n2\n", "BadEnd4")]
	[InlineData(ToTurn7 + Turn7 + "1\n", "NormalEnd")]
	[InlineData(ToTurn8 + "c\n", "GoodEnd")]
	[InlineData(ToTurn8 + "\nc\n", "HappyEnd")]
	public void Each_ending_sets_its_flag_and_shows_its_picture(string input, string ending)
	{
		string output = Play(input);
		// Read back from the prefs file that the run wrote.
		Assert.Equal(1, PlayerPrefs.GetInt(ending));
		InOrder(output, "[EndScreen]", "[" + ending + "]");
	}

	[Fact]
	public void HappyEnd_waits_for_the_last_tap()
	{
		string output = Play(ToTurn8 + "\n");
		// The input ends one c short, so the run stops before this ending's flag is saved.
		Assert.Equal(0, PlayerPrefs.GetInt("HappyEnd"));
		Assert.DoesNotContain("[HappyEnd]", output);
	}
}
