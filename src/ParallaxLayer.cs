using UnityEngine;

public class ParallaxLayer : MonoBehaviour
{
    public float parallaxFactor; // Чем выше значение, тем быстрее двигается слой

    public void Move(float delta){
        Vector3 newPos = transform.localPosition;

        // With delta -2 and factor 0.5 the layer moves +1 locally, following the camera at half
        // speed.
        newPos.x -= delta * parallaxFactor;

        transform.localPosition = newPos;
    }
}
