/*
 * Scrolls a RawImage by setting its UV offset to Time.time times each speed every frame, with a
 * 1×1 tile size.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RepeatTexture : MonoBehaviour
{
    public RawImage texture = null;
    public float moveSpeedX;
    public float moveSpeedY;
    
    private void Update()
    {
        // Move UV every frame
        if(texture != null)
        {
            texture.uvRect = new Rect(Time.time * moveSpeedX, Time.time * moveSpeedY, 1f, 1f);
        }
    }
}
