/*
 * Places the object at the point (0.5, 0.5) while keeping its depth, then logs the screen width
 * every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class CenterToScreenTitle : MonoBehaviour
{
    public virtual void Start  ()
    {
        transform.position = new Vector3(0.5f,0.5f,transform.position.z); 
    }
    
    public virtual void  Update ()
    {
        Debug.Log(Screen.width); // Width screen
    }
    
    public virtual void Main() {}
}
