/*
 * Scrolls the renderer's main texture sideways, its offset growing by scrollSpeed every second.
 */
using UnityEngine;

public class MoveOfset : MonoBehaviour
{

    public Renderer rend;
    public float scrollSpeed = 0.5f;
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        float offset = Time.time * scrollSpeed;

        rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));


    }
}
