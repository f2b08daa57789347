/*
 * Animates one ordered item flying to a target. Start picks its sprite from FoodManager5.instance
 * by idFood, wraps it in a new "Parent" object, raises its canvas sort order, tweens it to _target
 * over 0.25 s and destroys it when the tween ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveOrder5 : MonoBehaviour
{
    public Transform _target;

    public int idFood;

    private void OnEnable()
    {
    }

    private void Start()
    {
        // Ids 1–4 pick fish variants at index id - 1 and 5–8 lobster variants at id - 5, both on
        // the first child's Image; 9 and 10 set the soda or soup sprite on this object's own
        // Image, and ids above 10 change no sprite.
        if (idFood < 5)
        {
            gameObject.transform.GetChild(0).GetComponent<Image>().sprite = FoodManager5.instance.ListFoodFish[idFood - 1];
        }
        else
        if (idFood < 9)
        {
            gameObject.transform.GetChild(0).GetComponent<Image>().sprite = FoodManager5.instance.ListFoodLobster[idFood - 5];
        }
        else
        if (idFood == 9)
        {
            gameObject.GetComponent<Image>().sprite = FoodManager5.instance.soda1;
        }
        else if (idFood == 10)
        {
            gameObject.GetComponent<Image>().sprite = FoodManager5.instance.soup;
        }
        // The new wrapper takes this object's old parent and position, and the icon is moved under
        // it.
        GameObject parentObject = new GameObject("Parent");
        parentObject.transform.SetParent(base.transform.parent);
        parentObject.transform.position = base.transform.position;
        base.transform.SetParent(parentObject.transform);
        // The icon's own Canvas overrides sorting so it draws at order 4 above the surrounding UI.
        base.gameObject.GetComponent<Canvas>().overrideSorting = true;
        base.gameObject.GetComponent<Canvas>().sortingOrder = 4;
        if (TutorialController.isTutorial)
        {
            // During the tutorial the wrapper becomes the first child, so it draws before, and
            // under, its siblings.
            parentObject.transform.SetSiblingIndex(0);
        }
        float t = 0.25f;
        // The end point sits 0.15 world units left of the target; estimated time keeps the tween
        // running on real time.
        LeanTween.move(base.gameObject, _target.transform.position + new Vector3(-0.15f, 0, 0), t).setUseEstimatedTime(true).setOnComplete((System.Action)delegate
        {
            Destroy(base.gameObject);
        });
    }
}
