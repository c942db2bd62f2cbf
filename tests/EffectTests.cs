/*
 * Runs the game's UI and particle effect scripts in the in-memory engine and checks their visible
 * results as time advances. Each test builds its own objects, adds the script under test, and
 * steps with EngineHost.Frame or the base class's Run. The shared frames array gives the three
 * textures that the animation tests expect in order.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// UI and effect scripts.
public class EffectTests : SceneTest
{
	/// <summary>
	/// Plays the button's parent and counts calls to its private ButtonClickAnimationComplete,
	/// which can only be reached by name.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public int calls;
		void ButtonClickAnimationComplete() { calls++; }
	}

	static readonly Texture2D[] frames = { new Texture2D(1, 1), new Texture2D(2, 2), new Texture2D(3, 3) };

	[Fact]
	public void AButtonBouncesBackToRestAndTellsItsParent()
	{
		GameObject button = new GameObject("Button");
		ButtonScalingAnimation bounce = button.AddComponent<ButtonScalingAnimation>();
		Receiver parent = new GameObject("Parent").AddComponent<Receiver>();
		EngineHost.Frame();
		bounce.OnButtonClick();
		Run(.05f);
		Assert.InRange(button.transform.localScale.x, 1.001f, 1.02f);
		Run(.2f);
		Assert.Equal(Vector3.one, button.transform.localScale);
		Assert.Equal(0, parent.calls);
		// Only the click that names the parent's object tells it, and only once.
		bounce.OnButtonClick(parent.gameObject);
		Run(.3f);
		Assert.Equal(Vector3.one, button.transform.localScale);
		Assert.Equal(1, parent.calls);
	}

	[Fact]
	public void SizersFitTheScreenOnceAtStart()
	{
		Screen.width = 1920; Screen.height = 1000;
		GUITexture art = new GameObject("Art").AddComponent<GUITexture>();
		art.texture = new Texture2D(128, 64);
		art.gameObject.AddComponent<GUISizeHandler>();
		new GameObject("Plain").AddComponent<GUISizeHandler>();
		Transform wide = new GameObject("Wide").transform;
		wide.gameObject.AddComponent<AutoScale>();
		EngineHost.Frame();
		// 192 is 128 times 1920/1280 and 80 is 64 times 1000/800. The 1.2 below is the 1.92 aspect
		// ratio over 1.6 for a 1280 by 800 screen.
		Assert.Equal(new[] { 192f, 80f }, new[] { art.pixelInset.width, art.pixelInset.height });
		Assert.Equal(1.2f, wide.localScale.x, 4);
		// Changing the width after start leaves the scale alone, which shows the fitting happened
		// only once.
		Screen.width = 1280;
		Run(.1f);
		Assert.Equal(1.2f, wide.localScale.x, 4);
	}

	[Fact]
	public void TextureAnimationsCycleAndATouchPlaysTheBurstOnceWhereItLands()
	{
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GUITexture bubbles = Animated("Bubbles", true);
		GUITexture burst = Animated("Burst", false);
		burst.pixelInset = new Rect(0, 0, 100, 100);
		Renderer smoke = new GameObject("Smoke").AddComponent<Renderer>();
		ParticleTexture cycle = smoke.gameObject.AddComponent<ParticleTexture>();
		cycle._target = smoke.gameObject;
		cycle._texture = frames;
		cycle._delay = .1f;
		cycle.loopAnim = true;
		// Half a step first, so each 0.1-second step checks between texture changes; the sequence
		// wraps from the third texture back to the first.
		Run(.05f);
		foreach (int i in new[] { 0, 1, 2, 0, 1, 2, 0 })
		{
			Assert.Same(frames[i], bubbles.texture);
			Assert.Same(frames[i], smoke.material.mainTexture);
			Run(.1f);
		}
		Assert.Null(burst.texture);

		EngineHost.MousePosition = new Vector3(640, 200, 0);
		EngineHost.Touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(640, 200) });
		EngineHost.Frame();
		// The touch at 640,200 is 0.5 and 0.25 of the 1280 by 800 screen. The inset of -50 is half
		// of the 100-pixel burst, which centres it.
		Assert.Equal(new Vector3(.5f, .25f, 20), burst.transform.position);
		Assert.Equal(new[] { -50f, -50f }, new[] { burst.pixelInset.x, burst.pixelInset.y });
		Assert.Same(frames[0], burst.texture);
		// A second later the non-looping burst stays on its last texture.
		Run(1);
		Assert.Same(frames[2], burst.texture);

		cycle.loopAnim = false;
		Run(.5f);
		Assert.Same(frames[2], smoke.material.mainTexture);
	}

	static GUITexture Animated(string name, bool loop)
	{
		GUITexture t = new GameObject(name).AddComponent<GUITexture>();
		GuiTextureAnimation animation = t.gameObject.AddComponent<GuiTextureAnimation>();
		animation._target = t.gameObject;
		animation.bubbleBlast = frames;
		animation.isLoopAnimation = loop;
		return t;
	}

	[Fact]
	public void AFinishedEffectIsRemovedOrDeactivatedAndTheThreadFixReplaysNextFrame()
	{
		GameObject[] effects = new[] { false, true }.Select(deactivate =>
		{
			GameObject fx = new GameObject("Fx");
			ParticleSystem ps = fx.AddComponent<ParticleSystem>();
			ps.duration = 1;
			ps.startLifetime = .5f;
			ps.Play();
			fx.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = deactivate;
			return fx;
		}).ToArray();
		// Duration 1 plus lifetime 0.5 gives 1.5 seconds, which falls between 1.4, when both
		// effects are still live, and 2.1, when one is destroyed and the other only inactive.
		Run(1.4f);
		Assert.True(effects.All(fx => fx && fx.activeSelf));
		Run(.7f);
		Assert.False(effects[0]);
		Assert.True(effects[1] && !effects[1].activeSelf);

		GameObject splash = new GameObject("Splash");
		ParticleSystem[] systems = { splash.AddComponent<ParticleSystem>(), new GameObject("Drops").AddComponent<ParticleSystem>() };
		// Made a child so the fix on the parent reaches the Drops system too; one frame stops
		// both, and the next plays them again.
		systems[1].transform.parent = splash.transform;
		splash.AddComponent<CFX_ShurikenThreadFix>();
		EngineHost.Frame();
		Assert.True(systems.All(ps => !ps.enableEmission && !ps.isPlaying));
		EngineHost.Frame();
		Assert.True(systems.All(ps => ps.enableEmission && ps.isPlaying));
	}

	[Fact]
	public void UnlockEditingFromTheContextMenuClearsLocked()
	{
		CFX_InspectorHelp help = new GameObject("Help").AddComponent<CFX_InspectorHelp>();
		help.Locked = true;
		// Calls the non-public method marked with the "Unlock editing" context menu, as the editor
		// would; Single fails unless exactly one method matches.
		typeof(CFX_InspectorHelp).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
			.Single(m => m.GetCustomAttribute<ContextMenu>() != null && m.GetCustomAttribute<ContextMenu>().menuItem == "Unlock editing").Invoke(help, null);
		Assert.False(help.Locked);
	}
}
