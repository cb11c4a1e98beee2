/*
 * Shows a chosen cloth's material on a plane and recycles that cloth when this object is lifted.
 * SetPlaneTexture copies the material index, type, set index and sex from the given object's
 * ClothControl and records that object's position, which Update later measures height against.
 * Update and PutOnCloth rely on SetPlaneTexture having run first. Materials come from the array
 * copied from clothesManager in Awake.
 */
using UnityEngine;

[System.Serializable]
public class SpecialClothControl : MonoBehaviour
{
	public Material[] clothMaterialsArray;
	public Material emptyMat;
	public int matIndex;
	public ClothesManager clothesManager;
	public Renderer planeRenderer;
	public GameObject takeCloth;
	public int clothType;
	public int clothSetIndex;
	bool sex;
	
	Vector3 originalPosition;
	
	ClothControl clothControl;
	
	void Awake()
	{
		clothMaterialsArray = clothesManager.clothMaterialsArray;
	}
	
	void OnEnable()
	{
		planeRenderer.material = clothMaterialsArray[matIndex];
	}
	
	void OnMouseUp()
	{
	}
	
	public void SetEmptyMaterial()
	{
		planeRenderer.material = emptyMat;
	}
	
	public void SetPlaneTexture(GameObject go)
	{
		takeCloth = go;
		clothControl = (ClothControl)takeCloth.GetComponent(typeof(ClothControl));
		
		if(clothControl)
		{
			matIndex = clothControl.matIndex;
			clothType = clothControl.clothType;
			clothSetIndex = clothControl.clothSetIndex;
			
			sex = clothControl.GetClothSex();
			
			planeRenderer.material = clothMaterialsArray[matIndex];
			
			originalPosition = takeCloth.transform.position;
		}
		
		
	}
	
	public void PutOnCloth()
	{
		ClothControl cc = (ClothControl)takeCloth.GetComponent(typeof(ClothControl));
		cc.PutOn();
	}
	
	public bool GetClothSex()
	{
		return sex;
	}
	
	public void Update()
	{
		if(GameManager.pause || GameManager.levelComplete)
			return;
		
		if(clothesManager.GetRecycleCooldown())
		{
			// Example: with a recorded y of 2.0, recycling happens once this object passes y 2.5.
			if(transform.position.y > originalPosition.y + 0.5f)
			{
				clothControl.Recycle();
				gameObject.SetActiveRecursively(false);
			}
		}
	}
}
