/*
 * Keeps the player's money in PlayerPrefs under "MainMoney" and shows it as "$" plus the amount on
 * two labels. Start copies the labels into static fields so that the static MoneyAddRemove can
 * refresh them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneySystem : MonoBehaviour {

	public static int MainMoney;

	public Text MainMoneyT1;
	public Text MainMoneyT2;

	public static Text MainMoneyTS1;
	public static Text MainMoneyTS2;

	void Start () {
		MainMoney = PlayerPrefs.GetInt ("MainMoney");
		MainMoneyT1.text = "$" + MainMoney.ToString (); 
		MainMoneyTS1 = MainMoneyT1;
		MainMoneyT2.text = "$" + MainMoney.ToString ();
		MainMoneyTS2 = MainMoneyT2;
	}

	/// <summary>
	/// A negative Amount subtracts. The labels refresh only while scene 0 is loaded.
	/// </summary>
	public static void MoneyAddRemove (int Amount) {
		MainMoney = PlayerPrefs.GetInt ("MainMoney");
		MainMoney = MainMoney + Amount;
		PlayerPrefs.SetInt ("MainMoney", MainMoney);
		if (Application.loadedLevel == 0) {
			MainMoneyTS1.text = "$" + MainMoney.ToString ();
			MainMoneyTS2.text = "$" + MainMoney.ToString ();
		}
	}
}
