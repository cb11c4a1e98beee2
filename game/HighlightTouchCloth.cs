/*
 * Lets the player drag a cloth preview or trigger a prop with the left mouse button, using
 * raycasts of up to 20 units from the camera. Each frame, Update either fires a prop or remembers
 * the cloth under the pointer in takeObject. Pressing shows specialCloth and starts DragObject,
 * which moves it along the touch layer. Releasing clears takeObject, empties the preview's
 * material and hides it again.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class HighlightTouchCloth : MonoBehaviour
{
	private GameObject takeObject;
	private GameObject propsObject;
	private PropsControl propsControl;
	public GameObject specialCloth;
	public SpecialClothControl specialClothControl;
	public GameObject highlightObject;
	public LayerMask layerCloth;
	public LayerMask layerTouch;
	public LayerMask layerProps;

	public virtual void Update()
	{
		if (GameManager.pause || GameManager.levelComplete)
		{
			return;
		}
		Camera camera = this.FindCamera();
		RaycastHit raycastHit = new RaycastHit();
		// A click that lands on a prop is used up here, so the cloth raycast is skipped for that
		// frame; takeObject is then still null from the earlier unpressed frame and no cloth is
		// picked.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out raycastHit, 20, this.layerProps))
		{
			this.propsObject = raycastHit.transform.gameObject;
			this.propsControl = (PropsControl)this.propsObject.GetComponent(typeof(PropsControl));
			this.propsControl.UseProps();
		}
		else
		{
			// Runs every frame, even with the button up, so takeObject tracks whatever cloth is
			// under the pointer until the press frame reads it.
			if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out raycastHit, 20, this.layerCloth))
			{
				this.takeObject = raycastHit.transform.gameObject;
			}
		}
		// Any frame without the button held resets the preview, so it is only visible while a drag
		// is in progress.
		if (Input.GetMouseButtonUp(0) || !Input.GetMouseButton(0))
		{
			this.takeObject = null;
			this.specialClothControl.SetEmptyMaterial();
			this.specialCloth.SetActiveRecursively(false);
		}
		else
		{
			// Only the first frame of a press starts anything; the coroutine then keeps the
			// preview moving until release.
			if (Input.GetMouseButtonDown(0))
			{
				if (this.takeObject)
				{
					ClothControl clothControl = (ClothControl)this.takeObject.GetComponent(typeof(ClothControl));
					if (!clothControl.isLastest)
					{
						this.SetSpecialCloth();
					}
				}
				RaycastHit touchHit = new RaycastHit();
				if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out touchHit, 20, this.layerTouch))
				{
					// A drag starts whenever the touch layer is hit, even with no cloth picked;
					// specialCloth then moves while still hidden.
					this.StartCoroutine(this.DragObject(touchHit.distance, touchHit.point, camera.ScreenPointToRay(Input.mousePosition).direction));
				}
			}
		}
	}

	/// <summary>
	/// Uses the camera attached to this object when there is one, otherwise the scene's main
	/// camera.
	/// </summary>
	public virtual Camera FindCamera()
	{
		if (!this.camera)
		{
			return Camera.main;
		}
		return this.camera;
	}

	/// <summary>
	/// Places the preview at the first hit and then follows the pointer on the touch layer once per
	/// frame. If the pointer misses that layer, the preview keeps its last position. The loop ends
	/// on the first frame the button is no longer held.
	/// </summary>
	public virtual IEnumerator DragObject(float distance, Vector3 hitpoint, Vector3 dir)
	{
		this.specialCloth.transform.position = hitpoint;
		Camera mainCamera = this.FindCamera();
		while (Input.GetMouseButton(0))
		{
			RaycastHit raycastHit = new RaycastHit();
			if (Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out raycastHit, 20, this.layerTouch))
			{
				this.specialCloth.transform.position = raycastHit.point;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Cloth whose ClothControl reports isLastest never reaches this method from Update, so it gets
	/// no preview.
	/// </summary>
	public virtual void SetSpecialCloth()
	{
		if (this.takeObject != null)
		{
			this.specialCloth.SetActiveRecursively(true);
			this.specialClothControl.SetPlaneTexture(this.takeObject);
		}
	}
}
