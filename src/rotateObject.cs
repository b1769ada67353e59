/*
 * Spins the object 5 degrees around Y every frame, so its speed follows the frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class rotateObject : MonoBehaviour
{
    public virtual void  Start  (){
    }

    public virtual void  Update  (){
        transform.Rotate(0f, 5f, 0f);  // Rotation du logo en fonction  
    }
    
    public virtual void Main() {}
}
