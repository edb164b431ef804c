/*
 * Makes the attached UI Image pulse: a coroutine started in Start changes its alpha by 0.05 once a
 * second, fading to 0.5, then brightening past 1, with flag_more choosing the direction.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Shop_blinking : MonoBehaviour
{
    private Image shop;
    private bool flag_more;
    // Use this for initialization
    void Start()
    {
        shop = this.gameObject.GetComponent<Image>();
        Debug.Log("Запустился");
        flag_more = false;
        StartCoroutine(blink());
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    IEnumerator blink()
    {
        while (true)
        {
            Debug.Log("nen");
            Debug.Log(shop.color.a);
            if (flag_more == false)
            {
                shop.color = new Color(255, 255, 255, shop.color.a - 0.05f);
                Debug.Log(shop.color.a);
                Debug.Log("я тускнею");
                // From alpha 1, roughly ten one-second steps reach 0.5 and switch to brightening.
                if (shop.color.a <= 0.5f)
                {
                    flag_more = true;
                }
            }
            else
            {
                shop.color = new Color(255, 255, 255, shop.color.a + 0.05f);
                Debug.Log("я ярчею");
                Debug.Log(shop.color.a);
                // Strict greater-than lets alpha climb to about 1.05 before fading resumes.
                if (shop.color.a > 1)
                {
                    flag_more = false;
                }
            }
            yield return new WaitForSeconds(1);
        }
    }
}
