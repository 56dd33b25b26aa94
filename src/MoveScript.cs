/*
 * A MonoBehaviour holding only an empty public constructor and no behavior.
 */
using UnityEngine;
public class MoveScript : MonoBehaviour {

    public MoveScript()
    {
        
    }
}
