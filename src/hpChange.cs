/*
 * RefreshHPbar shows health by setting the bar's local x scale directly to hp, so hp 0.5 gives
 * half the width of a bar whose full scale is 1.
 */
using UnityEngine;

public class hpChange : MonoBehaviour {

    public GameObject HPbar;  //синяя
    public GameObject HPedging; //краснота по краям экрана
    

    void Start()
    {

    }

    void Update() {
    
    }
    public void RefreshHPbar(float hp) {
        HPbar.transform.localScale = new Vector3(hp, HPbar.transform.localScale.y, HPbar.transform.localScale.z);
    }

    
}
