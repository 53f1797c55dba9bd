/*
 * Describes one immediate-mode GUI control, either a button or a label, whose pixel rect can be
 * worked out from screen percentages, drawn by several Display methods, optionally animated, and
 * saved to or loaded from XML attributes. In play mode, each Update looks up a CurvesManagerScr
 * until one is found. Once found, Update advances or restarts the translate and scale animations
 * using unscaled real time, then calls OnReset. OnReset rebuilds rect from rectRatio when
 * useRation is set. The animations write only into rectRatio, so they reach the screen through
 * that OnReset step. The static scale factors and selControl are shared by every instance, and
 * selControl is the one control that UpdateSelectedControl nudges with the arrow axes and Space.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Globalization;

[System.Serializable]
public class ControlBase
{
	/// <summary>
	/// Chooses how Draw renders the control: a button with no text, or a label that shows text.
	/// </summary>
	public ControlBase.CONTROLTYPE Controltype;

	/// <summary>
	/// While set, OnScaleInitialize and OnScaleAnim do nothing.
	/// </summary>
	private bool forceStopScaleAnim;

	public string controlName = string.Empty;

	/// <summary>
	/// Marks this control as the one UpdateSelectedControl edits; OnReset makes it selControl and
	/// clears the flag on the previously selected control.
	/// </summary>
	public bool moveOnGUI;

	/// <summary>
	/// Starts true, and while it is set, OnTranslateInitialize and OnTranslateAnim do nothing.
	/// </summary>
	private bool forceStopTransAnim = true;

	/// <summary>
	/// Pixel rectangle passed to the GUI calls; every OnReset overwrites it from rectRatio while
	/// useRation is true.
	/// </summary>
	public UnityEngine.Rect rect = default(UnityEngine.Rect);

	/// <summary>
	/// Percentages of screen size; x and y locate the centre of the control, not its corner,
	/// because OnReset subtracts half the size.
	/// </summary>
	public UnityEngine.Rect rectRatio = new UnityEngine.Rect(10f, 10f, 10f, 10f);

	/// <summary>
	/// When true, rect is recomputed from rectRatio, and UpdateSelectedControl edits rectRatio in
	/// 0.04 steps instead of rect in 1-pixel steps.
	/// </summary>
	public bool useRation = true;

	public string text = string.Empty;

	public bool enable = true;

	public bool show = true;

	[UnityEngine.HideInInspector]
	public UnityEngine.GUIStyle style = new UnityEngine.GUIStyle();

	[UnityEngine.HideInInspector]
	private UnityEngine.GUIStyle disableStyle = new UnityEngine.GUIStyle();

	[UnityEngine.HideInInspector]
	public bool isFocused;

	[UnityEngine.HideInInspector]
	public int focusIndex = -1;

	[UnityEngine.HideInInspector]
	public bool useHover = true;

	[UnityEngine.HideInInspector]
	public bool scaleAnimOnFocus;

	/// <summary>
	/// Switched off while a translate animation runs, so a start position outside 0–100 is not
	/// clamped back.
	/// </summary>
	private bool clampPosition = true;

	private bool clampWidth = true;

	/// <summary>
	/// Screen height divided by 768, shared by all controls and rewritten by every constructor; for
	/// example, a 1536-pixel-high screen gives 2.
	/// </summary>
	public static float scalefactor;

	/// <summary>
	/// Screen width divided by 1024, used for widths by PropotinatemScale.
	/// </summary>
	public static float xscalefactor;

	private static float IDEAL_WIDTH;

	private static float IDEAL_HIEGHT;

	public UnityEngine.Texture2D icontexture;

	public UnityEngine.Texture2D icon_selectTexture;

	public bool useCurveToTranslate = true;

	public bool useCurveToScale = true;

	public bool translateAnim;

	public float translateXStart;

	public float translateYStart;

	/// <summary>
	/// Set from translateAnim when the translation starts and cleared when both axes finish;
	/// OnUpdateAnim steps the translation only while it is true.
	/// </summary>
	private bool transAnimOnStart;

	private bool transXAnimDone;

	private bool transYAnimDone;

	/// <summary>
	/// Target ratio position that the translation moves back to; a value of zero is treated as not
	/// yet captured.
	/// </summary>
	private float transXInitial;

	private float transYInitial;

	/// <summary>
	/// Real time at which the current curve phase began; each approach step resets it, so the curve
	/// plays from its start once the control is within range.
	/// </summary>
	private float transStartTime;

	public bool scaleAnim;

	public bool scaleAnimLoop = true;

	private bool scaleInitialized;

	private float scaleXInitial;

	private float scaleYInitial;

	private float scaleStartTime;

	private CurvesManagerScr curvMng;

	/// <summary>
	/// Seconds of unscaled real time between the last two Update calls in play mode.
	/// </summary>
	private float realDelta;

	private float lastRealTime;

	/// <summary>
	/// The single control currently edited from the keyboard, shared across all instances.
	/// </summary>
	public static ControlBase selControl = null;

	public enum CONTROLTYPE
	{
		BUTTON,
		LABEL
	}

	/// <summary>
	/// Recomputes the shared scale factors from the current screen size; Screen.height is an int,
	/// but dividing by a float keeps the fraction.
	/// </summary>
	public ControlBase()
	{
		ControlBase.IDEAL_WIDTH = 1024f;
		ControlBase.IDEAL_HIEGHT = 768f;
		ControlBase.scalefactor = UnityEngine.Screen.height / ControlBase.IDEAL_HIEGHT;
		ControlBase.xscalefactor = UnityEngine.Screen.width / ControlBase.IDEAL_WIDTH;
	}

	/// <summary>
	/// Converts a percentage of screen width to pixels; for example, 25 on a 1024-wide screen gives
	/// 256.
	/// </summary>
	public static float GetPrecentofXcreen(float value)
	{
		return UnityEngine.Screen.width * value / 100f;
	}

	public static float GetPercentYvalue(float value)
	{
		return UnityEngine.Screen.height * value / 100f;
	}

	/// <summary>
	/// Places the top-left corner at percentages x and y, and sizes the control from its normal
	/// background texture times the height factor, so both sides scale alike and the texture keeps
	/// its aspect; the background must be set.
	/// </summary>
	public static void UniformScale(ref ControlBase control, float x, float y)
	{
		control.rect.x = ControlBase.GetPrecentofXcreen(x);
		control.rect.y = ControlBase.GetPercentYvalue(y);
		control.rect.width = control.style.normal.background.width * ControlBase.scalefactor;
		control.rect.height = control.style.normal.background.height * ControlBase.scalefactor;
	}

	/// <summary>
	/// Works like the overload above, but scales the given base width and height by the height
	/// factor.
	/// </summary>
	public static void UniformScale(ref ControlBase control, float x, float y, float w, float h)
	{
		control.rect.x = ControlBase.GetPrecentofXcreen(x);
		control.rect.y = ControlBase.GetPercentYvalue(y);
		control.rect.width = w * ControlBase.scalefactor;
		control.rect.height = h * ControlBase.scalefactor;
	}

	/// <summary>
	/// Scales width by the width factor and height by the height factor, so the control stretches
	/// with the screen's aspect ratio; it needs a background texture.
	/// </summary>
	public static void PropotinatemScale(ref ControlBase control, float x, float y)
	{
		control.rect.x = ControlBase.GetPrecentofXcreen(x);
		control.rect.y = ControlBase.GetPercentYvalue(y);
		control.rect.width = control.style.normal.background.width * ControlBase.xscalefactor;
		control.rect.height = control.style.normal.background.height * ControlBase.scalefactor;
	}

	public static void PropotinatemScale(ref ControlBase control, float x, float y, float width, float height)
	{
		control.rect.x = ControlBase.GetPrecentofXcreen(x);
		control.rect.y = ControlBase.GetPercentYvalue(y);
		control.rect.width = width * ControlBase.xscalefactor;
		control.rect.height = height * ControlBase.scalefactor;
	}

	/// <summary>
	/// Any enum value outside the two listed cases leaves Controltype unchanged.
	/// </summary>
	public void SetControlType(ControlBase.CONTROLTYPE type)
	{
		switch (type)
		{
		case ControlBase.CONTROLTYPE.BUTTON:
			this.Controltype = ControlBase.CONTROLTYPE.BUTTON;
			break;
		case ControlBase.CONTROLTYPE.LABEL:
			this.Controltype = ControlBase.CONTROLTYPE.LABEL;
			break;
		}
	}

	/// <summary>
	/// Returns true only on the frame a button is clicked, and labels always return false; buttons
	/// are drawn without text.
	/// </summary>
	public bool Draw()
	{
		switch (this.Controltype)
		{
		case ControlBase.CONTROLTYPE.BUTTON:
			if (UnityEngine.GUI.Button(this.rect, string.Empty, this.style))
			{
				return true;
			}
			break;
		case ControlBase.CONTROLTYPE.LABEL:
			UnityEngine.GUI.Label(this.rect, this.text, this.style);
			break;
		}
		return false;
	}

	/// <summary>
	/// Sets the pixel rect directly; when useRation is true, the next OnReset replaces it from
	/// rectRatio.
	/// </summary>
	public void Set(string cntName, float xVal, float yVal, float widthVal, float heightVal)
	{
		this.controlName = cntName;
		this.rect.x = xVal;
		this.rect.y = yVal;
		this.rect.width = widthVal;
		this.rect.height = heightVal;
	}

	/// <summary>
	/// Unlike Set, recomputes rect immediately through OnReset.
	/// </summary>
	public void SetRatio(string cntName, float xVal, float yVal, float widthVal, float heightVal)
	{
		this.controlName = cntName;
		this.rectRatio.x = xVal;
		this.rectRatio.y = yVal;
		this.rectRatio.width = widthVal;
		this.rectRatio.height = heightVal;
		this.OnReset();
	}

	public void Set(string cntName, UnityEngine.Rect rec)
	{
		this.controlName = cntName;
		this.rect.Set(rec.x, rec.y, rec.width, rec.height);
	}

	public void Set(string cntName, UnityEngine.Rect rec, UnityEngine.Rect recRatio)
	{
		this.controlName = cntName;
		this.rect.Set(rec.x, rec.y, rec.width, rec.height);
		this.rectRatio.Set(recRatio.x, recRatio.y, recRatio.width, recRatio.height);
	}

	/// <summary>
	/// Keeps selControl in step with moveOnGUI, clamps rectRatio and converts it to pixels, then
	/// refreshes the disabled style's background. Example on a 1024×768 screen with rectRatio (50,
	/// 50, 20, 10): width is 204.8, height 76.8, x is 512 − 102.4 = 409.6 and y is 384 − 38.4 =
	/// 345.6.
	/// </summary>
	public void OnReset()
	{
		if (this.moveOnGUI)
		{
			if (ControlBase.selControl != null)
			{
				// Taking over the selection clears moveOnGUI on the previous control, so only one
				// control stays movable.
				if (!object.ReferenceEquals(ControlBase.selControl, this))
				{
					ControlBase.selControl.moveOnGUI = false;
					ControlBase.selControl = this;
				}
			}
			else
			{
				ControlBase.selControl = this;
			}
		}
		if (this.useRation)
		{
			if (this.clampPosition)
			{
				this.rectRatio.x = Mathf.Clamp(this.rectRatio.x, 0f, 100f);
				this.rectRatio.y = Mathf.Clamp(this.rectRatio.y, 0f, 100f);
			}
			if (this.clampWidth)
			{
				this.rectRatio.width = Mathf.Clamp(this.rectRatio.width, 0f, 100f);
				this.rectRatio.height = Mathf.Clamp(this.rectRatio.height, 0f, 100f);
			}
			this.rect.width = UnityEngine.Screen.width * this.rectRatio.width / 100f;
			this.rect.height = UnityEngine.Screen.height * this.rectRatio.height / 100f;
			this.rect.x = UnityEngine.Screen.width * this.rectRatio.x / 100f - this.rect.width / 2f;
			this.rect.y = UnityEngine.Screen.height * this.rectRatio.y / 100f - this.rect.height / 2f;
		}
		if (this.style != null && this.style.normal.background != null)
		{
			this.disableStyle.normal.background = this.style.normal.background;
		}
	}

	/// <summary>
	/// Draws with the default skin; a disabled control shows as a box and never reports a press,
	/// and a hidden one draws nothing.
	/// </summary>
	public bool DisplayButtonText()
	{
		if (!this.show)
		{
			return false;
		}
		if (this.enable)
		{
			if (UnityEngine.GUI.Button(this.rect, this.text))
			{
				return true;
			}
		}
		else
		{
			UnityEngine.GUI.Box(this.rect, this.text);
		}
		return false;
	}

	/// <summary>
	/// Besides a mouse click, a focused control counts as pressed when Return is released during
	/// the Repaint event, and it is redrawn in its hover state so keyboard focus stays visible.
	/// </summary>
	public bool DisplayButtonStyle()
	{
		if (!this.show)
		{
			return false;
		}
		if (this.enable)
		{
			if (UnityEngine.GUI.Button(this.rect, string.Empty, this.style))
			{
				return true;
			}
			if (this.isFocused)
			{
				// Checking for Repaint limits the key test to one GUI event per frame, since OnGUI
				// runs several times per frame while GetKeyUp stays true for the whole frame.
				bool pressed = UnityEngine.Input.GetKeyUp(KeyCode.Return) && UnityEngine.Event.current.type == EventType.Repaint;
				if (UnityEngine.Event.current.type == EventType.Repaint && this.useHover)
				{
					// The flags passed here are isHover true, isActive equal to pressed, on false
					// and hasKeyboardFocus true.
					this.style.Draw(this.rect, string.Empty, true, pressed, false, true);
				}
				return pressed;
			}
		}
		else
		{
			UnityEngine.GUI.Box(this.rect, string.Empty, this.disableStyle);
		}
		return false;
	}

	/// <summary>
	/// Works like DisplayButtonStyle but shows text on the button and in the focus redraw; the
	/// disabled box shows no text.
	/// </summary>
	public bool DisplayButtonStyleText()
	{
		if (!this.show)
		{
			return false;
		}
		if (this.enable)
		{
			if (UnityEngine.GUI.Button(this.rect, this.text, this.style))
			{
				return true;
			}
			if (this.isFocused)
			{
				bool pressed = UnityEngine.Input.GetKeyUp(KeyCode.Return) && UnityEngine.Event.current.type == EventType.Repaint;
				if (UnityEngine.Event.current.type == EventType.Repaint && this.useHover)
				{
					this.style.Draw(this.rect, this.text, true, pressed, false, true);
				}
				return pressed;
			}
		}
		else
		{
			UnityEngine.GUI.Box(this.rect, string.Empty, this.disableStyle);
		}
		return false;
	}

	public void DisplayLableStyle()
	{
		UnityEngine.GUI.Label(this.rect, this.text, this.style);
	}

	/// <summary>
	/// text is passed by reference, so TextList.GetString can write the entry for strEnum straight
	/// into it.
	/// </summary>
	public void UpdateText(AppStrings strEnum)
	{
		TextList.GetString(strEnum, ref this.text);
	}

	public void OnReset(string cntName)
	{
		this.controlName = cntName;
		this.OnReset();
	}

	/// <summary>
	/// A nonzero translateXStart or translateYStart makes that axis start from the given ratio
	/// position and move back to where it was; zero leaves the axis marked done. Example: with
	/// rectRatio.x at 50 and translateXStart at -20, the centre starts off the left edge and then
	/// animates back to 50.
	/// </summary>
	private void OnTranslateInitialize()
	{
		if (!this.forceStopTransAnim)
		{
			this.transAnimOnStart = this.translateAnim;
			this.transXAnimDone = true;
			this.transYAnimDone = true;
			if (this.translateXStart != 0f)
			{
				this.transStartTime = UnityEngine.Time.realtimeSinceStartup;
				this.transXAnimDone = false;
				// Captured only once, so a restart from Update does not take the shifted start
				// position as the target.
				if (this.transXInitial == 0f)
				{
					this.transXInitial = this.rectRatio.x;
				}
				this.rectRatio.x = this.translateXStart;
				this.clampPosition = false;
			}
			if (this.translateYStart != 0f)
			{
				this.transStartTime = UnityEngine.Time.realtimeSinceStartup;
				this.transYAnimDone = false;
				if (this.transYInitial == 0f)
				{
					this.transYInitial = this.rectRatio.y;
				}
				this.rectRatio.y = this.translateYStart;
				this.clampPosition = false;
			}
			this.OnReset();
		}
	}

	/// <summary>
	/// Moves each unfinished axis toward its stored target, and once both are done it restores
	/// clamping and stops the animation. In curve mode, the control approaches at curveSpeed until
	/// it is within diff, then plays the curve as an offset from the target for its duration.
	/// Without a curve, it moves at speed and snaps to the target once within 0.2.
	/// </summary>
	private void OnTranslateAnim()
	{
		if (!this.forceStopTransAnim)
		{
			if (this.transXAnimDone && this.transYAnimDone)
			{
				this.clampPosition = true;
				this.transAnimOnStart = false;
				this.OnReset();
			}
			else
			{
				if (!this.transXAnimDone)
				{
					if (this.useCurveToTranslate)
					{
						if (Mathf.Abs(this.transXInitial - this.rectRatio.x) > this.curvMng.transX.diff)
						{
							float step = this.curvMng.transX.curveSpeed * this.realDelta;
							// The step turns negative when the control sits past the target, so it
							// always heads toward it. Example: with target 50, current 80, speed
							// 100 and delta 0.016, the step is −1.6 and the position becomes 78.4.
							if (this.transXInitial < this.rectRatio.x)
							{
								step *= -1f;
							}
							this.rectRatio.x += step;
							this.transStartTime = UnityEngine.Time.realtimeSinceStartup;
						}
						else if (this.transStartTime + this.curvMng.transX.duration > UnityEngine.Time.realtimeSinceStartup)
						{
							this.rectRatio.x = this.transXInitial + this.curvMng.transX.curve.Evaluate(UnityEngine.Time.realtimeSinceStartup - this.transStartTime);
						}
						else
						{
							this.transXAnimDone = true;
						}
					}
					else if (Mathf.Abs(this.transXInitial - this.rectRatio.x) > 0.2f)
					{
						float step = this.curvMng.transX.speed * this.realDelta;
						if (this.transXInitial < this.rectRatio.x)
						{
							step *= -1f;
						}
						this.rectRatio.x += step;
					}
					else
					{
						this.rectRatio.x = this.transXInitial;
						this.transXAnimDone = true;
					}
				}
				if (!this.transYAnimDone)
				{
					if (this.useCurveToTranslate)
					{
						if (Mathf.Abs(this.transYInitial - this.rectRatio.y) > this.curvMng.transY.diff)
						{
							float step = this.curvMng.transY.curveSpeed * this.realDelta;
							if (this.transYInitial < this.rectRatio.y)
							{
								step *= -1f;
							}
							this.rectRatio.y += step;
							this.transStartTime = UnityEngine.Time.realtimeSinceStartup;
						}
						else if (this.transStartTime + this.curvMng.transY.duration > UnityEngine.Time.realtimeSinceStartup)
						{
							this.rectRatio.y = this.transYInitial + this.curvMng.transY.curve.Evaluate(UnityEngine.Time.realtimeSinceStartup - this.transStartTime);
						}
						else
						{
							this.transYAnimDone = true;
						}
					}
					else if (Mathf.Abs(this.transYInitial - this.rectRatio.y) > 0.2f)
					{
						float step = this.curvMng.transY.speed * this.realDelta;
						if (this.transYInitial < this.rectRatio.y)
						{
							step *= -1f;
						}
						this.rectRatio.y += step;
					}
					else
					{
						this.rectRatio.y = this.transYInitial;
						this.transYAnimDone = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Records the current size as the base that the scale curve adds to, and notes when the loop
	/// began.
	/// </summary>
	private void OnScaleInitialize()
	{
		if (!this.forceStopScaleAnim)
		{
			this.scaleXInitial = this.rectRatio.width;
			this.scaleYInitial = this.rectRatio.height;
			this.scaleStartTime = UnityEngine.Time.realtimeSinceStartup;
			this.scaleInitialized = true;
			this.OnReset();
		}
	}

	private void OnScaleAnim()
	{
		if (!this.forceStopScaleAnim)
		{
			if (!this.scaleInitialized)
			{
				this.OnScaleInitialize();
			}
			// A zero base width or height skips the animation.
			if (this.scaleAnimLoop && this.scaleXInitial != 0f && this.scaleYInitial != 0f)
			{
				float elapsed = UnityEngine.Time.realtimeSinceStartup - this.scaleStartTime;
				this.rectRatio.width = this.scaleXInitial + this.curvMng.scaleX.curve.Evaluate(elapsed);
				// Height also reads the scaleX curve, multiplied by 1.25.
				this.rectRatio.height = this.scaleYInitial + this.curvMng.scaleX.curve.Evaluate(elapsed) * 1.25f;
				// Restarts the loop time once the curve's duration has passed.
				if (this.scaleStartTime + this.curvMng.scaleX.duration < UnityEngine.Time.realtimeSinceStartup)
				{
					this.scaleStartTime = UnityEngine.Time.realtimeSinceStartup;
				}
			}
		}
	}

	/// <summary>
	/// Does nothing until a CurvesManagerScr has been found; it resets lastRealTime so the next
	/// delta is measured from now.
	/// </summary>
	public void OnInitializeAnim()
	{
		if (this.curvMng != null)
		{
			this.lastRealTime = UnityEngine.Time.realtimeSinceStartup;
			if (this.translateAnim)
			{
				this.OnTranslateInitialize();
			}
			if (this.scaleAnim)
			{
				this.OnScaleInitialize();
			}
		}
	}

	/// <summary>
	/// Runs the scale step when scaleAnim is on or a focused control scales on focus. When neither
	/// applies, it restores the recorded size and clears the flag, so the next focus captures a
	/// fresh base.
	/// </summary>
	private void OnUpdateAnim()
	{
		if (this.transAnimOnStart)
		{
			this.OnTranslateAnim();
		}
		if (this.scaleAnim || (this.isFocused && this.scaleAnimOnFocus))
		{
			this.OnScaleAnim();
		}
		if (this.scaleInitialized && !this.scaleAnim && !this.isFocused)
		{
			this.rectRatio.width = this.scaleXInitial;
			this.rectRatio.height = this.scaleYInitial;
			this.scaleInitialized = false;
		}
	}

	/// <summary>
	/// Works only in play mode. A gap of more than 0.1 s since the last call, such as after a
	/// pause, restarts the animations instead of jumping them forward.
	/// </summary>
	public void Update()
	{
		if (UnityEngine.Application.isPlaying)
		{
			if (this.curvMng == null)
			{
				// FindObjectOfType searches the scene, and the search repeats only while no
				// manager has been found.
				this.curvMng = (CurvesManagerScr)UnityEngine.Object.FindObjectOfType(typeof(CurvesManagerScr));
				if (this.curvMng != null)
				{
					this.OnInitializeAnim();
				}
			}
			else
			{
				this.realDelta = UnityEngine.Time.realtimeSinceStartup - this.lastRealTime;
				this.lastRealTime = UnityEngine.Time.realtimeSinceStartup;
				if (this.realDelta > 0.1f)
				{
					this.OnInitializeAnim();
				}
				else
				{
					this.OnUpdateAnim();
				}
			}
			// Runs after the animation step, so rect reflects the new rectRatio in the same frame.
			this.OnReset();
		}
	}

	/// <summary>
	/// Focus is assigned after the update, so a change in currFocus affects animation from the next
	/// call onward.
	/// </summary>
	public virtual void Update(int currFocus, bool setHover)
	{
		this.Update();
		this.isFocused = (currFocus == this.focusIndex);
	}

	/// <summary>
	/// Writes attributes onto the element the writer currently has open, so the caller must start
	/// that element first; always returns true.
	/// </summary>
	public bool WriteToXML(ref XmlTextWriter writer)
	{
		// Rect numbers are written and read with the invariant culture, so a comma decimal
		// separator cannot break the comma-separated format.
		writer.WriteAttributeString("rect", string.Concat(new object[]
		{
			this.rect.x.ToString(CultureInfo.InvariantCulture),
			",",
			this.rect.y.ToString(CultureInfo.InvariantCulture),
			",",
			this.rect.width.ToString(CultureInfo.InvariantCulture),
			",",
			this.rect.height.ToString(CultureInfo.InvariantCulture)
		}));
		writer.WriteAttributeString("rectRatio", string.Concat(new object[]
		{
			this.rectRatio.x.ToString(CultureInfo.InvariantCulture),
			",",
			this.rectRatio.y.ToString(CultureInfo.InvariantCulture),
			",",
			this.rectRatio.width.ToString(CultureInfo.InvariantCulture),
			",",
			this.rectRatio.height.ToString(CultureInfo.InvariantCulture)
		}));
		writer.WriteAttributeString("translateAnim", this.translateAnim.ToString());
		writer.WriteAttributeString("useCurveToTranslate", this.useCurveToTranslate.ToString());
		writer.WriteAttributeString("translateXStart", this.translateXStart.ToString());
		writer.WriteAttributeString("translateYStart", this.translateYStart.ToString());
		writer.WriteAttributeString("scaleAnim", this.scaleAnim.ToString());
		writer.WriteAttributeString("useCurveToScale", this.useCurveToScale.ToString());
		writer.WriteAttributeString("scaleAnimLoop", this.scaleAnimLoop.ToString());
		return true;
	}

	/// <summary>
	/// Walks the attributes of the reader's current element and ignores unknown names. rect is not
	/// recomputed here, so OnReset must run afterwards to apply rectRatio.
	/// </summary>
	public bool ReadFromXML(ref XmlTextReader reader)
	{
		while (reader.MoveToNextAttribute())
		{
			string name = reader.Name;
			switch (name)
			{
			case "rect":
			{
				// A value with fewer than four parts updates only the leading fields, and a
				// malformed number makes Convert.ToSingle throw.
				string[] parts = reader.Value.Split(new char[]
				{
					','
				});
				int i = 0;
				if (parts.Length > i)
				{
					this.rect.x = Convert.ToSingle(parts[i++], CultureInfo.InvariantCulture);
				}
				if (parts.Length > i)
				{
					this.rect.y = Convert.ToSingle(parts[i++], CultureInfo.InvariantCulture);
				}
				if (parts.Length > i)
				{
					this.rect.width = Convert.ToSingle(parts[i++], CultureInfo.InvariantCulture);
				}
				if (parts.Length > i)
				{
					this.rect.height = Convert.ToSingle(parts[i++], CultureInfo.InvariantCulture);
				}
				break;
			}
			case "rectRatio":
			{
				string[] parts = reader.Value.Split(new char[]
				{
					','
				});
				int i = 0;
				if (parts.Length > i)
				{
					this.rectRatio.x = Convert.ToSingle(parts[i++], CultureInfo.InvariantCulture);
				}
				if (parts.Length > i)
				{
					this.rectRatio.y = Convert.ToSingle(parts[i++], CultureInfo.InvariantCulture);
				}
				if (parts.Length > i)
				{
					this.rectRatio.width = Convert.ToSingle(parts[i++], CultureInfo.InvariantCulture);
				}
				if (parts.Length > i)
				{
					this.rectRatio.height = Convert.ToSingle(parts[i++], CultureInfo.InvariantCulture);
				}
				break;
			}
			case "translateAnim":
				// Convert.ToBoolean accepts "True" or "False" in any case, matching what
				// bool.ToString writes.
				this.translateAnim = Convert.ToBoolean(reader.Value);
				break;
			case "useCurveToTranslate":
				this.useCurveToTranslate = Convert.ToBoolean(reader.Value);
				break;
			case "translateXStart":
				this.translateXStart = Convert.ToSingle(reader.Value);
				break;
			case "translateYStart":
				this.translateYStart = Convert.ToSingle(reader.Value);
				break;
			case "scaleAnim":
				this.scaleAnim = Convert.ToBoolean(reader.Value);
				break;
			case "useCurveToScale":
				this.useCurveToScale = Convert.ToBoolean(reader.Value);
				break;
			case "scaleAnimLoop":
				this.scaleAnimLoop = Convert.ToBoolean(reader.Value);
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Applies one step per call to the selected control: arrows move it, and Space with arrows
	/// resizes it. Up lowers y because GUI y grows downward, and Space with up shrinks the height.
	/// Nothing changes when no control is selected.
	/// </summary>
	public static void UpdateSelectedControl()
	{
		float step = 1f;
		if (selControl != null)
		{
			float dx = 0f;
			float dy = 0f;
			float dWidth = 0f;
			float dHeight = 0f;
			if (selControl.useRation)
			{
				step = 0.04f;
			}
			if (UnityEngine.Input.GetAxis("Horizontal") > 0f)
			{
				if (UnityEngine.Input.GetKey(KeyCode.Space))
				{
					dWidth += step;
				}
				else
				{
					dx += step;
				}
			}
			else if (UnityEngine.Input.GetAxis("Horizontal") < 0f)
			{
				if (UnityEngine.Input.GetKey(KeyCode.Space))
				{
					dWidth -= step;
				}
				else
				{
					dx -= step;
				}
			}
			if (UnityEngine.Input.GetAxis("Vertical") > 0f)
			{
				if (UnityEngine.Input.GetKey(KeyCode.Space))
				{
					dHeight -= step;
				}
				else
				{
					dy -= step;
				}
			}
			else if (UnityEngine.Input.GetAxis("Vertical") < 0f)
			{
				if (UnityEngine.Input.GetKey(KeyCode.Space))
				{
					dHeight += step;
				}
				else
				{
					dy += step;
				}
			}
			if (selControl.useRation)
			{
				selControl.rectRatio.x += dx;
				selControl.rectRatio.y += dy;
				selControl.rectRatio.width += dWidth;
				selControl.rectRatio.height += dHeight;
			}
			else
			{
				selControl.rect.x += dx;
				selControl.rect.y += dy;
				selControl.rect.width += dWidth;
				selControl.rect.height += dHeight;
			}
		}
	}
}
