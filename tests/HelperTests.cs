/*
 * Checks the game's helper classes on a running game: utilities, store ids, saved bools, scene
 * names, touch cursor states, the black fader, the price icon and the scene button. Each test
 * first waits so the start scene is up, and touches go in through the Touch helper one frame at a
 * time.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The helpers the scripts offer, on the running game.
public class HelperTests : Play
{
	[Fact]
	public void Utils_stamp_shuffles_cameras_store_ids_bools_and_scenes()
	{
		Do("wait 1");
		// The expected value counts seconds from the reference moment built here, and the
		// five-second range absorbs time passing between the two readings.
		int stamp = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc)).TotalSeconds;
		Assert.InRange(Utils.getTimeStamp(), stamp - 5, stamp + 5);
		UnityScript.Lang.Array shuffled = Utils.randomizeArray(new UnityScript.Lang.Array(1, 2, 3, 4, 5));
		// Sorting the shuffled items must give back 1 to 5, which shows the shuffle only reorders
		// them.
		Assert.Equal(new object[] { 1, 2, 3, 4, 5 }, Enumerable.Range(0, 5).Select(i => shuffled[i]).OrderBy(o => o));
		object[] first = Utils.randomizeBuiltinArray(new object[] { 1, 2, 3, 4, 5 }, 7);
		// The same seed, 7, must give the same order, and that order must differ from the input.
		Assert.Equal(first, Utils.randomizeBuiltinArray(new object[] { 1, 2, 3, 4, 5 }, 7));
		Assert.NotEqual(new object[] { 1, 2, 3, 4, 5 }, first);
		Assert.Same(Camera.main, Utils.getCamera("Main Camera"));
		Assert.Null(Utils.getCamera("HudCam"));

		Assert.Equal("swa_removeads", ProductsIDs.getStoreId("removeAds", ProductsIDs.GOOGLE_IDS));
		Assert.Null(ProductsIDs.getStoreId("coins", ProductsIDs.IOS_IDS));
		// A key that was never set returns the given default.
		Assert.True(PlayerPrefsProxy.GetBool("unset", true));
		PlayerPrefsProxy.SetBool("set", false);
		Assert.False(PlayerPrefsProxy.GetBool("set", true));
		Assert.Equal("PuzzleMenuPreloader", Scenes.getScene(ScenesList.PUZZLE_MENU_PRELOADER));
		Assert.Equal("FallingFloor", Scenes.getScene(ScenesList.PUZZLE_SCENE));
	}

	[Fact]
	public void CursorUtils_follows_the_touch_through_its_states()
	{
		Do("wait 1");
		// Began gives Down; Moved gives DownNoChange with the 12-pixel delta; Ended gives Up with
		// no ray; a frame with no touches gives UpNoChange.
		Touch(TouchPhase.Began, 0);
		Assert.Equal(HitState.Down, CursorUtils.hitState());
		Assert.IsType<Ray>(CursorUtils.ray());
		Assert.Equal(new Vector3(480, 320, 0).ToString(), CursorUtils.cursorPositionPx().ToString());
		// The 3D point lies the requested 10 units from the camera, to three decimals.
		Assert.Equal(10, Vector3.Distance(CursorUtils.cursorPosition3D(10f), Camera.main.transform.position), 3);
		Touch(TouchPhase.Moved, 12);
		Assert.Equal(HitState.DownNoChange, CursorUtils.hitState());
		Assert.Equal(12, CursorUtils.deltaPosition().x);
		Touch(TouchPhase.Ended, 0);
		Assert.Equal(HitState.Up, CursorUtils.hitState());
		Assert.Null(CursorUtils.ray());
		Input.touches = new UnityEngine.Touch[0];
		Do("wait 0.05");
		Assert.Equal(HitState.UpNoChange, CursorUtils.hitState());
		Assert.Equal(0, CursorUtils.deltaPosition().x);
	}

	[Fact]
	public void BlackFader_fades_instantly_over_time_and_by_tween()
	{
		Do("wait 2");
		BlackFader fader = BlackFader.instance;
		// The true flag completes the fade at once, so the alpha is already 1 when StartCoroutine
		// returns.
		fader.StartCoroutine(fader.fadeIn(true));
		Assert.Equal(1, fader.guiTex.color.a);
		fader.StartCoroutine(fader.fadeOut(true));
		Assert.False(fader.guiTex.enabled);
		fader.StartCoroutine(fader.fadeIn());
		// Midway through a timed fade the alpha is between 0.1 and 0.9, and by 0.75 s it has
		// reached 1.
		Do("wait 0.25");
		Assert.InRange(fader.guiTex.color.a, 0.1f, 0.9f);
		Do("wait 0.5");
		Assert.Equal(1, fader.guiTex.color.a);
		fader.StartCoroutine(fader.fadeOut());
		Do("wait 0.6");
		Assert.False(fader.guiTex.enabled);

		fader.fadeInTweener(0.5f);
		Do("wait 0.6");
		Assert.Contains("overlay iTween Camera Fade alpha 1.00", Do("look"));
		fader.fadeOutTweener(0.5f);
		Do("wait 0.6");
		Assert.Contains("overlay iTween Camera Fade alpha 0.00", Do("look"));
		// With a message and target, the fade then calls onButtonPressed on the GoToScene object,
		// which opens the preloader.
		fader.fadeInTweener(0.5f, "onButtonPressed", Find<GoToScene>().gameObject);
		Do("wait 1.1");
		Assert.Equal(Scenes.PUZZLE_MENU_PRELOADER, Host.scene);
	}

	[Fact]
	public void GameIconPrice_places_its_coin_and_GoToScene_listens_through_its_camera()
	{
		Do("wait 2");
		GameObject icon = new GameObject("icon");
		GameObject price = new GameObject("price");
		price.transform.parent = icon.transform;
		GameIconPrice script = price.AddComponent<GameIconPrice>();
		script.textMesh = Shown("text", 1, price).AddComponent<TextMesh>();
		script.coinIcon = Shown("coin", 0, price);
		script.setPrice(250);
		Assert.Equal("250", script.textMesh.text);
		Assert.Equal(0.3f, script.coinIcon.transform.position.x - price.transform.position.x, 3);
		script.enable(false);
		Assert.False(script.textMesh.renderer.enabled || script.coinIcon.renderer.enabled);

		GoToScene play = (GoToScene)Find<GoToScene>();
		// A camera 50 units aside sees no button under the tap, so the scene stays; with the main
		// camera back, the same tap works.
		Camera aside = new GameObject("aside").AddComponent<Camera>();
		aside.transform.position = new Vector3(50, 0, -10);
		play.setCam(aside);
		Do("tap Play", "wait 1");
		Assert.Equal(Scenes.MAIN_MENU, Host.scene);
		play.setCam(Camera.main);
		Do("tap Play", "wait 0.6");
		Assert.Equal(Scenes.PUZZLE_MENU_PRELOADER, Host.scene);
	}

	static GameObject Shown(string name, float x, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, 0, 0);
		// A child to the right of the origin gets a 1-wide renderer and the one at the origin a
		// 0.4-wide one, so the text and the coin differ in width.
		go.AddComponent<Renderer>().size = new Vector3(x > 0 ? 1 : 0.4f, 0.4f, 0);
		return go;
	}

	static void Touch(TouchPhase phase, float dx)
	{
		// One touch at the fixed screen point (480, 320) with the given horizontal delta, then one
		// frame.
		Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(480, 320), deltaPosition = new Vector2(dx, 0), deltaTime = Host.step, phase = phase } };
		Host.Frame();
	}
}
