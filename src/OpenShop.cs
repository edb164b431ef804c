/*
 * Switches the interface to and from the shop: OpenShop_ hides the non-null entries of
 * all_ui_not_shop, shows those of all_ui_shop and activates shop, and CloseShop_ reverses all
 * three.
 */
using UnityEngine;

public class OpenShop : MonoBehaviour {

	public GameObject[] all_ui_not_shop;
	public GameObject[] all_ui_shop;
	public GameObject shop;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OpenShop_(){
		for(int i=0;i<all_ui_not_shop.Length;i++){
			if(all_ui_not_shop[i]!=null){
				// Null entries are skipped, so empty slots are allowed.
				all_ui_not_shop[i].active=false;
			}
		}
		for(int i=0;i<all_ui_shop.Length;i++){
			if(all_ui_shop[i]!=null){
				all_ui_shop[i].active=true;
			}
		}

        shop.SetActive(true);
	}
	public void CloseShop_(){
		for(int i=0;i<all_ui_not_shop.Length;i++){
			if(all_ui_not_shop[i]!=null){
				all_ui_not_shop[i].active=true;
			}
		}
		for(int i=0;i<all_ui_shop.Length;i++){
			if(all_ui_shop[i]!=null){
				all_ui_shop[i].active=false;
			}
		}

        shop.SetActive(false);
	}
}
