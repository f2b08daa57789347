using UnityEngine;

/// <summary>
/// Cupcake flying from the tap point to _target (the customer it serves); removed on arrival.
/// </summary>
public class MoveFoodCupCake : MonoBehaviour
{
    public Transform _target;
    public float speed = 1500f;

    private void Update()
    {
        if (_target == null)
        {
            Destroy(gameObject);
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, _target.position, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, _target.position) < 1f)
        {
            Destroy(gameObject);
        }
    }
}
