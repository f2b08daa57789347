/*
 * Plays a squash-and-stretch entrance 1.1 s after Start: the object moves to (xStart, y) while
 * flattening, bounces through a chain of scale tweens, holds, then slides to (xEnd, y).
 */
using DG.Tweening;
using UnityEngine;

public class EffectGameWin : MonoBehaviour
{
    [SerializeField]
    private int xStart;

    [SerializeField]
    private int y;

    [SerializeField]
    private int xEnd;

    private static TweenCallback dlg;

    private void Start()
    {
        // Invoke and these default DOTween tweens use scaled time, so the whole effect stalls
        // while Time.timeScale is 0.
        Invoke("StartAnim", 1.1f);
    }

    private void StartAnim()
    {
        // This squash runs alongside the move rather than before it.
        base.gameObject.transform.DOScale(new Vector3(1.4f, 0.75f, 1f), 0.1f);
        // After this 0.3 s move come eight 0.2 s scale steps, a 0.3 s hold and a 0.4 s exit, 2.6 s
        // in all.
        base.gameObject.transform.DOLocalMove(new Vector3(xStart, y, 0f), 0.3f).OnComplete(delegate
        {
            base.gameObject.transform.DOScale(new Vector3(0.8f, 1.5f, 1f), 0.2f).OnComplete(delegate
            {
                base.gameObject.transform.DOScale(new Vector3(1.4f, 0.8f, 1f), 0.2f).OnComplete(delegate
                {
                    base.gameObject.transform.DOScale(1f, 0.2f).OnComplete(delegate
                    {
                        base.gameObject.transform.DOScale(new Vector3(0.9f, 1.2f, 1f), 0.2f).OnComplete(delegate
                        {
                            base.gameObject.transform.DOScale(1f, 0.2f).OnComplete(delegate
                            {
                                base.gameObject.transform.DOScale(new Vector3(1.1f, 0.9f, 1f), 0.2f).OnComplete(delegate
                                {
                                    base.gameObject.transform.DOScale(new Vector3(0.9f, 1.1f, 1f), 0.2f).OnComplete(delegate
                                    {
                                        base.gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f).OnComplete(delegate
                                        {
                                            // Tweening to the scale it already has acts as a 0.3 s
                                            // pause before the exit move.
                                            base.gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).OnComplete(delegate
                                            {
                                                base.gameObject.transform.DOLocalMove(new Vector3(xEnd, y, 0f), 0.4f);
                                            });
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
            });
        });
    }

    private void Update()
    {
    }
}
