using UnityEngine;
using com.game.data;

/// <summary>
/// Holds no state or behaviour; both Unity callbacks are empty.
/// </summary>
public class ChangeElementMode : MonoBehaviour
{
 

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

}
