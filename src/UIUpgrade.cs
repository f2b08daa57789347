/*
 * Holds the button and coin sprites that DragUpgradeControl swaps in for its enabled, disabled and
 * recommended states. Awake sets the static instance, which runs before the rows' Start reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUpgrade : MonoBehaviour
{
    public Sprite coinDeactive;
    public Sprite coinActive;
    public static UIUpgrade instance;
    public Sprite sprEnable;
    public Sprite sprRecoment;
    
    public Sprite sprDisable;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
    }



    // Update is called once per frame
    void Update()
    {
    }
}
