using DG.Tweening;
using UnityEngine;

/// <summary>
/// Cupcake flying from the tap point to _target (the customer it serves); removed on arrival.
/// </summary>
public class MoveFoodCupCake : MonoBehaviour
{
    public Transform _target;

    private void Start()
    {
        if (_target == null)
        {
            Destroy(gameObject);
            return;
        }
        transform.DOMove(_target.position, 0.4f).OnComplete(() => Destroy(gameObject));
    }
}
