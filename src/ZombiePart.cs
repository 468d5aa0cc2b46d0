/*
 * Plays a particle burst for a zombie part, parented under ZombieManager. The land version adds a
 * collision plane below so the pieces stop as if on the ground, and the water version leaves the
 * plane out.
 */
using UnityEngine;

/// <summary>
/// 僵尸损坏部分的效果
/// </summary>
public class ZombiePart : MonoBehaviour
{
    [Header("僵尸掉落部分")]

    [Tooltip("碰撞平面")]
    public Transform collisionPlanePrefab;
    [Tooltip("碰撞平面距离")]
    public float collisionDis = 1.8f;

    private ParticleSystem zombiePartParticle;
    

    private void Awake()
    {
        zombiePartParticle = GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_createPosition"></param>
    public void InitZombiePart(Vector3 _createPosition)
    {
        transform.position = _createPosition;
        transform.SetParent(ZombieManager.Instance.transform);


        // The plane is created collisionDis below the spawn point (spawning at y 2 puts it at y
        // 0.2) and parented here so it moves with the part.
        Transform plane =  Instantiate(collisionPlanePrefab, transform.position - new Vector3(0, collisionDis), Quaternion.identity);
        plane.SetParent(transform);

        // Assigns the plane to slot 0 of the particle collision module.
        zombiePartParticle.collision.SetPlane(0, plane);

        zombiePartParticle.Play();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_createPosition"></param>
    public void InitWaterZombiePart(Vector3 _createPosition)
    {
        transform.position = _createPosition;
        transform.SetParent(ZombieManager.Instance.transform);

        zombiePartParticle.Play();
    }

}
