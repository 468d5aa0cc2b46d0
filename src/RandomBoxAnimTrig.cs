/*
 * Forwards the DoCreate animation event to the parent RandomBox or subclass, which it finds in
 * Awake.
 */
using UnityEngine;

public class RandomBoxAnimTrig : MonoBehaviour
{
    private RandomBox randomBox;

    private void Awake()
    {
        randomBox = GetComponentInParent<RandomBox>();
    }
    
    private void DoCreate()
    {
        randomBox.DoCreate();
    }
}
