/*
 * Floating bonus label: iTween lifts it one unit over two seconds, then Finish destroys it 0.1
 * seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
public class BonusController : MonoBehaviour
{
    public Text textCoin;
    // Start is called before the first frame update
    void Start()
    {
        iTween.MoveBy(gameObject, iTween.Hash("y", 1f, "time", 2f, "oncomplete", "Finish", "oncompletetarget", gameObject));
    }

    private void Finish()
    {
        if (gameObject)
        {
            Destroy(gameObject, 0.1f);
        }
    }
}
