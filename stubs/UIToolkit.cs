// Stand-in for the UIToolkit sprite UI (a renderer: nothing is drawn, but its state is real). Each
// toolkit keeps the sprites and texts it made, so a host can find a button or a text and press it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIToolkit : MonoBehaviour {
	public readonly List<UISpriteNGUI> sprites = new List<UISpriteNGUI>();
	public readonly List<UIText> texts = new List<UIText>();

	public UISpriteNGUI addSprite(string filename, int xPos, int yPos, int depth) {
		return new UISpriteNGUI(this, filename, depth);
	}

	/// <summary>The text instances of this toolkit's texts that are not hidden.</summary>
	public IEnumerable<UITextInstance> visibleTexts { get { return texts.SelectMany(t => t.instances).Where(t => !t.hidden); } }
}

public static class UI {
	/// <summary>The first toolkit of the scene.</summary>
	public static UIToolkit firstToolkit { get { return UnityEngine.Object.FindObjectOfType<UIToolkit>(); } }
}

public struct UIEdgeInsets {
	public int top, left, bottom, right;
	public UIEdgeInsets(int top, int left, int bottom, int right) { this.top = top; this.left = left; this.bottom = bottom; this.right = right; }
}

/// <summary>Anything placed on screen; a position call records the placement.</summary>
public class UIObject {
	public string placement;
	public virtual bool hidden { get; set; }

	protected void place(string how, params float[] values) { placement = how + "(" + string.Join(", ", values) + ")"; }
	public void positionCenter() { place("center"); }
	public void positionFromTop(float percent) { place("fromTop", percent); }
	public void positionFromTopLeft(float top, float left) { place("fromTopLeft", top, left); }
	public void positionFromTopRight(float top, float right) { place("fromTopRight", top, right); }
	public void positionFromBottom(float percent, float offset = 0) { place("fromBottom", percent, offset); }
	public void positionFromBottomLeft(float bottom, float left) { place("fromBottomLeft", bottom, left); }
	public void positionFromBottomRight(float bottom, float right) { place("fromBottomRight", bottom, right); }
	public void pixelsFromRight(int right, int top) { place("pixelsFromRight", right, top); }
}

public class UISpriteNGUI : UIObject {
	public readonly string filename;
	public object userData;
	public int depth;

	public UISpriteNGUI(UIToolkit manager, string filename, int depth) {
		this.filename = filename;
		this.depth = depth;
		manager.sprites.Add(this);
	}
}

public class UIButtonNGUI : UISpriteNGUI {
	public event Action<UIButtonNGUI> onTouchUpInside;

	protected UIButtonNGUI(UIToolkit manager, string filename, int depth) : base(manager, filename, depth) {}

	public static UIButtonNGUI create(UIToolkit manager, string filename, string highlightedFilename, int xPos = 0, int yPos = 0, int depth = 1) {
		return new UIButtonNGUI(manager, filename, depth);
	}

	/// <summary>For the host: a touch that ends inside the button.</summary>
	public void press() {
		if (onTouchUpInside != null) onTouchUpInside(this);
	}
}

public class UIZoomButton : UIButtonNGUI {
	public float animationDuration;
	public Vector3 animationTargetScale;

	UIZoomButton(UIToolkit manager, string filename, int depth) : base(manager, filename, depth) {}

	public static new UIZoomButton create(UIToolkit manager, string filename, string highlightedFilename, int xPos, int yPos, int depth) {
		return new UIZoomButton(manager, filename, depth);
	}
}

public class UIText {
	public readonly List<UITextInstance> instances = new List<UITextInstance>();

	public UIText(UIToolkit manager, string fontFilename, string textureFilename) {
		manager.texts.Add(this);
	}

	public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale = 1f) {
		var instance = new UITextInstance { text = text, yPos = yPos, textScale = scale };
		instances.Add(instance);
		return instance;
	}
}

public class UITextInstance : UIObject {
	public string text;
	public float textScale;
	public int depth;
	public float yPos;
	public UIObject parentUIObject;

	/// <summary>Line count times a 32 pixel line at this scale.</summary>
	public float height { get { return text.Split('\n').Length * 32 * textScale; } }
}

/// <summary>A layout whose hidden flag also hides or shows the children it was given.</summary>
public class UIAbstractContainer : UIObject {
	public readonly List<UISpriteNGUI> children = new List<UISpriteNGUI>();
	public int spacing;
	bool isHidden;

	public void addChild(params UISpriteNGUI[] sprites) { children.AddRange(sprites); }

	public override bool hidden {
		get { return isHidden; }
		set { isHidden = value; foreach (UISpriteNGUI child in children) child.hidden = value; }
	}
}

public class UIVerticalPanel : UIAbstractContainer {
	public UIEdgeInsets edgeInsets;

	public static UIVerticalPanel create(UIToolkit manager, string topFilename, string middleFilename, string bottomFilename) {
		return new UIVerticalPanel();
	}
}

public class UIHorizontalLayout : UIAbstractContainer {
	public UIHorizontalLayout(int spacing) { this.spacing = spacing; }
	public void matchSizeToContentSize() {}
}

public class UIGridLayout : UIAbstractContainer {
	public UIGridLayout(int rows, int columns, int spacing) { this.spacing = spacing; }
}
