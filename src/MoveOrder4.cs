/*
 * Shows one food item with a sprite matched to its current upgrade grade, then flies it to _target
 * and destroys it on arrival.
 */
using GameSupport;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MoveOrder4 : MonoBehaviour
{
    public Transform _target;
    public int idFood;

    private void OnEnable()
    {
        // Only ids 33, 34 and 35 swap the sprite; any other id keeps the Image's existing sprite.
        switch (idFood)
        {
            case 33:
                gameObject.GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("soup-1", GameSetting.PanSoupUp);
                break;
            case 34:
                gameObject.GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("soup-2", GameSetting.PanSoupUp);
                break;
            case 35:
                gameObject.GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("tea", GameSetting.TeaUp);
                break;
        }
    }
    void Start()
    {
        // Wraps the item in a new holder at the same position, so the tutorial reordering below
        // moves the holder while the item tweens inside it.
        GameObject parent = new GameObject("Parent");
        parent.transform.SetParent(transform.parent);
        parent.transform.position = transform.position;
        transform.SetParent(parent.transform);
        gameObject.GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<Canvas>().sortingOrder = 4;
        if (TutorialController.isTutorial)
        {
            parent.transform.SetSiblingIndex(0);
        }
        float timeMove = 0.25f;
        // Estimated time keeps the 0.25 s move running even when the time scale is paused; the end
        // point sits 0.15 units left of the target.
        LeanTween.move(gameObject, _target.transform.position + new Vector3(-0.15f, 0, 0), timeMove).setUseEstimatedTime(true).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
    
    private void onComplete()
    {
        Destroy(gameObject);
    }
}
