/*
 * Plays every child particle system at a spot under the bullet manager, then destroys the whole
 * object five seconds later.
 */
using System.Collections;
using UnityEngine;

public class ParticleEftArray : MonoBehaviour
{
    private ParticleSystem[] particleArray;

    private void Awake()
    {
        // Collected once in Awake, so children added later are not played.
        particleArray = GetComponentsInChildren<ParticleSystem>();
    }

    public void InitParticleEftArray(Vector3 _createPos)
    {
        transform.SetParent(BulletManager.Instance.transform);
        transform.position = _createPos;
        for (int i = 0; i < particleArray.Length; i++)
        {
            particleArray[i].Play();
        }

        StartCoroutine(DelayDestroyBehindFiveSecond());
    }

    private IEnumerator DelayDestroyBehindFiveSecond()
    {
        yield return new WaitForSeconds(5);
        // Destroyed outright rather than returned to a pool, so each call needs a fresh instance.
        Destroy(gameObject);
    }

}
