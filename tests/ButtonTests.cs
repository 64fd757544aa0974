/*
 * Drives a Button through the host's pointer and frame steps, and checks by the words a listener
 * logs which events the button posts and in what order: the double-click window, drags, the
 * disabled state, visual effects and how notifications reach observers. The constructor builds the
 * scene for each test and wires each of the button's event lists to post "Heard" with one kind
 * word. Touch presses and releases over two frames, and Heard empties the log, so each assertion
 * sees only what happened since the last one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

public class ButtonTests : GameTest
{
	public class Listener : MonoBehaviour
	{
		public List<string> Log = new List<string>();

		void Awake()
		{
			// Three names, three method forms: one takes ButtonEventArgs, one takes nothing, and
			// one is a coroutine taking object.
			NotificationCentre.AddObserver(this, "Heard");
			NotificationCentre.AddObserver(this, "Plain");
			NotificationCentre.AddObserver(this, "Later");
		}

		void Heard(ButtonEventArgs args) { Log.Add(args.Data); }
		void Plain() { Log.Add("plain"); }

		/// <summary>
		/// Logs only after a frame has passed, so the test expects this entry after a Host.Step,
		/// not when the notification is posted.
		/// </summary>
		IEnumerator Later(object args)
		{
			yield return null;
			Log.Add("later " + ((ButtonEventArgs)args).Data);
		}
	}

	private Button button;
	private Listener listener;
	private static readonly Vector2 Centre = new Vector2(640, 360);

	/// <summary>
	/// A camera, a button "B" in the middle of the screen whose every event posts "Heard" with its
	/// kind, and a listener that logs what it hears.
	/// </summary>
	public ButtonTests()
	{
		Host.RegisterScene("Buttons", () =>
		{
			GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			button = new GameObject("B").AddComponent<Button>();
			button.transform.localScale = new Vector3(2, 2, 1);
			button.gameObject.AddComponent<MeshFilter>();
			// The two arrays pair by index: each list gets one ButtonEvent whose data is the
			// matching word, so the log reads as the sequence of events that fired.
			List<ButtonEvent>[] lists = { button.DownEvent, button.PressEvent, button.UpEvent, button.ClickEvent, button.DoubleClick, button.ClickCancelEvent, button.DisableClick, button.GotFocusEvent, button.LostFocusEvent };
			string[] kinds = { "down", "press", "up", "click", "double", "cancel", "disabled", "focus", "lost" };
			for (int i = 0; i < lists.Length; i++)
			{
				lists[i].Add(new ButtonEvent { Function = "Heard", EventData = new ButtonEventArgs { Data = kinds[i] } });
			}
			listener = new GameObject("Listener").AddComponent<Listener>();
		});
		Host.LoadScene("Buttons");
		// The first test expects taps to be heard only while the current layer is this one.
		GameEngine.CurrentLayer = "Base";
		Host.Step();
	}

	/// <summary>
	/// Empties the log after reading it, so later assertions are not polluted by earlier events.
	/// </summary>
	private string Heard()
	{
		string log = string.Join(" ", listener.Log);
		listener.Log.Clear();
		return log;
	}

	private static void Touch(Vector2 down, Vector2 up)
	{
		// Press and release fall on separate frames because Input reports only the state the host
		// fed for the current frame.
		Host.Pointer(down, true);
		Host.Step();
		Host.Pointer(up, false);
		Host.Step();
	}

	[Fact]
	public void TapPostsFocusDownPressUpAndClickOnTheActiveLayerOnly()
	{
		Touch(Centre, Centre);
		Assert.Equal("focus down press up click", Heard());
		GameEngine.CurrentLayer = "Other";
		// Thread.Sleep adds no game time, so this wait lets the next tap land outside the
		// double-click window.
		Thread.Sleep(250);
		Touch(Centre, Centre);
		Assert.Equal(string.Empty, Heard());
	}

	[Fact]
	public void ASecondTapWithinAFifthOfASecondIsADoubleClick()
	{
		Touch(Centre, Centre);
		Touch(Centre, Centre);
		// The second tap, inside the window, ends in double instead of click.
		Assert.Equal("focus down press up click focus down press up double", Heard());
		Thread.Sleep(250);
		Touch(Centre, Centre);
		// After the wait the window has closed, so the tap again ends in up click.
		Assert.EndsWith("up click", Heard());
	}

	[Fact]
	public void ADragOrAReleaseOutsidePostsNoClick()
	{
		button.IsClickOnDragSlide = false;
		// Released 40 pixels right of centre with click-on-slide off: up is posted but no click.
		Touch(Centre, new Vector2(680, 360));
		Assert.Equal("focus down press up", Heard());
		Touch(Centre, new Vector2(0, 0));
		// Released at the screen corner: lost and cancel replace up.
		Assert.Equal("focus down press lost cancel", Heard());
	}

	[Fact]
	public void ADisabledButtonPostsOnlyItsDisabledClickAndIgnoresSelection()
	{
		Texture2D grey = new Texture2D(1, 1);
		button.DisableEffect.IsEffect = true;
		button.DisableEffect.Texture = grey;
		// Disabled before the selection attempt, so the test expects SetSelcted to be ignored.
		button.SetDisable(true);
		button.SetSelcted(true);
		Touch(Centre, Centre);
		Assert.Equal("disabled", Heard());
		Assert.False(button.IsSelected);
		Assert.Same(grey, button.GetComponent<Renderer>().material.mainTexture);
	}

	[Fact]
	public void EffectsFollowThePointerAndTheSelection()
	{
		Texture2D hover = new Texture2D(1, 1), selected = new Texture2D(1, 1);
		Mesh regular = new Mesh();
		button.HoverEffect.IsEffect = button.SelectedEffect.IsEffect = button.RegularEffect.IsEffect = button.ClickEffect.IsEffect = true;
		button.HoverEffect.Texture = hover;
		button.SelectedEffect.Texture = selected;
		button.RegularEffect.Mesh = regular;
		GameObject child = new GameObject("Child");
		child.AddComponent<MeshRenderer>();
		child.AddComponent<MeshFilter>();
		Mesh childMesh = new Mesh();
		button.RegularEffect.ChildObjects.Add(new ButtonChildEffect { IsEffect = true, Child = child, Mesh = childMesh });
		button.ClickEffect.IsScaleEffect = true;
		button.ClickEffect.ButtonScale = new Vector3(3, 3, 1);
		button.ClickEffect.scaleEffectTime = 0.5f;
		// Hover needs the pointer over the button with no button held.
		Host.Pointer(Centre, false);
		Host.Step();
		Assert.Same(hover, button.GetComponent<Renderer>().material.mainTexture);
		Host.Pointer(Centre, true);
		// Held for 0.6 s, longer than the 0.5 s scaleEffectTime, so the exact 3, 3, 1 check can
		// pass.
		Run(0.6f);
		Assert.Equal(new Vector3(3, 3, 1), button.transform.localScale);
		Host.Pointer(Centre, false);
		Host.Step();
		Assert.Same(regular, button.GetComponent<MeshFilter>().mesh);
		Assert.Same(childMesh, child.GetComponent<MeshFilter>().mesh);
		button.SetSelcted(true);
		Assert.Same(selected, button.GetComponent<Renderer>().material.mainTexture);
	}

	[Fact]
	public void NotificationsReachEachMethodFormAndSkipDestroyedObservers()
	{
		// Plain logs at post time, while Later logs only after the next step.
		NotificationCentre.PostNotification(new Notification(button, "Plain"));
		NotificationCentre.PostNotification(new Notification(button, "Later", new ButtonEventArgs { Data = "x" }));
		Assert.Equal("plain", Heard());
		Host.Step();
		Assert.Equal("later x", Heard());
		// The step lets the destruction finish, so the next post finds no live observer.
		Object.Destroy(listener.gameObject);
		Host.Step();
		NotificationCentre.PostNotification(new Notification(button, "Plain"));
		Assert.Equal(string.Empty, Heard());
	}
}
