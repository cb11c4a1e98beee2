// Stand-in for EZ GUI, written from the game's calls: sprite text, buttons that call a method
// on a script when tapped, a state toggle, a scroll list and a translate transition.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public Color Color = Color.white;
}

/// <summary>A press and release over its collider calls methodToInvoke on scriptWithMethodToInvoke.</summary>
public class UIButton : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	bool pressed;

	void Update()
	{
		if (Input.GetMouseButtonDown(0)) pressed = UnderPointer();
		else if (Input.GetMouseButtonUp(0) && pressed)
		{
			pressed = false;
			if (UnderPointer() && scriptWithMethodToInvoke) Engine.Send(scriptWithMethodToInvoke, methodToInvoke);
		}
	}

	bool UnderPointer() =>
		Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.MaxValue, -1) && hit.transform == transform;
}

public class UIStateToggleBtn : UIButton
{
	public int StateNum;
	public void SetState(int state) => StateNum = state;
}

/// <summary>Items are copies of a prefab laid out along x, itemSpacing apart; the scroll position
/// 0..1 brings the first to the last item to the list's place. A drag across it scrolls.</summary>
public class UIScrollList : MonoBehaviour
{
	public float itemSpacing = 40;
	public Vector2 viewableArea = new Vector2(30, 20);
	public int selectedIndex;
	public float scrollPosition;
	readonly List<GameObject> items = new List<GameObject>();
	float lastX;
	bool dragging;

	public void CreateItem(GameObject prefab, string text)
	{
		var item = (GameObject)Instantiate(prefab, transform.position, Quaternion.identity);
		item.transform.parent = transform;
		items.Add(item);
		ScrollListTo(scrollPosition);
	}

	public void SetSelectedItem(int index) => selectedIndex = index;

	public void ScrollListTo(float position)
	{
		scrollPosition = Math.Clamp(position, 0, 1);
		for (int i = 0; i < items.Count; i++)
			items[i].transform.localPosition = new Vector3((i - scrollPosition * (items.Count - 1)) * itemSpacing, 0, 0);
	}

	void Update()
	{
		Vector3 mouse = Input.mousePosition, here = transform.position;
		if (Input.GetMouseButtonDown(0))
			dragging = Math.Abs(mouse.x - here.x) < viewableArea.x / 2 && Math.Abs(mouse.y - here.y) < viewableArea.y / 2;
		else if (dragging && Input.GetMouseButton(0) && items.Count > 1)
			ScrollListTo(scrollPosition - (mouse.x - lastX) / ((items.Count - 1) * itemSpacing));
		lastX = mouse.x;
	}
}

public class AnimParams
{
	public EZAnimation.ANIM_MODE mode;
	public float duration;
	public EZAnimation.EASING_TYPE easing;
	public Vector3 vec, vec2;
}

/// <summary>Moves MainSubject's local position to each element's vec over its duration, once started.</summary>
public class EZTransition
{
	public GameObject MainSubject;
	readonly List<AnimParams> elements = new List<AnimParams>();

	public EZTransition(string name) { }

	public AnimParams AddElement(EZAnimation.ANIM_TYPE type)
	{
		var element = new AnimParams();
		elements.Add(element);
		return element;
	}

	public void Start()
	{
		foreach (AnimParams element in elements)
		{
			var move = MainSubject.AddComponent<EZAnimation>();
			move.from = MainSubject.transform.localPosition;
			move.element = element;
		}
	}
}

/// <summary>A running translate element of a transition.</summary>
public class EZAnimation : MonoBehaviour
{
	public enum ANIM_TYPE { Translate }
	public enum ANIM_MODE { To }
	public enum EASING_TYPE { Linear }

	internal Vector3 from;
	internal AnimParams element;
	float elapsed;

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = element.duration > 0 ? Math.Min(elapsed / element.duration, 1) : 1;
		transform.localPosition = from + (element.vec - from) * t;
		if (t >= 1) Destroy(this);
	}
}
