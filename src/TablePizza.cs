/*
 * Sets up a table's topping images and hides them. Start copies the sauce, pepperoni, mozzarella,
 * mushroom and pepper sprites from FoodManager6.instance onto the five topping objects, and
 * ResetTable deactivates the pizza and all five toppings.
 */
using UnityEngine;
using UnityEngine.UI;

public class TablePizza : MonoBehaviour
{
    public GameObject Pizza;
    public GameObject Sauce;
    public GameObject Peppers;
    public GameObject Pepperoni;
    public GameObject Mozarella;
    public GameObject Mushrooms;


    void Start()
    {
        Sauce.GetComponent<Image>().sprite = FoodManager6.instance._sauce;
        Pepperoni.GetComponent<Image>().sprite = FoodManager6.instance._pepperoni;
        Mozarella.GetComponent<Image>().sprite = FoodManager6.instance._mozarella;
        Mushrooms.GetComponent<Image>().sprite = FoodManager6.instance._mushroom;
        Peppers.GetComponent<Image>().sprite = FoodManager6.instance._peppers;
    }

    /// <summary>
    /// Leaves every layer inactive, so the table shows nothing until callers activate parts again.
    /// </summary>
    public void ResetTable()
    {
        Pizza.SetActive(false);
        Sauce.SetActive(false);
        Peppers.SetActive(false);
        Pepperoni.SetActive(false);
        Mozarella.SetActive(false);
        Mushrooms.SetActive(false);
    }

    void Update()
    {

    }
}
