/*
 * Shakes a Cinemachine virtual camera for a set time. ShakeCamara raises the Perlin noise
 * amplitude and starts a countdown, and Update sets the amplitude back to zero once the countdown
 * runs out. Awake assigns Instance, so other scripts reach the shake through that static property.
 */
using UnityEngine;
using Cinemachine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake Instance { get; private set; }

    private CinemachineVirtualCamera cinemachineVirtualCamera;
    private float shakeTimer;

    private void Awake()
    {
        Instance = this;
        cinemachineVirtualCamera = GetComponent<CinemachineVirtualCamera>();
    }

    public void ShakeCamara(float intensity, float time)
    {
        CinemachineBasicMultiChannelPerlin cinemachineBasicMultichannelPerlin = cinemachineVirtualCamera.
            GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        cinemachineBasicMultichannelPerlin.m_AmplitudeGain = intensity;
        shakeTimer = time;
    }

    private void Update()
    {
        shakeTimer -= Time.deltaTime;
        // Once the timer has expired, the amplitude is set to zero again on every frame. For
        // example, ShakeCamara(5, 0.1) at 60 fps shakes for about six frames.
        if (shakeTimer <= 0f)
        {
            CinemachineBasicMultiChannelPerlin cinemachineBasicMultichannelPerlin = cinemachineVirtualCamera.
                GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
            cinemachineBasicMultichannelPerlin.m_AmplitudeGain = 0f;
        }
    }
}
