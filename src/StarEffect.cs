using UnityEngine;

/// <summary>
/// Star flying from a collected coin to _target (the top bar); the effect is removed on arrival.
/// </summary>
public class StarEffect : MonoBehaviour
{
    public GameObject _target;
    public float speed = 2000f;

    private void Update()
    {
        if (_target == null)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, _target.transform.position, speed * Time.unscaledDeltaTime);
        if (Vector3.Distance(transform.position, _target.transform.position) < 1f)
        {
            // The star is the child of the effect object that was spawned, so the whole effect goes.
            Destroy(transform.parent != null ? transform.parent.gameObject : gameObject);
        }
    }
}
