/*
 * Scrolls the renderer's main texture continuously, at separate rates along U and V.
 */
using UnityEngine;

public class Water_script_test : MonoBehaviour {
    public Renderer rend;
    public float scrollSpeed = 0.1f;
    public float scrollSpeed2 = 0.04f;
    void Start() {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        // The offsets come from Time.time, so at 10 s the defaults give an offset of (1, 0.4).
        float offset = Time.time * scrollSpeed;
        float offset2 = Time.time * scrollSpeed2;
        rend.material.SetTextureOffset("_MainTex", new Vector2(offset, offset2));
    }
}
