using UnityEngine;

/// <summary>
/// The class does nothing.
/// </summary>
public class mytestJsOneForInput : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {
    }
}
