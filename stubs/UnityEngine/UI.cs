// Stands in for Unity's UnityEngine.UI: plain components that hold their values and raise their events.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public virtual Material material { get; set; }
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform => (RectTransform)transform;

		/// <summary>
		/// This stub leaves the size unchanged, while Unity's Image and RawImage resize the rect to
		/// the pixel size of their sprite or texture.
		/// </summary>
		public virtual void SetNativeSize()
		{
		}

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			// The alpha is set at once and the duration and time-scale flag are ignored, while
			// Unity fades the alpha over the duration.
			Color c = color;
			c.a = alpha;
			color = c;
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable { get; set; } = true;
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3,
	}

	public class Text : MaskableGraphic
	{
		string m_text = "";

		public virtual string text
		{
			get { return m_text; }
			set { m_text = value ?? ""; }
		}

		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool supportRichText { get; set; } = true;
		public bool resizeTextForBestFit { get; set; }
		public float lineSpacing { get; set; } = 1f;

		// No font metrics: a character is taken as half the font size wide, a line as the font size high.
		public float preferredWidth
		{
			get
			{
				int longest = 0;
				foreach (string line in m_text.Split('\n'))
					longest = Mathf.Max(longest, line.Length);
				return longest * fontSize * 0.5f;
			}
		}

		public float preferredHeight => m_text.Split('\n').Length * fontSize * lineSpacing;
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3,
		}

		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get; set; }
		public Type type { get; set; }
		public float fillAmount { get; set; } = 1f;
		public bool preserveAspect { get; set; }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public Graphic targetGraphic { get; set; }

		public virtual void Select()
		{
			EventSystem.current?.SetSelectedGameObject(gameObject);
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		// A click reaches the listeners only while the button can be pressed, as in Unity.
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && interactable)
				onClick.Invoke();
		}
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool m_isOn;
		ToggleGroup m_group;

		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public Graphic graphic { get; set; }

		public ToggleGroup group
		{
			get { return m_group; }
			set
			{
				m_group?.m_toggles.Remove(this);
				m_group = value;
				m_group?.m_toggles.Add(this);
			}
		}

		public bool isOn
		{
			get { return m_isOn; }
			set
			{
				if (m_isOn == value)
					return;
				if (!value && m_group != null && !m_group.allowSwitchOff && !m_group.m_switching)
					return;
				m_isOn = value;
				if (value)
					m_group?.NotifyToggleOn(this);
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		internal readonly System.Collections.Generic.List<Toggle> m_toggles = new System.Collections.Generic.List<Toggle>();
		internal bool m_switching;

		public bool allowSwitchOff { get; set; }

		public void NotifyToggleOn(Toggle toggle)
		{
			m_switching = true;
			foreach (Toggle t in m_toggles.ToArray())
				if (t != toggle)
					t.isOn = false;
			m_switching = false;
		}

		public bool AnyTogglesOn() => m_toggles.Exists(t => t.isOn);

		public void SetAllTogglesOff()
		{
			m_switching = true;
			foreach (Toggle t in m_toggles.ToArray())
				t.isOn = false;
			m_switching = false;
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		float m_value;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		public bool wholeNumbers { get; set; }

		public float value
		{
			get { return m_value; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (wholeNumbers)
					v = Mathf.Round(v);
				if (v == m_value)
					return;
				m_value = v;
				onValueChanged.Invoke(v);
			}
		}

		public float normalizedValue
		{
			get { return Mathf.InverseLerp(minValue, maxValue, value); }
			set { this.value = Mathf.Lerp(minValue, maxValue, value); }
		}
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string>
		{
		}

		public class OnChangeEvent : UnityEvent<string>
		{
		}

		public enum ContentType
		{
			Standard = 0,
			Alphanumeric = 2,
			IntegerNumber = 3,
			Password = 7,
		}

		string m_text = "";

		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public int characterLimit { get; set; }
		public ContentType contentType { get; set; }
		public Text textComponent { get; set; }
		public bool isFocused { get; private set; }

		public string text
		{
			get { return m_text; }
			set
			{
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit)
					v = v.Substring(0, characterLimit);
				if (v == m_text)
					return;
				m_text = v;
				if (textComponent != null)
					textComponent.text = v;
				onValueChanged.Invoke(v);
			}
		}

		public override void Select()
		{
			base.Select();
			isFocused = true;
		}

		public void ActivateInputField()
		{
			Select();
		}

		// What typing ends in: the text is set and onEndEdit is raised.
		public void EndEdit(string value)
		{
			text = value;
			isFocused = false;
			onEndEdit.Invoke(text);
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		RectTransform m_content, m_viewport;

		// On a missing prefab's object the content and viewport it would have named are blank children.
		public RectTransform content
		{
			get { return m_content ?? (m_content = Part("Content")); }
			set { m_content = value; }
		}

		public RectTransform viewport
		{
			get { return m_viewport ?? (m_viewport = Part("Viewport")); }
			set { m_viewport = value; }
		}

		RectTransform Part(string name)
		{
			return gameObject != null && gameObject.m_placeholder ? transform.Find(name) as RectTransform : null;
		}

		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		/// <summary>
		/// Setting the normalized position here only stores the numbers; Unity also moves the
		/// content to match.
		/// </summary>
		public float horizontalNormalizedPosition { get; set; }
		public float verticalNormalizedPosition { get; set; } = 1f;
		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
		}
		public Vector2 velocity { get; set; }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

		public void StopMovement()
		{
			velocity = Vector2.zero;
		}
	}


	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
		public TextAnchor childAlignment { get; set; }
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Constraint
		{
			Flexible = 0,
			FixedColumnCount = 1,
			FixedRowCount = 2,
		}

		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
		public Vector2 spacing { get; set; }
		public Constraint constraint { get; set; }
		public int constraintCount { get; set; } = 2;
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode
		{
			ConstantPixelSize = 0,
			ScaleWithScreenSize = 1,
			ConstantPhysicalSize = 2,
		}

		public ScaleMode uiScaleMode { get; set; }
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
		public float matchWidthOrHeight { get; set; }
	}

	public class GraphicRaycaster : UIBehaviour
	{
	}
}

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8,
	}
}
