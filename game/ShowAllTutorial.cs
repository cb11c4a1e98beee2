/*
 * Builds a scrollable tutorial list at start by loading each tutorial page prefab from Resources
 * and handing it to the list. Before a page is added, it gets a scaling component. Its children
 * tagged TutorialButton are deactivated, and every other direct child gets a component that
 * disables its collider, so the listed pages show without their own working buttons.
 */
using UnityEngine;

[System.Serializable]
public class ShowAllTutorial : MonoBehaviour
{
	public UIScrollList tutorialList;
	
	public void Start()
	{
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_1_1");
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_1_2");
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_1_3");
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_2");
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_3");
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_4");
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_5");
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_6");
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_7_1");
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_7_2");
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_11");
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_13");
		TutorialListAddItem("Tutorial/TutorialPage_Prefab_15");
	}
	
	public void TutorialListAddItem(string itemRes)
	{
		GameObject item = (GameObject)Resources.Load(itemRes);
		item.gameObject.AddComponent("TutorialListItemScale");
		
		// Only direct children are visited, so deeper descendants get no added component.
		foreach(Transform t in item.transform)
		{
			if(t.CompareTag("TutorialButton"))
			{
				t.gameObject.SetActiveRecursively(false);
				continue;
			}
			t.gameObject.AddComponent("UIButtonRemoveBoxCollider");
		}
		
		tutorialList.CreateItem(item, string.Empty);
	}
}
