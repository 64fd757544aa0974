/*
 * Turns a MeshRenderer object into a touch button. Each frame, Update refreshes a screen rectangle
 * through GameEngine.GetBoundingRect and tests the _IxlaVelInput positions against it. From those
 * tests it posts focus, down, press, up, click, double-click, disable-click and cancel
 * notifications through NotificationCentre. The isMouseIn and isClickStarts fields carry state
 * between frames, so an up inside the rectangle only counts as a click after a down landed inside
 * it. ChangeButtonUI applies one ButtonEffects set, chosen by the disabled and selected flags, and
 * the classes below hold the serialized inspector data for these events and effects.
 */
using UnityEngine;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;

/// <summary>
/// Attach this Script to Button GameObject
/// This Script is Acting as Button
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class Button : MonoBehaviour
{
	#region Public members

	/// <summary>
	/// Camera used to project the transform into the screen rectangle. When left unset, Awake fills
	/// it from the object tagged MainCamera.
	/// </summary>
	public Camera RectCamera;
	/// <summary>
	/// When false, an up that moved 2.5% of screen width or more from the down, on either axis,
	/// counts as a drag and posts no click.
	/// </summary>
	public bool IsClickOnDragSlide = true;
	public bool IsDrowRectOnUpdate = false;
	public bool IsCheckDoubleClick = true;
	/// <summary>
	/// Real-time seconds between rect refreshes while IsDrowRectOnUpdate is false. With 0.2, the
	/// hit area of a moving button can trail its image by up to that long.
	/// </summary>
	public float RectDrawDealy = 0.2f;
	/// <summary>
	/// The button reacts only while GameEngine.CurrentLayer is one of these names.
	/// </summary>
	public List<string> Layer = new List<string>() { "Base" };
	public Rect TouchBufferPercent = new Rect(0, 0, 0, 0);

	public List<ButtonEvent> DownEvent;
	public List<ButtonEvent> PressEvent;
	public List<ButtonEvent> UpEvent;
	public List<ButtonEvent> ClickCancelEvent;
	public List<ButtonEvent> ClickEvent;
	/// <summary>
	/// Sent instead of ClickEvent when a completed click lands while the button is disabled.
	/// </summary>
	public List<ButtonEvent> DisableClick;
	public List<ButtonEvent> DoubleClick;
	public List<ButtonEvent> GotFocusEvent;
	public List<ButtonEvent> LostFocusEvent;

	public ButtonEffects RegularEffect;
	public ButtonEffects ClickEffect;
	public ButtonEffects HoverEffect;
	/// <summary>
	/// Built with the disabled constructor, so its default colour is half-grey at half alpha.
	/// IsEffect still starts false.
	/// </summary>
	public ButtonEffects DisableEffect = new ButtonEffects(true);
	public ButtonEffects SelectedEffect;
	public ButtonEffects SelectedHoverEffect;
	#endregion

	#region Private members

	private bool isDisabled;
	private bool isSelected = false;
	private bool isDrag = false;

	private TextMesh chkTextMesh;
	private MeshFilter meshFilter;

	private Rect rectButton;
	private Vector2 mouseDownPosition;

	/// <summary>
	/// Gates GotFocusEvent so it fires once per entry into the rect. It is cleared on lost focus
	/// and after each completed click.
	/// </summary>
	private bool isMouseIn = false;
	/// <summary>
	/// Set when a down lands inside the rect and cleared on an up. An up inside the rect is only
	/// treated as a click while this is set.
	/// </summary>
	private bool isClickStarts;

	private System.DateTime clickTime;
	/// <summary>
	/// Holds DateTime's default until the first counted up, so the first click is never taken as a
	/// double-click.
	/// </summary>
	private System.DateTime lastClickTime;
	private float lastRectDraw;
	#endregion

	#region Properties

	public bool IsSelected
	{
		get
		{
			return this.isSelected;
		}
	}

	public bool IsDisabled
	{
		get
		{
			return this.isDisabled;
		}
	}
	#endregion

	void Awake()
	{
		// Unity's bool conversion on Object is false for both a null camera and a destroyed one.
		if (!RectCamera)
		{
			this.RectCamera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		}
	}

	void Start()
	{
		this.DrawRect();
		lastRectDraw = Time.realtimeSinceStartup;
		// ChangeButtonUI checks this cache before swapping this object's mesh.
		this.chkTextMesh = gameObject.GetComponent<TextMesh>();
	}

	void Update()
	{
		// Outside the listed layers the rect is moved out of reach and all input handling is
		// skipped. State such as isClickStarts is kept until the layer becomes active again.
		if (!Layer.Contains(GameEngine.CurrentLayer))
		{
			this.rectButton = new Rect(int.MinValue, int.MinValue, int.MinValue, int.MinValue);
			return;
		}
		else
		{
			// Either refreshes every frame or throttles to one refresh per RectDrawDealy seconds.
			// Real time is used, so Time.timeScale has no effect.
			if (this.IsDrowRectOnUpdate)
			{
				this.DrawRect();
			}
			else if (Time.realtimeSinceStartup - lastRectDraw > RectDrawDealy)
			{
				lastRectDraw = Time.realtimeSinceStartup;
				this.DrawRect();
			}
		}

		if (_IxlaVelInput.IsTouchDown)
		{
			// Stored so the next up can be measured against it for drag detection.
			this.mouseDownPosition = _IxlaVelInput.TouchDown;
		}

		///Deside on VertScroll or Clicked
		if (_IxlaVelInput.IsTouchUp)
		{
			if (!IsClickOnDragSlide)
			{
				// Both axes are measured against screen width. On a 1080-pixel-wide screen the
				// limit is 27 pixels, so a 20-pixel move is a click and a 30-pixel move is a drag.
				if (Mathf.Abs(mouseDownPosition.x - _IxlaVelInput.TouchUp.x) < Screen.width * 0.025f && Mathf.Abs(mouseDownPosition.y - _IxlaVelInput.TouchUp.y) < Screen.width * 0.025f)
				{
					this.isDrag = false;
					///Next Is Click On Swipe
				}
				else
				{
					///Next Is Swipe
					this.isDrag = true;
				}
			}
		}

		if (this.rectButton.Contains(_IxlaVelInput.MousePosition))
		{
			// Focus fires only on the first frame inside the rect. A disabled button still sets
			// isMouseIn but shows no hover and posts nothing.
			if (this.isMouseIn == false)
			{
				if (!this.isDisabled)
				{
					this.ExecuteEvents(this.GotFocusEvent);
					if (!this.isSelected)
					{
						this.ChangeButtonUI(this.HoverEffect);
					}
					else
					{
						this.ChangeButtonUI(this.SelectedHoverEffect);
					}
				}
				this.isMouseIn = true;
			}
		}

		///Handle Down Events
		if (this.rectButton.Contains(_IxlaVelInput.TouchDown))
		{
			// isClickStarts limits DownEvent and the click look to once per press. It is set even
			// while disabled, so a disabled button can still reach DisableClick.
			if (!this.isDisabled && !isClickStarts)
			{
				this.ExecuteEvents(this.DownEvent);
				this.ChangeButtonUI(this.ClickEffect);
			}
			if (!isClickStarts)
			{
				isClickStarts = true;
			}
		}

		///Handle Pressed Events
		if (this.rectButton.Contains(_IxlaVelInput.TouchPressed))
		{
			// PressEvent posts on every frame the held position is inside the rect, not once.
			if (!this.isDisabled)
			{
				this.ExecuteEvents(this.PressEvent);
			}
		}

		///Handle Up Events
		if (this.rectButton.Contains(_IxlaVelInput.TouchUp))
		{
			if (!this.isDisabled)
			{
				this.ExecuteEvents(this.UpEvent);
			}
			// Completes a click only if the down was inside the rect too. The condition below
			// reduces to IsClickOnDragSlide || !isDrag.
			if (isClickStarts)
			{
				this.clickTime = System.DateTime.Now;
				///Making it click after Check
				if ((!IsClickOnDragSlide && !isDrag) || IsClickOnDragSlide)
				{
					if (!this.isDisabled)
					{
						// A double-click is an up within 0.2 s of the previous counted up. Ups at
						// 10.00 s and 10.15 s give Click then DoubleClick, and a third up at 10.30
						// s gives DoubleClick again.
						if ((clickTime - lastClickTime).TotalSeconds <= 0.2f && IsCheckDoubleClick)
						{
							///Handle DoubleClick Event
							this.ExecuteEvents(this.DoubleClick);
							///Done With DoubleClick Event
						}
						else
						{
							///Handle Click Event
							this.ExecuteEvents(this.ClickEvent);
							///Done With Click Event
						}
					}
					else
					{
						///Handle Disable Click Event
						this.ExecuteEvents(this.DisableClick);
						///Done With Disable Click Event
					}
				}
				// Updated even when the up was a drag, so a quick tap right after a drag counts as
				// a double-click.
				lastClickTime = clickTime;
				if (!this.isDisabled)
				{
					// Restores the resting look and clears focus, so the next frame spent inside
					// the rect raises GotFocusEvent again.
					this.CheckIsSelcted();
					this.isMouseIn = false;
				}
				else
				{
					this.ChangeButtonUI(this.DisableEffect);
					this.isMouseIn = false;
				}
			}
			// Cleared on any up inside the rect, even when no down started there.
			this.isClickStarts = false;
		}

		///Handle Button MouseOut Events
		if (!this.rectButton.Contains(_IxlaVelInput.MousePosition))
		{
			// Restores the base look, posts LostFocusEvent, then CheckIsSelcted reapplies that
			// same look.
			if (this.isMouseIn && !this.isDisabled)
			{
				if (!this.isSelected)
				{
					this.ChangeButtonUI(this.RegularEffect);
				}
				else
				{
					this.ChangeButtonUI(this.SelectedEffect);
				}
				this.isMouseIn = false;
				this.ExecuteEvents(this.LostFocusEvent);
				this.CheckIsSelcted();
			}
			///Handle ClickCancelEvent
			if (isClickStarts && _IxlaVelInput.IsTouchUp)
			{
				// An up outside the rect after a down inside it cancels the click. The flag is
				// cleared first so the cancel posts only once.
				isClickStarts = false;
				if (!this.isDisabled)
				{
					this.ExecuteEvents(this.ClickCancelEvent);
				}
			}
		}
	}

	/// <summary>
	/// Refreshes the rect as soon as the renderer is visible and restarts the throttle timer.
	/// </summary>
	void OnBecameVisible()
	{
		this.DrawRect();
		lastRectDraw = Time.realtimeSinceStartup;
	}

	void OnBecameInvisible()
	{
		this.CancelInvoke("DrawRect");
		// Moves the hit area out of reach while the renderer is not visible.
		rectButton = new Rect(int.MinValue, int.MinValue, int.MinValue, int.MinValue);
	}

	#region Interface

	/// <summary>
	/// Sets the Buttons Diable.
	/// </summary>
	/// <param name='value'>
	/// If set to <c>true</c> value.
	/// </param>
	public void SetDisable(bool value)
	{
		// Disabling shows DisableEffect. Enabling falls back to the regular or selected look.
		this.isDisabled = value;
		if (this.isDisabled)
		{
			this.ChangeButtonUI(this.DisableEffect);
		}
		else
		{
			this.CheckIsSelcted();
		}
	}

	/// <summary>
	/// Sets the Buttons select.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void SetSelcted(bool value)
	{
		// Ignored while disabled, so isSelected keeps its earlier value.
		if (this.isDisabled)
		{
			return;
		}

		this.isSelected = value;
		this.CheckIsSelcted();
	}
	#endregion

	/// <summary>
	/// Reapplies the regular or selected look. Does nothing while disabled, so DisableEffect stays
	/// in place.
	/// </summary>
	public void CheckIsSelcted()
	{
		if (this.isDisabled)
		{
			return;
		}

		if (!this.isSelected)
		{
			this.ChangeButtonUI(this.RegularEffect);
		}
		else
		{
			this.ChangeButtonUI(this.SelectedEffect);
		}
	}

	#region private methods

	private void DrawRect()
	{
		this.rectButton = GameEngine.GetBoundingRect(this.transform, this.RectCamera, this.TouchBufferPercent);
	}

	/// <summary>
	/// Executes the events.
	/// </summary>
	/// <param name='events'>
	/// Events.
	/// </param>
	private void ExecuteEvents(List<ButtonEvent> events)
	{
		// Before posting, each event's shared EventData is stamped with this button and its
		// GameObject. The Function string is sent as the notification's function name.
		foreach (ButtonEvent _event in events)
		{
			_event.EventData.Container = this.gameObject;
			_event.EventData.Sender = this;
			
			NotificationCentre.PostNotification(new Notification(this, _event.Function, _event.EventData));
		}
	}

	/// <summary>
	/// Changes the button UI.
	/// </summary>
	/// <param name='effect'>
	/// Effect.
	/// </param>
	private void ChangeButtonUI(ButtonEffects effect)
	{
		// IsEffect gates the colour, mesh, texture and scale changes on this object. The child
		// effects below run either way.
		if (effect.IsEffect)
		{
			this.gameObject.GetComponent<Renderer>().material.SetColor("_Color", effect.Color);

			// The mesh is swapped only when this object has no TextMesh.
			if (this.chkTextMesh == null && effect.Mesh != null)
			{
				meshFilter = this.gameObject.GetComponent<MeshFilter>();
				if (meshFilter != null)
				{
					meshFilter.mesh = effect.Mesh;
				}
			}
			
			if (effect.Texture != null)
			{
				this.gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", effect.Texture);
			}
			if (effect.IsScaleEffect)
			{
				// Animates to ButtonScale with a bouncing ease and ignores Time.timeScale, so the
				// animation still plays while the game is paused.
				iTween.ScaleTo(gameObject, iTween.Hash(
					"scale", effect.ButtonScale,
					"time", effect.scaleEffectTime,
					"islocal", effect.isLocalScale,
					"easetype", iTween.EaseType.easeOutBounce,
					"ignoretimescale", true));
			}
		}

		foreach (ButtonChildEffect _child in effect.ChildObjects)
		{
			if (_child.IsEffect && _child.Child != null)
			{
				_child.Child.GetComponent<Renderer>().material.SetColor("_Color", _child.Color);
				if (_child.Texture != null)
				{
					_child.Child.GetComponent<Renderer>().material.SetTexture("_MainTex", _child.Texture);
				}
				if (_child.Child.GetComponent<TextMesh>() == null && _child.Mesh != null)
				{
					meshFilter = _child.Child.GetComponent<MeshFilter>();
					if (meshFilter != null)
					{
						meshFilter.mesh = _child.Mesh;
					}
				}
			}
		}
	}
	#endregion

}

/// <summary>
/// Button event.
/// </summary>
[System.Serializable]
public class ButtonEvent
{
	/// <summary>
	/// Sent as the notification's function name. Empty by default.
	/// </summary>
	public string Function = string.Empty;
	public bool IsSound;
	public int SFXClipNo = -1;
	public ButtonEventArgs EventData;
}

/// <summary>
/// Button event arguments.
/// </summary>
[System.Serializable]
public class ButtonEventArgs
{
	public string Data;
	public GameObject ExtraGameObject;
	[HideInInspector]
	public Component Sender;
	[HideInInspector]
	public GameObject Container;

	/// <summary>
	/// Empty Data with no sender or container. ExecuteEvents fills Sender and Container before each
	/// post.
	/// </summary>
	public ButtonEventArgs()
		: this(null, string.Empty, null)
	{
	}

	public ButtonEventArgs(Component sender, string data, GameObject container)
	{
		Sender = sender;
		Data = data;
		Container = container;
	}
}

[System.Serializable]
public class ButtonEffects
{
	public bool IsEffect = false;

	public Mesh Mesh;
	public Texture Texture;
	public Color Color;

	public bool IsScaleEffect;
	public Vector3 ButtonScale;
	public float scaleEffectTime;
	public bool isLocalScale;

	public List<ButtonChildEffect> ChildObjects;

	private bool isDisable = false;

	public ButtonEffects()
		: this(false)
	{
	}

	/// <summary>
	/// The disabled variant starts half-grey at half alpha and the others start opaque white.
	/// IsEffect stays false either way, so the colour applies only once IsEffect is set.
	/// </summary>
	public ButtonEffects(bool disable)
	{
		this.IsEffect = false;
		this.isDisable = disable;
		if (!this.isDisable)
		{
			this.Color = new Color(1, 1, 1, 1f);
		}
		else
		{
			this.Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
	}

	/// <summary>
	/// Colour-only effect that is switched on at once.
	/// </summary>
	public ButtonEffects(Color mainColor)
	{
		this.isDisable = false;
		this.IsEffect = true;
		this.Color = mainColor;
	}

	/// <summary>
	/// Scale data only. IsEffect and IsScaleEffect stay false, and Color stays transparent black
	/// until set.
	/// </summary>
	public ButtonEffects(Vector3 scale, float time, bool isLocal)
	{
		this.ButtonScale = scale;
		this.scaleEffectTime = time;
		this.isLocalScale = isLocal;
	}
}

[System.Serializable]
public class ButtonChildEffect
{
	public bool IsEffect = false;

	public GameObject Child;

	public Mesh Mesh;
	public Texture Texture;
	public Color Color;

	private bool isDisable = false;

	public ButtonChildEffect()
		: this(false)
	{

	}

	/// <summary>
	/// Same colour defaults as ButtonEffects(bool), applied to a child object.
	/// </summary>
	public ButtonChildEffect(bool disable)
	{
		this.IsEffect = false;
		this.isDisable = disable;
		if (!this.isDisable)
		{
			this.Color = new Color(1, 1, 1, 1f);
		}
		else
		{
			this.Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
	}

	public ButtonChildEffect(Color mainColor)
	{
		this.isDisable = false;
		this.IsEffect = true;
		this.Color = mainColor;
	}
}
