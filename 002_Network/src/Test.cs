/*
 * Applies a texture and offset to the object's material once, then oscillates the texture scale
 * every frame.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public Texture texture;
    public Vector2 texOffset=new Vector2();
    public Vector2 texScale=new Vector2();

    void Awake()
    {
        MeshRenderer rendererRef = this.gameObject.GetComponent<MeshRenderer>();
        rendererRef.material.mainTexture = texture;
        rendererRef.material.mainTextureOffset = texOffset;
    }
    // Update is called once per frame
    void Update()
    {   
        MeshRenderer rendererRef = this.gameObject.GetComponent<MeshRenderer>();
        // Both axes swing between 0.5 and 1.5, a quarter cycle apart; at t = 0 the scale is (1.5,
        // 1.0).
        float offset_x=(Mathf.Cos(Time.time) * 0.5f) + 1;
        float offset_y=(Mathf.Sin(Time.time) * 0.5f) + 1;

        rendererRef.material.mainTextureScale = new Vector2(offset_x, offset_y);
    }
}
