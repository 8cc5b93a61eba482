/*
 * Moves one reel symbol down by objectSpeed each frame while isSpin is set. Once below
 * objDestroyPosition it asks its parent Reel for a replacement, then destroys itself.
 */
using UnityEngine;

public class ReelObject : MonoBehaviour
{
    public int objectType;
    public bool isSpin;
    public float objectSpeed;    
    public Vector3 objDestroyPosition;
    
    void Start()
    {       
    }
        
    void Update()
    {		
        if (isSpin)
        {
            MoveObject();
        }
    }

    void MoveObject()
    {       
        Vector3 objPosition = transform.position;
        objPosition.y -= objectSpeed;
        transform.position = objPosition;
        
        if (transform.position.y < objDestroyPosition.y)
        {
            // Needs the parent to carry a Reel component.
            transform.parent.GetComponent<Reel>().GenerateObjectWhenDestroyObject(gameObject);
            Destroy(transform.gameObject);
        }        
    }        
}
