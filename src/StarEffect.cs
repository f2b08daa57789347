using DG.Tweening;
using UnityEngine;

/// <summary>
/// Star flying from a collected coin to _target (the top bar); the effect is removed on arrival.
/// </summary>
public class StarEffect : MonoBehaviour
{
    public GameObject _target;

    private void Start()
    {
        // The star is the child of the effect object that was spawned, so the whole effect goes.
        GameObject effect = transform.parent != null ? transform.parent.gameObject : gameObject;
        if (_target == null)
        {
            Destroy(effect);
            return;
        }
        transform.DOMove(_target.transform.position, 0.6f).SetUpdate(true).OnComplete(() => Destroy(effect));
    }
}
