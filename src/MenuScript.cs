/*
 * Drives the level-select menu: each frame it tests every touch that has just begun against four
 * button textures and, for an unlocked level, starts loading that level's scene and hides the
 * menu. Three of the levels must first be bought with the saved "Money" total, and a purchase
 * writes the reduced total and a per-level flag of 1 to PlayerPrefs before loading. The flags form
 * a chain: buying the pickup desert level allows the truck jump level, and both allow the truck
 * desert level. When a purchase is refused, a coroutine shows the required amount for three
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class MenuScript : MonoBehaviour {

    public GUIText LoadingText;
    public GUIText applicationName;

    public GUITexture Btn4x4Desert;
    public GUITexture Btn4x4Jump;
    public GUITexture BtnPickupJump;
    public GUITexture BtnPickupDesert;

    /// <summary>
    /// Copy of the saved total taken in Start; each purchase subtracts from this copy and writes it
    /// back, so it follows the balance while the menu is open.
    /// </summary>
    private int MoneyVariable;

    public GUIText youMustHaveText;
    public GUITexture moneyTextureOfyouMustHave;

    public GameObject lockContainer;

    /// <summary>
    /// Prices in saved money; as public fields, values set in the Inspector replace these defaults.
    /// </summary>
    public int TruckDesertActivatorInt = 15000;
    public int TruckJumpActivatorInt = 8000;
    /// <summary>
    /// Price of the pickup desert level, the only paid level with no prerequisite; the pickup jump
    /// level is free.
    /// </summary>
    public int PickupActivatorInt = 2000;

    public GUIText moneyThatIHave;

    void Start()
    {
        // Forces an 800 by 480 full-screen resolution.
        Screen.SetResolution(800, 480, true);

        // GetInt gives 0 for a key never saved, so a first run starts with no money.
        MoneyVariable = PlayerPrefs.GetInt("Money");
    }

	void Update () {

        // With no touches this frame there is nothing to test; the work is in the else branch.
        if (Input.touches.Length <= 0)
        {

        }
            
        else
        {
            // Every touch is tested against all four buttons, so several fingers can each hit a
            // button in one frame.
            for (int i = 0; i < Input.touchCount; i++)
            {

                //touchPickupJump
                if (BtnPickupJump.guiTexture.HitTest(Input.GetTouch(i).position))
                {
                    // Only the first frame of a touch counts, so holding a finger on a button
                    // fires once rather than every frame.
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {

                        // The free level loads scene index 1 at once; the menu items are hidden
                        // and the loading text shown while the scene loads in the background.
                        Application.LoadLevelAsync(1);
                        LoadingText.gameObject.SetActive(true);
                        Btn4x4Desert.gameObject.SetActive(false);
                        Btn4x4Jump.gameObject.SetActive(false);
                        BtnPickupDesert.gameObject.SetActive(false);
                        BtnPickupJump.gameObject.SetActive(false);
                        applicationName.gameObject.SetActive(false);
                        lockContainer.gameObject.SetActive(false);
                    }
                }

                //touchPickupDesert

                if (BtnPickupDesert.guiTexture.HitTest(Input.GetTouch(i).position))
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        // Flag 0, including a never-saved key, means not yet bought; flag 1 means
                        // bought, and any other value does nothing.
                        if (PlayerPrefs.GetInt("PickupDesertGame") == 0)
                        {
                            // The check reads the saved total, while the deduction below uses the
                            // copy cached in Start.
                            if (PlayerPrefs.GetInt("Money") >= PickupActivatorInt)
                            {
                                // Example: with 2500 saved, 2500 minus 2000 leaves 500, which is
                                // shown, saved and marked as bought before scene 2 loads.
                                MoneyVariable = MoneyVariable - PickupActivatorInt;

                                moneyThatIHave.gameObject.guiText.text = MoneyVariable.ToString();

                                PlayerPrefs.SetInt("Money", MoneyVariable);
                                PlayerPrefs.SetInt("PickupDesertGame", 1);
                                // Save writes the new total and flag to disk now rather than
                                // waiting for the game to quit.
                                PlayerPrefs.Save();

                                Application.LoadLevelAsync(2);
                                LoadingText.gameObject.SetActive(true);
                                Btn4x4Desert.gameObject.SetActive(false);
                                Btn4x4Jump.gameObject.SetActive(false);
                                BtnPickupDesert.gameObject.SetActive(false);
                                BtnPickupJump.gameObject.SetActive(false);
                                applicationName.gameObject.SetActive(false);
                                lockContainer.gameObject.SetActive(false);
                            }

                            else
                            {
                                // The coroutine is started by name, so this string must match the
                                // method's name exactly; the price is its single argument.
                                StartCoroutine("youMustHaveMehtod", PickupActivatorInt);
                            }
                        }

                        else if (PlayerPrefs.GetInt("PickupDesertGame") == 1)
                        {
                            Application.LoadLevelAsync(2);
                            LoadingText.gameObject.SetActive(true);
                            Btn4x4Desert.gameObject.SetActive(false);
                            Btn4x4Jump.gameObject.SetActive(false);
                            BtnPickupDesert.gameObject.SetActive(false);
                            BtnPickupJump.gameObject.SetActive(false);
                            applicationName.gameObject.SetActive(false);
                            lockContainer.gameObject.SetActive(false);
                        }
                    }
                }

                //touch4x4Desert

                if (Btn4x4Desert.guiTexture.HitTest(Input.GetTouch(i).position))
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        if (PlayerPrefs.GetInt("TruckDesertGame") == 0)
                        {
                            // All three conditions must hold; if any fails, including a missing
                            // prerequisite with enough money, the else branch only shows the
                            // price. Example: 20000 saved with truck jump not bought shows 15000.
                            if (PlayerPrefs.GetInt("Money") >= TruckDesertActivatorInt && 
                                PlayerPrefs.GetInt("TruckJumpGame") == 1 && 
                                PlayerPrefs.GetInt("PickupDesertGame") == 1)
                            {
                                MoneyVariable = MoneyVariable - TruckDesertActivatorInt;

                                moneyThatIHave.gameObject.guiText.text = MoneyVariable.ToString();

                                PlayerPrefs.SetInt("Money", MoneyVariable);
                                PlayerPrefs.SetInt("TruckDesertGame", 1);
                                PlayerPrefs.Save();

                                Application.LoadLevelAsync(4);
                                LoadingText.gameObject.SetActive(true);
                                Btn4x4Desert.gameObject.SetActive(false);
                                Btn4x4Jump.gameObject.SetActive(false);
                                BtnPickupDesert.gameObject.SetActive(false);
                                BtnPickupJump.gameObject.SetActive(false);
                                applicationName.gameObject.SetActive(false);
                                lockContainer.gameObject.SetActive(false);
                            }

                            else
                            {
                                StartCoroutine("youMustHaveMehtod", TruckDesertActivatorInt);
                            }
                        }

                        else if (PlayerPrefs.GetInt("TruckDesertGame") == 1)
                        {
                            Application.LoadLevelAsync(4);
                            LoadingText.gameObject.SetActive(true);
                            Btn4x4Desert.gameObject.SetActive(false);
                            Btn4x4Jump.gameObject.SetActive(false);
                            BtnPickupDesert.gameObject.SetActive(false);
                            BtnPickupJump.gameObject.SetActive(false);
                            applicationName.gameObject.SetActive(false);
                            lockContainer.gameObject.SetActive(false);
                        }
                    }
                }

                //touch4x4Jump

                if (Btn4x4Jump.guiTexture.HitTest(Input.GetTouch(i).position))
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        if (PlayerPrefs.GetInt("TruckJumpGame") == 0)
                        {
                            // Truck jump needs the pickup desert level bought first. Example: 9000
                            // saved with that flag at 1 leaves 1000 after the 8000 price; with
                            // 7999 the price is shown instead.
                            if (PlayerPrefs.GetInt("Money") >= TruckJumpActivatorInt &&
                                PlayerPrefs.GetInt("PickupDesertGame") == 1)
                            {
                                MoneyVariable = MoneyVariable - TruckJumpActivatorInt;

                                moneyThatIHave.gameObject.guiText.text = MoneyVariable.ToString();

                                PlayerPrefs.SetInt("Money", MoneyVariable);
                                PlayerPrefs.SetInt("TruckJumpGame", 1);
                                PlayerPrefs.Save();

                                Application.LoadLevelAsync(3);
                                LoadingText.gameObject.SetActive(true);
                                Btn4x4Desert.gameObject.SetActive(false);
                                Btn4x4Jump.gameObject.SetActive(false);
                                BtnPickupDesert.gameObject.SetActive(false);
                                BtnPickupJump.gameObject.SetActive(false);
                                applicationName.gameObject.SetActive(false);
                                lockContainer.gameObject.SetActive(false);
                            }

                            else
                            {
                                StartCoroutine("youMustHaveMehtod", TruckJumpActivatorInt);
                            }
                        }

                        else if (PlayerPrefs.GetInt("TruckJumpGame") == 1)
                        {
                            Application.LoadLevelAsync(3);
                            LoadingText.gameObject.SetActive(true);
                            Btn4x4Desert.gameObject.SetActive(false);
                            Btn4x4Jump.gameObject.SetActive(false);
                            BtnPickupDesert.gameObject.SetActive(false);
                            BtnPickupJump.gameObject.SetActive(false);
                            applicationName.gameObject.SetActive(false);
                            lockContainer.gameObject.SetActive(false);
                        }
                    }
                }

            }
        }
	}

    /// <summary>
    /// Shows the given amount beside the money icon, waits three seconds of scaled game time, then
    /// hides both again.
    /// </summary>
    IEnumerator youMustHaveMehtod(int minMoney)
    {
        youMustHaveText.guiText.text = minMoney.ToString();

        moneyTextureOfyouMustHave.gameObject.SetActive(true);
        youMustHaveText.gameObject.SetActive(true);

        yield return new WaitForSeconds(3.0f);

        moneyTextureOfyouMustHave.gameObject.SetActive(false);
        youMustHaveText.gameObject.SetActive(false);
    }
}
