/*
 * Acts as a scene-select button that decides in Start whether its scene is locked, from the
 * highest level reached as reported by mainMenuControl. A press on an unlocked scene starts a
 * short texture animation that Update drives through ProcessAnimation. When the animation ends,
 * the button resets and calls mainMenuControl.ScenesSelectToLevelsSelect with its sceneIndex.
 */
using System;
using UnityEngine;

[Serializable]
public class ScenesSelectControl : MonoBehaviour
{
	public Texture[] texture;

	public MainMenuControl mainMenuControl;

	public int sceneIndex;

	private int frameNumber;

	private float animTimePerFrame;

	private float animationTime;

	private bool isPlayAnimation;

	/// <summary>
	/// Set only in Start; while true, SceneButtonDown ignores every press and the material texture
	/// is left as it was.
	/// </summary>
	private bool @lock;

	public ScenesSelectControl()
	{
		animTimePerFrame = 0.2f;
	}

	public virtual void Start()
	{
		isPlayAnimation = false;
		animationTime = 0;
		frameNumber = 0;
		int maxLevel = mainMenuControl.GetMaxLevel();
		// Each scene unlocks once the highest level reached passes another multiple of 5; scene 0
		// is open from the start. With a max level of 12, lastOpenScene is 2, so scenes 0 to 2 are
		// open.
		int lastOpenScene = maxLevel / 5;
		if (lastOpenScene >= sceneIndex)
		{
			base.renderer.material.mainTexture = texture[1];
			@lock = false;
		}
		else
		{
			@lock = true;
		}
	}

	public virtual void Update()
	{
		if (isPlayAnimation)
		{
			ProcessAnimation();
		}
	}

	public virtual void SceneButtonDown()
	{
		if (@lock)
		{
			return;
		}
		// Ignoring presses while animating stops a second tap from restarting the frames and
		// triggering the level-select transition twice.
		if (isPlayAnimation)
		{
			return;
		}
		isPlayAnimation = true;
		animationTime = 0;
		frameNumber = 0;
		base.renderer.material.mainTexture = texture[1];
	}

	public virtual void SceneButtonUp()
	{
	}

	public virtual void ProcessAnimation()
	{
		animationTime += Time.deltaTime;
		if (animationTime > animTimePerFrame)
		{
			// Subtracting instead of zeroing keeps any overshoot. With 0.2s per frame, texture[3]
			// shows after 0.2s, texture[1] after 0.4s, and the transition fires after 0.6s.
			animationTime -= animTimePerFrame;
			frameNumber = checked(frameNumber + 1);
			if (frameNumber == 1)
			{
				base.renderer.material.mainTexture = texture[3];
				return;
			}
			if (frameNumber == 2)
			{
				base.renderer.material.mainTexture = texture[1];
				return;
			}
			base.renderer.material.mainTexture = texture[1];
			isPlayAnimation = false;
			animationTime = 0;
			frameNumber = 0;
			mainMenuControl.ScenesSelectToLevelsSelect(sceneIndex);
		}
	}
}
