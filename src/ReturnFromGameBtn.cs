/*
 * Returns to the scene at build index 0 when a touch begins on the menu text, checking every touch
 * each frame.
 */
using UnityEngine;

public class ReturnFromGameBtn : MonoBehaviour {

    public GUIText BtnMenu;

	// Use this for initialization
	void Start () {
	
	}

    void Update()
    {
        if (Input.touches.Length <= 0)
        {
            // No touches.
        }

        else
        {
            for (int i = 0; i < Input.touchCount; i++)
            {

                if (BtnMenu.guiText.HitTest(Input.GetTouch(i).position))
                {
                    // Only a touch's first frame triggers, so a held finger starts one load.
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        Application.LoadLevelAsync(0);
                    }
                }
            }
        }
    }
}
