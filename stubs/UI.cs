// Stand-in for the touch-screen UI library the game's screens are made with (UI, UIText,
// UITextInstance, UISprite, UIButton, UIEdgeOffsets), which no registry serves. It keeps each
// text, sprite and button with its box, sized from the placeholder PNGs in src/art/ (the font
// image is the size of one glyph: the font is fixed-width), and presses buttons from the touch.
// It draws nothing. Elements are made at (x, y) from the top left; position holds (x, -y).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UI
{
	public static UI firstToolkit = new UI();
	public static string artFolder = "art";
	internal List<object> elements = new List<object>();

	public UISprite addSprite(string filename, int xPos, int yPos, int depth = 0) { return new UISprite(filename, xPos, yPos); }

	// Width and height from the PNG header.
	internal static Vector2 ImageSize(string filename)
	{
		byte[] b = new byte[24];
		using (FileStream f = File.OpenRead(Path.Combine(artFolder, filename))) f.ReadExactly(b, 0, 24);
		return new Vector2(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
	}

	// At the start of each frame a button shown and enabled is highlighted while a touch that
	// began on it stays within its box grown by highlightedTouchOffsets.
	internal void Touches()
	{
		foreach (UIButton b in elements.OfType<UIButton>()) {
			UIEdgeOffsets o = b.highlightedTouchOffsets;
			Rect box = b.box;
			Rect grown = new Rect(box.x - o.left, box.y - o.top, box.width + o.left + o.right, box.height + o.top + o.bottom);
			b.highlighted = !b.hidden && !b.disabled && Input.touching && box.Contains(Input.touchStart) && grown.Contains(Input.touchPosition);
		}
	}
}

public class UISprite
{
	public Vector3 position;
	public float width, height;
	public bool hidden;
	internal string filename;

	internal UISprite(string filename, int xPos, int yPos)
	{
		this.filename = filename;
		Vector2 size = UI.ImageSize(filename);
		width = size.x;
		height = size.y;
		position = new Vector3(xPos, -yPos, 0);
		UI.firstToolkit.elements.Add(this);
	}

	internal Rect box { get { return new Rect(position.x, 0 - position.y, width, height); } }

	public void setSize(float width, float height)
	{
		this.width = width;
		this.height = height;
	}
}

public class UIButton : UISprite
{
	public bool disabled;
	public bool highlighted { get; internal set; }
	public Color color = Color.white;
	public UIEdgeOffsets highlightedTouchOffsets;

	UIButton(string filename, string highlightedFilename, int xPos, int yPos) : base(filename, xPos, yPos)
	{
		UI.ImageSize(highlightedFilename);
	}

	public static UIButton create(string filename, string highlightedFilename, int xPos, int yPos)
	{
		return new UIButton(filename, highlightedFilename, xPos, yPos);
	}
}

public struct UIEdgeOffsets
{
	public int top, left, bottom, right;
	public UIEdgeOffsets(int offset) { top = left = bottom = right = offset; }
}

public class UIText
{
	Vector2 glyph;

	public UIText(string fontFilename, string textureFilename) { glyph = UI.ImageSize(textureFilename); }

	public Vector2 sizeForText(string text) { return new Vector2(text.Length * glyph.x, glyph.y); }

	public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale = 1)
	{
		UITextInstance t = new UITextInstance { text = text, position = new Vector3(xPos, -yPos, 0), font = this, scale = scale };
		UI.firstToolkit.elements.Add(t);
		return t;
	}
}

public class UITextInstance
{
	public string text;
	public bool hidden;
	public Vector3 position;
	internal UIText font;
	internal float scale;
	internal Color color = Color.white;

	internal Rect box
	{
		get
		{
			Vector2 size = font.sizeForText(text);
			return new Rect(position.x, 0 - position.y, size.x * scale, size.y * scale);
		}
	}

	public void setColorForAllLetters(Color color) { this.color = color; }
}
