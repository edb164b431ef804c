/*
 * Each frame, hides the mini map while any of three menu panels is active in the hierarchy, and
 * shows it again once none is.
 */
using UnityEngine;

//SSOR_T
public class off_if_menu_on : MonoBehaviour
{
	//XZC_mo
	public GameObject menu_panel1;
	public GameObject menu_panel2;
	public GameObject menu_panel3;
	public GameObject mini_map;
	
	//yuK_Z
	private bool flag_disabled = false;
	
	void Start()
	{

	}

	void Update()
	{
		// The flag is reset every frame, so the map returns as soon as all panels close.
		flag_disabled = false;
		
		if (menu_panel1.activeInHierarchy)
		{
			flag_disabled = true;
			mini_map.gameObject.SetActive(false);
		}
		if (menu_panel2.activeInHierarchy)
		{
			flag_disabled = true;
			mini_map.gameObject.SetActive(false);
		}
		if (menu_panel3.activeInHierarchy)
		{
			flag_disabled = true;
			mini_map.gameObject.SetActive(false);
		}
		
		
		if (flag_disabled == false)
		{
			mini_map.gameObject.SetActive(true);
		}
	}
}
