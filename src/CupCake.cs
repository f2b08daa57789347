/*
 * Spends one stored cupcake per tap on the PlayerController under GameManage with the largest
 * _timeLeft, zeroing that timer, sending a food object from the pointer to it and saving the
 * reduced count.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CupCake : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
    public Text textNumber;

    /// <summary>
    /// Static, so every instance shares one count; each Start reloads it from storage with a
    /// default of 5.
    /// </summary>
    public static int numberCupCake;

    private void Start()
    {
        numberCupCake = PlayerPrefsX.GetInt("numberCupCake", 5);
        textNumber.text = numberCupCake.ToString();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Serving requires at least one cupcake in stock.
        if (numberCupCake > 0)
        {
            PlayerController[] componentsInChildren = GameManage.instance.GetComponentsInChildren<PlayerController>();
            if (componentsInChildren.Length <= 0)
            {
                return;
            }
            float num = 0f;
            int num2 = 0;
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                // Strict greater-than keeps the first of tied timers, e.g. 2, 5, 5 picks index 1.
                if (componentsInChildren[i]._timeLeft > num)
                {
                    num = componentsInChildren[i]._timeLeft;
                    num2 = i;
                }
            }
            // If no timer is above 0 the tap spends nothing.
            if (num > 0f)
            {
                componentsInChildren[num2]._timeLeft = 0f;
                if (GameSetting.LevelHeart())
                {
                    componentsInChildren[num2].isHeart = true;
                }
                // The spawn point comes from Input.mousePosition rather than eventData, flattened
                // to z 0.
                Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                GameObject gameObject = Object.Instantiate(UIGamePlay.instance.food_cupcake, new Vector3(vector.x, vector.y, 0f), Quaternion.identity) as GameObject;
                gameObject.transform.SetParent(base.transform);
                gameObject.GetComponent<MoveFoodCupCake>()._target = componentsInChildren[num2].transform;
                componentsInChildren[num2].cupcakeEat();
                numberCupCake--;
                updateCake();
            }
        }
    }

    private void updateCake()
    {
        DataSyncUtils.SetInt("numberCupCake", numberCupCake);
        textNumber.text = numberCupCake.ToString();
    }
}
