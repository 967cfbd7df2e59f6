// Stand-in for 2D Toolkit (tk2d), the sprite renderer and UI kit, which can't be had here: plain
// components holding the state the game sets (colour, text, frame), and tk2dUIItem.SimulateClick,
// the touch that raises OnClick.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public Color color = Color.white;
}

public class tk2dUIItem : MonoBehaviour
{
	public event System.Action OnClick;

	public void SimulateClick ()
	{
		if (OnClick != null)
			OnClick ();
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public int frame;
	public bool isPlaying;

	public void SetFrame (int frame)
	{
		this.frame = frame;
	}

	public void Play ()
	{
		isPlaying = true;
	}
}

namespace tk2dRuntime.TileMap
{
}
