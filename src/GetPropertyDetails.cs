/*
 * On a mouse click on this GameObject, looks up its price and mortgage value in XMLNetDB by the
 * object's name and stores them, with the name, in static fields as the current selection. When
 * the name has an owner in TotalAmountProperty.whohaveproperty, it also records that owner and
 * calls TradeSell.ChangeInstance.
 */
using UnityEngine;

public class GetPropertyDetails : MonoBehaviour {

	public static string pro_name;
	public static int pro_amount;
	public static bool pro_selected;
	public static int Mort_value;
	public static XMLNetDB xmlobj;
	/// <summary>
	/// Starts at 7 and keeps its last value when a clicked property has no owner entry.
	/// </summary>
	public static int ownerId = 7;
	public static TradeSell trade;
	// Use this for initialization
	void Start () {
		xmlobj = GameObject.Find ("Main Camera").GetComponent<XMLNetDB> ();
		trade = GameObject.Find ("BuyManager").GetComponent<TradeSell> ();
	}
	
	void OnMouseDown()
	{
        pro_amount = xmlobj.getTherProperty (this.gameObject.name);
		Mort_value = xmlobj.getMortProperty (this.gameObject.name);
        pro_name = this.gameObject.name;
		pro_selected = true;
		foreach (var owne in TotalAmountProperty.whohaveproperty) {
			if(owne.Key.Equals(this.gameObject.name)){
				ownerId = owne.Value;
				Debug.Log ("amount" + pro_amount + "owner_Id" + ownerId);
				trade.ChangeInstance ();
			}
		}
		Debug.Log ("clicked me" + this.gameObject.name);

	}
		
	
}
