/*
 * Shows one ordered food item as a UI image and flies it to a target before removing it. On enable
 * it picks a burger sprite for ids up to 5 or the drink sprite for id 8. On start it wraps itself
 * in a new empty parent, draws above siblings, and tweens toward the target.
 */
using UnityEngine;
using GameSupport;

public class MoveOrder1 : MonoBehaviour
{
    public Transform _target;
    public int idFood;

    void OnEnable()
    {
        if (idFood <= 5)
        {
            // idFood is 1-based, so id 3 shows List_Burger[2]; ids 6 and 7 leave the current
            // sprite unchanged.
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = FoodManage.instance.List_Burger[idFood - 1];
        }
        else if (idFood == 8)
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = FoodManage.instance.imgCoca;
        }
    }
    void Start()
    {
        GameObject parent = new GameObject("Parent");
        parent.transform.SetParent(transform.parent);
        parent.transform.position = transform.position;
        transform.SetParent(parent.transform);

        gameObject.GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<Canvas>().sortingOrder = 4;

        if(TutorialController.isTutorial)
            parent.transform.SetSiblingIndex(0);

        float delayTime = 0.25f;

        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0, 0), delayTime).setUseEstimatedTime(true).setOnComplete(() => {
            Destroy(gameObject);
        });
    }
}
