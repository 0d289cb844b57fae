/*
 * Hides ShowMe when enabled and turns on the UILabel and TypewriterEffect after delay seconds.
 * ShowMe appears delay + 1 seconds after that; for example, a delay of 2 shows the label at 2 s
 * and ShowMe at 5 s.
 */
using System.Collections;
using UnityEngine;

public class DelayScript : MonoBehaviour
{
    public GameObject ShowMe;
    public float delay;

    private void OnEnable()
    {
        StartCoroutine(Delay());
        ShowMe.SetActive(false);
    }
    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(delay);
        gameObject.GetComponent<UILabel>().enabled = true;
        gameObject.GetComponent<TypewriterEffect>().enabled = true;
        StartCoroutine(DelayAppear());
    }
    private IEnumerator DelayAppear()
    {
        yield return new WaitForSeconds(delay + 1);
        ShowMe.SetActive(true);
    }
}
