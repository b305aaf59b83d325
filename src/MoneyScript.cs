/*
 * Acts as a collectible coin: any collider entering its trigger adds 10 to the saved "Money"
 * total, saves it, refreshes the money text and destroys the coin.
 */
using UnityEngine;

public class MoneyScript : MonoBehaviour
{
    public GUIText myMoneyText;

    public int moneyVariable;

 
    void Start()
    {
        myMoneyText.gameObject.guiText.text = PlayerPrefs.GetInt("Money").ToString();
        moneyVariable = PlayerPrefs.GetInt("Money");
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Re-reading the saved total first makes each coin add to the latest value.
        moneyVariable = PlayerPrefs.GetInt("Money");
        Destroy(this.gameObject);
        moneyVariable += 10;

        PlayerPrefs.SetInt("Money", moneyVariable);
        PlayerPrefs.Save();

        myMoneyText.gameObject.guiText.text = PlayerPrefs.GetInt("Money").ToString();
    }
}
