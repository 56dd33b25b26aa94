using UnityEngine;

/// <summary>
/// Holds references to the two star markers, one shown when the star is earned and one when it is
/// not.
/// </summary>
public class StarStatus : MonoBehaviour
{
    public GameObject Earned;
    public GameObject NotEarned;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
