using UnityEngine;
using System;

[Serializable]
public class SniperCameraActive: MonoBehaviour
{


    /// <summary>
    /// Assigned in the Inspector; nothing in this class reads or changes it.
    /// </summary>
    public GameObject sniperCamera;

 


    // Use this for initialization
    public virtual void Start()
    {



         
    }




    // Update is called once per frame
    public virtual void Update()
    {
         
    }

    public virtual void Main()
    {
    }
}
