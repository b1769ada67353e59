/*
 * Scrolls the object left at 0.35 units per second, and once x drops below -0.6 it jumps back to
 * 1.4, looping across the view.
 */
using System;
using UnityEngine;

[Serializable]
public class TexteDefilement : MonoBehaviour
{
    public virtual void  Start  (){
    }

    public virtual void  Update  (){

        transform.position = new Vector3(transform.position.x - ( 0.35f * Time.deltaTime ), transform.position.y, transform.position.z);
        if(transform.position.x < (-.2f - .4f)){
            transform.position = new Vector3(1.4f, transform.position.y, transform.position.z); 
        }
    }
    
    public virtual void Main() {}
}
