/*
 * Each GUI pass, draws a black "LOD n" label on screen above the object, with n from the assigned
 * LODSwitcher.
 */
using UnityEngine;



public class SimpleLODShowInfo : MonoBehaviour
{
    public LODSwitcher lodSwitcher;

    public float offsetY = 2.0f;


    void OnGUI()
    {
        if (lodSwitcher == null)
        {
            return;
        }


        Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0.0f, offsetY, 0.0f));
        if (screenPos.z > 0)
        {
            GUIStyle labelStyle = new GUIStyle(GUI.skin.label);
            labelStyle.normal.textColor = Color.black;
            labelStyle.alignment = TextAnchor.LowerCenter;

            // GUI y runs down from the top, so screen y is flipped; the 100 by 20 box is centred
            // on x.
            GUI.Label(new Rect(screenPos.x - 50, Screen.height - screenPos.y - 20, 100, 20), 
                      "LOD " + lodSwitcher.GetLODLevel(), 
                      labelStyle);
        }
    }
}
