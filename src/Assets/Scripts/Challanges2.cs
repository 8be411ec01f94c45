/*
 * Holds a Money reference; its per-frame update does nothing.
 */
using UnityEngine;

public class Challanges2 : MonoBehaviour
{
    public Money money;
    
    void Update()
    {
        
    }
}
