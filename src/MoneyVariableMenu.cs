/*
 * Shows the saved money total in a text once, at start.
 */
using UnityEngine;

public class MoneyVariableMenu : MonoBehaviour {

    public GUIText myMoneyText;

	void Start () 
    {
        myMoneyText.guiText.text = PlayerPrefs.GetInt("Money").ToString();
	}
}
