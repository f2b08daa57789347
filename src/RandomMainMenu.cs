/*
 * Each time it is enabled, it shows one of two background sprites with equal odds, since the
 * integer Random.Range(1, 3) returns 1 or 2.
 */
using UnityEngine;
using UnityEngine.UI;
public class RandomMainMenu : MonoBehaviour
{
    public Sprite spr1;
    public Sprite spr2;
    public Image imgBg;
    private void OnEnable()
    {
        int index = Random.Range(1, 3);
        if(index == 1)
        {
            imgBg.sprite = spr1;
        }    
        else
        {
            imgBg.sprite = spr2;
        }    
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
