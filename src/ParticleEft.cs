/*
 * Places a single particle system under the bullet manager and plays it; InitSort sets its
 * renderer's sorting order.
 */
using UnityEngine;

public class ParticleEft : MonoBehaviour
{
    private ParticleSystem particle;

    private void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    public void InitParticleEft(Vector3 _createPos)
    {

        // Reparenting happens before positioning; position is world space, so the parent does not
        // shift it.
        transform.SetParent(BulletManager.Instance.transform);
        transform.position = _createPos;
        particle.Play();
    }

    //路面特效排序
    public void InitSort(int _sort)
    {
        particle.GetComponent<ParticleSystemRenderer>().sortingOrder = _sort;
    }
}
