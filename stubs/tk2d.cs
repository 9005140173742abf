// Stand-in for 2D Toolkit's text mesh and sprite animator (not the toolkit): they keep what is set.
using UnityEngine;

public class tk2dTextMesh : Component
{
	public Color color = new Color (1f, 1f, 1f);
}

public class tk2dSpriteAnimator : Component
{
	public string clip;

	public void Play (string name)
	{
		clip = name;
	}
}
