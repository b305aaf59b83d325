/*
 * Hides each level's lock image once its saved flag reads 1, checking every frame so a purchase
 * shows at once.
 */
using UnityEngine;

public class LockImageActivator : MonoBehaviour {

    public GUITexture LockPickupDesert;
    public GUITexture Lock4x4Desert;
    public GUITexture Lock4x4Jump;

	// Update is called once per frame
	void Update () {

        // A never-saved flag reads 0, leaving the lock shown.
        if (PlayerPrefs.GetInt("PickupDesertGame") == 1)
        {
            LockPickupDesert.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("TruckDesertGame") == 1)
        {
            Lock4x4Desert.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("TruckJumpGame") == 1)
        {
            Lock4x4Jump.gameObject.SetActive(false);
        }
	}
}
