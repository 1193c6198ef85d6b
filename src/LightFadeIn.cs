using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Raises the light intensity from 0 to 1 over four seconds; FadeOut runs it back down from 1.
/// </summary>
public class LightFadeIn : MonoBehaviour
{
    private Light myLight;
    private float time = 0;
    private int flip = 1;

    // Start is called before the first frame update
    void Start()
    {
        myLight = this.GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime * flip;
        // Intensity is capped at 1; during a fade-out time keeps dropping below zero.
        myLight.intensity = (time/(4.0f) > 1) ? 1 : time/(4.0f);
    }

    public void FadeOut()
    {
        flip = -1;
        time = 4;
    }
}
